// Stand-in for the engine's AnimationClip (UnityEngine): a motion, known by its name and length.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
	}
}
