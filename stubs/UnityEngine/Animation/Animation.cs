// Stand-in for the engine's legacy Animation (UnityEngine): plays its clip once, for the clip's length
// (one second unless set), from the moment it is made.
using System;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public float length = 1f;
		[NonSerialized] float m_StartTime = Time.time;

		public bool isPlaying
		{
			get { return Time.time - m_StartTime < length; }
		}
	}
}
