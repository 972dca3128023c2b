// Stand-in for the engine's UI Text (UnityEngine.UI): a text label that keeps what is set on it.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		public string text = "";
	}
}
