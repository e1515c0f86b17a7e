/*
 * Runs a cooldown timer for an ad reward button. InitAdState restores the remaining seconds from a
 * saved LocalDate, and CalculateAdTime counts them down each frame. StartAD and ReleaseAD switch
 * between the countdown label and the free label, and both save local data. The running flag
 * m_isTime controls whether the countdown ticks and which button sprite ChangeButtonImg shows.
 * SendToServer_SuccessAD picks a random reward amount for an ad type, sends it to the server, and
 * keeps it for GetReward.
 */
using UnityEngine;
using System;

public class CAdvertiseUI : CDialogUI
{
	[SerializeField] private UILabel m_txtTime = null;
	[SerializeField] private UILabel m_txtFree = null;

	/// <summary>
	/// Seconds accumulated since the countdown last lost a whole second.
	/// </summary>
	private float m_fDelay = 0f;
	private bool m_isTime = false;
	private int m_nReward = 0;
	//------------------------------------------------------------------------------
	//애드
	public void InitAdState( string sBtnSprite, ref CLocalSave.LocalDate date )
	{
		int nSubTime = 0;
		
		// Each field difference may be negative, but within one month the weighted sum still gives
		// the elapsed seconds: saved 23:59:50 and now 00:00:10 the next day gives 86400 - 82800 -
		// 3540 - 40 = 20.
		int nYear   = DateTime.Now.Year   - date.Year;
		int nMonth  = DateTime.Now.Month  - date.Month;
		int nDay    = DateTime.Now.Day    - date.Day;
		int nHour   = DateTime.Now.Hour   - date.Hour;
		int nMinute = DateTime.Now.Minute - date.Minute;
		int nSecond = DateTime.Now.Second - date.Second;

		// A later year or month is treated as a cooldown that has fully expired.
		if(nYear > 0)
		{
			ReleaseAD( sBtnSprite, ref date );
		}
		else if(nMonth > 0)
		{
			ReleaseAD( sBtnSprite, ref date );
		}
		else
		{
			// 지난 시간을 뺀다
			nSubTime = date.Time - ((nDay * 24 * 60 * 60) + (nHour * 60 * 60) + (nMinute * 60) + nSecond);
			
			if(nSubTime > 0)
			{
				// Example: with 900 seconds stored and 310 elapsed, 590 remain, and StartAD keeps
				// that value because it only sets a default when the time is zero.
				date.Time = nSubTime;
				StartAD( sBtnSprite, ref date );
			}
			else
			{
				ReleaseAD( sBtnSprite, ref date );
			}
		}
	}
	//------------------------------------------------------------------------------
	// 광고 타이머
	public void CalculateAdTime( string sBtnSprite, ref CLocalSave.LocalDate date )
	{
		if(m_isTime)
		{
			m_fDelay += Time.deltaTime;
			// One second is removed each time the accumulator reaches a full second, and the
			// accumulator then restarts from zero.
			if(m_fDelay >= 1.0f)
			{
				date.Time--;
				m_fDelay = 0f;
			}
			m_txtTime.text = _DEF.CalculTime( date.Time );
			if(date.Time <= 0)
			{
				ReleaseAD( sBtnSprite, ref date );
			}
		}
	}
	//------------------------------------------------------------------------------
	public void StartAD( string sBtnSprite, ref CLocalSave.LocalDate date )
	{
		// m_isTime must be set before ChangeButtonImg, because that method picks the sprite from
		// it.
		m_isTime = true;
		m_fDelay = 0f;
		m_txtTime.gameObject.SetActive( true );
		m_txtFree.gameObject.SetActive( false );
		ChangeButtonImg( sBtnSprite );
		if(date.Time == 0)
		{
			// A fresh cooldown lasts 15 * 60 = 900 seconds.
			date.Time = 15 * 60;
		}
		
		CSingleton<CLocalSave>.Inst.Save();
	}
	//------------------------------------------------------------------------------
	public void ReleaseAD( string sBtnSprite, ref CLocalSave.LocalDate date )
	{
		m_isTime = false;
		date.Time = 0;
		m_txtTime.gameObject.SetActive( false );
		m_txtFree.gameObject.SetActive( true );
		ChangeButtonImg( sBtnSprite );
		
		CSingleton<CLocalSave>.Inst.Save();
	}
	//------------------------------------------------------------------------------
	public void ChangeButtonImg( string sBtnSprite )
	{
		if(m_isTime)
		{
			_DEF.ChangeUIButtons( transform, sBtnSprite + "_1" );
		}
		else
		{
			_DEF.ChangeUIButtons( transform, sBtnSprite );
		}
	}
	//------------------------------------------------------------------------------
	public void SendToServer_SuccessAD( int type )
	{
		// The amount is stored so that GetReward returns the same value that was sent.
		m_nReward = GetRewardValue( type );
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_SuccessAD( type, m_nReward );
	}
	//------------------------------------------------------------------------------
	public int GetRewardValue( int type )
	{
		int max = CSingletonObj<CAssMgr>.Inst.GetAssetInfoSize( CAssBase.ETYPE.EADREWARD );
		var typeList = new System.Collections.Generic.List<CAssADReward>();
		// Reward assets are looked up by ids 1 through max and filtered by ad type.
		for (int i = 0; i < max; i++) 
		{
			CAssADReward reward = CSingletonObj<CAssMgr>.Inst.GetAssADReward( i + 1 );
			if(reward.m_iType == type)
			{
				typeList.Add( reward );
			}
		}

		// Random.Range with int arguments excludes the upper bound, so each matching entry has an
		// equal chance of being picked.
		int value = UnityEngine.Random.Range( 0, typeList.Count );
		return typeList[value].m_nRewardValue;
	}
	//------------------------------------------------------------------------------
	public int GetReward( )
	{
		return m_nReward;
	}
	//------------------------------------------------------------------------------
}
