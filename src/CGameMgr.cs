/*
 * Holds the game-wide game, map, save and mission info objects behind a singleton and routes item
 * use into them. Initialize must run first: it clears the pause flag, marks the manager installed,
 * initializes save, map and game info in that order, sets the number sprite prefix and fills the
 * forced tutorial list. ResetGame clears the per-round flags and info objects, then applies any
 * start-of-game items. Item use dispatches on the item's type. Field and slot items feed mission
 * counters or saved field items and leave the field. Carried-in items change score or combo and
 * leave the out-item list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CGameMgr : CSingletonObj<CGameMgr>
{
    private CMainScene m_kMainScene;
    private CGameScene m_kGameScene;

    private CGameInfo m_kGameInfo = new CGameInfo();
    public CGameInfo GameInfo
    {
        get { return m_kGameInfo; }
    }

    private CMapInfo m_kMapInfo = new CMapInfo();
    public CMapInfo MapInfo
    {
        get { return m_kMapInfo; }
    }

    private CSaveInfo m_kSaveInfo = new CSaveInfo();
    public CSaveInfo SaveInfo
    {
        get { return m_kSaveInfo; }
    }

    private CMissionInfo m_kMissionInfo = new CMissionInfo();
    public CMissionInfo MissionInfo
    {
        get { return m_kMissionInfo; }
    }

    private bool m_bInstalled = false;

    public bool m_IsReceived = false;
    public bool m_IsAccessFailed = false;

    public bool IsInstalled
    {
        get { return m_bInstalled; }
    }

    private bool m_bPauseGame = false;
    /// <summary>
    /// Cleared by ResetGame so a click from the previous round does not carry over.
    /// </summary>
    private bool m_bClicked = false;
    public bool IsClicked
    {
        get { return m_bClicked; }
        set { m_bClicked = value; }
    }
    

    public void SetGameScene(CGameScene scene) { m_kGameScene = scene; }
    public CGameScene GetGameScene() { return m_kGameScene; }

    public void SetMainScene(CMainScene scene) { m_kMainScene = scene; }
    public CMainScene GetMainScene() { return m_kMainScene; }

    public string NextSceneName { get; set; }
    public bool IsPauseGame { get { return m_bPauseGame; } }
    public int LastScrollPos { get; set; }

    /// <summary>
    /// Appends to m_ForceTutorials without clearing it, so a second call would hold each of the
    /// eleven ids twice.
    /// </summary>
    public void Initialize() {
        m_bPauseGame = false;
        m_bInstalled = true;
        SaveInfo.Initialize();
        MapInfo.Initialize();
        GameInfo.Initialize();

        m_SimpleNum.SetPrefix("Num_");
        m_ForceTutorials.Add(3);
        m_ForceTutorials.Add(15);
        m_ForceTutorials.Add(17);
        m_ForceTutorials.Add(20);
        m_ForceTutorials.Add(40);
        m_ForceTutorials.Add(46);
        m_ForceTutorials.Add(50);
        m_ForceTutorials.Add(52);
        m_ForceTutorials.Add(53);
        m_ForceTutorials.Add(59);
        m_ForceTutorials.Add(71);
    }

    /// <summary>
    /// ItemUsedOnlyGameStart runs after the info resets, so the start-of-game items act on the new
    /// round's game info.
    /// </summary>
    public void ResetGame()
    {
        m_bClicked = false;
        m_bPauseGame = false;
        GameInfo.ResetGame();
        MapInfo.ResetGame();
        MissionInfo.ResetGame();
        ItemUsedOnlyGameStart();
    }

    public int GetLastStage()
    {
        return m_kSaveInfo.m_iLastStage;
    }

    public void SetPauseGame(bool bPause)
    {
        m_bPauseGame = bPause;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    #region CItem
    /// <summary>
    /// Searches the field items first and the slot items only when that fails; returns null if
    /// neither holds the id.
    /// </summary>
    public CItem GetFieldItem(int itemId)
    {
        CItem kItem = GameInfo.FindFieldItem(itemId);
        if( kItem == null)
            kItem = GameInfo.FindSlotItem(itemId);

        return kItem;
    }
    public CItem GetOutItem(int itemId)
    {
        return GameInfo.FindOutItem(itemId);
    }

    /// <summary>
    /// Returns false when the id is in neither list or its type has no case below, since bSuccess
    /// then stays false. Among the handlers only OnUsedItem_TreasureBox can itself return false.
    /// </summary>
    public bool OnFiledItemClicked_ItemInfo(int iItemId)
    {
        CItem kItem = null;
        kItem = GetFieldItem(iItemId); // field & slot
        if (kItem == null)
            return false;

        bool bSuccess = false;
        switch( kItem.m_iType)
        {
            case (int)CAssItem.EItemType.eItem_TouchLimitIncrease:    bSuccess = OnUsedItem_TouchLimitIncrease(kItem);        break;
            case (int)CAssItem.EItemType.eItem_Key:                   bSuccess = OnUsedItem_Key(kItem);                       break;
            case (int)CAssItem.EItemType.eItem_TreasureBox:           bSuccess = OnUsedItem_TreasureBox(kItem);               break;
            case (int)CAssItem.EItemType.eItem_LoveDrug:              bSuccess = OnUsedItem_LoveDrug(kItem);                  break;
            case (int)CAssItem.EItemType.eItem_RestoreTileALL:        bSuccess = OnUsedItem_RestoreTileAll(kItem);            break;
            case (int)CAssItem.EItemType.eItem_DefenceRestoreTile:    bSuccess = OnUsedItem_DefenceRestoreTile(kItem);        break;

            case (int)CAssItem.EItemType.eItem_FlagNumIncrease:       bSuccess = OnUsedItem_FlagNumIncrease(kItem);           break;
            case (int)CAssItem.EItemType.eItem_WallRemove:            bSuccess = OnUsedItem_WallRemove(kItem);                break;
            case (int)CAssItem.EItemType.eItem_GoldGet:               bSuccess = OnUsedItem_GoldGet(kItem);                   break;
        }
        
        return bSuccess;
    }
    #endregion
    #region CItem
    /// <summary>
    /// Resolves the id among the carried-in items and hands the item to the overload below; an
    /// unknown id returns false.
    /// </summary>
    public bool OnItmeUsed_OutItemInfo(int iItemId)
    {
        CItem kItem = GetOutItem(iItemId);
        if (kItem == null)
            return false;

        return OnItmeUsed_OutItemInfo(kItem);
    }
    /// <summary>
    /// Types without a case leave the item in place and return false.
    /// </summary>
    public bool OnItmeUsed_OutItemInfo(CItem kItem)
    {
        if (kItem == null)
            return false;

        bool bSuccess = false;
        switch (kItem.m_iType)
        {
            case (int)CAssItem.EItemType.eItem_DefenceComobFailed:  bSuccess = OnUsedItem_DefenceComobFailed(kItem);  break;
            case (int)CAssItem.EItemType.eItem_IncreaseScore:       bSuccess = OnUsedItem_IncreaseScore(kItem);       break;
            case (int)CAssItem.EItemType.eItem_Shield:              bSuccess = OnUsedItem_Shield(kItem);              break;
            case (int)CAssItem.EItemType.eItem_ComobStart10:        bSuccess = OnUsedItem_ComobStart10(kItem);          break;
        }
        return bSuccess;
    }
    
    public bool OnUsedItem_DefenceComobFailed(CItem kItem)
    {
        GameInfo.RemoveOutItem(kItem);
        return true;
    }
    public bool OnUsedItem_IncreaseScore(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iScore = GameInfo.Score;
        // Adds m_nItemValue percent of the current score, truncated toward zero: a score of 1000
        // with a value of 10 gives 1000 + (int)(1000 * 10 * 0.01) = 1100.
        iScore += (int)(((float)iScore) * ((float)kAssItem.m_nItemValue) * 0.01f);
        GameInfo.SetScore(iScore);
        GameInfo.RemoveOutItem(kItem);
        return true;
    }
    public bool OnUsedItem_Shield(CItem kItem)
    {
        GameInfo.RemoveOutItem(kItem);
        return true;
    }
    public bool OnUsedItem_ComobStart10(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        // Raises the combo count by the item's asset value, so a value of 10 starts the round with
        // ten more combos.
        GameInfo.AddComboCount(iValue, 0);
        GameInfo.RemoveOutItem(kItem);
        return true;
    }

    /// <summary>
    /// Always counts one found item, whatever the item's value.
    /// </summary>
    public bool OnUsedItem_LoveDrug(CItem kItem)
    {
        int iValue = 1;
        MissionInfo.AddMissionValue((int)CAssMissionCondition.ETYPE.eFindItem, iValue);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }

    public bool OnUsedItem_TouchLimitIncrease(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        MissionInfo.AddMissionValue((int)CAssMissionCondition.ETYPE.eTouchCount, iValue);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }

    /// <summary>
    /// Key, FlagNumIncrease and WallRemove all work this way: the asset value is added to the saved
    /// field item stored under this item's own id, and the item is taken off the field.
    /// </summary>
    public bool OnUsedItem_Key(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        MissionInfo.AddFieldSaveItem(kItem.m_iID, iValue);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }

    /// <summary>
    /// Needs a saved field item with id 11 whose count is at least 1. On success that count drops
    /// by one, the open-box mission counter rises by one and the box leaves the field. Otherwise a
    /// popup is shown, the box stays on the field and the call returns false.
    /// </summary>
    public bool OnUsedItem_TreasureBox(CItem kItem)
    {
        CItem kKeyItem = MissionInfo.GetFieldSaveItem(11);
        if( kKeyItem != null && kKeyItem.m_nCount >= 1)
        {
            MissionInfo.AddMissionValue((int)CAssMissionCondition.ETYPE.eOpenBox, 1);
            kKeyItem.m_nCount--;

            GameInfo.RemoveFieldItem(kItem);
            return true;
        }
        else {
            string stringMsg = _STR.GetString((int)TEXT_STRING.CANNOT_USE_THIS_ITEM);
            GetGameScene().ShowTextPopupMsg(stringMsg);
        }

        return false;
    }

   
    public bool OnUsedItem_RestoreTileAll(CItem kItem)
    {
        return true;
    }

    public bool OnUsedItem_DefenceRestoreTile(CItem kItem)
    {
        return true;
    }

    

    public bool OnUsedItem_FlagNumIncrease(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        MissionInfo.AddFieldSaveItem(kItem.m_iID, iValue);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }

    public bool OnUsedItem_WallRemove(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        MissionInfo.AddFieldSaveItem(kItem.m_iID, iValue);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }


    /// <summary>
    /// Adds gold to the mission and also counts one found item, the same as LoveDrug.
    /// </summary>
    public bool OnUsedItem_GoldGet(CItem kItem)
    {
        CAssItem kAssItem = kItem.GetAssetItem();
        int iValue = kAssItem.m_nItemValue;
        MissionInfo.AddMissionSaveGold(iValue);
        MissionInfo.AddMissionValue((int)CAssMissionCondition.ETYPE.eFindItem, 1);
        GameInfo.RemoveFieldItem(kItem);
        return true;
    }
    #endregion
    
    #region Game time item
    public void ItemUsedOnlyGameStart()
    {
        // Reads the game info through the singleton instance rather than this.
        CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
        // A carried-in combo start item is used through the normal out-item path, which also
        // removes it from the out-item list.
        CItem kItemCombo10 = kGameInfo.FindOutItemByType((int)CAssItem.EItemType.eItem_ComobStart10);
        if (kItemCombo10 != null)
            OnItmeUsed_OutItemInfo(kItemCombo10);

        // Checked independently of the carried-in item, so both a combo start item and a pet can
        // apply in the same round.
        if(kGameInfo.IsExistCombo10Pet())
            CSingletonObj<CGameMgr>.Inst.GameInfo.OnUsePetItemFunc( (int)CAssItem.EItemType.eItem_ComobStart10, 0);

    }
    #endregion

    /// <summary>
    /// Copies the saved last stage into the game info's current stage; always returns true.
    /// </summary>
    public bool ResetDataToGameInfo()
    {
        GameInfo.SetCurStage(this.SaveInfo.LastStage);
        return true;
    }

    public void SendToServer_InGameItemUse(int iSlot = 0, bool bContinueGame = false)
    {
        // A continue request takes precedence and ignores iSlot.
        if (bContinueGame)
        {
            CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_ItemUseInGame((int)CServerAdapter.EPRODUCTTYPE.eProductGameContinue);
            return;
        }
        else {
            // Slot values other than SLOT_1 and SLOT_2 send nothing.
            if (iSlot == (int)CGameInfo.EITEMSLOT.SLOT_1)
            {
                CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_ItemUseInGame((int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot1);
            }
            else if (iSlot == (int)CGameInfo.EITEMSLOT.SLOT_2)
            {
                CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_ItemUseInGame((int)CServerAdapter.EPRODUCTTYPE.eProductInGameOutSlot2);
            }
        }
    }

    public void SendToServer_GameResult()
    {
        CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_GameResult();
    }

    public enum EINFO
    {
        eMAX_STAGE = 20,    // 월드당 스테이지 수
    };

    public enum EITEMPOSTYPE
    {
        eNone = 0,
        eField,
        eOutGame,
        eSlot,
    };

    /// <summary>
    /// Delegates to m_SimpleNum, whose sprite prefix Initialize sets to "Num_".
    /// </summary>
    public string GetTileNumberSpriteName(int iNo)
    {
        return this.m_SimpleNum.GetNumberSpriteName(iNo);
    }

    /// <summary>
    /// Filled with fixed ids by Initialize.
    /// </summary>
    public List<int> m_ForceTutorials = new List<int>();
    public CSimpleNumber m_SimpleNum = new CSimpleNumber();
}
