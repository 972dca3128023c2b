// Stand-in for the engine's AnimationClip (UnityEngine): a motion, known by its name and length, and the
// events on its key frames.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
		public AnimationEvent[] events = new AnimationEvent[0];
	}
}
