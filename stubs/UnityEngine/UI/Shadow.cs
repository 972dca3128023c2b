// Stand-in for the engine's UI Shadow effect (UnityEngine.UI): a shadow colour for a text.
namespace UnityEngine.UI
{
	public class Shadow : Behaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}
}
