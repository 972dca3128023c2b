// Stand-in for the engine's AnimationClip (UnityEngine): a motion, known by its name and length, whether it
// loops, the events on its key frames, and (stand-in only, as the models are not shipped) the local positions
// it gives the animated object's children.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
		public bool isLooping;
		public AnimationEvent[] events = new AnimationEvent[0];
		public AnimationPositionCurve[] positionCurves = new AnimationPositionCurve[0];
	}
}
