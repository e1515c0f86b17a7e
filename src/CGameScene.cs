/*
 * Coordinates one in-game scene. Awake makes sure the asset and game managers are initialized,
 * finds the HUD, map, result and effect components among its children, and registers itself with
 * CGameMgr; Start then begins play. GamePlayStart resets game data before the map and HUD are
 * rebuilt, then puts the play state machine into forced tutorial or ready, and Update drives that
 * machine each frame. Other code reaches the HUD, map and result dialogs through its properties.
 * Leaving goes through the loading scene with CGameMgr.NextSceneName set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CGameScene : MonoBehaviour
{
	private CGamePlayFSM m_kPlayFSM = new CGamePlayFSM();
	
	private CHudUI m_HudUI;
	private CMapView m_MapView;
    private CMapUI m_MapUI;
    private CResultUI m_ResultUI;
    private CEffectMgr m_EffectMgr;
    private CForceTutoDlg m_ForceTutoDlg;

    public CTextPopup m_TxtPopup;
    public CInGameBgUI m_InGameBgUI;

    #region COORDINATOR_FUNCTIONS
	void Awake () 
	{
        // Each manager is initialized only when not yet installed, so entering the scene again
        // does not reinitialize it.
        if (CAssMgr.Inst.IsInstalled == false)
        {
            CAssMgr.Inst.Initialize();
        }

        if (CGameMgr.Inst.IsInstalled == false)
        {
            CGameMgr.Inst.Initialize();
        }
        
        CSingleton<CSoundMgr>.Inst.SetBGM((int)CSoundMgr.EBGMID.BGM_03_INGAME, 0.6f);

        m_HudUI = GetComponentInChildren<CHudUI>();
        m_MapView = GetComponentInChildren<CMapView>();
        // The map UI is looked up under the map view, so a CMapView must exist among the children.
        m_MapUI = m_MapView.transform.GetComponentInChildren<CMapUI>();
        m_ResultUI = GetComponentInChildren<CResultUI>();
        m_EffectMgr = GetComponentInChildren<CEffectMgr>();
        
        // The scene is registered before the state machine and effect manager are initialized, so
        // their setup can already reach it through CGameMgr.
        CGameMgr.Inst.SetGameScene(this);
        m_kPlayFSM.Initialize(gameObject);
        m_EffectMgr.Initialize();        
	}


	void Start () 
	{
        GamePlayStart();
	}

    public void SetForceTuto(CForceTutoDlg ForceTutoDlg)
    {
        m_ForceTutoDlg = ForceTutoDlg;
    }
	
	
    public CGamePlayFSM GamePlayFSM
    {
        get { return m_kPlayFSM; }
    }
    public CHudUI HudUI
    {
        get { return m_HudUI; }
    }
	public CMapUI MapUI
    {
        get { return m_MapUI; }
    }
	public CResultUI ResultUI
    {
        get { return m_ResultUI; }
    }
    public CEffectMgr EffectMgr
    {
        get { return m_EffectMgr; }
    }
    public CForceTutoDlg ForceTutoDlg
    {
        get { return m_ForceTutoDlg; }
    }
    

    public CResultSuccessDlg ResultSuccessDlg
    {
        get { return m_ResultUI.m_ResultSuccessDlg; }
    }
    public CResultFailedDlg ResultFailedDlg
    {
        get { return m_ResultUI.m_ResultFailedDlg; }
    }
    public CResultContinueDlg ResultContinueDlg
    {
        get { return m_ResultUI.m_ResultContinueDlg; }
    }
	

    void Update()
    {
        // STATE FSM UPDATE
        if (m_kPlayFSM != null)
        {
            m_kPlayFSM.updateState();
        }


        // Android ESC Button
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Stage index 999 turns off the Escape, F2 and F3 handling.
            if (CGameMgr.Inst.GameInfo.CurStageIdx == 999)
            {
                return;
            }

            // 메시지 박스 UI가 이미 열려있을 때에는 ESC키를 막는다.
            if (CDialogUI.IsPopupOpend == true)
            {
                return;
            }

            string strMsg = _STR.GetString(267);
            // The OK/cancel box passes the pressed button to Callback_GoToMain. Cancel leaves the
            // game running.
            CSingletonObj<_MsgBoxUI>.Inst.OpenUI(_MsgBoxUI.EMBTYPE.MB_OKCANCEL, strMsg, transform, Callback_GoToMain);
            return;
        }

        
		if (Input.GetKeyUp(KeyCode.F2))
		{
            if (CGameMgr.Inst.GameInfo.CurStageIdx == 999)
            {
                return;
            }
			// F2 toggles the map's tile test display and redraws every tile. F3 restarts the
			// current stage through GamePlayStart.
			MapUI.m_isTileShowTest = !MapUI.m_isTileShowTest;
			MapUI.PrintTileAll();
        }

        if (Input.GetKeyUp(KeyCode.F3))
        {
            if (CGameMgr.Inst.GameInfo.CurStageIdx == 999)
            {
                return;
            }
            GamePlayStart();
        }
    }

    protected void Callback_GoToMain(_MsgBoxUI.EBTNTYPE eType)
    {
        if (eType == _MsgBoxUI.EBTNTYPE.OK)
        {
            CSingletonObj<_MsgBoxUI>.Inst.m_MsgBoxUI.CloseUI(false);
            // IsRestart is cleared here, while GotoMainScene takes it as an argument.
            // NextSceneName is set before the loading scene is loaded.
            CGameMgr.Inst.GameInfo.IsRestart = false;
            CGameMgr.Inst.NextSceneName = "2_SnMain";
            SceneManager.LoadScene("9_SnLoading");
        }
    }
    
    #endregion COORDINATOR_FUNCTIONS

	public void GamePlayStart()
    {
        // 게임 시작 전에 세팅하는 함수들.
		CSingletonObj<CProfile>.Inst.Begin("CGameMgr.Inst.ResetGame");
        // ResetGame runs before the map and HUD are set up. Each step is timed between a CProfile
        // Begin and End pair.
        CGameMgr.Inst.ResetGame();
		CSingletonObj<CProfile>.Inst.End(0f);
    

		CSingletonObj<CProfile>.Inst.Begin("MapUI.InitializeGame");
        MapUI.InitializeGame();
		CSingletonObj<CProfile>.Inst.End(0f);
        
        
        CSingletonObj<CProfile>.Inst.Begin("HudUI.InitializeGame");
        HudUI.InitializeGame();
		CSingletonObj<CProfile>.Inst.End(0f);
		
		
		
        if (CGameMgr.Inst.GameInfo.IsForceTuto == true)
        {
            m_kPlayFSM.SetState((int)CGamePlayFSM.EPLAYSTATE.eFORCE_TUTORIAL);
        }
        else
        {
            m_kPlayFSM.SetState((int)CGamePlayFSM.EPLAYSTATE.eREADY);
        }
    }
	
    public void OnEnter_GammingState()
    {
        HudUI.ResetItemSlot();
        // Entering play shows the fall-animal pointers and the tile scroll pointer, then resets
        // the info kept from the ready state.
        MapUI.GetFallAnimalMgr().PlayFallAnimalPointers();
        HudUI.PlayTileScrollPointer();

        CGameMgr.Inst.GameInfo.ResetInfo_AfterReadySate();
    }
    
    public void InitInGameItemSlot()
    {
        // The coroutine is started by name. Half a second later it flips the checked state of item
        // slot 2.
        StartCoroutine("Callback_InitInGameItemSlot", 0.5f);
    }
	
	IEnumerator Callback_InitInGameItemSlot(float fDelay)
	{
        yield return new WaitForSeconds(fDelay);
	
        CItemSlotUI kItemSlotUI = HudUI.m_kInGameSlotUI.GetItemSlotUI(CGameInfo.EITEMSLOT.SLOT_2);
        kItemSlotUI.SetChecked(!kItemSlotUI.IsChecked());
	}
	
	public void GamePlayEnd()
    {
        HudUI.m_TileScrollPointer.StopTileScrollPointer();
    }
    
    public void RestoreContinueGame()
    {
		// Restore MapInfo, GameInfo
        CAssStore assContinue = CAssMgr.Inst.GetAssStore((int)CAssMgr.EASSET_SHOP_ID.CONTINUE);

		// The continue price is taken from cash first. Then the state machine is reset, the saved
		// map and game data are restored, and every tile is redrawn last.
		CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash -= assContinue.m_nPrice;
		GamePlayFSM.SetState((int)(CGameMgr.Inst.GameInfo.IsForceTuto ? CGamePlayFSM.EPLAYSTATE.eFORCE_TUTORIAL : CGamePlayFSM.EPLAYSTATE.eREADY));

		CGameMgr.Inst.MapInfo.RestoreForContinueGame();
		CGameMgr.Inst.GameInfo.RestoreForContinueGame();


		MapUI.PrintTileAll();
	}
    
    public void RemoveAllObjects()
    {
        m_InGameBgUI.RemoveAllObject();
    }
    
    public void GotoMainScene(bool isRestart)
    {
        RemoveAllObjects();
        
        CGameMgr.Inst.GameInfo.IsRestart = isRestart;
        CGameMgr.Inst.NextSceneName = "2_SnMain";
        SceneManager.LoadScene("9_SnLoading");
    }

    public void ShowTextPopupMsg(string msg)
    {
        m_TxtPopup.OpenUI(msg);
    }
}
