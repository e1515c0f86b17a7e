/*
 * Draws one stage button's state. Start sets the current stage from the last saved stage.
 * SetStageImage applies the stage's sprite, then shows the normal look and the heart count for
 * reached stages, and a normal look without hearts for stage 999.
 */
using UnityEngine;
using System.Collections.Generic;

public class CStageStateUI : CDialogUI
{
    [SerializeField] private List<Transform> m_Stage = new List<Transform>();
    [SerializeField] private List<UISprite> m_ImgHeart = new List<UISprite>();
    [SerializeField] private Transform m_Heart;

    public UILabel m_txtStage;
    public UILabel m_txtShadow;
    
    enum ESTAGE
    {
        eDisable,
        eNormal,
    }

    void Start()
    {
        int iStageIdx = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage;
        CSingletonObj<CGameMgr>.Inst.GameInfo.SetCurStage(iStageIdx);
    }

    public void SetStageImage(int nStageIdx)
    {
        CAssStage AssStage = CSingletonObj<CAssMgr>.Inst.GetAssGameStage(nStageIdx);

        for (int i = 0; i < m_Stage.Count; ++i)
        {
            m_Stage[i].GetComponent<UISprite>().spriteName = AssStage.m_sStateMeshName;
        }

        // Stages up to one past the last saved stage count as reached; later stages keep the
        // prefab's default objects.
        if (nStageIdx <= (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage + 1))
        {
            m_Heart.gameObject.SetActive(true);
            // m_Stage is indexed by ESTAGE, so entry 0 is the disabled look and entry 1 the normal
            // one.
            m_Stage[(int)ESTAGE.eDisable].gameObject.SetActive(false);
            m_Stage[(int)ESTAGE.eNormal].gameObject.SetActive(true);            

            for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo.Count; ++i) //리스트카운트만큼 반복
            {   
                if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listStageInfo[i].iStage == nStageIdx)
                {                                  
                    CSaveInfo.SStage Stage = CSingletonObj<CGameMgr>.Inst.SaveInfo.GetStage(nStageIdx); //스테이지 구조체 = 세이브인포얻음 겟스테이지(스테이지인덱스)
                    
                    if (Stage != null)
                    {
                        int nHeartNum = Stage.nHeart; //하트넘(구조체스테이지하트)
                        SetStageHeart(nHeartNum); //하트넘엔 스테이지에 하트갯수가 들어있다.
                    }
                }
            }   
        }

        // This runs after the reached check, so stage 999 always ends with hearts hidden.
        if (nStageIdx == 999)
        {
            m_Heart.gameObject.SetActive(false);
            m_Stage[(int)ESTAGE.eDisable].gameObject.SetActive(false);
            m_Stage[(int)ESTAGE.eNormal].gameObject.SetActive(true);
        }
    }

    private void SetStageHeart(int nHeartNum)
    {
        for (int i = 0; i < m_ImgHeart.Count; ++i)
        {
            m_ImgHeart[i].gameObject.SetActive(false);
        }
        // Only the sprite at index nHeartNum stays active, so nHeartNum must be from 0 to Count -
        // 1.
        m_ImgHeart[nHeartNum].gameObject.SetActive(true);
    }
}
