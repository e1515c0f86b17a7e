/*
 * Rebuilds the map for the current world. It destroys the previous world instance, instantiates
 * the prefab for SaveInfo.m_iNowWorld, gives that prefab's CStageUI the next world dialog and
 * registers it with the main scene, then refreshes the token UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class CWorldUI : CDialogUI
{
    private Transform m_World;
    [SerializeField] private List<Transform> m_PfWorld = new List<Transform>();
    
    void Start()
    {   
        CreateWorld(); 
        CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().InitScrollPos();
    }

    public void CreateWorld()
    {
        if (m_World != null) { Destroy(m_World.gameObject); m_World = null; }
        // CheckWorld runs before m_iNowWorld is read.
        CSingletonObj<CGameMgr>.Inst.SaveInfo.CheckWorld();
        int nWorld = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld;
        // Worlds are 1-based, so world 2 uses m_PfWorld[1]; the list needs one prefab per world.
        int nIndex = nWorld - 1;
        m_World = _DEF.CreateNguiTPrefab(m_PfWorld[nIndex], transform, Vector3.zero);        
        m_World.name =  "World " + nWorld.ToString();

        CStageUI StageUI = m_World.GetComponent<CStageUI>();

        StageUI.SetNextWorldDlg(CSingletonObj<CGameMgr>.Inst.GetMainScene().GetNextWorldDlg());
        CSingletonObj<CGameMgr>.Inst.GetMainScene().SetStageUI(StageUI);

        CSingletonObj<CGameMgr>.Inst.GetMainScene().GetTokenUI().SetTokenCount();
    }
}
