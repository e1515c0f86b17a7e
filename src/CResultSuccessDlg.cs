/*
 * Stage-clear dialog. On open it works out the final score, gold and cash from the stage rewards
 * and the item and pet bonuses. It adds them to the save data, stores the score and heart grade,
 * and sends the result to the server. It then counts the three labels up from 0. Next moves to the
 * following stage unless the current one is a multiple of eMAX_STAGE, in which case it exits like
 * Exit.
 */
using UnityEngine;

public class CResultSuccessDlg : CDialogUI
{
    public UISprite m_imgTarget;
    public UILabel m_txtStage;
    public UILabel m_txtScore;
    public UILabel m_txtRewardGold;
    public UILabel m_txtRewardCash;
    public UILabel m_txtAddScore;
    public UILabel m_txtAddGold;
    public CBaseAniPlayer m_kAniAddScore;
    public CBaseAniPlayer m_kAniAddGold;
    CHeartGradeResultUI m_kHeartGradeUI;

    // Use this for initialization
    void Awake()
    {
        m_kHeartGradeUI = GetComponentInChildren<CHeartGradeResultUI>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Returns null when the label has no CUILabelNumberAni; PrintNumberAnimation skips such
    /// labels.
    /// </summary>
    public CUILabelNumberAni GetUILabelNumberAni(UILabel kLabel)
    {
        return kLabel.GetComponent<CUILabelNumberAni>();
    }

    public override void OpenUI()
    {
        base.OpenUI();
        
        CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
        CSaveInfo kSaveInfo = CSingletonObj<CGameMgr>.Inst.SaveInfo;

        int nScore = kGameInfo.Score;
        CAssStage kAssStage = kGameInfo.GetCurAssetStage();

        int nPrevStage = kSaveInfo.LastStage;
        int nCurStage = kGameInfo.CurStageIdx;

        // The last stage only ever moves forward. Replaying an earlier stage leaves it unchanged.
        if (nCurStage > nPrevStage)
        {
            kSaveInfo.SetLastStage(nCurStage);
        }

        int nCash = 0;
        int nAddGold = 0;

        // grade.
        int nHeartGrade = kGameInfo.CalculateHeartGrade();

        // m_RewardTypes[i] pairs with m_RewardValues[i]. If a type repeats, the later entry
        // overwrites the earlier one.
        for (int i = 0; i < kAssStage.m_RewardTypes.Count; ++i)
        {
            int nRewardType = kAssStage.m_RewardTypes[i];
            int nRewardValue = kAssStage.m_RewardValues[i];

            if (nRewardType == (int)CCalRewardMgr.EREWARD.MISSION_GOLD)
            {
                // 2014.11.07 - 미션 애니 조각으로 보상 받은 것도 추가.
                nAddGold = nRewardValue + CSingletonObj<CGameMgr>.Inst.MissionInfo.MissionSaveGold;
            }

            if(nRewardType == (int)CCalRewardMgr.EREWARD.MISSION_CASH)
            {
                nCash = nRewardValue;
            }
        }
        
        int nAddScoreValue = 0;
        int nAddGoldValue = 0;
        
        // 펫 추가되는 스킬처리.
        if(kGameInfo.IsExistScoreIncreaseItem())
        {
            CItem kItem = kGameInfo.FindOutItemByType((int)CAssItem.EItemType.eItem_IncreaseScore);
            CAssItem kItemAss = kItem.GetAssetItem();
            nAddScoreValue = kItemAss.m_nItemValue;
        }

        // Score bonuses from the item and the pet are added together, and the total percent is
        // added to nScore below.
        if(kGameInfo.IsExistScoreIncreasePet())
        {
            nAddScoreValue += kGameInfo.SelectedPetInfo.GetItemValue((int)CAssItem.EItemType.eItem_IncreaseScore);
        }
        // The bonus is a whole-number percentage in integer math. For example, 1000 with 15 gives
        // 1150, and 333 with 15 gives 333 + 4995/100 = 382.
        nScore += nScore * nAddScoreValue / 100;

        int nAddItemGold = 0;
        if(kGameInfo.IsExistGoldIncreasePet())
        {
            nAddGoldValue = kGameInfo.SelectedPetInfo.GetItemValue((int)CAssItem.EItemType.eItem_GoldIncrease);
            // OnUsePetItemFunc is given the base gold, and its result is added to nAddGold further
            // down.
            nAddItemGold = kGameInfo.OnUsePetItemFunc((int)CAssItem.EItemType.eItem_GoldIncrease, nAddGold);
        }

        // Play Animation
        if(nAddScoreValue > 0)
        {
            m_kAniAddScore.Play();
        }
        else
        {
            m_kAniAddScore.Show(false);
        }

        if(nAddGoldValue > 0)
        {
            m_kAniAddGold.Play();
        }
        else
        {
            m_kAniAddGold.Show(false);
        }

        // The total gold credited and displayed is mission gold plus saved mission gold plus the
        // pet's extra.
        nAddGold += nAddItemGold;

        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney += nAddGold;
        CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash += nCash;

        // The save data is updated and sent to the server before any label is touched, so a
        // failure in the label block below cannot stop the reward.
        CSingletonObj<CGameMgr>.Inst.SaveInfo.SetCurStageScore(nScore, nHeartGrade);
        CSingletonObj<CGameMgr>.Inst.SendToServer_GameResult();

        try
        {

            string sStage = "STAGE " + nCurStage.ToString();
            string sScore = nScore.ToString();
            string sGold = nAddGold.ToString();
            string sAddGoldPercent = string.Empty;
            string sCash = nCash.ToString();
            string sAddScorePercent = string.Empty;

            if (nAddScoreValue > 0)
            {
                sAddScorePercent = string.Format("+{0}%", nAddScoreValue);
            }

            if (nAddGoldValue > 0)
            {
                sAddGoldPercent = string.Format("+{0}%", nAddGoldValue);
            }

            m_txtStage.text = sStage;
            // The labels start at "0" because PrintNumberAnimation counts them up from 0 to the
            // final totals.
            m_txtScore.text = "0";
            m_txtRewardCash.text = "0";
            m_txtRewardGold.text = "0";
            m_txtAddScore.text = sAddScorePercent;
            m_txtAddGold.text = sAddGoldPercent;

        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }

        m_kHeartGradeUI.PrintHeartGrade();

        PrintTargetAnimal();

        PrintNumberAnimation(nScore, nAddGold, nCash);
    }

    public void PrintNumberAnimation(int nScore, int nGold, int nCash)
    {
        PrintNumberAnimation(m_txtScore, 0, nScore);
        PrintNumberAnimation(m_txtRewardGold, 0, nGold);
        PrintNumberAnimation(m_txtRewardCash, 0, nCash);
    }

    void PrintNumberAnimation(UILabel kLabel, int nStartValue, int nEndValue)
    {
        CUILabelNumberAni kAni = GetUILabelNumberAni(kLabel);
        if (kAni != null)
        {
            kAni.Initialize(nStartValue, nEndValue, true);
        }
    }

    void PrintTargetAnimal()
    {
        CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
        CAssStage kAssStage = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(kGameInfo.CurStageIdx);
        if (kAssStage == null)
        {
            return;
        }
        m_imgTarget.spriteName = kAssStage.m_sStateMeshName;
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public void OnBnClicked_Again()
    {
		CSingletonObj<CGameMgr>.Inst.GameInfo.IsRestart = true;

		CSingletonObj<CGameMgr>.Inst.NextSceneName = "2_SnMain";

        Application.LoadLevel("9_SnLoading");
    }

    public void OnBnClicked_Next()
    {
        int nMaxStage = (int)CGameMgr.EINFO.eMAX_STAGE;
        int nPrevStage = CSingletonObj<CGameMgr>.Inst.SaveInfo.LastStage;

        int nCurStage = CSingletonObj<CGameMgr>.Inst.GameInfo.CurStageIdx;

        if (nCurStage > nPrevStage)
        {
            CSingletonObj<CGameMgr>.Inst.SaveInfo.SetLastStage(nCurStage);
        }

        // A stage index that is an exact multiple of eMAX_STAGE leaves to the main scene without
        // advancing. Any other stage sets the next index and restarts.
        if (nCurStage % nMaxStage == 0)
        {
            OnBnClicked_Exit();
        }
        else 
        {
            CSingletonObj<CGameMgr>.Inst.GameInfo.SetCurStage(nCurStage + 1);
            CSingletonObj<CGameMgr>.Inst.GetGameScene().GotoMainScene(true);
        }
    }

    public void OnBnClicked_Exit()
    {
        CSingletonObj<CGameMgr>.Inst.GetGameScene().GotoMainScene(false);
    }

    public override bool OnClicked_Escaped()
    {
        if (!base.OnClicked_Escaped())
        {
            return false;
        }
        OnBnClicked_Exit();
        return true;
    }
}
