using UnityEngine;

// Unity Animation 재생기. Play 하면 보이게 된다.
[RequireComponent(typeof(Animation))]
public class CBaseAniPlayer : MonoBehaviour
{
	public float m_DelayTime = 0.0f;	// Play() 후 이만큼 기다렸다 재생
	public bool m_Loop = false;		// 끝나면 다시 재생 (Stop 전에 끌 것)

	/// <summary>
	/// Below zero means no delayed start is pending; Stop sets it back to -1, which cancels a
	/// pending one.
	/// </summary>
	float m_fWait = -1.0f;

	Animation Ani
	{
		get { return GetComponent<Animation>(); }
	}

	void Update()
	{
		if (m_fWait >= 0.0f)
		{
			m_fWait -= Time.deltaTime;
			if (m_fWait < 0.0f)
				Ani.Play();
		}
		else if (m_Loop && !Ani.isPlaying)
		{
			Ani.Play();
		}
	}

	public void Play()
	{
		Show(true);
		if (m_DelayTime > 0.0f)
			m_fWait = m_DelayTime;
		else
			Ani.Play();
	}

	public void Play(string sName)
	{
		Show(true);
		// A pending delayed Play() is not cancelled here, so Update still starts the default clip
		// when it runs out.
		Ani.Play(sName);
	}

	public void Stop()
	{
		m_fWait = -1.0f;
		Ani.Stop();
	}

	public bool IsPlaying()
	{
		// True during the delay too, before the clip has started.
		return m_fWait >= 0.0f || Ani.isPlaying;
	}

	public void Show(bool IsVisible)
	{
		gameObject.SetActive(IsVisible);
	}

	public float GetAnimationLength()
	{
		return Ani.clip.length;
	}

	public float GetAnimationLength(string sName)
	{
		return Ani.GetClip(sName).length;
	}
}
