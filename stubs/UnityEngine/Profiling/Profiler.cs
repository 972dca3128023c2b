// Stand-in for the engine's Profiler (UnityEngine.Profiling): memory figures of the running program.
namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		/// Bytes in use on the managed heap.
		public static uint usedHeapSize
		{
			get { return (uint)System.Math.Min(System.GC.GetTotalMemory(false), uint.MaxValue); }
		}
	}
}
