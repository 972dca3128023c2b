// Stand-in for the engine's AnimationEvent (UnityEngine): a key frame of a clip that calls a method of the
// animated object's scripts by name, with an optional string, when the clip's play reaches its time.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}
}
