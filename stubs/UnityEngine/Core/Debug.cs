// Stand-in for the engine's Debug (UnityEngine): log lines go to standard output.
using System;

namespace UnityEngine
{
	/// <summary>
	/// LogException also adds the exception to EngineLoop.Exceptions; DrawRay draws nothing.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		public static void LogException(Exception exception)
		{
			EngineLoop.Exceptions.Add(exception);
			Write("Exception: ", exception);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}
}
