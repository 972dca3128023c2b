// Stand-in for the engine's RectTransform (UnityEngine): the Transform of a UI part, with its rectangle.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
	}
}
