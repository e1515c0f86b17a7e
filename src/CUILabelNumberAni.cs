/*
 * Counts a UILabel from a start value to an end value in m_nMaxDivide steps spread over
 * m_fPlayTime seconds, optionally after m_fDelayTime. Initialize precomputes the step values; Play
 * runs a coroutine on the label that shows one value per step and ends on the end value, even when
 * Stop cuts it short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUILabelNumberAni : MonoBehaviour
{
	public int m_nMaxDivide = 10;
	public float m_fPlayTime = 0.5f;
	public float m_fDelayTime = 0.0f;
	
	protected int m_nStartValue = 0;
	protected int m_nEndValue;
	protected UILabel m_txtLabel;

	protected List<int> m_listValue = new List<int>();

	protected bool m_isStop;

	void Start()
	{
		m_txtLabel = transform.GetComponent<UILabel>();
	}

	public void Clear() {
		m_isStop = false;
	}
	
	public void Initialize( int nStartValue, int nEndValue, bool bPlay = true )
	{
		// Equal values keep the previous list and start nothing.
		if (nStartValue == nEndValue)
			return;

		m_nStartValue = nStartValue;
		m_nEndValue = nEndValue;

		m_isStop = false;
		
		m_listValue.Clear();
		
		//add list
		int differ = m_nEndValue - m_nStartValue;
		for( int i = 0; i < m_nMaxDivide; i++ )
		{
			// Integer division truncates the step: 0 to 25 in 10 steps shows 0, 2, ... 18, then 25
			// at the end. With m_nMaxDivide 0 or less the list stays empty and Play does nothing.
			int value = m_nStartValue + ( ( differ/m_nMaxDivide ) * i );
			m_listValue.Add( value );
		}
		
		if ( bPlay )
		{
			//play
			if (m_fDelayTime > 0.0f)
			{
				Invoke( "Callback_DelayPlay", m_fDelayTime );
			}
			else
			{
				Play();
			}
		}
	}

	void Callback_DelayPlay()
	{
		Play();
	}

	public float GetAnimationLength()
	{ 
		return m_fPlayTime;
	}

	
	public void Play()
	{
		if ( m_listValue.Count == 0 )
		{
			return;
		}
		// The label is found in Start, so an immediate play started by Initialize before Start
		// returns here.
		if ( m_txtLabel == null )
		{
			return;
		}
		
		m_txtLabel.StartCoroutine( EnumFunc_Play( m_fPlayTime ) );
	}

	public void Stop()
	{
		m_isStop = true;
	}
		
	IEnumerator EnumFunc_Play( float fPlayTime)
	{
		int nMax = m_listValue.Count;
		float fStepDelay = fPlayTime/nMax;
		int iCount = 0;
		while ( iCount < nMax )
		{
			if (m_isStop)
			{
				iCount = nMax;
				break;
			}

			yield return new WaitForSeconds( fStepDelay );
			try
			{
				m_txtLabel.text = m_listValue[iCount].ToString();
			}
			catch (System.Exception exception)
			{
				Debug.Log(exception.ToString());
			}
			
			iCount++;
		}

		m_txtLabel.text = m_nEndValue.ToString();
	}
}
