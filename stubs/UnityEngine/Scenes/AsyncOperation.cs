// Stand-in for the engine's AsyncOperation (UnityEngine): a scene load that finishes on a later frame.
// With allowSceneActivation off it waits at progress 0.9 until it is turned on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		bool m_IsDone;
		float m_Progress;

		public bool allowSceneActivation = true;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_Progress; }
		}

		internal void SetProgress(float progress, bool done)
		{
			m_Progress = progress;
			m_IsDone = done;
		}

		internal override bool KeepWaiting
		{
			get { return !m_IsDone; }
		}
	}
}
