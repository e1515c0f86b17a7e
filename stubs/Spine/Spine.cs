// Stand-in for the Spine runtime (spine-csharp 2.x): animations with a name and a length, the
// skeleton data listing them, and an AnimationState whose tracks run on game time and end (firing
// End) when a non-looping animation has played its length, is replaced, or is cleared.
using System.Collections.Generic;
using System.Text;

namespace Spine
{
	public class Animation
	{
		public string name;
		public float Duration { get; set; }
		public string Name { get { return name; } }

		public Animation(string name, float duration) { this.name = name; Duration = duration; }
	}

	// With no animations given, it holds one 1 s animation "animation" and finds any name as 1 s.
	public class SkeletonData
	{
		List<Animation> mGiven;
		List<Animation> mDefault = new List<Animation> { new Animation("animation", 1f) };

		public SkeletonData(List<Animation> given) { mGiven = given; }

		public List<Animation> Animations { get { return mGiven.Count > 0 ? mGiven : mDefault; } }

		public Animation FindAnimation(string animationName)
		{
			foreach (Animation a in Animations)
				if (a.name == animationName) return a;
			return mGiven.Count == 0 ? new Animation(animationName, 1f) : null;
		}
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public bool Loop { get; set; }
		public float Time { get; set; }
		public event AnimationState.StartEndDelegate End;

		internal void OnEnd(AnimationState state, int index) { if (End != null) End(state, index); }

		public override string ToString() { return Animation == null ? "<none>" : Animation.name; }
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public event StartEndDelegate End;

		SkeletonData mData;
		List<TrackEntry> mTracks = new List<TrackEntry>();

		public AnimationState(SkeletonData data) { mData = data; }

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = mData.FindAnimation(animationName);
			if (animation == null) throw new System.ArgumentException("Animation not found: " + animationName);
			ClearTrack(trackIndex);
			while (mTracks.Count <= trackIndex) mTracks.Add(null);
			TrackEntry entry = new TrackEntry { Animation = animation, Loop = loop };
			mTracks[trackIndex] = entry;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			TrackEntry entry = GetCurrent(trackIndex);
			if (entry == null) return;
			mTracks[trackIndex] = null;
			entry.OnEnd(this, trackIndex);
			if (End != null) End(this, trackIndex);
		}

		public void Update(float delta)
		{
			for (int i = 0; i < mTracks.Count; ++i)
			{
				TrackEntry entry = mTracks[i];
				if (entry == null) continue;
				entry.Time += delta;
				if (!entry.Loop && entry.Time >= entry.Animation.Duration) ClearTrack(i);
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (TrackEntry entry in mTracks)
			{
				if (entry == null) continue;
				if (sb.Length > 0) sb.Append(", ");
				sb.Append(entry.ToString());
			}
			return sb.Length == 0 ? "<none>" : sb.ToString();
		}
	}
}
