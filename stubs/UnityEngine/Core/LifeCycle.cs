// Part of the engine stand-in (UnityEngine): calls the scripts' Awake, OnEnable, OnDisable and OnDestroy
// as objects are added, activated, deactivated and destroyed, and keeps the list the frame loop runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class LifeCycle
	{
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		internal static void Register(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (SceneLoader.Loading)
			{
				SceneLoader.Deferred.Add(mb);
				return;
			}
			if (c.gameObject.activeInHierarchy) Activate(mb);
		}

		/// Awake once, then OnEnable when the script is enabled.
		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy) CallEnable(mb);
		}

		internal static void CallEnable(MonoBehaviour mb)
		{
			Call(mb, "OnEnable");
		}

		/// Activates every script of a new hierarchy (after Instantiate).
		internal static void ActivateTree(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Collect(root))
			{
				if (SceneLoader.Loading) SceneLoader.Deferred.Add(mb);
				else Activate(mb);
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour mb in Collect(go))
			{
				if (mb.m_Destroyed) continue;
				if (nowActive)
				{
					if (SceneLoader.Loading && SceneLoader.Deferred.Contains(mb)) continue;
					Activate(mb);
				}
				else
				{
					mb.StopAllCoroutines();
					if (mb.m_Awoken && mb.m_Enabled) Call(mb, "OnDisable");
				}
			}
		}

		// The scripts under go whose activeInHierarchy follows go's (children switched off stay out).
		static List<MonoBehaviour> Collect(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectInto(go, list);
			return list;
		}

		static void CollectInto(GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed) list.Add(mb);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf) CollectInto(child.m_GameObject, list);
			}
		}

		internal static void ComponentDestroyed(Component c)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				mb.m_Invokes.Clear();
				if (mb.m_Awoken) Call(mb, "OnDestroy");
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		/// Calls a message method of the script (private ones too); a coroutine method is started.
		internal static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Messages.Find(mb.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return;
			try
			{
				object result = m.Invoke(mb, null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}
