/*
 * Manages one world's stage map. Start wires the previous and next world buttons and builds a
 * labelled state prefab under every CStageInfo child. A stage click is accepted when the stage is
 * 999 or at most one past the saved records, and acceptance sets CGameMgr.IsClicked and m_isStage.
 * The world buttons change SaveInfo.m_iNowWorld and rebuild the map through CWorldUI, or show a
 * message or the next world dialog when the player cannot move on. CGameMgr.IsClicked acts as a
 * shared lock: each click handler returns while it is set, and the message box handlers clear it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CStageUI : CDialogUI
{
    [SerializeField] private CNextWorldDlg m_kNextWorldDlg;
    public GameObject m_Prefab;
    [HideInInspector] public bool m_isStage;
    [SerializeField] private Transform m_BtnNextStage;
    [SerializeField] private Transform m_BtnBeforeStage;
    private Transform m_MsgBox1;
    /// <summary>
    /// Only m_nStageNum is filled here, by ClickStage.
    /// </summary>
    [HideInInspector] public SStageInfo m_kStageInfo = new SStageInfo();
    private List<CStageInfo> m_StageInfos = new List<CStageInfo>();
    [SerializeField]
    private List<UISprite> m_sprBacks = new List<UISprite>();

    public class SStageInfo
    {
        public int m_nChapterNum;
        public int m_nStageNum;
    }

    public void SetNextWorldDlg(CNextWorldDlg kNextWorldDlg)
    {
        m_kNextWorldDlg = kNextWorldDlg;
    }

    void Start()
    {
        m_isStage = false;
        _DEF.SetBtnListener(m_BtnNextStage.gameObject, ClickNextStage);
        _DEF.SetBtnListener(m_BtnBeforeStage.gameObject, ClickBeforeStage);
        CreateStageButton();  
    }

    public void CreateStageButton()
    {        
        // Relies on each CStageInfo having already run Awake, which sets the index GetStageIdx
        // returns.
        CStageInfo[] StageInfos = GetComponentsInChildren<CStageInfo>();
        for (int i = 0; i < StageInfos.Length; ++i)
        {
            _DEF.SetBtnListener(StageInfos[i].gameObject, ClickStage);
            GameObject goTarget = _DEF.CreateNGUIPrefab(m_Prefab, StageInfos[i].gameObject, Vector3.zero);
            goTarget.name = "ButtonImage";
            #region 스테이지넘버() : 프리펩 생성되자마자 스테이지 번호 확인
            int iStageNum = StageInfos[i].GetStageIdx();
            goTarget.GetComponent<CStageStateUI>().SetStageImage(iStageNum); //스테이지넘버
            #endregion
            #region 스테이지라벨() : 맵에 배치된 버튼에 들어갈 라벨 텍스트 적용
            string sTxt = string.Empty;
            // The label depends on digit count: 7 gives Stage 07, 12 gives Stage 12, and any
            // three-digit index such as 999 gives Practice Mode.
            if (iStageNum.ToString().Length == 1)
            {
                sTxt = "Stage 0" + iStageNum.ToString();
            }
            else
            {
                sTxt = "Stage " + iStageNum.ToString();
            }
            if (iStageNum.ToString().Length == 3)
            {
                sTxt = "Practice Mode";
            }
            goTarget.GetComponent<CStageStateUI>().m_txtStage.text = sTxt;
            goTarget.GetComponent<CStageStateUI>().m_txtShadow.text = sTxt;
            m_StageInfos.Add(StageInfos[i]);
            #endregion
        }
    }

    private void ClickStage(GameObject go)
    {
        if (CSingletonObj<CGameMgr>.Inst.IsClicked) return; //대화상자 열려있으면 ?
        CSingleton<CSoundMgr>.Inst.SetSFX(30);

        // Allows stages up to one past the number of saved records; for example, 5 records open
        // stages 1 to 6.
        int nLastInfoNum = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count + 1;
        m_kStageInfo.m_nStageNum = go.GetComponent<CStageInfo>().GetStageIdx();

        // Stage 999 is accepted without the progress check.
        if (m_kStageInfo.m_nStageNum == 999)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            m_isStage = true;

            return;
        }

       
        if (m_kStageInfo.m_nStageNum > nLastInfoNum)
        {
            return;
        }

        // Accepting a stage only raises these flags; nothing here starts it.
        CSingletonObj<CGameMgr>.Inst.IsClicked = true;
        m_isStage = true;
    }

    private void ClickNextStage(GameObject go)
    {
        if (CSingletonObj<CGameMgr>.Inst.IsClicked) return; //대화상자 열려있으러 ?
        CSingleton<CSoundMgr>.Inst.SetSFX(6);

        // In world 5 the next button only shows a message and locks scrolling until the box is
        // closed.
        if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld == 5)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().LockScroll();
            string sMsg = _STR.GetString(186);
            m_MsgBox1 = _DEF.CreateMsgBox(_MsgBoxUI.EBTNTYPE.OK, sMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBoxUpdate);
            return;
        }

        // Moving forward is free while a later world has been reached; otherwise the last world
        // must be fully cleared.
        if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastWorld > CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld)
        {
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld++;
            // CreateWorld destroys the previous world object, which may carry this component;
            // Unity applies Destroy after the current frame, so the following calls still run.
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetWorldUI().CreateWorld();            
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().InitScrollPos();
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetTokenUI().SetTokenCount();
        }
        else
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = true;
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().LockScroll();
            if (IsClearStage())
            {
                m_kNextWorldDlg.OpenUI();
            }
            else
            {
                string sMsg = _STR.GetString(187);
                m_MsgBox1 = _DEF.CreateMsgBox(_MsgBoxUI.EBTNTYPE.OK, sMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox);
            }
        }
    }

    /// <summary>
    /// Undoes the lock taken when the box opened, by unlocking the scroll and clearing IsClicked.
    /// </summary>
    private void ClickMsgBox(GameObject go)
    {
        CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
        CSingletonObj<CGameMgr>.Inst.IsClicked = false;
        Destroy(m_MsgBox1.gameObject);
    }

    private void ClickMsgBoxUpdate(GameObject go)
    {
        CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
        CSingletonObj<CGameMgr>.Inst.IsClicked = false;
        Destroy(m_MsgBox1.gameObject);
    }

    private void ClickBeforeStage(GameObject go)
    {
        if (CSingletonObj<CGameMgr>.Inst.IsClicked) return; //대화상자 열려있으러 ?
        CSingleton<CSoundMgr>.Inst.SetSFX(6);

        // World 1 is the floor, and pressing previous there does nothing.
        if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld > 1)
        {
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld--;
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetWorldUI().CreateWorld();            
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().InitScrollPos();
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetTokenUI().SetTokenCount();
        }

    }

    public bool IsClearStage()
    {
        int iLastWorld = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastWorld;
        MonoBehaviour.print(CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count+" "+iLastWorld+" ");
        int nClearWorldStageCount = 0;

        // Scans saved records from the first index of the last world; for example, with eMAX_STAGE
        // = M and last world 3, it starts at 2M. Each earlier world must fill exactly M records in
        // order.
        for (int i = (int)CGameMgr.EINFO.eMAX_STAGE * (iLastWorld - 1); i < CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count; ++i)
        {
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].nWorldId == iLastWorld)
            {
                nClearWorldStageCount++;
            }
        }
        MonoBehaviour.print(nClearWorldStageCount);
        // Returns true only when the count equals eMAX_STAGE exactly.
        if (nClearWorldStageCount == (int)CGameMgr.EINFO.eMAX_STAGE)
        {            
            return true;
        }


        return false;
    }
}
