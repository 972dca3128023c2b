// Stand-in for the engine's UI Graphic (UnityEngine.UI): the base of the drawn UI parts, with their colour;
// like the engine's, its object gets a RectTransform.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}
}
