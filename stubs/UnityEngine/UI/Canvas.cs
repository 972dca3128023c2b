// Stand-in for the engine's UI Canvas (UnityEngine): the root of a UI; nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}
