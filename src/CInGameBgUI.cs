/*
 * Loads the background prefab for the current world from Resources, instantiates it as a child of
 * this object on Start, and destroys it again through RemoveAllObject.
 */
using UnityEngine;

public class CInGameBgUI : CBaseUI
{
    public  const   string  DPREFAB_PATH    = "Prefabs/4_InGame/Background/";
    
    GameObject              m_goBg;

    // Use this for initialization
    void Start () 
    {
        Initialize();
    }
	
    // Update is called once per frame
    void Update () {
		
	}

    public void Initialize ()
    {
        int             worldId         = CSingletonObj<CGameMgr>.Inst.GameInfo.CurWorldIdx;
        print( worldId );
        CAssWorld       assWorld        = CSingletonObj<CAssMgr>.Inst.GetAssGameWorld(worldId);
        // The prefab path is DPREFAB_PATH followed by the world asset's m_sBgMeshName, so that
        // name must match a prefab under Prefabs/4_InGame/Background inside a Resources folder.
        string          strPath         = DPREFAB_PATH + assWorld.m_sBgMeshName;
        GameObject      resBg           = Resources.Load(strPath) as GameObject;
        m_goBg                          = Instantiate(resBg);
        _DEF.SetAttachToParent(m_goBg, gameObject, resBg.transform);
    }

    public
    void RemoveAllObject ()
    {
        Destroy(m_goBg);
    }
}
