// Stand-in for the engine's SystemInfo (UnityEngine): facts about the device.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool supportsVibration
		{
			get { return true; }
		}

		// MB
		public static int systemMemorySize
		{
			get { return 2048; }
		}
	}
}
