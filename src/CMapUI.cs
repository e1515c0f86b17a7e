/*
 * Builds and runs the scrollable in-game tile board. InitializeGame puts the map back at its
 * starting position, destroys the old tiles, reads the grid size from MapInfo, creates one tile
 * prefab per cell into m_listTile (indexed [y][x]) and sets the scroll bounds from the panel size.
 * Taps reach OnTileClick through each tile's callback and pass through guards for popups, play
 * state, pause and long press. They are then sent to slot items, flagging, block crashing or
 * opened-tile handling. The MapInfo, GameInfo and MissionInfo singletons hold the game rules, and
 * this class shows their results as tile repaints, effects, sounds and HUD refreshes. Delayed
 * steps run through Invoke and StartCoroutine by string name, so those method names must stay as
 * they are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CMapUI : CSimpleScrollUI
{
	/// <summary>
	/// Resources path loaded by LoadTilePrefab. The width and height of the prefab's UISprite
	/// become the tile spacing.
	/// </summary>
	public const string DTILE_PREFAB	= "Prefabs/4_InGame/Tile";
	/// <summary>
	/// Joined with a stage colour index to form a sprite name. For example, index 3 gives
	/// "Stagetile_3".
	/// </summary>
	public const string DSTR_STAGETILE	= "Stagetile_";	
	public const float	DMAXTIME_PRESSED = 1f;		
	
	public Camera					m_UICamera;					
	private CGameScene				m_kGameScene;
	
	private GameObject				m_goTilePrefab;				
	/// <summary>
	/// Passed to PrintTile only by PrintTileAll. Other paths pass false or the reading glass's
	/// bOpenShow.
	/// </summary>
	public	bool					m_isTileShowTest = false;	
	/// <summary>
	/// Its local position, read in Awake, is where tile (0,0) is placed. It must be assigned before
	/// Awake runs.
	/// </summary>
	public	Transform				m_trInitTilePos;			
	private Vector3					m_vTileOffset;				
	/// <summary>
	/// Map position captured in Awake. InitializeGame restores it so each new game starts
	/// unscrolled.
	/// </summary>
	private Vector3					m_vOriMapPos;				
	private UIAtlas					m_kItemEffectAtlas;	
	/// <summary>
	/// Default grid size. MakeTileData overwrites it from MapInfo before MakeMap and the scroll
	/// setup read it.
	/// </summary>
	public int						m_xTile = 9;				
	public int						m_yTile = 9;
	public int						m_MaxMineCount = 9;
	
	/// <summary>
	/// Fallback tile spacing. LoadTilePrefab replaces it with the prefab sprite size, and both tile
	/// placement and the scroll limits depend on it.
	/// </summary>
	protected float					m_tileW = 70;				
	protected float					m_tileH = 70;				
	/// <summary>
	/// One array per row, indexed [y][x]. MakeMap fills it and RemoveAllTile empties it.
	/// </summary>
	private List<CTileUI[]>			m_listTile = new List<CTileUI[]>();	
	
	/// <summary>
	/// Moved on tile clicks. It is initialized last in InitializeGame, after the tiles exist.
	/// </summary>
	private CFallAnimalMgr			m_kFallAnimalMgr = new CFallAnimalMgr();	
	/// <summary>
	/// Stamped with Time.fixedTime when a touch begins and again when it ends.
	/// </summary>
	private float					m_fClickedTime = 0;			
	/// <summary>
	/// OnTileClick drops the tap while this is true. Every touch begin clears it.
	/// </summary>
	private bool					m_bLongPressed = false;		

	public float TileWidth{ get{ return m_tileW;}}
	public float TileHeight{ get{ return m_tileH;}}
	public Vector3 TileOffsetPos {get{ return m_vTileOffset;}}
	/// <summary>
	/// Read through the game manager on each access, so it always reflects the current GameInfo.
	/// </summary>
	public CGameInfo GameInfo{ get{ return CSingletonObj<CGameMgr>.Inst.GameInfo;}}

	public CFallAnimalMgr GetFallAnimalMgr(){ return m_kFallAnimalMgr; }

	public bool IsUsedFlagByLongPress()
	{
		return m_bLongPressed;
	}

	private void Awake() 
	{
		// Both values are cached once here and used on every InitializeGame and MakeMap.
		m_vTileOffset = m_trInitTilePos.transform.localPosition;
		m_vOriMapPos = this.transform.localPosition;
	}
	
	private void Start()
	{
		// The scene is only looked up here. Until Start runs, m_kGameScene is null, so
		// IsGammingState returns false and input is ignored.
		m_kGameScene = CSingletonObj<CGameMgr>.Inst.GetGameScene();
		m_kItemEffectAtlas = Resources.Load("Atlas/4_InGame/Effect", typeof(UIAtlas)) as UIAtlas;
	}

	/// <summary>
	/// Sets the scroll limits so the board can move until its far edge meets the panel edge. For
	/// example, with a 640-wide panel, 9 tiles of 70 (630) and self x of 0, the bottom-right x is 0
	/// - 630 + 640 = 10. The top-left limit stays at the origin. Call it after MakeTileData and
	/// LoadTilePrefab so the counts and sizes are current.
	/// </summary>
	public void Initialize_MapScroll()
	{
		// Requires a UIPanel on the parent object.
		UIPanel	kParentUIPanel	= transform.parent.GetComponent<UIPanel>();
		Vector2 vec2PanelSize	= kParentUIPanel.GetViewSize();

		Vector3	vBottomRight	= new Vector3();
		Vector3	vTopLeft			= new Vector3(0, 0, 0);
		
		Vector3	vSelfPos			= transform.localPosition;
		vBottomRight.x					= vSelfPos.x -(TileWidth * m_xTile) + vec2PanelSize.x;
		vBottomRight.y					= vSelfPos.y -(TileHeight * m_yTile) + vec2PanelSize.y;

		Initialize(vBottomRight, vTopLeft, this.transform);
	}

	private void Update()
	{
		// While a popup is open, the scroll and touch update is skipped entirely.
		if(CDialogUI.IsPopupOpend)
		{
			return;	
		}
		
		if(base.OnUpdate())
		{
			return;
		}
	}
	
	/// <summary>
	/// The mouse and touch overrides use the same gate: input reaches the scroll base only when the
	/// game is unpaused and in a playing state.
	/// </summary>
	protected override bool UpdateMouse()
	{
		if(CSingletonObj<CGameMgr>.Inst.IsPauseGame)
		{
			return false;
		}
		
		if(IsGammingState() == false)
		{
			return false;
		}
		return base.UpdateMouse();
	}
	
	protected override bool UpdateTouch()
	{
		if(CSingletonObj<CGameMgr>.Inst.IsPauseGame)
		{
			return false;
		}
		
		if(IsGammingState() == false)
		{
			return false;
		}
		return base.UpdateTouch();
	}
	
	/// <summary>
	/// The order matters. Old tiles are destroyed before the new dimensions are read, MakeMap needs
	/// those dimensions, the scroll bounds need both the count and the tile size, and the
	/// fall-animal manager receives a fully built map.
	/// </summary>
	public void InitializeGame() 
	{
		this.transform.localPosition = m_vOriMapPos;
		
		RemoveAllTile();
		MakeTileData();
		MakeMap();
		Initialize_MapScroll();
		
		m_kFallAnimalMgr.Initialize(this);
	}
	
	/// <summary>
	/// Clears the long-press flag at the start of every touch, so a later tile click is accepted
	/// unless something sets the flag again.
	/// </summary>
	protected override bool OnTouch_Began(Vector3 vPos)
	{
		base.OnTouch_Began(vPos);
		
		m_fClickedTime = Time.fixedTime;
		m_bLongPressed = false;
		
		return true;
	}
	
	protected override bool OnTouch_Moved(Vector3 vPos)
	{
		return base.OnTouch_Moved (vPos);
	}

	/// <summary>
	/// Plays the HUD scroll pointer on every touch end, then lets the base class finish the touch.
	/// </summary>
	protected override bool OnTouch_Ended(Vector3 vPos)
	{
		m_kGameScene.HudUI.PlayTileScrollPointer();
		
		m_fClickedTime = Time.fixedTime;
		
		return base.OnTouch_Ended (vPos);
	}
	
	/// <summary>
	/// MakeMap indexes MapInfo.m_listTile with these counts, so they must match that list's
	/// dimensions.
	/// </summary>
	public void MakeTileData() 
	{
		m_xTile = CSingletonObj<CGameMgr>.Inst.MapInfo.TileNumX;
		m_yTile = CSingletonObj<CGameMgr>.Inst.MapInfo.TileNumY;
		m_MaxMineCount = CSingletonObj<CGameMgr>.Inst.MapInfo.MaxMineCount;
	}
	
	/// <summary>
	/// Returns false without building anything if the prefab fails to load. Each cell is
	/// instantiated under the map, given the map's scale, positioned, wired to OnTileClick, bound
	/// to its logic tile, given the mine image and stage colour, and drawn. Rows are appended, so
	/// m_listTile must be empty first, which RemoveAllTile ensures in InitializeGame.
	/// </summary>
	public bool MakeMap()
	{
		if(!LoadTilePrefab())
		{
			return false;
		}
		
		int iCurStageId = GameInfo.CurStageIdx;
		string strMineImageName = GameInfo.GetMineImageName();
		CAssStageTileColorPos kAssStageTileColorPos = CSingletonObj<CAssMgr>.Inst.GetAssStageTileColorPos(iCurStageId);
		
		int nTileOrder = 0;
		List<CTileNo []> listTileNos = CSingletonObj<CGameMgr>.Inst.MapInfo.m_listTile;
		for(int nTileY = 0; nTileY < m_yTile; nTileY++)
		{
			CTileUI [] aTileUI = new CTileUI[m_xTile];
			
			for(int nTileX = 0; nTileX < m_xTile; nTileX++)
			{
				// Row-major index used for the stage colour lookup. For example, x=2, y=1 on a
				// 9-wide grid gives 11.
				nTileOrder = nTileX + (nTileY * m_xTile);
				
				CTileNo	kTileNo = listTileNos[nTileY][nTileX];
				
				GameObject goTile = Instantiate(m_goTilePrefab);
				
				aTileUI[nTileX] = goTile.GetComponent<CTileUI>();
				aTileUI[nTileX].transform.parent = transform;
				aTileUI[nTileX].transform.localScale = transform.localScale;
				// Columns step right and rows step down from the offset. With offset (-280, 280)
				// and 70-pixel tiles, tile (2,1) lands at (-140, 210) with z 0.
				aTileUI[nTileX].transform.localPosition = new Vector3(this.m_vTileOffset.x + (TileWidth * nTileX), this.m_vTileOffset.y - (TileHeight * nTileY));
				aTileUI[nTileX].SetItemAtlas(m_kItemEffectAtlas);

				aTileUI[nTileX].SetBtnClicked_Callback(OnTileClick);

				aTileUI[nTileX].SetTileInfo(kTileNo);
				
				aTileUI[nTileX].SetMineImage(strMineImageName);
				int	iImageIdx = kAssStageTileColorPos.GetColorIdx(nTileOrder);
				// Index 0 keeps the prefab's own sprite.
				if(iImageIdx != 0)
				{
					aTileUI[nTileX].m_imgTile.spriteName = DSTR_STAGETILE + iImageIdx;
				}
				
				// First draw uses the reveal argument off, the same value the reading glass
				// restores when it ends.
				aTileUI[nTileX].PrintTile(false);
			}
			
			m_listTile.Add(aTileUI);
		}

		return true;
	}
	
	/// <summary>
	/// After the guards, a first touch is spent on a free slot-2 reveal, and a selected slot item
	/// is used on the tile. Otherwise the tile's state decides the handler, and only on that path
	/// is the end-of-game check made.
	/// </summary>
	protected void OnTileClick(CTileUI kTileUI)
	{
		if(CDialogUI.IsPopupOpend)
		{
			return;
		}
		
		if(!IsGammingState())
		{
			return;
		}

		if(CSingletonObj<CGameMgr>.Inst.IsPauseGame)
		{
			return;
		}
		
		// 리피트로 첫번째 팝업이 그대로 올라가는 이슈처리
		if(IsUsedFlagByLongPress())
		{
			return;
		}

		// 강제진행 튜토
		if(CSingletonObj<CGameMgr>.Inst.GetGameScene().ForceTutoDlg != null)
		{
			CSingletonObj<CGameMgr>.Inst.GetGameScene().ForceTutoDlg.OnClick_CorrectBox();
		}
		
		// OnUseSlotItem reads IsFirstTouch as its free flag, so this reveal costs no cash. The
		// slot selection is then cleared.
		if(GameInfo.IsFirstTouch)
		{
			OnUseSlotItem((int)CGameInfo.EITEMSLOT.SLOT_2, kTileUI);
			
			CSingletonObj<CGameMgr>.Inst.GameInfo.SetSelectedSlot(0);
		}
		else if(GameInfo.IsUsingSlotItem)
		{
			// Slot 0 means no item. The selection is cleared even when no item was used.
			if(GameInfo.SelectedSlotIdx > 0)
			{
				OnUseSlotItem(GameInfo.SelectedSlotIdx, kTileUI);
			}
			
			CSingletonObj<CGameMgr>.Inst.GameInfo.SetSelectedSlot(0);
		}
		else
		{
			// Closed and flagged tiles share one handler, which tells them apart.
			if(kTileUI.TileInfo.TileState == (int)CTileNo.ETILESTATE.eClosed
				|| kTileUI.TileInfo.TileState == (int)CTileNo.ETILESTATE.eFlaged)
			{
				OnTileClick_ClosedBlock(kTileUI);
			}
			else if(kTileUI.TileInfo.TileState == (int)CTileNo.ETILESTATE.eOpened)
			{
				OnTileClick_Emptyed(kTileUI);
			}

			//스테이지종료 처리
			if(GameInfo.CheckGammingState())
			{
				Invoke("Callback_SetGameResult", 1.0f);
			}
		}
	}

	private void Callback_SetGameResult()
	{
		m_kGameScene.GamePlayFSM.SetState((int)CGamePlayFSM.EPLAYSTATE.eERSULT);
	}

	/// <summary>
	/// On a flagged tile, the flag is removed. On a closed tile, flag mode places a flag, while
	/// normal mode crashes a normal block or triggers a mine. A wall falls through both branches to
	/// the wall-remover check.
	/// </summary>
	private void OnTileClick_ClosedBlock(CTileUI kTileUI)
	{
		CTileNo kTileNo = kTileUI.TileInfo;
		if(kTileNo.TileState == (int)CTileNo.ETILESTATE.eFlaged)
		{
			// MapInfo.DoStickFlag decides the logical change. The bool here only picks the
			// animation direction.
			DoStickFlagUI(kTileUI, false);
			
			//신규미션에서 플레그가 놓이는것은 몬스터 탈출이다.
			if(CSingletonObj<CGameMgr>.Inst.MissionInfo.IsMissionType(CAssMission.EMISSIONTYPE.eFallAnimal))
			{
				// In the falling-animal mission, removing a flag also moves the animal and
				// refreshes the mission score.
				m_kFallAnimalMgr.FallAnimalMove(kTileUI);
				m_kGameScene.HudUI.PrintMissionScoreValue();
			}
		}
		else
		{			
			if(!GameInfo.IsUseFlag)
			{
				if(kTileNo.TileType == (int)CTileNo.ETILETYPE.eNormal)
				{	
					// MapInfo fills this list with every tile the crash opened. Each one is
					// matched to its UI tile through m_x and m_y.
					List<CTileNo> listCrashedTileNos = new List<CTileNo>();
					CSingletonObj<CGameMgr>.Inst.MapInfo.DoCrashTileBlock(kTileNo, ref listCrashedTileNos);
					
					//로직상에서 오픈된 타일들 찾기(UI 객체들을 담자)
					List<CTileUI>	listCrashedTileUIs = new List<CTileUI>();
					for(int i = 0; i < listCrashedTileNos.Count; i++)
					{
						CTileUI	kCrashedTileUI = GetTileUI(listCrashedTileNos[i].m_x, listCrashedTileNos[i].m_y);
						listCrashedTileUIs.Add(kCrashedTileUI);
					}
					
					//열린 타일이 있으면 오픈애니 구현
					if(listCrashedTileNos.Count > 0)
					{
						PlayAnimationCover(listCrashedTileUIs);
						// A combo step of 1 is added, along with the number of tiles opened by
						// this crash.
						GameInfo.AddComboCount(1, listCrashedTileNos.Count);
						CSingletonObj<CGameMgr>.Inst.MissionInfo.AddOpenedTileCount(listCrashedTileNos.Count);
						
						m_kGameScene.HudUI.PlayComboTextAnimation();
						PrintScore();
					}
					
					// The animal moves on every normal-block crash, including crashes that open
					// nothing.
					m_kFallAnimalMgr.FallAnimalMove(kTileUI);
					
					listCrashedTileUIs.Clear();
					listCrashedTileNos.Clear();
					
					SetAddTouchCount(1);
				}
				else if(kTileNo.TileType == (int)CTileNo.ETILETYPE.eMine)
				{
                    // A shield item is checked before a shield pet. Both return before MineClick,
                    // so IsMineCrashed stays unchanged and the wall check is skipped.
                    if (GameInfo.IsExistShieldItem())
					{
						OnOutItemUsed(GameInfo.FindOutItem((int)CItem.EOUTITEM.SHIELD), kTileUI);
						return;
					}

					// A shield pet is only checked when there is no shield item. A temporary shield
					// item stands in for it, and the true flag skips the out-item
					// bookkeeping.
					if(GameInfo.IsExistShieldPet())
					{
						GameInfo.OnUsePetItemFunc((int)CAssItem.EItemType.eItem_Shield);
						
						CItem	kShieldPetItem = new CItem((int)CItem.EOUTITEM.SHIELD, 0);
						OnOutItemUsed(kShieldPetItem, kTileUI, true);
						return;
					}
					
					// With no protection left, MapInfo handles the mine, every tile is redrawn and
					// the crash flag is set for the game flow to read.
					CSingletonObj<CGameMgr>.Inst.MapInfo.MineClick(kTileNo);
					CSingleton<CSoundMgr>.Inst.SetSFX(31);
					
					PrintTileAll();
					
					GameInfo.IsMineCrashed = true;
					return;
				}
			}
			else
			{
				DoStickFlagUI(kTileUI, true);
			}
			
			//플레그 나쁜 벽 제거 한방
			if(kTileNo.TileType == (int)CTileNo.ETILETYPE.eWall)
			{
				ProcessWallRemoverItem(ref kTileUI, ref kTileNo);
			}
		}
	}

	/// <summary>
	/// Asks MapInfo to toggle the flag, then redraws all tiles and the flag count. The animation
	/// plays only when MapInfo reports a drawable change, unless a self-flag mission holds a saved
	/// flag item with a count below zero or the tile is a wall. The sound plays in every case.
	/// </summary>
	public void DoStickFlagUI(CTileUI kTileUI, bool bStick)
	{
		CTileNo kTileNo = kTileUI.TileInfo;
		bool bDrawStick = CSingletonObj<CGameMgr>.Inst.MapInfo.DoStickFlag(kTileNo);
		
		PrintTileAll();
		m_kGameScene.HudUI.PrintFlagCount();

		bool bSkipFlagAni = false;
		CMissionInfo kMissionInfo = CSingletonObj<CGameMgr>.Inst.MissionInfo;
		if(kMissionInfo.IsMissionType(CAssMission.EMISSIONTYPE.eSelfFlag))
		{
			if(kMissionInfo.m_kFieldSaveItems.ContainsKey(CMissionInfo.DITEMID_FLAG))
			{
				CItem kTempItem = kMissionInfo.m_kFieldSaveItems[CMissionInfo.DITEMID_FLAG];
				if(kTempItem != null && kTempItem.m_nCount < 0)
				{
					bSkipFlagAni = true;
				}
			}
		}

        if (kTileUI.TileInfo.TileType == (int)CTileNo.ETILETYPE.eWall)
		{
			bSkipFlagAni = true;
		}

		//에니메이션
		if(!bSkipFlagAni && bDrawStick)
		{
			kTileUI.PlayFlagAnimation(bStick);
		}
		CSingleton<CSoundMgr>.Inst.SetSFX(11);
	}

	private void ProcessWallRemoverItem(ref CTileUI kTileUI, ref CTileNo kTileNo)
	{
		CMissionInfo kMissionInfo = CSingletonObj<CGameMgr>.Inst.MissionInfo;
		// Field save item 25 is read as the wall-remover stock. Each use takes one from its count.
		CItem kWallRemover = kMissionInfo.GetFieldSaveItem(25);
		if(kWallRemover != null && kWallRemover.m_nCount > 0)
		{
			CEffectMgr	kEffectMgr	= m_kGameScene.EffectMgr;
			CSpineEffect kSpineEffect = kEffectMgr.PlayEffect(CEffectMgr.DEFFECTID_WALLREMOVE, kTileUI.m_imgBg.transform, false);
			// The repaint waits half the effect length. For example, a 1.2 s animation gives a 0.6
			// s delay.
			float fDelay = kSpineEffect.GetAnimationLength() / 2;
			// Started by string name, so the coroutine's name and its single float argument must
			// stay as they are.
			StartCoroutine("EndEffect_WallRemove", fDelay);
			
			kWallRemover.m_nCount--;
			CSingletonObj<CGameMgr>.Inst.MissionInfo.AddOpenedTileCount(1);
			
			// The logic tile becomes an opened normal tile at once, but the screen only shows it
			// when the coroutine calls PrintTileAll.
			kTileNo.TileType = (int)CTileNo.ETILETYPE.eNormal;
			kTileNo.TileState = (int)CTileNo.ETILESTATE.eOpened;
			CSingleton<CSoundMgr>.Inst.SetSFX(25);
		}
		else
		{
			CSingleton<CSoundMgr>.Inst.SetSFX(10);
		}
	}

	/// <summary>
	/// Redraws the board after the delay so the wall vanishes mid-effect, then plays the effect's
	/// configured sound.
	/// </summary>
	private IEnumerator EndEffect_WallRemove(float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		PrintTileAll();
		
		//사운드
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(CEffectMgr.DEFFECTID_WALLREMOVE);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	/// <summary>
	/// Indexed [y][x] with no bounds check, so coordinates outside the grid throw.
	/// </summary>
	public CTileUI GetTileUI(int x, int y)
	{
		return m_listTile[y][x];
	}
	
	/// <summary>
	/// Handles only normal opened tiles. A field item on the tile takes priority. A tile with zero
	/// neighbouring mines toggles flag mode. Any other number tries to open its neighbours through
	/// the flags, and a failure is treated as a mine hit.
	/// </summary>
	public void OnTileClick_Emptyed(CTileUI kTileUI)
	{
		CTileNo kTileNo = kTileUI.TileInfo;
		if(kTileNo.TileType != (int)CTileNo.ETILETYPE.eNormal)
		{
			return;
		}
		
		//아이템 처리
		if(OnFieldItemClicked(kTileUI))
		{
			return;
		}

		//처리: 숫자가 0인 블럭을 구현
		if(kTileNo.MineCount == 0)
		{
			//플레그명령 토글
			CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
			m_kGameScene.HudUI.SetUseFlagToggle(!kGameInfo.IsUseFlag);
		
			return;
		}
		else
		{
			List<CTileNo> listCrashedTileNos = new List<CTileNo>();
			// A false result means the flag arrangement led to a mine. The list still carries the
			// tiles involved, which the shield handling scans for mines.
			if(!CSingletonObj<CGameMgr>.Inst.MapInfo.DoCrashTileBlockInFlag(kTileNo, ref listCrashedTileNos))
			{
				// If a shield absorbed the hit, the method returns here without counting a touch.
				if(!OnTileClickEmptyed_MineClicked(kTileNo, ref listCrashedTileNos))
				{
					return;
				}
			}
			else
			{
				//로직상에서 오픈된 타일들 찾기(UI 객체들을 담자)
				List<CTileUI> listCrashedTileUIs = new List<CTileUI>();
				for(int i = 0; i < listCrashedTileNos.Count; i++)
				{
					CTileUI	kCrashedTileUI = GetTileUI(listCrashedTileNos[i].m_x, listCrashedTileNos[i].m_y);
					listCrashedTileUIs.Add(kCrashedTileUI);
				}
				
				//열린 타일이 있으면 오픈애니 구현
				if(listCrashedTileNos.Count > 0)
				{
					PlayAnimationCover(listCrashedTileUIs);
					GameInfo.AddComboCount(1, listCrashedTileNos.Count);
					CSingletonObj<CGameMgr>.Inst.MissionInfo.AddOpenedTileCount(listCrashedTileNos.Count);

					m_kGameScene.HudUI.PlayComboTextAnimation();

					m_kFallAnimalMgr.FallAnimalMove(kTileUI);
				}
				else
				{
					m_kFallAnimalMgr.FallAnimalMove(kTileUI);
					
					// When nothing opened, the combo breaks unless an item, or failing that a pet,
					// protects it. Either protection returns before the touch count and score
					// refresh.
					if(GameInfo.IsExistComboDefenceItem())
					{
						OnOutItemUsed(GameInfo.FindOutItem((int)CItem.EOUTITEM.COMBO_DEFENCE), kTileUI);
						return;
					}

					// 콤보 지키기 팻
					if(GameInfo.IsExistComboDefencePet())
					{
						GameInfo.OnUsePetItemFunc((int)CAssItem.EItemType.eItem_DefenceComobFailed);
						
						CItem	kDefenceComboPetItem = new CItem((int)CItem.EOUTITEM.COMBO_DEFENCE, 0);
						OnOutItemUsed(kDefenceComboPetItem, kTileUI, true);
						return;
					}
					
					GameInfo.ClearComboCount();
					CSingletonObj<CGameMgr>.Inst.MissionInfo.ResetMissionValue((int)CAssMissionCondition.ETYPE.eComboCount);
					CSingleton<CSoundMgr>.Inst.SetSFX(9);
				}
				
				// The touch is counted and the score shown both when tiles opened and when the
				// combo was reset.
				SetAddTouchCount(1);
				PrintScore();
			}
		}
	}
	
	/// <summary>
	/// With a shield item, the shield effect plays once on every mine tile in the list, and false
	/// is returned so the caller stops. Without one, the mine is applied, the board redrawn, the
	/// crash flag set and true returned.
	/// </summary>
	public bool OnTileClickEmptyed_MineClicked(CTileNo kTileNo, ref List<CTileNo>	rCrashedTileNos)
	{
		if(GameInfo.IsExistShieldItem())
		{
			CTileUI	kMineTileUI = null;
			for(int i = 0; i < rCrashedTileNos.Count; i++)
			{
				CTileNo kCrashedTileNo = rCrashedTileNos[i];
				if(kCrashedTileNo.TileType == (int)CTileNo.ETILETYPE.eMine)
				{
					kMineTileUI = GetTileUI(kCrashedTileNo.m_x, kCrashedTileNo.m_y);
					OnOutItemUsed(GameInfo.FindOutItem((int)CItem.EOUTITEM.SHIELD), kMineTileUI);
				}
			}

			return false;
		}
		
		CSingletonObj<CGameMgr>.Inst.MapInfo.MineClick(kTileNo);
		
		PrintTileAll();
		GameInfo.IsMineCrashed = true;
		return true;
	}
	
	/// <summary>
	/// Also fixes the tile spacing from the prefab's UISprite, so the prefab must carry that
	/// component.
	/// </summary>
	public bool LoadTilePrefab()
	{
		m_goTilePrefab = Resources.Load(DTILE_PREFAB) as GameObject;
		if(m_goTilePrefab == null)
		{
			return false;
		}
		
		UISprite kTileSprite = m_goTilePrefab.GetComponent<UISprite>();
		m_tileW = kTileSprite.width;
		m_tileH = kTileSprite.height;
		
		return true;
	}

	/// <summary>
	/// Redraws every built tile with the test flag, then refreshes the mission value and the score.
	/// </summary>
	public void PrintTileAll()
	{
		for(int i = 0; i < m_listTile.Count; i++)
		{
			CTileUI[] rTileUIs = m_listTile[i];
			for(int j = 0; j < rTileUIs.Length; j++)
			{				
				rTileUIs[j].PrintTile(m_isTileShowTest);
			}
		}
		m_kGameScene.HudUI.PrintMissionScoreValue();
		PrintScore();
	}
	
	/// <summary>
	/// Walls are drawn at once, and every other tile plays its close animation. The delay comes
	/// from its row-major order, so most tiles of a 9x9 board fall in the widest delay band.
	/// </summary>
	public void PlayAnimationTileCoverAll()
	{
		for (int nTileY = 0; nTileY < m_yTile; nTileY++)
		{
			for(int nTileX = 0; nTileX < m_xTile; nTileX++)
			{
				int	nTileOrder = nTileX + (nTileY * m_xTile);
				
				CTileUI	kTileUI = m_listTile[nTileY][nTileX];
				CTileNo	kTileNo = kTileUI.TileInfo;
				if(kTileNo.TileType == (int)CTileNo.ETILETYPE.eWall)
				{
					kTileUI.PrintTile(false);
				}
				else
				{
					float	fDelay = GetDelayTimeByOrder(nTileOrder);
					kTileUI.PlayAnimationTileClose(fDelay);
				}
			}
		}
	}
	
	/// <summary>
	/// Delays follow list position, so tiles earlier in MapInfo's crash list tend to open sooner.
	/// One tile plays one sound, more than one plays another, and an empty list plays none.
	/// </summary>
	public void PlayAnimationCover(List<CTileUI> rCrashedTiles)
	{
		for(int i = 0; i < rCrashedTiles.Count; i++)
		{
			float	fDelay = GetDelayTimeByOrder(i);
			rCrashedTiles[i].PlayAnimationTileOpen(fDelay);
		}			

		if(rCrashedTiles.Count == 1)
		{
			CSingleton<CSoundMgr>.Inst.SetSFX(7);
		}
		else if(rCrashedTiles.Count > 1)
		{
			CSingleton<CSoundMgr>.Inst.SetSFX(8);
		}
	}

	/// <summary>
	/// Returns a random delay in seconds whose ceiling grows with order. Order 0 gives 0.005.
	/// Orders 1 to 2 use Range(1,100), which excludes its upper bound, giving 0.001 to 0.099.
	/// Orders 3 to 5 give up to 0.299, 6 to 9 up to 0.599, and 10 and above up to 0.999. Negative
	/// orders fall into the 0.299 band.
	/// </summary>
	public float GetDelayTimeByOrder(int nTileOrder)
	{
		float	fDelay = 0.005f;
		
		if(nTileOrder == 0)
		{
			return fDelay;
		}

		int iRange = 1;
		if(nTileOrder > 0 && nTileOrder < 3)
		{
			iRange = UnityEngine.Random.Range(1, 100);
		}
		else if(nTileOrder < 6)
		{
			iRange = UnityEngine.Random.Range(1, 300);
		}
		else if(nTileOrder < 10)
		{
			iRange = UnityEngine.Random.Range(1, 600);
		}
		else
		{
			iRange = UnityEngine.Random.Range(1, 1000);
		}

		fDelay = (float)iRange / 1000.0f;
		
		return fDelay;
	}

	/// <summary>
	/// Linear variant at 20 ms per step. For example, order 5 gives 0.1 s, and order 0 gives 0.005.
	/// </summary>
	public float GetDelayTimeByOrder2(int nTileOrder)
	{
		float	fDelay = 0.005f;
		int		iTileOrderDelayBase = 20;

		if(nTileOrder == 0)
		{
			return fDelay;
		}

		int	iResult = iTileOrderDelayBase * nTileOrder;

		fDelay = (float)iResult / 1000.0f;
		return fDelay;
	}

	/// <summary>
	/// Destroys every tile object, skipping null rows, and then clears the list so MakeMap can
	/// append from row 0.
	/// </summary>
	public void RemoveAllTile()
	{
		for(int i = 0; i < m_listTile.Count; i++)
		{
			CTileUI[] rTileUIs = m_listTile[i];
			if(rTileUIs == null)
			{
				continue;
			}
			
			for(int j = 0; j < rTileUIs.Length; j++)
			{
				DestroyObject(rTileUIs[j].gameObject);
			}
		}
		
		m_listTile.Clear();
	}

	public void PrintScore()
	{
		CHudUI kHudUI = m_kGameScene.HudUI;
		kHudUI.PrintComboNumber();
		kHudUI.PrintScore();
	}

	/// <summary>
	/// Size 1 redraws only the given tile and returns its own coordinates. Larger sizes redraw a
	/// square and return the value from ShowOpenedTilesOnCenter.
	/// </summary>
	public Vector3	ShowOpenedTiles(int xPos, int yPos, int nSize, bool bOpenShow)
	{
		if(nSize == 1)
		{
			ShowOpenedTilesOne(xPos, yPos, bOpenShow);
			Vector3	vRetValue = new Vector3(xPos, yPos, 0);
			return vRetValue;
		}
		else
		{
			return ShowOpenedTilesOnCenter(xPos, yPos, nSize, nSize, bOpenShow);
		}		
	}

	private void ShowOpenedTilesOne(int xPos, int yPos, bool bOpenShow)
	{
		CTileUI	kTileUI = GetTileUI(xPos, yPos);
		if(kTileUI)
		{
			kTileUI.PrintTile(bOpenShow);
		}		
	}

	/// <summary>
	/// The start is the position minus size % 2, which is one to the left and above for odd sizes.
	/// It is then clamped to 0 and to the grid size minus the square size. For example, x=8, size 3
	/// on a 9-wide grid starts at 7, and because 10 &gt;= 9 it moves to 6, covering columns 6 to 8.
	/// </summary>
	private Vector3	ShowOpenedTilesOnCenter(int xPos, int yPos, int xSize, int ySize, bool bOpenShow)
	{
		int	yStartIdx = yPos - (ySize % 2);
		int	xStartIdx = xPos - (xSize % 2);
		if(xStartIdx < 0)
		{
			xStartIdx = 0;
		}
		if(yStartIdx < 0)
		{
			yStartIdx = 0;
		}
		if((xStartIdx + xSize) >= m_xTile)
		{
			xStartIdx = m_xTile - xSize;
		}
		if((yStartIdx + ySize) >= m_yTile)
		{
			yStartIdx = m_yTile - ySize;
		}
		
		for(int y = yStartIdx; y < (yStartIdx + ySize); y++)
		{
			for(int x = xStartIdx; x < (xStartIdx + xSize); x++)
			{
				CTileUI	kTileUI = GetTileUI(x, y);
				if(kTileUI)
				{
					kTileUI.PrintTile(bOpenShow);
				}
			}
		}

		// Start + 1 is the middle cell of a 3-wide square. Callers place the item effect on that
		// cell.
		Vector3	vRetValue = new Vector3(xStartIdx+1, yStartIdx+1, 0);
		return vRetValue;
	}

	/// <summary>
	/// Slot 1 is always paid. Slot 2 is free on the first touch, which also adds one touch count.
	/// Other slot values do nothing.
	/// </summary>
	public void OnUseSlotItem(int iSlot, CTileUI kTileUI)
	{
		if(iSlot == (int)CGameInfo.EITEMSLOT.SLOT_1)
		{
			OnUseSlotItem_ReadingGlass1(kTileUI, false);
		}
		else if(iSlot == (int)CGameInfo.EITEMSLOT.SLOT_2)
		{
			bool bFree = GameInfo.IsFirstTouch;
			OnUseSlotItem_ReadingGlass2(kTileUI, bFree);
			
			if(bFree)
			{
				GameInfo.AddTouchCount(1);
			}
		}
	}

	/// <summary>
	/// Reveals the tapped tile when cash covers the store price. The price is deducted locally and
	/// the use is reported to the server, and the coroutine hides the tile again after the item's
	/// keep time. With too little cash, a string-table message offers the shop.
	/// </summary>
	public void OnUseSlotItem_ReadingGlass1(CTileUI kTileUI, bool bFree)
	{
		CSaveInfo kSaveInfo = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		CAssStore kAssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore((int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot1);
		if(kSaveInfo.m_nCash >= kAssStore.m_nPrice || bFree)
		{
			if(!bFree)
			{
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash -= kAssStore.m_nPrice;				
				CSingletonObj<CGameMgr>.Inst.SendToServer_InGameItemUse((int)CGameInfo.EITEMSLOT.SLOT_1);
			}
			
			CTileNo kTileNo = kTileUI.TileInfo;
			int	iSize = 1;
			Vector3 vCenterPos = ShowOpenedTiles(kTileNo.m_x, kTileNo.m_y, iSize, true);
			CTileUI	kCenterTileUI = GetTileUI((int)vCenterPos.x, (int)vCenterPos.y);
			if(kCenterTileUI == null)
			{
				kCenterTileUI = kTileUI;
			}
			CAssItem kAssItem = CSingletonObj<CAssMgr>.Inst.GetAssItem(CItemSlotUI.DITEMID_READINGGLASS1);
			m_kGameScene.EffectMgr.PlayEffect(kAssItem.m_nEffectId, kCenterTileUI.transform, false);

			CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
			CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
			
			// Boxed into one array because a coroutine started by name takes a single argument.
			// The element types must be float, int, int and int to match the unboxing casts.
			object[] param = {kAssItem.m_fKeepTime, kTileNo.m_x, kTileNo.m_y, iSize};
			StartCoroutine("EnumCallback_ReadingGlass", param);			
		}
		else
		{
			string strMsg = _STR.GetString(105);
			CSingletonObj<_MsgBoxUI>.Inst.OpenUI(_MsgBoxUI.EMBTYPE.MB_OKCANCEL, strMsg, transform.parent, CallBackMsgBox_ShortOfCashSlotItem);
		}
	}

	/// <summary>
	/// Same flow as the single-tile glass, but with its own store price and item, and a 3x3 area
	/// whose effect sits on the square's middle cell.
	/// </summary>
	public void OnUseSlotItem_ReadingGlass2(CTileUI kTileUI, bool bFree)
	{
		CSaveInfo kSaveInfo = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		
		CAssStore kAssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore((int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot2);
		if(kSaveInfo.m_nCash >= kAssStore.m_nPrice || bFree)
		{
			if(!bFree)
			{
				CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash -= kAssStore.m_nPrice;				
				CSingletonObj<CGameMgr>.Inst.SendToServer_InGameItemUse((int)CGameInfo.EITEMSLOT.SLOT_2);
			}
			
			CTileNo kTileNo = kTileUI.TileInfo;
			int	iSize = 3;
			Vector3 vCenterPos = ShowOpenedTiles(kTileNo.m_x, kTileNo.m_y, iSize, true);
			CTileUI	kCenterTileUI = GetTileUI((int)vCenterPos.x, (int)vCenterPos.y);
			if(kCenterTileUI == null)
			{
				kCenterTileUI = kTileUI;
			}
			CAssItem kAssItem = CSingletonObj<CAssMgr>.Inst.GetAssItem(CItemSlotUI.DITEMID_READINGGLASS3);
			m_kGameScene.EffectMgr.PlayEffect(kAssItem.m_nEffectId, kCenterTileUI.transform, false);

			CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
			CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
			
			object[] param = {kAssItem.m_fKeepTime, kTileNo.m_x, kTileNo.m_y, iSize};
			StartCoroutine("EnumCallback_ReadingGlass", param);			
		}
		else
		{
			string strMsg = _STR.GetString(105);
			CSingletonObj<_MsgBoxUI>.Inst.OpenUI(_MsgBoxUI.EMBTYPE.MB_OKCANCEL, strMsg, transform.parent, CallBackMsgBox_ShortOfCashSlotItem);						
		}
	}

	/// <summary>
	/// Unboxing needs the exact boxed types, so a non-float keep time would throw. The same area is
	/// redrawn with reveal off, and the HUD slot is reset.
	/// </summary>
	private IEnumerator EnumCallback_ReadingGlass(object[] param)
	{
		float	fDelay	= (float)param[0];
		int		x		= (int)param[1];
		int		y		= (int)param[2];
		int		nSize	= (int)param[3];
		
		yield return new WaitForSeconds(fDelay);
		ShowOpenedTiles(x, y, nSize, false);

		m_kGameScene.HudUI.ResetItemSlot();
	}

	/// <summary>
	/// Adds to the touch count, then refreshes the HUD values that depend on it.
	/// </summary>
	public void SetAddTouchCount(int nValue)
	{
		GameInfo.AddTouchCount(nValue);
		
		CHudUI kHudUI = m_kGameScene.HudUI;
		kHudUI.PrintMissionScoreValue();
		kHudUI.PrintHeartGrade();
	}

	/// <summary>
	/// Only the normal play state and the forced tutorial state accept input. A scene not yet found
	/// by Start counts as not playing.
	/// </summary>
	public bool IsGammingState()
	{
		if(m_kGameScene == null)
		{
			return false;
		}
		
		int iCurState = m_kGameScene.GamePlayFSM.GetCurStateIndex();
		if(iCurState == (int)CGamePlayFSM.EPLAYSTATE.eGAMMING || iCurState == (int)CGamePlayFSM.EPLAYSTATE.eFORCE_TUTORIAL)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Field-item handlers share one pattern. OnFiledItemClicked_Common clears the item and plays
	/// its effect, then the effect asset's sound is played.
	/// </summary>
	public void OnFiledItemClicked_TouchLimitCountIncrease(CTileUI kTileUI, CAssItem kAssItem)
	{
		int	iEffectId = kAssItem.m_nEffectId;
		OnFiledItemClicked_Common(kTileUI, iEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(iEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_LoveDrug(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	/// <summary>
	/// Key is the only handler that skips the mission value animation.
	/// </summary>
	public void OnFiledItemClicked_Key(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, false);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_TreasureBox(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_FlagNumIncrease(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_GoldGet(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_WallRemove(CTileUI kTileUI, CAssItem kAssItem)
	{
		OnFiledItemClicked_Common(kTileUI, kAssItem.m_nEffectId, true);
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
	}

	public void OnFiledItemClicked_RestoreTileAll(CTileUI kTileUI, CAssItem kAssItem)
	{
		
	}

	public void OnFiledItemClicked_DefenceRestoreTile(CTileUI kTileUI, CAssItem kAssItem)
	{
		
	}

	/// <summary>
	/// Setting ItemId to 0 stops OnFieldItemClicked from treating the tile as an item on later
	/// taps. An effect id of 0 means no effect.
	/// </summary>
	public void OnFiledItemClicked_Common(CTileUI kTileUI, int iEffectId, bool bMissionValueAni)
	{
		kTileUI.TileInfo.ItemId = 0;
		kTileUI.PrintTile(false);
		
		if(iEffectId != 0)
		{
			CEffectMgr	kEffectMgr	= m_kGameScene.EffectMgr;
			kEffectMgr.PlayEffect(iEffectId, kTileUI.m_imgBg.transform, false);
		}

		if(bMissionValueAni)
		{	
			m_kGameScene.HudUI.MissionVaules.PlayAnimationValue1();
		}

		CHudUI kHudUI = m_kGameScene.HudUI;
		kHudUI.PrintMissionScoreValue();
	}

	/// <summary>
	/// Returns false only when the tile holds no item, so a true result ends the caller's handling
	/// even when the manager refuses the item.
	/// </summary>
	public bool OnFieldItemClicked(CTileUI kTileUI)
	{
		if(kTileUI.TileInfo.ItemId == 0)
		{
			return false;
		}
			
		if(!CSingletonObj<CGameMgr>.Inst.OnFiledItemClicked_ItemInfo(kTileUI.TileInfo.ItemId))
		{
			return true;
		}
			
		//게임아이템에 따른 처리
		CAssItem kAssItem = CSingletonObj<CAssMgr>.Inst.GetAssItem(kTileUI.TileInfo.ItemId);
		switch(kAssItem.m_nItemType)
		{
		case (int)CAssItem.EItemType.eItem_TouchLimitIncrease:	OnFiledItemClicked_TouchLimitCountIncrease(kTileUI, kAssItem);	break;
		case (int)CAssItem.EItemType.eItem_Key:		OnFiledItemClicked_Key(kTileUI, kAssItem);						break;
		case (int)CAssItem.EItemType.eItem_TreasureBox:		OnFiledItemClicked_TreasureBox(kTileUI, kAssItem);				break;
		case (int)CAssItem.EItemType.eItem_LoveDrug:	OnFiledItemClicked_LoveDrug(kTileUI, kAssItem);					break;
		case (int)CAssItem.EItemType.eItem_FlagNumIncrease:	OnFiledItemClicked_FlagNumIncrease(kTileUI, kAssItem);			break;
		case (int)CAssItem.EItemType.eItem_WallRemove:	OnFiledItemClicked_WallRemove(kTileUI, kAssItem);				break;
		case (int)CAssItem.EItemType.eItem_GoldGet:	OnFiledItemClicked_GoldGet(kTileUI, kAssItem);					break;
		case (int)CAssItem.EItemType.eItem_RestoreTileALL:		OnFiledItemClicked_RestoreTileAll(kTileUI, kAssItem);			break;
		case (int)CAssItem.EItemType.eItem_DefenceRestoreTile:		OnFiledItemClicked_DefenceRestoreTile(kTileUI, kAssItem);		break;
		}
		
		return true;
	}

	/// <summary>
	/// Pet protection passes isUsedPet as true, which skips the manager's out-item bookkeeping. The
	/// effect is then chosen by the item's type.
	/// </summary>
	public bool OnOutItemUsed(CItem kItem, CTileUI kTileUI, bool isUsedPet = false)
	{
		if(!isUsedPet)
		{
			CSingletonObj<CGameMgr>.Inst.OnItmeUsed_OutItemInfo(kItem.m_iID);
		}
		
		switch(kItem.m_iType)
		{
		case (int)CAssItem.EItemType.eItem_DefenceComobFailed:	OnOutItemUsed_DefenceComobFailed(kItem, kTileUI);	break;
		case (int)CAssItem.EItemType.eItem_IncreaseScore:	OnOutItemUsed_IncreaseScore(kItem, kTileUI);		break;
		case (int)CAssItem.EItemType.eItem_Shield:	OnOutItemUsed_Shield(kItem, kTileUI);				break;
		case (int)CAssItem.EItemType.eItem_ComobStart10:		OnOutItemUsed_ComobStart10(kItem, kTileUI);			break;
		}
		
		return true;
	}
	
	public bool OnOutItemUsed_DefenceComobFailed(CItem kItem, CTileUI kTileUI)
	{
		CAssItem kAssItem = kItem.GetAssetItem();
		m_kGameScene.EffectMgr.PlayEffect(kAssItem.m_nEffectId, kTileUI.transform, false);
		
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
		return true;
	}

	public bool OnOutItemUsed_IncreaseScore(CItem kItem, CTileUI kTileUI)
	{
		return true;
	}
	
	public bool OnOutItemUsed_Shield(CItem kItem, CTileUI kTileUI)
	{	
		// The shield effect comes from the current world's hide item, not from the passed item.
		int iHideItemId = GameInfo.GetHideItemIdForWorld();
		CAssItem kAssItem = CSingletonObj<CAssMgr>.Inst.GetAssItem(iHideItemId);
		m_kGameScene.EffectMgr.PlayEffect(kAssItem.m_nEffectId, kTileUI.transform, false);
		
		CAssEffect kAssEffect = CSingletonObj<CAssMgr>.Inst.GetAssEffect(kAssItem.m_nEffectId);
		CSingleton<CSoundMgr>.Inst.SetSFX(kAssEffect.m_iSoundId);
		return true;
	}

	public bool OnOutItemUsed_ComobStart10(CItem kItem, CTileUI kTileUI)
	{
		return true;
	}
	
	/// <summary>
	/// OK opens the shop dialog. Either button resets the in-game item slot.
	/// </summary>
	void CallBackMsgBox_ShortOfCashSlotItem(_MsgBoxUI.EBTNTYPE eType)
	{
		// yes
		if(eType == _MsgBoxUI.EBTNTYPE.OK)
		{
			m_kGameScene.ResultUI.m_ShopDlg.OpenUI();
		}
		// no
		m_kGameScene.HudUI.m_kInGameSlotUI.ResetItemSlot();
	}
}
