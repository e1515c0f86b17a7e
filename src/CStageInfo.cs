/*
 * In Awake, derives a stage button's global stage index from its GameObject name and the current
 * world, and records its x position as the scroll target when it is the stage to resume.
 */
using UnityEngine;

public class CStageInfo : CDialogUI
{
    private int m_nIdx;
    
    void Awake()
    {
        SetStageIdx();
    }

    public void SetStageIdx()
    {
        int iWorld = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld;
        // Characters 6 and 7 of the name hold the stage within the world; with eMAX_STAGE = M, 03
        // in world 2 gives 3 + M.
        int nStageInWorld = int.Parse(gameObject.name.Substring(5, 2));
        m_nIdx = nStageInWorld + ((int)CGameMgr.EINFO.eMAX_STAGE * (iWorld -1));
        if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage % (int)CGameMgr.EINFO.eMAX_STAGE == 0)
        {
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage == m_nIdx)
            {
                CSingletonObj<CGameMgr>.Inst.LastScrollPos = (int)transform.localPosition.x;
            }
        }
        else
        {
            if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iLastStage + 1 == m_nIdx)
            {
                CSingletonObj<CGameMgr>.Inst.LastScrollPos = (int)transform.localPosition.x;
            }
        }      
    }

    public int GetStageIdx()
    {
        // An index of 0 is reported as 999, the value both stage UIs treat specially.
        if (m_nIdx == 0) m_nIdx = 999;
        return m_nIdx;
    }
}
