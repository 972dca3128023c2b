// Stand-in for the engine's AudioSource (UnityEngine): plays its clip silently. A clip that does not loop
// stops playing once its length has passed (on unscaled time, as sound does), a looping one plays until
// stopped.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float m_Volume = 1f;
		bool m_Playing;
		float m_Since;

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get
			{
				if (m_Playing && clip != null && !loop && Time.unscaledTime - m_Since >= clip.length) m_Playing = false;
				return m_Playing && clip != null;
			}
		}

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_Since = Time.unscaledTime;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
