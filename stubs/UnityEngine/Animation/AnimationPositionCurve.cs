// Part of the engine stand-in (UnityEngine), stand-in only: a clip's key frames of one child's local position
// (the child by its path under the animated object), in a straight line from key to key, held after the last.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationPositionCurve
	{
		public string path;
		public float[] times = new float[0];
		public Vector3[] localPositions = new Vector3[0];

		internal Vector3 Evaluate(float time)
		{
			int i = 0;
			while (i < times.Length - 1 && times[i + 1] <= time) i++;
			if (i >= times.Length - 1 || time <= times[i]) return localPositions[i];
			return Vector3.Lerp(localPositions[i], localPositions[i + 1], (time - times[i]) / (times[i + 1] - times[i]));
		}
	}
}
