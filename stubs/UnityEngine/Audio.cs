// Stand-in for UnityEngine's audio: an AudioSource records what it is told to play (and plays for
// the clip's length of game time); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100, channels = 1, frequency = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1f, pitch = 1f;
		public int priority = 128;
		public AudioClip lastOneShot;
		bool m_playing;
		float m_start;

		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.time - m_start < clip.length); } }
		public float time { get { return isPlaying ? Time.time - m_start : 0f; } }
		public void Play() { m_playing = true; m_start = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
		public void UnPause() { m_playing = true; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
