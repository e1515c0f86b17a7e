// Stand-in for UnityEngine's audio: an AudioSource records what it is told to play (and plays for
// the clip's length of game time); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		bool m_playing;
		float m_start;

		public bool isPlaying { get { return m_playing && clip != null && (loop || Time.time - m_start < clip.length); } }
		public void Play() { m_playing = true; m_start = Time.time; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
	}
}
