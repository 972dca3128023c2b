// Stand-in for the engine's Assert (UnityEngine.Assertions): a failed check is logged as an error, as the
// engine does by default. (The game only imports the namespace.)
namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool condition, string message = null)
		{
			if (!condition) Debug.LogError("Assertion failed. " + (message ?? "Value was False"));
		}
	}
}
