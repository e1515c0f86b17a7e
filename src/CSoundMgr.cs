/*
 * Plays background music on one AudioSource and effects on a pool of AudioSources, all added to
 * this object. Clips are loaded from Resources under "Sound/" plus the name that CAssMgr's sound
 * table gives for an id. Mute state lives in CLocalSave: BGM at 1 mutes music and SFX at 1 skips
 * effects. PlayBGM and StopBGM write the BGM flag and save it, while SetBGM only reads it.
 */
using UnityEngine;
using System;

public class CSoundMgr : CSingleton<CSoundMgr> {

	// 사운드 테이블 id (배경음)
	public enum EBGMID
	{
		SE_TITLE = 1,
		BGM_03_INGAME = 3,
	}

	private AudioSource 	m_BGMAudioSource;
	private AudioClip		m_BGMAudioClip	;
	private AudioClip		m_AudioClip;	
    private GameObject		m_Obj;


	public int m_nBGMIdx = 0;
	public AudioSource[] m_AudioSource = new AudioSource[10];

	void Awake()
	{
		// The setters log and give up when this cached host object is missing.
		m_Obj = gameObject;
	}

	public void SetBGM( int idx )
	{
		CAssSound pAssSound = CSingletonObj<CAssMgr>.Inst.GetAssSound(idx);

		if( m_BGMAudioSource == null )
		{
			if (m_Obj == null)
			{
				Debug.Log("CSoundMgr.SetBGM......m_Obj == null !!!");
				return;
			}

			m_BGMAudioSource = m_Obj.AddComponent<AudioSource>();
		}
		// The music source is created on first use and then reused, so a new track replaces the
		// old one instead of layering.
		m_BGMAudioSource.Stop();

        m_BGMAudioClip = (Resources.Load("Sound/" + pAssSound.m_name)) as AudioClip;

		m_BGMAudioSource.clip = m_BGMAudioClip;
		m_BGMAudioSource.loop = true;
		m_BGMAudioSource.playOnAwake = true;

		m_BGMAudioSource.volume = 0.2f;
		// When music is muted, playing and then stopping still leaves the clip assigned, so a
		// later PlayBGM can start it.
		m_BGMAudioSource.Play();

		if( CSingleton<CLocalSave>.Inst.BGM == 1 )
		{
			m_BGMAudioSource.Stop();
		}

		return;
	}

    public void SetBGM(int idx, float volume)
    {
        CAssSound pAssSound = CSingletonObj<CAssMgr>.Inst.GetAssSound(idx);

        if (m_BGMAudioSource == null)
        {
            if (m_Obj == null)
            {
                Debug.Log("CSoundMgr.SetBGM......m_Obj == null !!!");
                return;
            }

            m_BGMAudioSource = m_Obj.AddComponent<AudioSource>();
        }
        m_BGMAudioSource.Stop();

        m_BGMAudioClip = (Resources.Load("Sound/" + pAssSound.m_name)) as AudioClip;

        m_BGMAudioSource.clip = m_BGMAudioClip;
        m_BGMAudioSource.loop = true;
        m_BGMAudioSource.playOnAwake = true;

        m_BGMAudioSource.volume = volume;
        m_BGMAudioSource.Play();

        if (CSingleton<CLocalSave>.Inst.BGM == 1)
        {
            m_BGMAudioSource.Stop();
        }

        return;
    }

	public void SetSFX( int idx )
	{
		if( CSingleton<CLocalSave>.Inst.SFX == 1 )
			return;

        CAssSound pAssSound = CSingletonObj<CAssMgr>.Inst.GetAssSound(idx);
        try
        {
            m_AudioClip = (Resources.Load("Sound/" + pAssSound.m_name)) as AudioClip;
        }
        catch (Exception err)
        {
            Debug.LogException(err);
            return;
        }
        if (m_Obj == null)
        {
            Debug.Log("CSoundMgr.SetSFX......m_Obj == null !!!");
            return;
        }

		// The first empty slot gets a new AudioSource and the first idle one is reused; when every
		// slot is busy the effect is dropped, so at most the array's length of effects overlap.
		for( int i = 0; i < m_AudioSource.Length; i++ )
		{
			if( m_AudioSource[i] == null )
			{
				m_AudioSource[i] = m_Obj.AddComponent<AudioSource>();
				m_AudioSource[i].Stop();
				m_AudioSource[i].clip = m_AudioClip;
				m_AudioSource[i].loop = false;
				m_AudioSource[i].playOnAwake = false;
				m_AudioSource[i].Play();

				return;
			}
			else if( m_AudioSource[i].isPlaying == false )
			{
				m_AudioSource[i].Stop();
				m_AudioSource[i].clip = m_AudioClip;
				m_AudioSource[i].loop = false;
				m_AudioSource[i].playOnAwake = false;
				m_AudioSource[i].Play();
				return;
			}
		}
		
	}
	
	public void PlayBGM()
	{
		if( m_BGMAudioSource == null )
		{
			return;
		}
		// Only a source that is not playing is started, and the unmute is written to the save.
		if( !m_BGMAudioSource.isPlaying )
		{
			m_BGMAudioSource.Play();
			CSingleton<CLocalSave>.Inst.BGM = 0;
			CSingleton<CLocalSave>.Inst.Save();
		}
	}
	
	public void StopBGM()
	{
		if( m_BGMAudioSource == null )
		{
			return;
		}
		if( m_BGMAudioSource != null )
		{
			// The source is paused, not stopped, and the mute is saved as 1.
			m_BGMAudioSource.Pause();
			CSingleton<CLocalSave>.Inst.BGM = 1;
			CSingleton<CLocalSave>.Inst.Save();
		}
	}
	
	public void DestroyBGM()
	{
		if( m_BGMAudioSource == null )
		{
			return;
		}
		
		// While muted the source is kept, so its clip stays for a later PlayBGM.
		if( CSingleton<CLocalSave>.Inst.BGM == 1 )
			return;
		
		if( m_BGMAudioSource != null )
		{
			m_BGMAudioSource.Stop();
			// Clearing the field makes the next SetBGM add a fresh AudioSource.
			GameObject.Destroy( m_BGMAudioSource );
			m_BGMAudioSource = null;
		}
	}
}

// 사운드 테이블 id (효과음)
public enum ESFX
{
	eClear = 4,
	eFail = 5,
	BUTTON_002 = 12,
	BTN_SWITCH = 14,
	SE_READY_TO_ADREWARD = 16,
}
