// Stand-in for the engine's KeyCode (UnityEngine): keys (Escape is the phone's back key).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32
	}
}
