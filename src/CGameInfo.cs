using System.Collections.Generic;

/// <summary>
/// State of the round being played: stage, score and combo, touches, flags, the items brought in
/// (out items), found on the board (field items) and in the HUD slots, the selected pet, and the
/// end-of-round checks.
/// </summary>
public class CGameInfo
{
	public const int DSCORE_PER_TILE = 10;	// 타일 하나당 점수 (콤보만큼 곱함)

	public enum EITEMSLOT
	{
		SLOT_1 = 1,
		SLOT_2 = 2,
	}

	private int m_iCurStageIdx = 0;
	private int m_nScore = 0;
	private int m_nComboCount = 0;
	private int m_nTouchCount = 0;
	private int m_nUsedFlagsCount = 0;
	private int m_iSelectedSlotIdx = 0;
	private List<int> m_kUsedPetSkills = new List<int>();	// 이번 판에 쓴 펫 스킬(아이템 타입)

	public bool IsForceTuto { get; set; }
	public bool IsRestart { get; set; }
	public bool IsUseFlag { get; set; }
	public bool IsMineCrashed { get; set; }
	public bool IsUsingSlotItem { get; set; }
	public int m_nPlayCount = 0;	// ResetGame 에서 지우지 않음

	public List<CItem> m_kFieldItems = new List<CItem>();
	public List<CItem> m_kOutItems = new List<CItem>();
	public List<CSlotItem> m_kSlotItems = new List<CSlotItem>();

	private CMapInfo MapInfo { get{ return CSingletonObj<CGameMgr>.Inst.MapInfo; } }
	private CMissionInfo MissionInfo { get{ return CSingletonObj<CGameMgr>.Inst.MissionInfo; } }

