/*
 * Test panel whose button handlers play and stop an effect through either a Spine effect or a
 * Unity Animation, and show the clip length in a label. Play and Stop pick Spine when
 * m_kSpineEffect is assigned and the Unity path otherwise; on that path, m_isUseBaseAniPlayer
 * chooses between CBaseAniPlayer and the Animation component cached in Start.
 */
using UnityEngine;

public class NEffectTest : MonoBehaviour {
    public bool m_isSpineAnimation = true;
    public UILabel m_TextAniLength;

	// Unity Animation
	public CBaseAniPlayer m_AniEffect;
	private Animation m_Animation;
	// ~Unity Animation
	
	// Spine Animation
	public CSpineEffect m_kSpineEffect;
	// ~Spine Animation

	// Number Animation
	public CUILabelNumberAni m_LabelAni;
	// ~Number Animation

	public bool m_isUseBaseAniPlayer; 


	void Start()
	{
		if(m_AniEffect != null)
			m_Animation = m_AniEffect.GetComponent<Animation>();
	}

    void Update()
    {
    }

	public void OnBnClicked_PlayUnityAni()
	{
		if(m_isUseBaseAniPlayer)
			m_AniEffect.Play();
		else
			m_Animation.Play();

		// The length always comes from m_AniEffect, whichever player was started.
		float fAniLength = m_AniEffect.GetAnimationLength();
		m_TextAniLength.text = fAniLength.ToString();
	}

	public void OnBnClicked_StopUnityAni()
	{
		if(m_AniEffect.m_Loop)
			m_AniEffect.m_Loop = false;

		m_AniEffect.Stop();
		m_Animation.Stop();
	}

	public void OnBnClicked_PlaySpineAni()
	{
		m_kSpineEffect.PlayAnimation();

		float fAniLength = m_kSpineEffect.GetAnimationLength();
		m_TextAniLength.text = fAniLength.ToString();
	}

	public void OnBnClicked_StopSpineAni()
	{
		m_kSpineEffect.StopAnimation();
	}

	public void OnBnClicked_Play()
	{
		// A Unity object converts to false when unassigned or destroyed, so this tests for a Spine
		// effect.
		if(m_kSpineEffect)
			OnBnClicked_PlaySpineAni();
		else
			OnBnClicked_PlayUnityAni();
	}

	public void OnBnClicked_Stop()
	{
		if(m_kSpineEffect)
			OnBnClicked_StopSpineAni();
		else
			OnBnClicked_StopUnityAni();
	}

	public void OnBnClicked_PopupTestStart()
	{
		m_LabelAni.Initialize(0, 12300 , true);
	}
}
