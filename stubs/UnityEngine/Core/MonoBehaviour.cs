// Stand-in for the engine's MonoBehaviour (UnityEngine): the base of the game's scripts, whose Awake,
// OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable and OnDestroy the frame loop calls, with
// coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal readonly List<InvokeEntry> m_Invokes = new List<InvokeEntry>();

		/// Calls Awake and, when enabled, OnEnable (used once a scene load has filled the fields).
		internal void CallAwakeAndEnable()
		{
			LifeCycle.Activate(this);
		}

		// --- Coroutines ---

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			IEnumerator routine = m.Invoke(this, args) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			m_Coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_Coroutines.ToArray())
			{
				if (co.m_MethodName == methodName) co.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_Coroutines.ToArray()) co.Stop();
		}

		// --- Invoke ---

		public void Invoke(string methodName, float time)
		{
			m_Invokes.Add(new InvokeEntry(methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			m_Invokes.RemoveAll(e => e.m_MethodName == methodName);
		}

		internal void RunInvokes()
		{
			foreach (InvokeEntry e in m_Invokes.ToArray())
			{
				if (m_Destroyed) return;
				if (!m_Invokes.Contains(e) || Time.time + 1e-5f < e.m_Time) continue;
				m_Invokes.Remove(e);
				Messages.Invoke(this, e.m_MethodName, null, false);
			}
		}

		internal class InvokeEntry
		{
			internal readonly string m_MethodName;
			internal readonly float m_Time;

			internal InvokeEntry(string methodName, float time)
			{
				m_MethodName = methodName;
				m_Time = time;
			}
		}
	}
}