	/// <summary>
	/// Fills the two HUD slots with the reading glasses (items 3 and 5) priced by store 16 and 17.
	/// </summary>
	public void Initialize()
	{
		m_kSlotItems.Clear();
		AddSlotItem( (int)EITEMSLOT.SLOT_1, CItemSlotUI.DITEMID_READINGGLASS1, (int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot1 );
		AddSlotItem( (int)EITEMSLOT.SLOT_2, CItemSlotUI.DITEMID_READINGGLASS3, (int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot2 );
	}

	private void AddSlotItem( int iSlot, int iItemId, int iStoreId )
	{
		CAssStore kAssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore( iStoreId );
		CSlotItem kItem = new CSlotItem();
		kItem.m_iSlotID = iSlot;
		kItem.m_iID = iItemId;
		kItem.m_nBuyType = kAssStore.m_nBuyType;
		kItem.m_nPrice = kAssStore.m_nPrice;
		m_kSlotItems.Add( kItem );
	}

	/// <summary>
	/// Clears the round; the stage, the out items brought from the ready dialog and the play count
	/// stay.
	/// </summary>
	public void ResetGame()
	{
		m_nScore = 0;
		m_nComboCount = 0;
		m_nTouchCount = 0;
		m_nUsedFlagsCount = 0;
		m_iSelectedSlotIdx = 0;
		IsUsingSlotItem = false;
		IsUseFlag = false;
		IsMineCrashed = false;
		m_kFieldItems.Clear();
		m_kUsedPetSkills.Clear();
	}

	// 준비상태 후 게임 시작시: 진행상황(점수, 터치, 깃발)은 이어하기를 위해 남긴다
	public void ResetInfo_AfterReadySate()
	{
		SetSelectedSlot( 0 );
	}

	public void RestoreForContinueGame()
	{
		IsMineCrashed = false;
	}

	// ==================================================================
	// stage
	public int CurStageIdx {
		get{ return m_iCurStageIdx; }
	}

	public int CurWorldIdx {
		get{ return GetCurAssetStage().m_iWorld; }
	}

	public void SetCurStage( int iStageIdx )
	{
		m_iCurStageIdx = iStageIdx;
	}

	public CAssStage GetCurAssetStage()
	{
		return CSingletonObj<CAssMgr>.Inst.GetAssGameStage( m_iCurStageIdx );
	}

	// 미션 id = 스테이지 id
	public CAssMission GetCurAssetMission()
	{
		return CSingletonObj<CAssMgr>.Inst.GetAssMission( m_iCurStageIdx );
	}

	public string GetMineImageName()
	{
		return CSingletonObj<CAssMgr>.Inst.GetAssGameWorld( CurWorldIdx ).m_sMineImgName;
	}

	// 방패 사용시 연출할 아이템
	public int GetHideItemIdForWorld()
	{
		return (int)CItem.EOUTITEM.SHIELD;
	}

	// ==================================================================
	// score, combo
	public int Score {
		get{ return m_nScore; }
	}

	public int ComboCount {
		get{ return m_nComboCount; }
	}

	public void SetScore( int nScore )
	{
		m_nScore = nScore;
		MissionInfo.SetMissionValue( (int)CAssMissionCondition.ETYPE.eScore, m_nScore );
	}

	/// <summary>
	/// The only score source of a round: each opened tile scores DSCORE_PER_TILE times the combo
	/// after this tap, e.g. the 3rd combo tap opening 4 tiles gives 4 * 10 * 3 = 120.
	/// </summary>
	public void AddComboCount( int nCombo, int nOpenedTiles )
	{
		m_nComboCount += nCombo;
		MissionInfo.SetMissionValue( (int)CAssMissionCondition.ETYPE.eComboCount, m_nComboCount );
		SetScore( m_nScore + nOpenedTiles * DSCORE_PER_TILE * m_nComboCount );
	}

	public void ClearComboCount()
	{
		m_nComboCount = 0;
		MissionInfo.ResetMissionValue( (int)CAssMissionCondition.ETYPE.eComboCount );
	}

	// ==================================================================
	// touch
	public int TouchCount {
		get{ return m_nTouchCount; }
	}

	// 첫 터치는 무료 돋보기
	public bool IsFirstTouch {
		get{ return m_nTouchCount == 0; }
	}

	public void AddTouchCount( int nCount )
	{
		m_nTouchCount += nCount;
		MissionInfo.AddMissionValue( (int)CAssMissionCondition.ETYPE.eTouchCount, -nCount );
	}

	public int CalculateHeartGrade()
	{
		CAssStage kAssStage = GetCurAssetStage();
		if( m_nTouchCount <= kAssStage.m_nScoreStar3 )
			return 3;
		if( m_nTouchCount <= kAssStage.m_nScoreStar2 )
			return 2;
		return 1;
	}

	// ==================================================================
	// flag
	public int TotMineCount {
		get{ return GetCurAssetStage().m_nMineCount; }
	}

	public int UsedFlagsCount {
		get{ return m_nUsedFlagsCount; }
	}

	// 남은 깃발 수
	public int ModFlagCount {
		get{ return TotMineCount - m_nUsedFlagsCount; }
	}

	// 꼽힌 깃발은 이어하기 때 복구하기 위해 맵에 기록
	public void AddUsedFlagCount( int nCount, bool bMine, int iTileIdx )
	{
		m_nUsedFlagsCount += nCount;
		if( nCount > 0 )
			MapInfo.AddStickedFlag( iTileIdx );
		else
			MapInfo.RemoveStickedFlag( iTileIdx );
	}

	// ==================================================================
	// end of round
	public bool CheckGammingState()
	{
		return IsMineCrashed
			|| MissionInfo.IsMissionComplete()
			|| MissionInfo.CanGameEnd
			|| MissionInfo.IsTouchOver()
			|| MapInfo.IsAllTileOpend();
	}

	public bool IsVictoryResult()
	{
		return !IsMineCrashed && MissionInfo.IsMissionComplete();
	}

	// ==================================================================
	// items
	private CItem FindItem( List<CItem> kList, int iItemId )
	{
		for( int i=0; i<kList.Count; ++i )
		{
			if( kList[i].m_iID == iItemId )
				return kList[i];
		}
		return null;
	}

	public CItem FindFieldItem( int iItemId )
	{
		return FindItem( m_kFieldItems, iItemId );
	}

	public CItem FindOutItem( int iItemId )
	{
		return FindItem( m_kOutItems, iItemId );
	}

	public CItem FindSlotItem( int iItemId )
	{
		for( int i=0; i<m_kSlotItems.Count; ++i )
		{
			if( m_kSlotItems[i].m_iID == iItemId )
				return m_kSlotItems[i];
		}
		return null;
	}

	public CItem FindOutItemByType( int iItemType )
	{
		for( int i=0; i<m_kOutItems.Count; ++i )
		{
			if( m_kOutItems[i].m_iType == iItemType )
				return m_kOutItems[i];
		}
		return null;
	}

	public void RemoveFieldItem( CItem kItem )
	{
		m_kFieldItems.Remove( kItem );
	}

	public void RemoveOutItem( CItem kItem )
	{
		m_kOutItems.Remove( kItem );
	}

	public bool IsExistShieldItem()
	{
		return FindOutItem( (int)CItem.EOUTITEM.SHIELD ) != null;
	}

	public bool IsExistComboDefenceItem()
	{
		return FindOutItem( (int)CItem.EOUTITEM.COMBO_DEFENCE ) != null;
	}

	public bool IsExistScoreIncreaseItem()
	{
		return FindOutItemByType( (int)CAssItem.EItemType.eItem_IncreaseScore ) != null;
	}

	// ==================================================================
	// pet: 스킬 값은 펫 테이블의 아이템 타입별 값
	public CAssPet SelectedPetInfo {
		get{ return CSingletonObj<CAssMgr>.Inst.GetAssPet( CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iSelectedPetId ); }
	}

	// 펫 스킬은 판마다 한 번
	private bool IsExistPetSkill( CAssItem.EItemType eType )
	{
		CAssPet kPet = SelectedPetInfo;
		return kPet != null && kPet.GetItemValue( (int)eType ) > 0 && !m_kUsedPetSkills.Contains( (int)eType );
	}

	public bool IsExistShieldPet()			{ return IsExistPetSkill( CAssItem.EItemType.eItem_Shield ); }
	public bool IsExistComboDefencePet()	{ return IsExistPetSkill( CAssItem.EItemType.eItem_DefenceComobFailed ); }
	public bool IsExistCombo10Pet()			{ return IsExistPetSkill( CAssItem.EItemType.eItem_ComobStart10 ); }
	public bool IsExistScoreIncreasePet()	{ return IsExistPetSkill( CAssItem.EItemType.eItem_IncreaseScore ); }
	public bool IsExistGoldIncreasePet()	{ return IsExistPetSkill( CAssItem.EItemType.eItem_GoldIncrease ); }

	/// <summary>
	/// Uses the pet's skill of that item type for this round and returns what it adds: the combo
	/// for the combo-start skill, nValue times the skill's percent for the others (0 for the
	/// shield and combo defence, which only save the tap).
	/// </summary>
	public int OnUsePetItemFunc( int iItemType, int nValue = 0 )
	{
		int nSkillValue = SelectedPetInfo.GetItemValue( iItemType );
		m_kUsedPetSkills.Add( iItemType );
		if( iItemType == (int)CAssItem.EItemType.eItem_ComobStart10 )
		{
			AddComboCount( nSkillValue, 0 );
			return nSkillValue;
		}
		return nValue * nSkillValue / 100;
	}

	// ==================================================================
	// slot: 0 은 선택 없음
	public int SelectedSlotIdx {
		get{ return m_iSelectedSlotIdx; }
	}

	public void SetSelectedSlot( int iSlot )
	{
		m_iSelectedSlotIdx = iSlot;
		IsUsingSlotItem = iSlot > 0;
	}
}
