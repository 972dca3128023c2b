// Part of the engine stand-in (UnityEngine): the player's frame loop. One Step is one frame of
// 1/Application.targetFrameRate seconds: posted actions, OnApplicationPause(false) and Start, FixedUpdate,
// Update, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then the objects destroyed during
// the frame go. Quit: what the application's close sends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly List<Action> s_Posted = new List<Action>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();

		/// Stand-ins with state of their own (plug-ins' static instances) clear it here on Reset.
		internal static event Action Resetting;

		/// Exceptions the scripts threw (the engine logs them and goes on).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static float FrameTime
		{
			get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; }
		}

		/// Runs the action at the start of the next frame.
		public static void Post(Action action)
		{
			s_Posted.Add(action);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		/// Runs frames for that many seconds of unscaled time.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.Advance(FrameTime);
			Input.NextFrame();

			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action a in posted)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

			MonoBehaviour[] all = LifeCycle.s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in all) StartIfNeeded(mb);
			foreach (MonoBehaviour mb in all)
			{
				if (Runs(mb)) LifeCycle.Call(mb, "FixedUpdate");
			}
			foreach (MonoBehaviour mb in all)
			{
				StartIfNeeded(mb);
				if (Runs(mb)) LifeCycle.Call(mb, "Update");
			}
			Animator.FireEvents();
			foreach (MonoBehaviour mb in LifeCycle.s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Invokes.Count > 0) mb.RunInvokes();
			}
			ResumeCoroutines(false);
			foreach (MonoBehaviour mb in all)
			{
				if (Runs(mb)) LifeCycle.Call(mb, "LateUpdate");
			}
			foreach (MonoBehaviour mb in all)
			{
				if (Runs(mb)) LifeCycle.Call(mb, "OnGUI");
			}
			GUI.EndFrame();
			ResumeCoroutines(true);
			DestroyDue();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.m_Started && mb.m_Enabled && mb.gameObject.activeInHierarchy;
		}

		static void StartIfNeeded(MonoBehaviour mb)
		{
			if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.m_Enabled || !mb.gameObject.activeInHierarchy) return;
			mb.m_Started = true;
			// As the engine does, a script that starts is told the application runs: OnApplicationPause(false).
			Messages.Invoke(mb, "OnApplicationPause", false, true);
			LifeCycle.Call(mb, "Start");
		}

		/// The application closes (the player's end): as the engine does, each running script is told it pauses,
		/// OnApplicationPause(true), then OnApplicationQuit where it has one.
		public static void Quit()
		{
			MonoBehaviour[] all = LifeCycle.s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
			{
				if (Runs(mb)) Messages.Invoke(mb, "OnApplicationPause", true, false);
			}
			foreach (MonoBehaviour mb in all)
			{
				if (Runs(mb)) LifeCycle.Call(mb, "OnApplicationQuit");
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			List<Coroutine> ready = new List<Coroutine>();
			foreach (MonoBehaviour mb in LifeCycle.s_Behaviours.ToArray())
			{
				foreach (Coroutine co in mb.m_Coroutines)
				{
					if (co.Ready(endOfFrame)) ready.Add(co);
				}
			}
			foreach (Coroutine co in ready)
			{
				if (!co.m_Done && !co.m_Owner.m_Destroyed) co.Advance();
			}
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> e in s_DestroyQueue.ToArray())
			{
				if (e.Value > Time.time + 1e-5f) continue;
				s_DestroyQueue.Remove(e);
				if (e.Key) e.Key.DestroyNow();
			}
		}

		/// Destroys every object and clears the queues, the clock, the input and the loaded assets (tests start
		/// from here).
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null) go.DestroyNow();
			}
			GameObject.s_All.Clear();
			LifeCycle.s_Behaviours.Clear();
			s_Posted.Clear();
			s_DestroyQueue.Clear();
			Exceptions.Clear();
			Time.Reset();
			Input.Clear();
			GUI.EndFrame();
			Resources.ClearCache();
			SceneLoader.Deferred.Clear();
			Random.InitState(0);
			if (Resetting != null) Resetting();
		}
	}
}
