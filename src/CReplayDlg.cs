/*
 * Replays tutorial animations from the main scene. Each slot button stands for one tutorial group
 * and is usable only when its flag in CLocalSave.Tutorials is 1. Clicking a slot maps its number
 * to a stage index, and SetTutorialInfo loads that stage's tutorial ids, description strings and
 * animation names. CreateTutorial then replaces the single Spine prefab under the main scene with
 * one that plays the current page. Next advances the page, stopping at the last one, and rebuilds
 * the prefab. Start and OpenUI both reload the remembered stage from page 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class CReplayDlg : CDialogUI {

    [SerializeField]
    private List<Transform> m_BtnSlots;

    [SerializeField]
    private UILabel m_txtNowPage;
    [SerializeField]
    private UILabel m_txtMaxPage;
    [SerializeField]
    private UILabel m_txtTutoInfo;

    /// <summary>
    /// Remembered between openings, so OpenUI shows the last selected group; before any slot is
    /// clicked it is stage 1.
    /// </summary>
    private int m_iStageIdx = 1;
    private int m_iPageIdx = 0;

    /// <summary>
    /// These three lists run in parallel: index i of each refers to the same tutorial, and
    /// m_iPageIdx indexes all of them.
    /// </summary>
    private List<int> m_iTutoIds = new List<int>();
    private List<int> m_iTutoStringIds = new List<int>();
    private List<string> m_TutoAniNames = new List<string>();

    private Transform m_Tutorial;

    private CAssStage m_kAssStage;

    [SerializeField]
    private Transform m_BtnNext;

    void Start()
    {
        SetTutorialInfo();
        CreateTutorial();

        for (int i = 0; i < m_BtnSlots.Count; ++i )
        {
            _DEF.SetBtnListener(m_BtnSlots[i].gameObject, ClickSlot);
        }
        InitSlotImg();
    }

    void InitSlotImg()
    {
        for (int i = 0; i < m_BtnSlots.Count; ++i )
        {
            // Tutorials is indexed by slot position. A flag of 1 uncovers the slot; any other
            // value keeps the cover on.
            if (CLocalSave.Inst.Tutorials[i] == 1)
            {
                m_BtnSlots[i].FindChild("Cover").gameObject.SetActive(false);
                // Every unlocked slot calls this with 1, so the first slot's On image ends up
                // highlighted.
                SelectSlotImg(1);
            }
            else
            {
                m_BtnSlots[i].FindChild("Cover").gameObject.SetActive(true);
            }
        }
    }

    void SelectSlotImg(int idx)
    {
        // 선택한 슬롯만 이미지 활성화
        for (int i = 0; i < m_BtnSlots.Count; ++i)
        {
            // idx is 1-based; for example, idx 3 turns On for m_BtnSlots[2] and Off for all
            // others.
            if (idx - 1 == i)
            {
                m_BtnSlots[i].FindChild("On").gameObject.SetActive(true);
                m_BtnSlots[i].FindChild("Off").gameObject.SetActive(false);
            }
            else
            {
                m_BtnSlots[i].FindChild("On").gameObject.SetActive(false);
                m_BtnSlots[i].FindChild("Off").gameObject.SetActive(true);
            }
        }
    }

    void Initialize()
    {
        if (m_Tutorial != null)
        {
            Destroy(m_Tutorial.gameObject);
            m_Tutorial = null;
        }
    }

    void SetTutorialInfo()
    {
        // The page index is reset and the lists are rebuilt from scratch, so switching slots never
        // mixes two stages' pages.
        m_iPageIdx = 0;
        m_iTutoIds.Clear();
        m_iTutoStringIds.Clear();
        m_TutoAniNames.Clear();

        m_kAssStage = CAssMgr.Inst.GetAssGameStage(m_iStageIdx);
        for (int i = 0; i < m_kAssStage.m_listTutorialId.Count; ++i)
        {
            m_iTutoIds.Add(m_kAssStage.m_listTutorialId[i]);
        }

        for (int i = 0; i < m_iTutoIds.Count; ++i)
        {
            CAssTutorial kAssTutorial = CAssMgr.Inst.GetAssTutorial(m_iTutoIds[i]);
            m_iTutoStringIds.Add(kAssTutorial.m_iDescStringId);
            m_TutoAniNames.Add(kAssTutorial.m_sAnimationName);
        }
    }

    void CreateTutorial()
    {
        // Only one tutorial prefab exists at a time; the previous one is destroyed before the new
        // one is made.
        Initialize();

        // Resoures Tutorial
        Transform pfTutorial = Resources.Load("Spine/Tutorial/PfTutorial", typeof(Transform)) as Transform;
        Transform parentTutorial = CGameMgr.Inst.GetMainScene().transform;
        Vector3 posTutorial;

        posTutorial = new Vector3(-110, 110, 0);
        m_Tutorial = _DEF.CreateNguiTPrefab(pfTutorial, parentTutorial, posTutorial);
        // The instance is named after its page index, so page 0 is named "0".
        m_Tutorial.name = m_iPageIdx.ToString();

        m_Tutorial.localScale = new Vector3(100, 100, 100);
        CSpineEffect spineEffect = m_Tutorial.GetComponent<CSpineEffect>();
        spineEffect.Show(true);
        // The animation loops. The stage needs at least one tutorial id, because the name is taken
        // at m_iPageIdx.
        spineEffect.PlayAnimation(m_TutoAniNames[m_iPageIdx], true);

        // Set Text
        m_txtMaxPage.text = m_iTutoIds.Count.ToString();
        SetNowPage();
    }

    void SetNowPage()
    {
        m_txtNowPage.text = (m_iPageIdx + 1).ToString();
        m_txtTutoInfo.text = _STR.GetString(m_iTutoStringIds[m_iPageIdx]);
    }

    void ClickSlot(GameObject go)
    {
        int nSlotIdx = 0;
        // The slot number is read from the characters after the fourth. A five-character name uses
        // one digit, so a name ending in 7 gives 7. A longer name uses two digits, so one ending
        // in 12 gives 12.
        if (go.name.Length == 5)
        {
            nSlotIdx = int.Parse(go.name.Substring(4, 1));
        }
        else
        {
            nSlotIdx = int.Parse(go.name.Substring(4, 2));
        }

        // A locked slot does nothing. Slot numbers 1 to 9 choose a stage; any other number keeps
        // the current m_iStageIdx but still refreshes.
        if (CLocalSave.Inst.Tutorials[nSlotIdx - 1] == 1)
        {
            switch (nSlotIdx)
            {
                case 1:
                    m_iStageIdx = 1;    // swipe
                    break;
                case 2:
                    m_iStageIdx = 5;    // longtap
                    break;
                case 3:
                    m_iStageIdx = 6;    // Horizonbarrier
                    break;
                case 4:
                    m_iStageIdx = 10;   // combo Item
                    break;
                case 5:
                    m_iStageIdx = 13;   // Defense
                    break;
                case 6:
                    m_iStageIdx = 20;   // Scoreup
                    break;
                case 7:
                    m_iStageIdx = 40;   // Veerticalbarrier
                    break;
                case 8:
                    m_iStageIdx = 55;   // Happybox
                    break;
                case 9:
                    m_iStageIdx = 58;   // Unhappybox
                    break;
                default:
                    break;
            }

            SelectSlotImg(nSlotIdx);

            SetTutorialInfo();
            CreateTutorial();
        }
        else
        {
            return;
        }
        
    }

    public void OnClick_Next()
    {
        print("click next");
        m_iPageIdx += 1;
        // Clamps to the last page. With 3 pages, going from page 1 gives 2, and from page 2 it
        // stays at 2, while the prefab is still rebuilt.
        if (m_iPageIdx >= m_iTutoIds.Count - 1)
            m_iPageIdx = m_iTutoIds.Count - 1;
        
        CreateTutorial();
    }
    
    public void OnClick_Exit()
    {
        CGameMgr.Inst.IsClicked = false;
        // The prefab lives under the main scene rather than under this dialog, so it is destroyed
        // explicitly before scrolling is unlocked and the dialog closes.
        Destroy(m_Tutorial.gameObject);
        CGameMgr.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
        CloseUI();
    }

    /// <summary>
    /// Listeners are reattached and slot images refreshed on every opening, before the base dialog
    /// opens.
    /// </summary>
    public override void OpenUI()
    {
        SetTutorialInfo();
        CreateTutorial();

        for (int i = 0; i < m_BtnSlots.Count; ++i)
        {
            _DEF.SetBtnListener(m_BtnSlots[i].gameObject, ClickSlot);
        }
        InitSlotImg();

        base.OpenUI();
    }
}
