// Stand-in for the engine's RuntimeAnimatorController (UnityEngine): an animator's state machine; models
// are not shipped, so it holds only the clips a prefab lists (none by default).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
}
