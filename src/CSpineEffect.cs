/*
 * Drives the SkeletonAnimation on the same GameObject: Awake fetches it, and Initialize, run from
 * Start, caches each animation of its skeleton data by name. Play with no name restarts the
 * current animation, or the first cached one; with a name it plays that one. Each play hooks the
 * end of the track 0 entry to EndSpineAnimation, which runs the callback and then hides or
 * destroys the object per m_AutoHide and m_AutoDestroy. A skeleton with exactly one non-looping
 * animation and auto-destroy set is also destroyed by timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSpineEffect : CBaseUI
{
	public delegate void CallbackEndAnimaton(Spine.AnimationState state, int trackIndex);

	protected SkeletonAnimation m_SkAnimation;				//id's spine animation
	public CallbackEndAnimaton m_CallbackEndAnimation;
	protected int m_iEffectID;
	public bool			m_AutoDestroy;	//for skeleton animation single die
	public bool			m_AutoHide;		//for skeleton animation single hide

	Dictionary<string, Spine.Animation> m_listAnimation = new Dictionary<string, Spine.Animation>();

	//-----------------------------------------
	public Dictionary<string, Spine.Animation> GetAnimationList() { return m_listAnimation; }

	//-----------------------------------------
	void Awake()
	{
		m_SkAnimation = this.GetComponent<SkeletonAnimation>();
	}
	
	void Start()
	{
		Initialize();
	}

	public void Initialize(int iEffectId = 0)
	{
		m_iEffectID = iEffectId;

		// Cleared first so that calling Initialize again rebuilds the cache; Dictionary.Add throws
		// on a repeated name.
		m_listAnimation.Clear();
		Spine.SkeletonData kSkeleData = m_SkAnimation.skeletonDataAsset.GetSkeletonData(true);
		var listAniInfo = kSkeleData.Animations;
		foreach (Spine.Animation kAnimationInfo in listAniInfo)
		{
			m_listAnimation.Add(kAnimationInfo.Name, kAnimationInfo);
		}

		int nCount = kSkeleData.Animations.Count;
		if (nCount == 1)
		{
			StartAutoDestroy();
		}
	}

	private void StartAutoDestroy()
	{
		if (m_AutoDestroy == true && m_SkAnimation.loop == false)
		{
			string strAniName = m_SkAnimation.AnimationName;
			if (strAniName != null)
			{
				Spine.Animation skAnimation = m_SkAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation(strAniName);
				float fSetTime = skAnimation.Duration;        //애니메이션길이가져오기
	            // The coroutine is started by its method name. Example: a 2-second animation is
	            // destroyed about 2.11 s later.
	            StartCoroutine("EnumFunc_AniStopAndDestroy", fSetTime);
			}
		}
	}

	IEnumerator EnumFunc_AniStopAndDestroy(float fDelay)
    {
        yield return new WaitForSeconds(fDelay + (0.1f)); //plus time shutter
        Destroy(this.gameObject, 0.01f); //plus time shutter
    }

	public string GetFirstAnimationName()
	{
		// Returns whichever key enumeration yields first, or an empty string when nothing is
		// cached.
		foreach (KeyValuePair<string, Spine.Animation> kAnimation in m_listAnimation)
		{
			return kAnimation.Key;
		}

		return string.Empty;
	}

	static public float GetAnimationLength(SkeletonAnimation kSkeleAnimation)
	{
		string strAniName = kSkeleAnimation.AnimationName;
		// Reads the skeleton data directly, so it works for any SkeletonAnimation, not only this
		// one's cache.
		Spine.Animation skAnimation = kSkeleAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation(strAniName);
		float fSetTime = skAnimation.Duration;        //애니메이션길이가져오기
		return fSetTime;
	}

	public float GetAnimationLength(string name)
	{
		Spine.Animation kAnimation = GetSpineAnimation(name);
		if (kAnimation != null)
			return kAnimation.Duration;

		return 0.0f;
	}

	public float GetAnimationLength()
	{
		Spine.Animation kAnimation = GetSpineAnimation(m_SkAnimation.AnimationName);
		return kAnimation.Duration;
	}

	public void SetAnimation(string aniName, bool bLoop)
	{
		m_SkAnimation.loop = bLoop;
		m_SkAnimation.AnimationName = aniName;
		// The data asset is captured before Reset and assigned back afterwards so that it survives
		// the reset.
		SkeletonDataAsset skDataAsset = m_SkAnimation.skeletonDataAsset;
		m_SkAnimation.Reset();
		m_SkAnimation.skeletonDataAsset = skDataAsset;
	}

	public void PlayAnimation()
	{
		if (m_listAnimation.Count == 0)
			return;

		Show(true);

		// A null name first gets a Reset; if it is still null, the first cached animation is
		// picked.
		if (m_SkAnimation.AnimationName == null)
			m_SkAnimation.Reset();
		if (m_SkAnimation.AnimationName == null)
			m_SkAnimation.AnimationName = GetFirstAnimationName();

		SetAnimation(m_SkAnimation.AnimationName, m_SkAnimation.loop);
		AddEventEndAnimation();
	}

	public void SelectedAnimation(string name, bool bImmediatePlay)
	{
		m_SkAnimation.AnimationName = name;
		if (bImmediatePlay == true)
		{
			PlayAnimation();
		}
	}

	public void PlayAnimation(string name, bool bLoop = false)
	{
		Show(true);

		SetAnimation(name, bLoop);

		AddEventEndAnimation();
	}

	public void StopAnimation()
	{
		SetAnimation(string.Empty, false);
		Show(false);
	}

	public void Play(string name = "", bool bLoop = false)
	{
		// An empty name replays the current animation with its current loop flag, and bLoop is
		// ignored.
		if (name == string.Empty)
			PlayAnimation();
		else
			PlayAnimation(name, bLoop);
	}

	public void Stop()
	{
		StopAnimation();
	}

	//return Spine.Animation of the name
	public Spine.Animation GetSpineAnimation(string name)
	{
		if (m_listAnimation.ContainsKey(name))
		{
			return m_listAnimation[name];
		}

		return null;
	}

	public void SetCallback_EndAnimation(CallbackEndAnimaton func)
	{
		m_CallbackEndAnimation = func;
	}

	public void EndSpineAnimation(Spine.AnimationState state, int trackIndex)
	{
		if (m_CallbackEndAnimation != null)
		{
			// The callback runs before hide and destroy, so it still sees the live object.
			m_CallbackEndAnimation(state, trackIndex);
		}

		if (m_AutoHide == true)
			Show(false);

		if (m_AutoDestroy == true)
			Destroy(this.gameObject);
	}

	public void AddEventEndAnimation()
	{
		// Subscribes on the current track 0 entry, so each play hooks its own entry.
		m_SkAnimation.state.GetCurrent(0).End += new Spine.AnimationState.StartEndDelegate(EndSpineAnimation);
	}

	public bool IsPlaying()
	{
		if (m_SkAnimation.state.ToString() != "<none>")
			return true;
		else
			return false;
	}

	public int GetAnimationCount()
	{
		return m_listAnimation.Count;
	}
}
