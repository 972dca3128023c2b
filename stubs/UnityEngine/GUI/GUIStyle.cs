// Stand-in for the engine's GUIStyle (UnityEngine): how a debug GUI element is drawn (nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}
}
