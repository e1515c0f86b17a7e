/*
 * Runs the main lobby scene. On load it initializes the asset and game managers if needed,
 * registers itself with the game manager, fills the gold, cash and stamina labels, reopens the
 * ready dialog when returning for a restart, and hands its label refreshers to the child dialogs
 * as callbacks. Every frame it advances the ad timers, checks the stage UI's selection flag and
 * keeps the AP timer label in step. The game manager's IsClicked flag works as a modal lock: paths
 * that open a dialog, message box or ad set it and lock scrolling, and the closing paths clear it.
 * Rewarded ads from two providers report back through RewardAfterAD, which uses m_iType to decide
 * which slot to credit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class CMainScene : CDialogUI
{
    /// <summary>
    /// Ad slot identifier. Its numeric value is stored in m_iType and passed to the server report
    /// and the reward dialog. RewardAfterAD treats 1 as the first ad slot and any other value as
    /// the second.
    /// </summary>
    private enum EAD
    {
        eUnityAds = 1,
        eVungleAds = 2,
    }

    /// <summary>
    /// Indexed by EMAINSCENE_LABEL (GOLD, CASH, STAMINA, EP), so the inspector order must match
    /// that enum.
    /// </summary>
    [SerializeField]
    private List<UILabel> m_Labels = new List<UILabel>();

    /// <summary>
    /// Indexed by EBUTTON. Awake gives every entry ClickMainButton as its listener, and the handler
    /// finds the pressed button by comparing GameObjects against these slots.
    /// </summary>
    [SerializeField]
    private List<UIButton> m_Buttons = new List<UIButton>();

    [SerializeField]
    private List<Transform> m_BtnStages = new List<Transform>();

    /// <summary>
    /// Not serialized. It is assigned through SetStageUI, and Update checks its m_isStage flag to
    /// open the ready dialog.
    /// </summary>
    private CStageUI m_kStageUI = null;

    [SerializeField]
    private CAdvertiseUI m_kAd1UI = null;

    [SerializeField]
    private CAdvertiseUI m_kAd2UI = null;

    [SerializeField]
    private COptionUI m_kOptionUI = null;

    [SerializeField]
    private CTokenUI m_kTokenUI = null;

    [SerializeField]
    private CApUI m_kApUI = null;
    [SerializeField]
    private CExitUI m_kExitUI = null;

    [SerializeField]
    private CWorldUI m_kWorldUI = null;

    [SerializeField]
    private CShopDlg m_kShopDlg = null;

    [SerializeField]
    private CMailDlg m_kMailDlg = null;

    [SerializeField]
    private CReadyDlg m_kReadyDlg = null;

    [SerializeField]
    private CRankingDlg m_kRankingDlg = null;

    [SerializeField]
    private CPetDlg m_kPetDlg = null;

    [SerializeField]
    private CNextWorldDlg m_kNextWorldDlg = null;

    [SerializeField]
    private CRewardDlg m_kRewardDlg = null;

    [SerializeField]
    private CScrollLimit m_kScrollLimit = null;

    [SerializeField]
    private CSpineEffect m_kSpineEffect = null;

    /// <summary>
    /// The message box currently open from this scene. ClickMsgBox destroys it, so only the most
    /// recently created box is tracked.
    /// </summary>
    private Transform m_MsgBox = null;
    /// <summary>
    /// Holds an EAD value, set when an ad is started from ClickMainButton. RewardAfterAD reads it
    /// to choose which slot, currency and label to update.
    /// </summary>
    private int m_iType = 0;

    /// <summary>
    /// Opening clips collected from the Spine effect in Start, in the enumeration order of the
    /// dictionary it returns.
    /// </summary>
    private List<Spine.Animation> m_kAnimations = new List<Spine.Animation>();
    private int m_nAnimationCount = 0;

    [SerializeField]
    private Transform Version;

    public CUnityIAPHelper m_kIAPHelper = null;

    /// <summary>
    /// Index into m_kAnimations of the opening clip now shown. Each ClickOpening advances it by one.
    /// </summary>
    private int m_iOpeningCount = 0;

    private int m_nEggCount = 0;

    public bool m_isTutoTest = false;

    void Awake()
    {
        CSingleton<CSoundMgr>.Inst.SetBGM(2);

        // Each manager is initialized only when it is not already installed, so coming back to the
        // lobby keeps its state. Registering the scene lets child dialogs such as CNextWorldDlg
        // reach it through GetMainScene.
        if (!CSingletonObj<CAssMgr>.Inst.IsInstalled) CSingletonObj<CAssMgr>.Inst.Initialize();
        if (!CSingletonObj<CGameMgr>.Inst.IsInstalled) CSingletonObj<CGameMgr>.Inst.Initialize();
        CSingletonObj<CGameMgr>.Inst.SetMainScene(this);

        CSingleton<CMasterControl>.Inst.InitDateTime();

        for (int i = 0; i < m_Buttons.Count; ++i)
        {
            _DEF.SetBtnListener(m_Buttons[i].gameObject, ClickMainButton);
        }

        //Label 갱신
        m_Labels[(int)EMAINSCENE_LABEL.GOLD].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney);
        m_Labels[(int)EMAINSCENE_LABEL.CASH].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
        m_Labels[(int)EMAINSCENE_LABEL.STAMINA].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp);

        // On a restart, the ready dialog for GameInfo.CurStageIdx opens at once with input and
        // scrolling locked. The heart count comes from the last matching entry in m_listStageInfo
        // and stays 0 when the stage has no entry.
        if (CSingletonObj<CGameMgr>.Inst.GameInfo.IsRestart)
        {
            GetScrollLimit().LockScroll();
            m_kReadyDlg.OpenUI();
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;

            int nStageID = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;
            int nHeart = 0;
            for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count; ++i)
            {
                if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].iStage == nStageID)
                {
                    nHeart = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].nHeart;
                }
            }

            CAssStage ass = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(nStageID);

            // The chosen stage's world becomes the current world before the ready dialog is
            // filled.
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld = ass.m_iWorld;

            m_kReadyDlg.InitReadyInfo(nStageID, nHeart, ass.m_sReadyAtlasName, ass.m_sReadyImgName);
        }

        // The EP label and its parent are shown only while CMasterControl reports AP
        // recalculation. Update keeps this in step afterwards.
        if (CSingleton<CMasterControl>.Inst.IsCalculateAp)
        {
            m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.transform.parent.gameObject.SetActive(true);
            m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.SetActive(true);
        }
        else
        {
            m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.transform.parent.gameObject.SetActive(false);
            m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.SetActive(false);
        }

        // The callback wiring dereferences the ready, shop, AP, pet and next-world dialogs, so all
        // of them must be assigned in the inspector.
        InitDelegateFunc();

        //Check Tutorials
        CheckTutorial();
    }

    /// <summary>
    /// Marks a tutorial as done for each threshold stage the player has already reached, with
    /// threshold index i mapping to Tutorials[i]. For example, with m_iLastStage 12, thresholds 1,
    /// 5, 6 and 10 qualify, so Tutorials[0] to Tutorials[3] become 1 and the rest stay as they
    /// were. The local save is written and reloaded once for each qualifying threshold.
    /// </summary>
    void CheckTutorial()
    {
        List<int> stages = new List<int>();
        stages.Add(1);
        stages.Add(5);
        stages.Add(6);
        stages.Add(10);
        stages.Add(13);
        stages.Add(20);
        stages.Add(40);
        stages.Add(55);
        stages.Add(58);

        int stage = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage;
        for (int i = 0; i < stages.Count; ++i)
        {
            if (stages[i] <= stage)
            {
                CSingleton<CLocalSave>.Inst.Tutorials[i] = 1;
                CSingleton<CLocalSave>.Inst.Save();

                CSingleton<CLocalSave>.Inst.Load();

            }
        }
    }

    /// <summary>
    /// Each child dialog calls these refreshers after it changes SaveInfo, so the top bar labels
    /// stay current without polling.
    /// </summary>
    void InitDelegateFunc()
    {
        SetCallback_ReadyFuncAp(Callback_ShowAp);
        SetCallback_ReadyFuncMoney(Callback_ShowMoney);

        SetCallback_ShopFuncMoney(Callback_ShowMoney);
        SetCallBack_ShopFuncCash(Callback_ShowCash);

        SetCallback_ApUIFuncAp(Callback_ShowAp);
        SetCallback_ApUIFuncCash(Callback_ShowCash);

        SetCallBack_PetFuncMoney(Callback_ShowMoney);
        SetCallBack_PetFuncCash(Callback_ShowCash);

        SetCallBack_NextWorldFuncCash(Callback_ShowCash);
    }

    void Start()
    {
        // Any items carried out of the last game are dropped each time the lobby starts.
        if (CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count > 0)
        {
            CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Clear();
        }

        if (m_kStageUI != null)
        {
            m_kStageUI.m_kStageInfo.m_nChapterNum = 1;
        }

        if (m_kTokenUI != null)
        {
            m_kTokenUI.SetTokenCount();
        }


        // Each ad button is paired with its own saved state: Btn6 with kAD1, and Btn5 with kAD2.
        // Update, StartAD and ReleaseAD use the same pairing, so changing one means changing all
        // of them.
        if (m_kAd1UI != null)
        {
            m_kAd1UI.InitAdState("Btn6", ref CSingleton<CLocalSave>.Inst.kAD1);
        }

        if (m_kAd2UI != null)
        {
            m_kAd2UI.InitAdState("Btn5", ref CSingleton<CLocalSave>.Inst.kAD2);
        }

        //Play Creature Opening
        if (CSingleton<CLocalSave>.Inst.OPENING == 0)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            CSingleton<CLocalSave>.Inst.OPENING = 1;
            CSingleton<CLocalSave>.Inst.Save();

            //parsing animation names
            Dictionary<string, Spine.Animation> dicAnimationList = m_kSpineEffect.GetAnimationList();
            foreach (KeyValuePair<string, Spine.Animation> anis in dicAnimationList)
            {
                m_kAnimations.Add(anis.Value);
            }
            PlayOpening();
        }
        else
        {
            m_kSpineEffect.Stop();
        }

    }

    /// <summary>
    /// Loops the clip at m_iOpeningCount until ClickOpening moves on. Once the index passes the
    /// last clip, it releases the input lock and destroys the Spine effect's GameObject, so
    /// m_kSpineEffect must not be used after that.
    /// </summary>
    void PlayOpening()
    {
        if (m_kAnimations.Count <= m_iOpeningCount)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
            m_kSpineEffect.Stop();
            Destroy(m_kSpineEffect.gameObject);
            return;
        }

        m_kSpineEffect.PlayAnimation(m_kAnimations[m_iOpeningCount].name, true);
        m_kSpineEffect.Show(true);
    }
    public void ClickOpening()
    {
        m_iOpeningCount++;
        PlayOpening();
    }

    /// <summary>
    /// Plays each opening clip once, in order, waiting for the clip's own length before the next.
    /// The delay argument is replaced by that length on every step.
    /// </summary>
    IEnumerator Delay(float delay)
    {
        int nCount = m_kAnimations.Count;
        for (int i = 0; i < nCount; ++i)
        {
            m_kSpineEffect.PlayAnimation(m_kAnimations[i].name, false);
            m_kSpineEffect.Show(true);
            delay = m_kSpineEffect.GetAnimationLength(m_kAnimations[i].name);
            yield return new WaitForSeconds(delay);
        }
    }

    void Update()
    {
        // Escape opens the exit dialog only when no other UI holds the lock. It then takes the
        // lock and freezes scrolling.
        if (Input.GetKeyDown(KeyCode.Escape) && m_kExitUI != null)
        {
            if (CSingletonObj<CGameMgr>.Inst.IsClicked)
                return;

            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            m_kScrollLimit.LockScroll();
            m_kExitUI.OpenUI();
        }

        // Ad timers are advanced every frame, using the same button and save-state pairing as
        // Start.
        if (m_kAd1UI != null)
            m_kAd1UI.CalculateAdTime("Btn6", ref CSingleton<CLocalSave>.Inst.kAD1);

        if (m_kAd2UI != null)
            m_kAd2UI.CalculateAdTime("Btn5", ref CSingleton<CLocalSave>.Inst.kAD2);

        //Check Open Ready Window after click Stage
        if (m_kStageUI != null && m_kStageUI.m_isStage)
        {
            // The stage UI sets m_isStage when a stage is chosen. This block handles it once by
            // opening the ready dialog, then clears the flag at the end; otherwise the dialog
            // would be reopened every frame. The heart lookup works as in Awake's restart path.
            GetScrollLimit().LockScroll();
            m_kReadyDlg.OpenUI();

            int nStageID = m_kStageUI.m_kStageInfo.m_nStageNum;
            int nHeart = 0;

            nStageID = m_kStageUI.m_kStageInfo.m_nStageNum;
            for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count; ++i)
            {
                if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].iStage == nStageID)
                {
                    nHeart = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].nHeart;
                }
            }

            CAssStage ass = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(nStageID);

            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld = ass.m_iWorld;

            m_kReadyDlg.InitReadyInfo(ass.m_id, nHeart, ass.m_sReadyAtlasName, ass.m_sReadyImgName);

            m_kStageUI.m_isStage = false;
        }

        // Visibility changes only when the state changes. While AP is recalculating, the label
        // text is copied from m_sApTime every frame.
        if (CSingleton<CMasterControl>.Inst.IsCalculateAp)
        {
            if (!m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.activeInHierarchy)
            {
                m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.transform.parent.gameObject.SetActive(true);
                m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.SetActive(true);
            }

            m_Labels[(int)EMAINSCENE_LABEL.EP].text = CSingleton<CMasterControl>.Inst.m_sApTime;
        }
        else
        {
            if (m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.activeInHierarchy)
            {
                m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.transform.parent.gameObject.SetActive(false);
                m_Labels[(int)EMAINSCENE_LABEL.EP].gameObject.SetActive(false);
            }
        }
    }

    void ClickMainButton(GameObject go)
    {
        // The toggle is handled before the lock check, so it can close the option UI even while
        // the lock is held. When it opens the UI, it takes the lock, so the check below returns
        // and no click sound or other branch runs for it.
        if (go == m_Buttons[(int)EBUTTON.TOGGLE].gameObject)
        {
            if (m_kOptionUI.IsShow())
            {
                CSingletonObj<CGameMgr>.Inst.IsClicked = false;

                GetScrollLimit().UnLockScroll();

                m_kOptionUI.Close();
                return;
            }

            if (CSingletonObj<CGameMgr>.Inst.IsClicked)
                return;

            GetScrollLimit().LockScroll();

            CSingletonObj<CGameMgr>.Inst.IsClicked = true;

            m_kOptionUI.OpenUI();
            CSingleton<CLocalSave>.Inst.Load();
        }

        if (CSingletonObj<CGameMgr>.Inst.IsClicked)
            return;

        // Every other button plays the click sound and locks scrolling before its branch runs.
        CSingleton<CSoundMgr>.Inst.SetSFX((int)ESFX.BUTTON_002);
        GetScrollLimit().LockScroll();

        if (go == m_Buttons[(int)EBUTTON.REWARD_HEART].gameObject)
        {
            // A Time of 0 on the slot's saved state lets the ad be shown. Otherwise a REMAIN_TIME
            // message box with string 257 opens, and ClickMsgBox later releases the lock.
            if (CSingleton<CLocalSave>.Inst.kAD1.Time == 0)
            {
                CSingletonObj<CGameMgr>.Inst.IsClicked = true;
                UnityAdsHelper.ShowRewardedAd();
                UnityAdsHelper.SetCallback(RewardAfterAD);
                m_iType = (int)EAD.eUnityAds;
            }
            else
            {
                CSingletonObj<CGameMgr>.Inst.IsClicked = true;
                string text = _STR.GetString(257);
                m_MsgBox = _DEF.CreateMsgBox((int)EMSGBOXTYPE.REMAIN_TIME, text, this.transform, ClickMsgBox);
            }
        }
        else if (go == m_Buttons[(int)EBUTTON.PET].gameObject)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            m_kPetDlg.OpenUI();

            // A stored pet id of 0 is shown as pet 1.
            int nPetIdx = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iSelectedPetId;
            if (nPetIdx == 0)
                nPetIdx = 1;

            m_kPetDlg.m_JoinEquipIdx = nPetIdx;
            m_kPetDlg.InitClickPetInfo(nPetIdx);
        }
        else if (go == m_Buttons[(int)EBUTTON.SHOP].gameObject)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            m_kShopDlg.OpenUI();
        }
        else if (go == m_Buttons[(int)EBUTTON.MAIL].gameObject)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            m_kMailDlg.OpenUI();
        }
        else if (go == m_Buttons[(int)EBUTTON.RANK].gameObject)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            // Ranking data is requested before the dialog opens.
            m_kRankingDlg.RequestToServer_RankData();
            m_kRankingDlg.OpenUI();
        }
        else if (go == m_Buttons[(int)EBUTTON.POINT].gameObject)
        {
            if (CSingleton<CLocalSave>.Inst.kAD2.Time == 0)
            {
                // Tries Vungle first and falls back to Unity Ads when IsPlayAd reports no Vungle
                // ad is ready.
                if (VungleAdsHelper.IsPlayAd())
                {
                    CSingletonObj<CGameMgr>.Inst.IsClicked = true;
                    VungleAdsHelper.PlayAd();
                    VungleAdsHelper.SetCallback(RewardAfterAD);
                    m_iType = (int)EAD.eVungleAds;
                }
                else
                {
                    CSingletonObj<CGameMgr>.Inst.IsClicked = true;
                    UnityAdsHelper.ShowRewardedAd();
                    UnityAdsHelper.SetCallback(RewardAfterAD);
                    m_iType = (int)EAD.eVungleAds;
                }
            }
            else
            {
                CSingletonObj<CGameMgr>.Inst.IsClicked = true;
                string text = _STR.GetString(257);
                m_MsgBox = _DEF.CreateMsgBox((int)EMSGBOXTYPE.REMAIN_TIME, text, this.transform, ClickMsgBox);
            }
        }
    }

    /// <summary>
    /// Inverts the option toggle's value only while the input lock is held. When unlocked, the
    /// toggle is left as it is.
    /// </summary>
    public void SetToggleOption()
    {
        UIToggle toggle = m_Buttons[(int)EBUTTON.TOGGLE].GetComponent<UIToggle>();

        if (CSingletonObj<CGameMgr>.Inst.IsClicked)
        {
            toggle.value = !toggle.value;
        }
    }

    /// <summary>
    /// Callback from either ad helper. On success, StartAD starts the slot's timer, the server is
    /// told, and the slot's reward is added to cash for the first slot or to AP for the second,
    /// before the label and reward dialog are updated. On failure, the slot is released and the
    /// REMAIN_TIME box is shown; its close path releases the lock.
    /// </summary>
    public void RewardAfterAD(bool bSuccessed, int nResult = 0)
    {
        if (bSuccessed)
        {
            if (m_iType == (int)EAD.eUnityAds)
            {
                m_kAd1UI.StartAD("Btn6", ref CSingleton<CLocalSave>.Inst.kAD1);
                m_kAd1UI.SendToServer_SuccessAD(m_iType);
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash += m_kAd1UI.GetReward();
                Callback_ShowCash();
                m_kRewardDlg.InitInfo(m_iType, m_kAd1UI.GetReward());
                m_kRewardDlg.OpenUI();
            }
            else
            {
                m_kAd2UI.StartAD("Btn5", ref CSingleton<CLocalSave>.Inst.kAD2);
                m_kAd2UI.SendToServer_SuccessAD(m_iType);
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp += m_kAd2UI.GetReward();
                Callback_ShowAp();
                m_kRewardDlg.InitInfo(m_iType, m_kAd2UI.GetReward());
                m_kRewardDlg.OpenUI();
            }
        }
        else
        {
            if (m_iType == (int)EAD.eUnityAds)
            {
                m_kAd1UI.ReleaseAD("Btn6", ref CSingleton<CLocalSave>.Inst.kAD1);
            }
            else
            {
                m_kAd2UI.ReleaseAD("Btn5", ref CSingleton<CLocalSave>.Inst.kAD2);
            }
            string text = _STR.GetString(257);
            m_MsgBox = _DEF.CreateMsgBox((int)EMSGBOXTYPE.REMAIN_TIME, text, this.transform, ClickMsgBox);
        }
    }

    /// <summary>
    /// Destroys the box and releases both the input lock and the scroll lock that were taken when
    /// it opened.
    /// </summary>
    void ClickMsgBox(GameObject go)
    {
        CSingletonObj<CGameMgr>.Inst.IsClicked = false;
        GetScrollLimit().UnLockScroll();
        Destroy(m_MsgBox.gameObject);
    }

    /// <summary>
    /// Label refresher handed to the child dialogs. It formats the stored value with
    /// _DEF.CalculateNumber.
    /// </summary>
    public void Callback_ShowMoney()
    {
        m_Labels[(int)EMAINSCENE_LABEL.GOLD].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney);
    }

    public void Callback_ShowAp()
    {
        m_Labels[(int)EMAINSCENE_LABEL.STAMINA].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp);
    }

    public void Callback_ShowCash()
    {
        m_Labels[(int)EMAINSCENE_LABEL.CASH].text = _DEF.CalculateNumber(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
    }

    /// <summary>
    /// These getters return the serialized reference, which is null when nothing was assigned in
    /// the inspector.
    /// </summary>
    public CShopDlg GetShopDlg()
    {
        if (m_kShopDlg == null)
            return null;

        return m_kShopDlg;
    }

    public CPetDlg GetPetDlg()
    {
        if (m_kPetDlg == null)
            return null;

        return m_kPetDlg;
    }

    public CNextWorldDlg GetNextWorldDlg()
    {
        if (m_kNextWorldDlg == null)
            return null;

        return m_kNextWorldDlg;
    }

    public CReadyDlg GetReadyDlg()
    {
        if (m_kReadyDlg == null)
            return null;

        return m_kReadyDlg;
    }

    public CApUI GetApUI()
    {
        if (m_kApUI == null)
            return null;

        return m_kApUI;
    }

    public CScrollLimit GetScrollLimit()
    {
        if (m_kScrollLimit == null)
            return null;

        return m_kScrollLimit;
    }

    public CWorldUI GetWorldUI()
    {
        if (m_kWorldUI == null)
            return null;

        return m_kWorldUI;
    }

    /// <summary>
    /// The stage UI registers itself here rather than being assigned in the inspector.
    /// </summary>
    public void SetStageUI(CStageUI kStageUI)
    {
        m_kStageUI = kStageUI;
    }

    public CTokenUI GetTokenUI()
    {
        if (m_kTokenUI == null)
            return null;

        return m_kTokenUI;
    }

    public CAdvertiseUI GetAd1UI()
    {
        if (m_kAd1UI == null)
            return null;

        return m_kAd1UI;
    }

    public CAdvertiseUI GetAd2UI()
    {
        if (m_kAd2UI == null)
            return null;

        return m_kAd2UI;
    }

    public CStageUI GetStageUI()
    {
        if (m_kStageUI == null)
            return null;

        return m_kStageUI;
    }

    /// <summary>
    /// These setters store the delegate on the child dialog and assume that dialog is assigned.
    /// InitDelegateFunc calls them during Awake.
    /// </summary>
    public void SetCallback_ApUIFuncAp(CApUI.FuncAp func)
    {
        m_kApUI.m_FuncAp = func;
    }

    public void SetCallback_ApUIFuncCash(CApUI.FuncCash func)
    {
        m_kApUI.m_FuncCash = func;
    }

    public void SetCallback_ShopFuncMoney(CShopDlg.FuncGameMoney func)
    {
        m_kShopDlg.m_FuncGameMoney = func;
    }

    public void SetCallBack_ShopFuncCash(CShopDlg.FuncCash func)
    {
        m_kShopDlg.m_FuncCash = func;
    }

    public void SetCallBack_PetFuncCash(CPetDlg.FuncCash func)
    {
        m_kPetDlg.m_FuncCash = func;
    }

    public void SetCallBack_PetFuncMoney(CPetDlg.FuncGameMoney func)
    {
        m_kPetDlg.m_FuncMoney = func;
    }

    public void SetCallBack_NextWorldFuncCash(CNextWorldDlg.FuncCash func)
    {
        m_kNextWorldDlg.m_FuncCash = func;
    }

    public void SetCallback_ReadyFuncAp(CReadyDlg.FuncAp func)
    {
        m_kReadyDlg.m_FuncAp = func;
    }

    public void SetCallback_ReadyFuncMoney(CReadyDlg.FuncMoney func)
    {
        m_kReadyDlg.m_FuncMoney = func;
    }
}
