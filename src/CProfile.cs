/*
 * Singleton stopwatch that logs the seconds between Begin and End under a tag, using Time.time,
 * which only advances between frames, so a span within one frame logs 0.
 */
using UnityEngine;

public class CProfile : CSingletonObj<CProfile>
{
    public bool		m_bUse			;

	private float	m_fStartTime	;
	private string	m_sTag			= string.Empty;

	public CProfile()
	{
		m_fStartTime = Time.time;
	}

	//-----------------------------------------------------------------
	public float Begin( string tag )
	{
		m_sTag = tag;
		m_fStartTime = Time.time;
		return m_fStartTime;
	}

	public void End( float fStartTime = 0.0f )
	{
		if (m_bUse == false)
			return;

		// Zero means use the time stored by the last Begin.
		if (fStartTime == 0.0f )
		{
			fStartTime = m_fStartTime;
		}

        float fCurTime = Time.time;
		float fExecTime = fCurTime - fStartTime;
		Debug.Log("[ " + m_sTag + " ] = " + fExecTime);
	}
};
