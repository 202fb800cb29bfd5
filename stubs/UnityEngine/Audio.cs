// Stand-in for the Unity engine: AudioSource/AudioClip/AudioListener (play state only, no sound).
namespace UnityEngine {
	public sealed class AudioClip : Object {
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency,
				length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake = true;
		bool m_Playing;
		float m_Start;
		public AudioClip lastOneShot { get; private set; }   // the clip last passed to PlayOneShot

		// A clip that is not looped stops after its length (unscaled time).
		public bool isPlaying {
			get { return m_Playing && clip != null && (loop || clip.length <= 0f || Time.unscaledTime - m_Start < clip.length); }
		}
		public void Play() { m_Playing = clip != null; m_Start = Time.unscaledTime; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { lastOneShot = clip; }
	}
}
