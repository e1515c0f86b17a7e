using System.Collections.Generic;

/// <summary>
/// Progress of the current stage's mission: one value per condition of the mission, keyed by the
/// condition type (CAssMissionCondition.ETYPE), plus the items kept from the field, the gold picked
/// up and the end/continue flags.
/// </summary>
public class CMissionInfo
{
	// 깃발 아이템 id: 직접 깃발 꼽기 미션의 깃발 보유수도 이 키로 저장
	public const int DITEMID_FLAG = 24;

	public struct SValue
	{
		public int nValue;		// 현재값
		public int nTotValue;	// 목표값
	}

	public Dictionary<int, SValue> m_kMissionValues = new Dictionary<int, SValue>();
	public Dictionary<int, CItem> m_kFieldSaveItems = new Dictionary<int, CItem>();

	private int m_nOpenedTileCount = 0;
	private int m_nMissionSaveGold = 0;
	private bool m_bCanGameEnd = false;
	private bool m_bNotContinued = false;

	public int MissionSaveGold {
		get{ return m_nMissionSaveGold; }
	}

	public bool CanGameEnd {
		get{ return m_bCanGameEnd; }
	}

	public bool IsNotContinued {
		get{ return m_bNotContinued; }
	}

	/// <summary>
	/// The alive-animal and touch values start at their target and count down; the others start
	/// at 0 and count up.
	/// </summary>
	public void ResetGame()
	{
		m_kMissionValues.Clear();
		m_kFieldSaveItems.Clear();
		m_nOpenedTileCount = 0;
		m_nMissionSaveGold = 0;
		m_bCanGameEnd = false;
		m_bNotContinued = false;

		CAssMission kAssMission = CSingletonObj<CGameMgr>.Inst.GameInfo.GetCurAssetMission();
		for( int i=0; i<kAssMission.m_kConditions.Count; ++i )
		{
			CAssMission.STypeValue kCondition = kAssMission.m_kConditions[i];
			SValue kValue = new SValue();
			kValue.nTotValue = kCondition.nValue;
			if( kCondition.iType == (int)CAssMissionCondition.ETYPE.eAliveAnimal
				|| kCondition.iType == (int)CAssMissionCondition.ETYPE.eTouchCount )
				kValue.nValue = kCondition.nValue;
			m_kMissionValues[kCondition.iType] = kValue;
		}
	}

	public void AddMissionValue( int iType, int nValue )
	{
		if( m_kMissionValues.ContainsKey( iType ) )
			SetMissionValue( iType, m_kMissionValues[iType].nValue + nValue );
	}

	public void SetMissionValue( int iType, int nValue )
	{
		if( !m_kMissionValues.ContainsKey( iType ) )
			return;
		SValue kValue = m_kMissionValues[iType];
		kValue.nValue = nValue;
		m_kMissionValues[iType] = kValue;
	}

	public void ResetMissionValue( int iType )
	{
		SetMissionValue( iType, 0 );
	}

	public bool IsMissionType( CAssMission.EMISSIONTYPE eType )
	{
		return CSingletonObj<CGameMgr>.Inst.GameInfo.GetCurAssetMission().m_nMissionType == (int)eType;
	}

	// 열린 타일수(깃발 포함): 모든타일 오픈 조건의 값
	public void AddOpenedTileCount( int nCount )
	{
		m_nOpenedTileCount += nCount;
		SetMissionValue( (int)CAssMissionCondition.ETYPE.eAllTileOpen, m_nOpenedTileCount );
	}

	public CItem GetFieldSaveItem( int iItemId )
	{
		if( m_kFieldSaveItems.ContainsKey( iItemId ) )
			return m_kFieldSaveItems[iItemId];
		return null;
	}

	public void AddFieldSaveItem( int iItemId, int nCount )
	{
		CItem kItem = GetFieldSaveItem( iItemId );
		if( kItem == null )
			m_kFieldSaveItems.Add( iItemId, new CItem( iItemId, nCount ) );
		else
			kItem.m_nCount += nCount;
	}

	public int GetFlagCountInFieldSaveItem()
	{
		CItem kItem = GetFieldSaveItem( DITEMID_FLAG );
		return kItem != null ? kItem.m_nCount : 0;
	}

	public void AddMissionSaveGold( int nGold )
	{
		m_nMissionSaveGold += nGold;
	}

	public void SetCanGameEnd( bool bCanGameEnd )
	{
		m_bCanGameEnd = bCanGameEnd;
	}

	public void SetIsNotContinued( bool bNotContinued )
	{
		m_bNotContinued = bNotContinued;
	}

	// 터치제한 조건이 있고 남은 터치가 없음
	public bool IsTouchOver()
	{
		int iType = (int)CAssMissionCondition.ETYPE.eTouchCount;
		return m_kMissionValues.ContainsKey( iType ) && m_kMissionValues[iType].nValue <= 0;
	}

	/// <summary>
	/// Conditions combine with AND, or with OR when m_nOperationType is eOr. A mission with no
	/// condition is met when the board is open.
	/// </summary>
	public bool IsMissionComplete()
	{
		CAssMission kAssMission = CSingletonObj<CGameMgr>.Inst.GameInfo.GetCurAssetMission();
		if( kAssMission.m_kConditions.Count == 0 )
			return CSingletonObj<CGameMgr>.Inst.MapInfo.IsAllTileOpend();

		bool bOr = kAssMission.m_nOperationType == (int)CAssMission.EOPERATIONTYPE.eOr;
		for( int i=0; i<kAssMission.m_kConditions.Count; ++i )
		{
			bool bMet = IsConditionMet( kAssMission.m_kConditions[i].iType );
			if( bOr && bMet )
				return true;
			if( !bOr && !bMet )
				return false;
		}
		return !bOr;
	}

	private bool IsConditionMet( int iType )
	{
		SValue kValue = m_kMissionValues[iType];
		bool bAllOpened = CSingletonObj<CGameMgr>.Inst.MapInfo.IsAllTileOpend();
		switch( iType )
		{
		// 동물들이 바닥까지 내려오거나 모든 타일이 열렸을 때 목표수 만큼 살아있어야 함
		case (int)CAssMissionCondition.ETYPE.eAliveAnimal:	return (m_bCanGameEnd || bAllOpened) && kValue.nValue >= kValue.nTotValue;
		case (int)CAssMissionCondition.ETYPE.eAllTileOpen:	return bAllOpened;
		// 제한 횟수 안에 모든 타일 오픈
		case (int)CAssMissionCondition.ETYPE.eTouchCount:	return bAllOpened && kValue.nValue >= 0;
		}
		return kValue.nValue >= kValue.nTotValue;
	}
}
