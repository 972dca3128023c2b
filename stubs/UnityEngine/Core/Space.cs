// Stand-in for the engine's Space (UnityEngine): the frame a move or a turn is given in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
