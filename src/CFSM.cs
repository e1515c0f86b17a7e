using System.Collections.Generic;

public delegate void PFNSTATE();

/// <summary>
/// One registered state: its index and the enter, update and exit functions given to MakeState.
/// Subclasses (CGamePlayFSM.CPlayState) override the virtuals and pass them as those functions.
/// </summary>
public class CStateBase
{
	public int m_iIndex = -1;
	public PFNSTATE m_pfnEnter;
	public PFNSTATE m_pfnUpdate;
	public PFNSTATE m_pfnExit;

	public virtual void onEnter() {}
	public virtual void onUpdate() {}
	public virtual void onExit() {}
}

/// <summary>
/// State machine over int state indices. No state is current until the first SetState, and
/// entering the state that is already current does nothing unless bForce is set.
/// </summary>
public class CFSM
{
	protected Dictionary<int, CStateBase> m_kStates = new Dictionary<int, CStateBase>();
	protected CStateBase m_pCurState = null;
	public CStateBase m_pPrvState = null;

	public void Initialize()
	{
		m_kStates.Clear();
		m_pCurState = null;
		m_pPrvState = null;
	}

	public void MakeState( int iIndex, PFNSTATE pEnter, PFNSTATE pUpdate, PFNSTATE pExit )
	{
		CStateBase kState = new CStateBase();
		kState.m_iIndex = iIndex;
		kState.m_pfnEnter = pEnter;
		kState.m_pfnUpdate = pUpdate;
		kState.m_pfnExit = pExit;
		m_kStates[iIndex] = kState;
	}

	public virtual void updateState()
	{
		if( m_pCurState != null && m_pCurState.m_pfnUpdate != null )
			m_pCurState.m_pfnUpdate();
	}

	/// <summary>
	/// Returns false for an unknown index, or for the current state when bForce is false.
	/// </summary>
	public virtual bool SetState( int iState, bool bForce )
	{
		CStateBase kNext;
		if( !m_kStates.TryGetValue( iState, out kNext ) )
			return false;
		if( kNext == m_pCurState && !bForce )
			return false;

		if( m_pCurState != null && m_pCurState.m_pfnExit != null )
			m_pCurState.m_pfnExit();

		m_pPrvState = m_pCurState;
		m_pCurState = kNext;

		if( kNext.m_pfnEnter != null )
			kNext.m_pfnEnter();
		return true;
	}

	public bool IsState( int iState )
	{
		return m_pCurState != null && m_pCurState.m_iIndex == iState;
	}

	// -1 before the first SetState
	public int GetCurStateIndex()
	{
		return m_pCurState != null ? m_pCurState.m_iIndex : -1;
	}
}
