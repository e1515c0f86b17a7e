// Stand-in for spine-unity's SkeletonDataAsset (the animations the host gives it: name and length)
// and SkeletonAnimation (plays one animation on track 0 of its AnimationState, advanced by game
// time in Update); nothing is drawn.
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class SkeletonDataAsset
{
	public List<Spine.Animation> animations = new List<Spine.Animation>();
	SkeletonData mData;

	public SkeletonData GetSkeletonData(bool quiet)
	{
		if (mData == null) mData = new SkeletonData(animations);
		return mData;
	}
}

public class SkeletonAnimation : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
	public bool loop;
	[System.NonSerialized] public Spine.AnimationState state;
	[SerializeField] string _animationName;

	public string AnimationName
	{
		get
		{
			TrackEntry entry = state == null ? null : state.GetCurrent(0);
			return entry == null ? null : entry.Animation.name;
		}
		set
		{
			if (_animationName == value) return;
			_animationName = value;
			if (state == null) return;
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	void Awake() { Reset(); }

	public virtual void Reset()
	{
		state = new Spine.AnimationState(skeletonDataAsset.GetSkeletonData(false));
		if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
	}

	public virtual void Update()
	{
		state.Update(Time.deltaTime);
	}
}
