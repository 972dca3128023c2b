// Stand-in for the engine's YieldInstruction (UnityEngine): what a coroutine can wait on.
namespace UnityEngine
{
	public class YieldInstruction
	{
		/// True while a coroutine that yielded this must keep waiting (an unfinished AsyncOperation).
		internal virtual bool KeepWaiting
		{
			get { return false; }
		}
	}
}
