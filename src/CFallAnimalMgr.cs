/*
 * Runs the falling-animal mission: animals start above the board and drop one row each time the
 * player has touched tiles a mission-set number of times. CFallAnimalInfoList builds the
 * SFallAnimal records from the current mission and gives each a random column. CFallAnimalMgr
 * loads the prefabs, creates one CFallAnimalMesh per record in the same order, and spawns a hidden
 * line pointer per mesh. Meshes hold the same SFallAnimal objects, so MoveAnimals changes the data
 * and UpdateAnimalsPosition then re-places the meshes. An animal landing on a normal, undimmed
 * tile is saved by a shield item, else by a shield pet, or else dies.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data for one animal: its list index, asset id, death flag and tile position. m_yTilePos
/// starts at -1, one row above the board, so the first MoveY(1) puts the animal on row 0.
/// </summary>
public class SFallAnimal
{
	public int m_idx;
	public int m_iAssetID;
	public bool m_isDead;

	public int m_xTilePos;
	public int m_yTilePos = -1;
	
	public SFallAnimal(int idx=0, int iAssID=0)
	{
		m_idx = idx;
		m_iAssetID = iAssID;
		m_isDead = false;
	}
	
	public CAssFallAnimal GetAssFallAnimal()
	{
		// An id of zero or below means no asset and yields null without asking CAssMgr.
		if (m_iAssetID <= 0)
		{
			return null;
		}
		return CAssMgr.Inst.GetAssFallAnimal(m_iAssetID);
	}

	public void MoveY(int nValue)
	{
		m_yTilePos += nValue;
	}
}

public class CFallAnimalInfoList
{
	public List<SFallAnimal> m_listAnimal = new List<SFallAnimal>();
	
	public SFallAnimal GetFallAnimalInfo(int idx)
	{
		if (idx >= 0 && idx < m_listAnimal.Count)
		{
			return m_listAnimal[idx];
		}
		return null;
	}

	public void Initialize()
	{
        m_listAnimal.Clear();
		int iCurStageIdx = CGameMgr.Inst.GameInfo.CurStageIdx;
		CAssMission assMission = CAssMgr.Inst.GetAssMission(iCurStageIdx);

        // Other mission types leave the list empty. The manager's loops then see no animals.
        if (assMission.m_nMissionType != (int)CAssMission.EMISSIONTYPE.eFallAnimal)
        {
            return;
        }

        for (int i=0; i<assMission.m_kFallObjIds.Count; ++i)
        {
            int iFallAnimalAssetID = assMission.m_kFallObjIds[i];
            // m_idx equals the record's list position, in the order of m_kFallObjIds, so several
            // records can share one asset id.
            SFallAnimal animalInfo = new SFallAnimal(i, iFallAnimalAssetID);
			m_listAnimal.Add(animalInfo);
        }


		SetFallAnimalPosition();
	}

	/// <summary>
	/// Each animal gets a column in 0..8, distinct for the first nine.
	/// </summary>
	private void SetFallAnimalPosition()
	{
		List<int> listResult = new List<int>();
		
		for (int i=0; i<m_listAnimal.Count; ++i)
		{
			SFallAnimal info = m_listAnimal[i];
			// One listResult is shared across the whole loop, so a column repeats only after every
			// column has been used once.
			info.m_xTilePos = CalculateFallAnimalTilePosX(ref listResult);
		}
		listResult.Clear();
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes 9, so only 9 columns exist; once every column is taken
	/// they are handed out again.
	/// </summary>
	private int CalculateFallAnimalTilePosX(ref List<int> listResult)
	{
		if (listResult.Count >= CMapInfo.DEFAULT_TILEX_SIZE)
		{
			listResult.Clear();
		}
		int randNum = UnityEngine.Random.Range(0, CMapInfo.DEFAULT_TILEX_SIZE);
		if (listResult.Contains(randNum) == false)
		{
			listResult.Add(randNum);
			return randNum;
		}
		// When the drawn column is taken, the method draws again recursively, so the depth is
		// random. The reset above makes sure a free column exists.
		return CalculateFallAnimalTilePosX(ref listResult);
	}
}

public class CFallAnimalMgr 
{
    private const string DSTR_FALLANIMAL_PATH = "Prefabs/4_InGame/Animal/";
    
    private CMapUI m_kMapUI;
    /// <summary>
    /// m_nTouchCondition is the number of touches per drop, m_nTouchNum counts touches since the
    /// last drop, and m_nAliveAnimal counts animals not yet dead.
    /// </summary>
    private int m_nTouchCondition;
    private int m_nTouchNum;
    private int m_nAliveAnimal;
    
    /// <summary>
    /// Prefabs keyed by fall-animal asset id. The map is not cleared in Initialize, so prefabs
    /// loaded for earlier stages stay cached.
    /// </summary>
    public Dictionary<int, GameObject> m_kPrefabAnimals = new Dictionary<int,GameObject>();
    public List<CFallAnimalMesh> m_listAnimalMesh = new List<CFallAnimalMesh>();
    public CFallAnimalInfoList m_kFallAnimalInfoList = new CFallAnimalInfoList();
	
	public List<CFallAnimalLineUI> m_listFallAnimalPointer = new List<CFallAnimalLineUI>();
	
    public int TouchCount
    { 
        get {return m_nTouchNum;}
    }
    public int TotalTouchCount
    { 
        get {return m_nTouchCondition;}
    }


    public void DestroyFallAnimals()
	{	
		for (int i=0; i<m_listAnimalMesh.Count; ++i)
		{
			if (m_listAnimalMesh[i] != null)
			{
				UnityEngine.Object.Destroy(m_listAnimalMesh[i].gameObject);
			}
		}
		m_listAnimalMesh.Clear();
	}

	public CAssMission GetCurAssetMission()
	{
        int iCurStageIdx = CGameMgr.Inst.GameInfo.CurStageIdx;
		return CAssMgr.Inst.GetAssMission(iCurStageIdx);
	}

	public void Initialize(CMapUI kMapUI)
    {
        m_kMapUI = kMapUI;
		// Old meshes are destroyed before the mission check, so a stage with another mission type
		// still starts with no animal meshes.
		DestroyFallAnimals();
		CAssMission assMission = GetCurAssetMission();
		if (assMission.m_nMissionType != (int)CAssMission.EMISSIONTYPE.eFallAnimal)
		{
			return;
		}
		// 동물번호 -> 동물 정보 -> 에셋 번호
		
		m_kFallAnimalInfoList.Initialize();
		// If prefab loading throws, the info list is already built, but no meshes, counters or
		// pointers are set up.
		if (LoadPrefabs(DSTR_FALLANIMAL_PATH) == false)
		{
			return;
		}
		
		List<SFallAnimal> list = m_kFallAnimalInfoList.m_listAnimal;
		for (int i=0; i<list.Count; ++i)
		{			
			SFallAnimal kAnimalInfo = list[i];
		
			// Clones are parented to the map so that CFallAnimalMesh.UpdatePosition finds CMapUI
			// on its parent. m_listAnimalMesh[i] matches list[i].
			GameObject cloneObject = CreateCloneObject(kAnimalInfo.m_iAssetID, kMapUI.transform);
			CFallAnimalMesh kAnimalMesh = cloneObject.GetComponent<CFallAnimalMesh>();
			
			m_listAnimalMesh.Add(kAnimalMesh);
			kAnimalMesh.Reset(list[i]);
		}
		
		// m_nAliveAnimal starts at the number of records, and touch counting restarts from zero.
		m_nTouchCondition = assMission.m_nFallPerObjTouchNum;
		m_nAliveAnimal = list.Count;
		
		m_nTouchNum = 0;

		Initialize_FallAnimalPointer();
	}
	
	
	
	/// <summary>
	/// Removes any previous pointers, then makes one line per mesh at that mesh's x, keeping the
	/// prefab's y, z and scale. The lines stay hidden until PlayFallAnimalPointers shows them.
	/// </summary>
	private void Initialize_FallAnimalPointer()
	{
		RemoveAll_FallAnimalPointers();
		CMissionInfo missionInfo = CGameMgr.Inst.MissionInfo;
		if (missionInfo.IsMissionType(CAssMission.EMISSIONTYPE.eFallAnimal) == false)
		{
			return;
		}
		string strPath = "Prefabs/4_InGame/AnimalLine";
		GameObject kPrefab = Resources.Load(strPath, typeof(GameObject)) as GameObject;

		for (int i=0; i<m_listAnimalMesh.Count; ++i)
		{
			GameObject cloneObject = UnityEngine.Object.Instantiate(kPrefab);
			CFallAnimalLineUI kPointer = cloneObject.GetComponent<CFallAnimalLineUI>();
			Vector3 vecTargetLocalPos = kPrefab.transform.localPosition;
			vecTargetLocalPos.x = m_listAnimalMesh[i].transform.localPosition.x;
			cloneObject.transform.parent = m_kMapUI.transform;
			cloneObject.transform.localPosition = vecTargetLocalPos;
			cloneObject.transform.localScale = kPrefab.transform.localScale;
			cloneObject.layer = m_kMapUI.gameObject.layer;
			
			kPointer.Show(false);
			m_listFallAnimalPointer.Add(kPointer);
		}
	}
	
	private bool LoadPrefabs(string strPath)
	{
		try
		{
			CAssMission assMission = GetCurAssetMission();
			for (int i=0; i<assMission.m_kFallObjIds.Count; ++i)
			{
				int iFallAnimalAssetID = assMission.m_kFallObjIds[i];
				CAssFallAnimal assFallAnimal = CAssMgr.Inst.GetAssFallAnimal(iFallAnimalAssetID);
				string strObjName = strPath + assFallAnimal.m_name;
				GameObject kPrefab = Resources.Load(strObjName) as GameObject;

				// A repeated asset id loads the resource again, but only the first prefab for each
				// id is stored.
				if (m_kPrefabAnimals.ContainsKey(iFallAnimalAssetID) == false)
				{
					m_kPrefabAnimals.Add(iFallAnimalAssetID, kPrefab);
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
			return false;
		}
		return true;
	}
	
	private GameObject CreateCloneObject(int iFallAnimalAssetID, Transform trParent)
	{
		if (m_kPrefabAnimals.ContainsKey(iFallAnimalAssetID) == false)
		{
			return null;
		}
		GameObject prefab = m_kPrefabAnimals[iFallAnimalAssetID];
		GameObject copy = UnityEngine.Object.Instantiate(prefab);
		copy.transform.parent = trParent;
		copy.transform.localPosition = Vector3.zero;
		copy.transform.localScale = prefab.transform.localScale;
		copy.layer = trParent.gameObject.layer;
		return copy;
	}

	
	
	/// <summary>
	/// Example: with a touch condition of 3, the third call drops every animal one row and resets
	/// the count to zero.
	/// </summary>
	public void FallAnimalMove(CTileUI kTileUI)
	{	
		++m_nTouchNum;
		if (m_nTouchNum >= m_nTouchCondition)
		{
			MoveAnimals();
			m_nTouchNum = 0;
		}
	}
	
	private void MoveAnimals(int value = 1)
	{	
		CMapInfo mapInfo = CGameMgr.Inst.MapInfo;
		CMissionInfo missionInfo = CGameMgr.Inst.MissionInfo;
        CGameInfo gameInfo = CGameMgr.Inst.GameInfo;
        CMapUI mapUI = CGameMgr.Inst.GetGameScene().MapUI;
        
        List<SFallAnimal> listAnimals = m_kFallAnimalInfoList.m_listAnimal;
		int nLoop = listAnimals.Count;
		for (int i=0; i<nLoop; ++i)
		{
            SFallAnimal kAnimal = listAnimals[i];
			
			kAnimal.MoveY(value);
			
			// On row 0 the animals have entered the board, so the pointer lines are removed. Later
			// calls find the pointer list already empty.
			if (kAnimal.m_yTilePos == 0)
			{
				RemoveAll_FallAnimalPointers();
			}
			
			CTileNo kTileInfo = mapInfo.GetTileInfo(kAnimal.m_xTilePos, kAnimal.m_yTilePos);
			// Only a live animal on an existing normal tile that is not dimmed is hurt. Other tile
			// types and dimmed tiles let it pass unharmed.
			if (!kAnimal.m_isDead && kTileInfo != null && kTileInfo.TileType == (int)CTileNo.ETILETYPE.eNormal && kTileInfo.TileState != (int)CTileNo.ETILESTATE.eDimmed)
			{
                // A shield item in stock is spent first, then a shield pet. Either one goes
                // through OnOutItemUsed at the animal's tile, and the animal survives.
                if (gameInfo.IsExistShieldItem() == true)
                {
                    CTileUI kTileUI = mapUI.GetTileUI(kAnimal.m_xTilePos, kAnimal.m_yTilePos);
                    mapUI.OnOutItemUsed(gameInfo.FindOutItem((int)CItem.EOUTITEM.SHIELD), kTileUI, false);
                }
                else if (gameInfo.IsExistShieldPet() == true)
                {
                    CTileUI kTileUI = mapUI.GetTileUI(kAnimal.m_xTilePos, kAnimal.m_yTilePos);
                    gameInfo.OnUsePetItemFunc((int)CAssItem.EItemType.eItem_Shield, 0);
                    CItem kItem = new CItem((int)CItem.EOUTITEM.SHIELD, 0);
                    mapUI.OnOutItemUsed(kItem, kTileUI, true);
                }
                else
                {
					kAnimal.m_isDead = true;
					
		            int iMisionIdx = (int)CAssMissionCondition.ETYPE.eAliveAnimal;
		            // This compares the alive count before it is decremented. When alive animals
		            // are at or below the mission's alive-animal value, that value drops by one
		            // and the not-continued flag is set.
		            if (m_nAliveAnimal <= missionInfo.m_kMissionValues[iMisionIdx].nValue)
		            {
		                missionInfo.AddMissionValue(iMisionIdx, -1);
		                missionInfo.SetIsNotContinued(true);
		            }
					--m_nAliveAnimal;
				}
			}
		}
		
		
		// The game may end once the first record has reached TileNumY. That record stands for all
		// of them: every record starts at -1, and this class moves them all by the same amount.
		if (IsSuccessByCheckTilePos(mapInfo.TileNumY) == true)
		{
			missionInfo.SetCanGameEnd(true);
		}
		
		UpdateAnimalsPosition();
	}

	private bool IsSuccessByCheckTilePos(int nMaxTileY)
	{
		if (m_kFallAnimalInfoList.m_listAnimal.Count <= 0)
		{
			return false;
		}
		int minY = m_kFallAnimalInfoList.m_listAnimal[0].m_yTilePos;
		if (minY >= nMaxTileY)
		{
			return true;
		}
		
		return false;
	}
	
	private void UpdateAnimalsPosition()
	{
		for (int i=0; i<m_listAnimalMesh.Count; ++i)
		{
			CFallAnimalMesh kMesh = m_listAnimalMesh[i];
            kMesh.UpdatePosition();
			SFallAnimal kAnimal = kMesh.m_kAnmalInfo;

			// Only meshes still shown play the death animation. PlayDeadAni hides the mesh
			// afterwards, so later moves skip it.
			if (kMesh.IsShow() == true && kAnimal.m_isDead == true)
			{
				kMesh.PlayDeadAni();
			}
		}
	}
	
	public void PlayFallAnimalPointers()
	{
		for (int i=0; i<m_listFallAnimalPointer.Count; ++i)
		{
			m_listFallAnimalPointer[i].Show(true);
			m_listFallAnimalPointer[i].m_AniPlayer.Play();
		}
	}
	
	public void StopFallAnimalPointers()
	{
		for (int i=0; i<m_listFallAnimalPointer.Count; ++i)
		{
			// Each pointer's animation is stopped before the pointers are destroyed.
			m_listFallAnimalPointer[i].m_AniPlayer.Stop();
		}
		
		RemoveAll_FallAnimalPointers();
	}
	
	public void RemoveAll_FallAnimalPointers()
	{
		for (int i=0; i<m_listFallAnimalPointer.Count; ++i)
		{
			UnityEngine.Object.Destroy(m_listFallAnimalPointer[i].gameObject);
		}
		
		// Destroying and then clearing leaves the list empty, so a repeated call does nothing.
		m_listFallAnimalPointer.Clear();
	}

}
