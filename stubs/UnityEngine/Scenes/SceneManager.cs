// Stand-in for the engine's SceneManager (UnityEngine.SceneManagement): loading a scene destroys every
// root object not kept with DontDestroyOnLoad and builds the named scene with the builder the host
// registered for it (stand-in only: Builders), then fills the new objects' empty serialized fields
// (SceneLoader) before their Awake, and tells every script OnLevelWasLoaded. As in the engine, the load happens at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// Stand-in only: one action per scene name that creates the scene's objects and components.
		public static Dictionary<string, Action> Builders = new Dictionary<string, Action>();

		static Scene s_Active = new Scene("");

		public static Scene GetActiveScene()
		{
			return s_Active;
		}

		public static void LoadScene(string sceneName)
		{
			if (!Known(sceneName)) return;
			EngineLoop.Post(delegate { Load(sceneName); });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!Known(sceneName)) return null;
			AsyncOperation op = new AsyncOperation();
			EngineLoop.Post(delegate { Advance(op, sceneName); });
			return op;
		}

		// 読み込みは次のフレームで 0.9 まで進み、有効化が許されたフレームで完了する。
		static void Advance(AsyncOperation op, string sceneName)
		{
			if (!op.allowSceneActivation)
			{
				op.SetProgress(0.9f, false);
				EngineLoop.Post(delegate { Advance(op, sceneName); });
				return;
			}
			Load(sceneName);
			op.SetProgress(1f, true);
		}

		/// Destroys the old scene and builds the named one now (the host's first load may call it).
		public static void Load(string sceneName)
		{
			if (!Known(sceneName)) return;
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (go.m_Destroyed || go.m_Template || go.m_DontDestroyOnLoad || go.transform.m_Parent != null) continue;
				go.DestroyNow();
			}
			s_Active = new Scene(sceneName);
			SceneLoader.BeginLoad();
			try
			{
				Builders[sceneName]();
			}
			finally
			{
				SceneLoader.EndLoad();
			}
			int index = new List<string>(Builders.Keys).IndexOf(sceneName);
			foreach (MonoBehaviour mb in LifeCycle.s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.isActiveAndEnabled) Messages.Invoke(mb, "OnLevelWasLoaded", index, false);
			}
		}

		static bool Known(string sceneName)
		{
			if (sceneName != null && Builders.ContainsKey(sceneName)) return true;
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			return false;
		}
	}
}
