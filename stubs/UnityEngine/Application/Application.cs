// Stand-in for the engine's Application (UnityEngine): platform, version, data folder, frame rate and
// network state of the running player. The stand-in cannot vouch for a build, so genuine and
// genuineCheckAvailable always answer false.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_PersistentDataPath;

		// 設定 GAME_PLATFORM (例 "IPhonePlayer") で変えられる。既定は Android。
		public static RuntimePlatform platform
		{
			get { return EnvEnum("GAME_PLATFORM", RuntimePlatform.Android); }
		}

		// 設定 GAME_LANGUAGE (例 "English") で変えられる。既定は日本語。
		public static SystemLanguage systemLanguage
		{
			get { return EnvEnum("GAME_LANGUAGE", SystemLanguage.Japanese); }
		}

		// 設定 GAME_NETWORK=none で圏外になる。
		public static NetworkReachability internetReachability
		{
			get
			{
				string v = Environment.GetEnvironmentVariable("GAME_NETWORK");
				return string.Equals(v, "none", StringComparison.OrdinalIgnoreCase)
					? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static string version
		{
			get { return "1.0.0"; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		// No build here can be vouched for: both always answer false.
		public static bool genuine
		{
			get { return false; }
		}

		public static bool genuineCheckAvailable
		{
			get { return false; }
		}

		// EngineLoop uses it for the frame length.
		public static int targetFrameRate = 30;

		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "fishing-game-data");
					Directory.CreateDirectory(dir);
					s_PersistentDataPath = dir;
				}
				return s_PersistentDataPath;
			}
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		static T EnvEnum<T>(string name, T fallback) where T : struct
		{
			T value;
			string v = Environment.GetEnvironmentVariable(name);
			return !string.IsNullOrEmpty(v) && Enum.TryParse(v, true, out value) ? value : fallback;
		}
	}
}
