// Stand-in for the engine's GUIStyleState (UnityEngine): the look of a debug GUI element in one state.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}
}
