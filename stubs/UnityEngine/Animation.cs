// Stand-in for Unity's legacy Animation: named clips with a length; a played state is "playing"
// until that much game time has passed (always, when it loops). Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal bool m_playing;
		internal float m_start;
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float time { get { return m_playing ? (Time.time - m_start) * speed : 0f; } }
		internal bool Playing(WrapMode animationMode)
		{
			WrapMode m = wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : animationMode;
			return m_playing && (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever || time < length);
		}
	}

	public class Animation : Behaviour
	{
		// No scene data: a blank animation has a one-second clip, and an unknown name gets one too.
		public AnimationClip clip = new AnimationClip { name = "default" };
		public WrapMode wrapMode;
		readonly List<AnimationState> m_states = new List<AnimationState>();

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
		public AnimationClip GetClip(string name) { AnimationState s = m_states.Find(x => x.name == name); return s == null ? null : s.clip; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			Stop();
			AnimationState s = State(animation);
			s.m_playing = true;
			s.m_start = Time.time;
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_states) s.m_playing = false; }
		public bool isPlaying { get { return m_states.Exists(s => s.Playing(wrapMode)); } }
	}
}
