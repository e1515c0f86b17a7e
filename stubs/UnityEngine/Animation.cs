// Stand-in for Unity's legacy Animation: named clips with a length; a played state is "playing"
// until that much game time has passed (always, when it loops). Nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class AnimationState
	{
		internal bool m_playing;
		internal float m_start;
		public AnimationClip clip;
		public string name;
		public float speed = 1f, weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float time
		{
			get { return m_playing ? (Time.time - m_start) * speed : 0f; }
			set { m_start = Time.time - value / (speed == 0f ? 1f : speed); }
		}
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal bool Playing(WrapMode animationMode)
		{
			WrapMode m = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : animationMode;
			return m_playing && (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever || time < length);
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		// No scene data: a blank animation has a one-second clip, and an unknown name gets one too.
		public AnimationClip clip = new AnimationClip { name = "default" };
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s == null)
			{
				AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
				m_states.Add(s = new AnimationState { name = name, clip = c });
			}
			return s;
		}
		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.RemoveAll(x => x.name == newName);
			m_states.Add(new AnimationState { name = newName, clip = clip });
		}
		public void RemoveClip(string clipName) { m_states.RemoveAll(x => x.name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState s = m_states.Find(x => x.name == name); return s == null ? null : s.clip; }
		public int GetClipCount() { return m_states.Count; }
		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public bool Play(string animation)
		{
			Stop();
			AnimationState s = State(animation);
			s.m_playing = s.enabled = true;
			s.m_start = Time.time;
			return true;
		}
		public AnimationState CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); return State(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
		public void Stop() { foreach (AnimationState s in m_states) s.m_playing = s.enabled = false; }
		public void Stop(string name) { AnimationState s = State(name); s.m_playing = s.enabled = false; }
		public bool isPlaying { get { return m_states.Exists(s => s.Playing(wrapMode)); } }
		public bool IsPlaying(string name) { AnimationState s = m_states.Find(x => x.name == name); return s != null && s.Playing(wrapMode); }
		public void Rewind() { foreach (AnimationState s in m_states) s.m_start = Time.time; }
		public void Rewind(string name) { State(name).m_start = Time.time; }
		public void Sample() { }
	}
}
