// Stand-in for the engine's RuntimeAnimatorController (UnityEngine): an animator's state machine; models
// are not shipped, so it holds only the clips a prefab or scene lists (none by default) and the name of the
// default (entry) state, which an animator plays as it comes on (none: it waits for Play or a parameter).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
		public string defaultState;
	}
}
