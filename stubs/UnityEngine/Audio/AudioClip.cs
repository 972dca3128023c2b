// Stand-in for the engine's AudioClip (UnityEngine): a sound; sounds are not shipped, so a clip is silent
// and lasts one second.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length
		{
			get { return 1f; }
		}

		internal AudioClip()
		{
		}
	}
}
