// Stand-in for the engine's Coroutine (UnityEngine): a running IEnumerator of a script, resumed by the
// frame loop after what it yielded (null, WaitForSeconds, WaitForEndOfFrame, a nested IEnumerator,
// another Coroutine or an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal readonly string m_MethodName;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		int m_ResumeFrame;
		float m_ResumeTime = -1f;
		bool m_EndOfFrame;
		YieldInstruction m_WaitOn;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Root = routine;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}

		internal override bool KeepWaiting
		{
			get { return !m_Done; }
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}

		/// Whether the coroutine resumes in this phase of the frame.
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			if (m_EndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount < m_ResumeFrame) return false;
			if (m_WaitOn != null) return !m_WaitOn.KeepWaiting;
			if (m_ResumeTime >= 0f) return Time.time + 1e-5f >= m_ResumeTime;
			return true;
		}

		/// Runs the coroutine until its next yield.
		internal void Advance()
		{
			while (!m_Done)
			{
				if (m_Stack.Count == 0)
				{
					Stop();
					return;
				}
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (m_Done) return;
				if (!more)
				{
					m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_EndOfFrame = y is WaitForEndOfFrame;
				m_WaitOn = null;
				m_ResumeTime = -1f;
				m_ResumeFrame = Time.frameCount + 1;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) m_ResumeTime = Time.time + wait.m_Seconds;
				else if (y is YieldInstruction && !m_EndOfFrame) m_WaitOn = (YieldInstruction)y;
				return;
			}
		}
	}
}
