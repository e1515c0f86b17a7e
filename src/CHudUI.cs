/*
 * Runs the in-game HUD: Awake finds the child widgets, Start initialises the item slots and scroll
 * pointer and hides the pause dialog, and InitializeGame prints stage, score, combo and flag count
 * from the game manager's GameInfo and resets the header and item slots. The pause and flag
 * toggles pass their state to the game manager but undo themselves while another popup blocks
 * input. PlayReadyStartAni plays the ready animation and, once it has run its length, switches the
 * play state machine to gaming.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CHudUI : CBaseUI
{
    public
    UIToggle m_UseFlagToggleOn;

    public
    UIToggle m_PauseToggle;

    [SerializeField]
    private
    UILabel  m_textStage;

    [SerializeField]
    private
    UILabel m_txtCombo;

    [SerializeField]
    private
    UILabel m_txtFixedCombo;

    [SerializeField]
    private
    UILabel m_txtScore;

    [SerializeField]
    private
    UILabel m_txtFlagCount;

    public
    CBaseAniPlayer  m_AniReayStart;

    public
    CPauseDlg m_PauseDlg;

    [HideInInspector]
    public
    CInGameSlotUI   m_kInGameSlotUI;

    CGameScene      m_kGameScene;

    CBaseAniPlayer      m_AniPlayerComboText;
    CBaseAniPlayer      m_AniPlayerComboTextFixed;
    CBaseAniPlayer      m_AniPlayerScoreText;

    [HideInInspector]
    public
    CTileScrollPointer  m_TileScrollPointer;

    public
    CTutorialDlg        m_kTutorialDlg;

    CHudHeaderUI        m_kHudHeaderUI;

    public
    CMissionValues  MissionVaules {
        get { return m_kHudHeaderUI.m_MissionValues; }
    }

    void Awake ()
    {
        // Requires the parent object to carry CGameScene, and the combo, fixed combo and score
        // labels to each carry a CBaseAniPlayer, which PlayComboTextAnimation plays.
        m_kGameScene                    = transform.parent.GetComponent<CGameScene>();
        m_AniPlayerComboText            = m_txtCombo.transform.GetComponent<CBaseAniPlayer>();
        m_AniPlayerComboTextFixed       = m_txtFixedCombo.transform.GetComponent<CBaseAniPlayer>();
        m_AniPlayerScoreText            = m_txtScore.transform.GetComponent<CBaseAniPlayer>();
        m_TileScrollPointer             = GetComponentInChildren<CTileScrollPointer>();
        m_kInGameSlotUI                 = GetComponentInChildren<CInGameSlotUI>();
        m_kHudHeaderUI                  = GetComponentInChildren<CHudHeaderUI>();
    }

    // Use this for initialization
    void Start () 
    {
        m_kInGameSlotUI.Initialize(this);
        m_TileScrollPointer.Initialize();
        m_PauseDlg.Show(bShow: false);
        m_AniReayStart.Show(IsVisible: true);
    }

    /// <summary>
    /// Maps a grade to a sprite name: 2 gives Heart1_2, 3 gives Heart1_3, and every other value,
    /// including 1, 0 or negatives, falls back to Heart1_1.
    /// </summary>
    public string GetHeartGradeImageName (int iGrade )
    {
        string sImage   = string.Empty;

        if (iGrade == 2)
            sImage      = "Heart1_2";
        else if (iGrade == 3)
            sImage      = "Heart1_3";
        else
            sImage      = "Heart1_1";

        return sImage;
    }

    void Initilaize_FlagCount ()
    {
        // The starting text uses TotMineCount, while later updates through PrintFlagCount use
        // ModFlagCount; for 10 mines the label reads x10.
        int         iFlag       = CSingletonObj<CGameMgr>.Inst.GameInfo.TotMineCount;
        string      strText     = "x" + iFlag.ToString();
        m_txtFlagCount.text     = strText;
    }

    public void InitializeGame ()
    {
        PrintStage();
        PrintScore();
        PrintComboNumber();
        ResetItemSlot();
        // The header's Initialize_Game resets the heart grade widget and creates the mission
        // values, so PrintMissionScoreValue, PrintHeartGrade and MissionVaules depend on this
        // call.
        m_kHudHeaderUI.Initialize_Game();
        Initilaize_FlagCount();
    }

    public
    CGameInfo   GetGameInfo (   )
    {
        return  CSingletonObj<CGameMgr>.Inst.GameInfo;
    }

    public void PrintMissionScoreValue ()
    {
        m_kHudHeaderUI.PrintMissionScoreValue();
    }

    public void PrintStage ()
    {
        int iStageIdx = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
        m_textStage.text = "STAGE " + iStageIdx.ToString();
    }

    public void OnToggleClicked_Pause()
    {
        // When a different dialog has focus, the toggle is forced back off and the pause state is
        // left as it was; if the pause dialog itself is focused, the click goes through.
        if (CDialogUI.IsPopupOpend && !CDialogUI.IsFocusedDialog(m_PauseDlg)) {
            m_PauseToggle.value = false;
            return;
        }

        CSingletonObj<CGameMgr>.Inst.SetPauseGame(m_PauseToggle.value);

        if (m_PauseToggle.value)
            m_PauseDlg.OpenUI();
        else
            m_PauseDlg.CloseUI();
    }
    public void PrintComboNumber ()
    {
        int iCombo = CSingletonObj<CGameMgr>.Inst.GameInfo.ComboCount;

        // For a combo of 5 the animated label reads "5 COMBO" and the fixed label "5"; a zero
        // combo blanks both.
        if (iCombo != 0)
        {
            string strCombo = iCombo.ToString() + " COMBO";
            m_txtCombo.text = strCombo;
            m_txtFixedCombo.text = iCombo.ToString();
        }
        else
        {
            m_txtCombo.text       = string.Empty;
            m_txtFixedCombo.text  = string.Empty;
        }
    }


    public void PrintScore()
    {
        int iScore = CSingletonObj<CGameMgr>.Inst.GameInfo.Score;
        // A zero score is shown as the text 0.00 and any other score as its plain integer, so 1234
        // prints 1234.
        if (iScore != 0)
        {
            m_txtScore.text = iScore.ToString();
        }
        else
        {
            m_txtScore.text = "0.00";
        }
    }

    public void PrintFlagCount ()
    {
        int iCount = CSingletonObj<CGameMgr>.Inst.GameInfo.ModFlagCount;
        string strCount = "x" + iCount.ToString();
        // A failure while setting the label is written to the Unity log instead of reaching the
        // caller.
        try
        {
            m_txtFlagCount.text = strCount;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    public void SetPauseToggle(bool bPause)
    {
        // Sets the toggle and the game's pause state together, without the popup check that
        // OnToggleClicked_Pause makes.
        m_PauseToggle.value = bPause;
        CSingletonObj<CGameMgr>.Inst.SetPauseGame(bPause);
    }

    public void ResetItemSlot()
    {
        m_kInGameSlotUI.ResetItemSlot();
    }

    public void PlayComboTextAnimation()
    {
        m_AniPlayerComboText.Play();
        m_AniPlayerScoreText.Play();
        m_AniPlayerComboTextFixed.Play();
    }

    public void OnRadioBtnClicked_FlagOn ()
    {
        // While any popup is open, the toggle is inverted to cancel the click and the game's flag
        // mode is left unchanged.
        if (CDialogUI.IsPopupOpend) {
            m_UseFlagToggleOn.value     = !m_UseFlagToggleOn.value;
            return;
        }

        CSingletonObj<CGameMgr>.Inst.GameInfo.IsUseFlag = m_UseFlagToggleOn.value;

        CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.BTN_SWITCH);

        ///----------
        /// 타일에 FLAG ON 모드 알림 tooltip 표시하고 있는 도중에 눌렀을때
        /// 
        if (CSingletonObj<CGameMgr>.Inst.GetGameScene().ForceTutoDlg != null && CSingletonObj<CGameMgr>.Inst.GetGameScene().ForceTutoDlg.m_iCount != 0)
        {
            // Reached only when ForceTutoDlg exists and its m_iCount is non-zero; the toggle press
            // then fires the dialog's correct-box handler.
            CSingletonObj<CGameMgr>.Inst.GetGameScene().ForceTutoDlg.OnClick_CorrectBox();
        }
    }

    public void SetUseFlagToggle(bool bValue)
    {
        m_UseFlagToggleOn.value = bValue;
    }

    public void PrintHeartGrade ()
    {
        m_kHudHeaderUI.PrintHeartGrade();
    }

    public void PlayTileScrollPointer ()
    {
        m_TileScrollPointer.PlayTileScrollPointer();
    }

    public
    void PlayReadyStartAni ()
    {
        // The animation player is reached through the scene's HudUI, and its length becomes the
        // coroutine's wait, so the state change comes when the animation ends.
        CBaseAniPlayer      aniPlayer   = m_kGameScene.HudUI.m_AniReayStart;
        aniPlayer.Show(IsVisible: true);
        aniPlayer.Play();
        float   delay       = aniPlayer.GetAnimationLength();
        StartCoroutine("EnumFunc_ReadyStartAni", delay);
    }
	
    IEnumerator EnumFunc_ReadyStartAni(float delay)
    {
        // After the wait the play state machine moves to eGAMMING.
        yield return new WaitForSeconds(delay);
        CGameScene          kGameScene    = CSingletonObj<CGameMgr>.Inst.GetGameScene();
        kGameScene.GamePlayFSM.SetState((int)CGamePlayFSM.EPLAYSTATE.eGAMMING);
    }
}
