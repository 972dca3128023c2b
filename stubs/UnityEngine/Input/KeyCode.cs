// Stand-in for the engine's KeyCode (UnityEngine): keys (Escape is the phone's back key).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
