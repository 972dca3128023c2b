// Stand-in for the engine's UI Outline effect (UnityEngine.UI): an outline drawn as shadows around a text.
namespace UnityEngine.UI
{
	public class Outline : Shadow
	{
	}
}
