/*
 * The pre-stage dialog fills in the stage label, mission panel, clear heart, map and pet sprites
 * through InitReadyInfo, then lets the player pick up to four boosters before starting. Each
 * booster toggle runs CheckItemUse, which takes one from the saved inventory or buys it with game
 * money. The choice is recorded in GameInfo.m_kOutItems and in per-toggle arrays, so unselecting
 * can give the item back or refund the price. The start button spends one AP, sends the chosen
 * item ids to the server and loads the in-game scene. Stage 999 loads the tutorial scene instead
 * and uses no AP or boosters. Money and AP changes are reported through the m_FuncMoney and
 * m_FuncAp callbacks, which must be assigned before a purchase or start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CReadyDlg : CDialogUI
{
    /// <summary>
    /// Values are indexes into m_Buttons; ClickReadyButton finds the pressed button by comparing
    /// the sender against these slots, so the inspector order of m_Buttons must follow this enum.
    /// </summary>
    private enum EBUTTON
    {
        EXIT,
        START,
    }
    private enum EMISSIONTYPE
    {
        ONE,
        TWO
    }
    private enum ETOGGLE
    {
        ITEM_1,
        ITEM_2,
        ITEM_3,
        ITEM_4,
    }
    /// <summary>
    /// ESTOREID keys the store catalog (price and item id), while EITEMID is the inventory and
    /// server item id. SetStoreInfo, the SetToggle_Item methods and SetEnterStageInfo all pair them
    /// with the toggles in the order score-up, combo10, defense, keep-combo.
    /// </summary>
    private enum ESTOREID
    {
        SCOREUP = 15,
        COMBO10 = 22,
        DEFENSE = 21,
        KEEPCOMBO = 14,
    }
    private enum EITEMID
    {
        SCOREUP = 2,
        COMBO10 = 4,
        DEFENSE = 6,
        KEEPCOMBO = 1,
    }

    [SerializeField]
    private CReadyMissionInfo m_kRMInfo;        // MissionInfo Component
    [SerializeField]
    private CAdStartUI m_kAdStartUI;            // AdSTartUI Component
    [SerializeField]
    private Transform m_Heart;                  // Mission Cleared Heart
    [SerializeField]
    private UILabel m_txtStage;                 // Stage Number Text
    [SerializeField]
    private UISprite m_sprMap;                  // Map Sprite
    [SerializeField]
    private UISprite m_sprPet;                  // Selected Pet Sprite
    [SerializeField]
    private List<UIButton> m_Buttons = new List<UIButton>();         // Button List
    [SerializeField]
    private List<UIToggle> m_Toggles = new List<UIToggle>();         // Use Item Toggle List
    [SerializeField]
    private List<UISprite> m_Hearts = new List<UISprite>();          // Clear HeartSprite List
    /// <summary>
    /// Set by SetStageNum and read by the start button and CheckItemUse; the value 999 marks the
    /// tutorial stage.
    /// </summary>
    private int nDeliveryStage = 1;
    /// <summary>
    /// Per toggle, the inventory count after and before the last time a booster was taken from
    /// stock. They differ only while that toggle holds a stock item that has not yet been returned.
    /// </summary>
    private int[] nLastKeepCount = new int[4];
    private int[] nBeforeKeepCount = new int[4];
    /// <summary>
    /// True while the toggle holds a booster bought with game money, so that unselecting it refunds
    /// the price once.
    /// </summary>
    private bool[] isBuy = new bool[4];          // Check Is Buy

    void Awake()
    {
        // Button Delegate Function Assignment
        for (int i = 0; i < m_Buttons.Count; ++i)
        {
            _DEF.SetBtnListener(m_Buttons[i].gameObject, ClickReadyButton);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Prices are written once. The list order from SetStoreInfo is the toggle order, so entry
        // i labels m_Toggles[i].
        SetItemPrice(SetStoreInfo());
    }

    public void SetPetImg()
    {
        int selectedPetId = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iSelectedPetId;
        // An id of 0 means no pet is selected, and the sprite is hidden. Any other id is looked
        // up, and its m_sMeshName is used as the sprite name.
        if (selectedPetId == 0)
        {
            m_sprPet.gameObject.SetActive(false);
        }
        else
        {
            CAssPet assPet = CSingletonObj<CAssMgr>.Inst.GetAssPet(selectedPetId);

            if (!m_sprPet.gameObject.activeInHierarchy)
            {
                m_sprPet.gameObject.SetActive(true);
            }

            m_sprPet.spriteName = assPet.m_sMeshName;
        }
    }

    private List<CAssStore> SetStoreInfo()
    {
        List<CAssStore> storeInfo = new List<CAssStore>();

        // m_Toggles[0]
        storeInfo.Add(CAssMgr.Inst.GetAssStore((int)ESTOREID.SCOREUP));

        // m_Toggles[1]
        storeInfo.Add(CAssMgr.Inst.GetAssStore((int)ESTOREID.COMBO10));

        // m_Toggles[2]
        storeInfo.Add(CAssMgr.Inst.GetAssStore((int)ESTOREID.DEFENSE));

        // m_Toggles[3]
        storeInfo.Add(CAssMgr.Inst.GetAssStore((int)ESTOREID.KEEPCOMBO));

        return storeInfo;
    }

    private void SetItemPrice(List<CAssStore> storeInfo)
    {
        for (int i = 0; i < storeInfo.Count; ++i)
        {
            // Each toggle must have a child at Price/LtPrice with a UILabel. m_Toggles needs at
            // least as many entries as storeInfo, which is four.
            UILabel tempLabel = _DEF.FindObj(m_Toggles[i].gameObject, "Price/LtPrice").GetComponent<UILabel>();
            tempLabel.text = storeInfo[i].m_nPrice.ToString();
        }
    }

    /// <summary>
    /// Changes the count of every inventory entry whose id matches: countType 1 decrements, 2
    /// increments, and any other value leaves it alone; eType is not read.
    /// </summary>
    private void SetItemCount(int eType, int iItemId, int countType)
    {
        List<CItem> kItemList = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem;
        for (int i = 0; i < kItemList.Count; ++i)
        {
            if (kItemList[i].m_iID == iItemId)
            {
                switch (countType)
                {
                    case 1:
                        kItemList[i].m_nCount--;
                        break;

                    case 2:
                        kItemList[i].m_nCount++;
                        break;
                }
            }
        }
    }

    // Init Ready Information
    public void InitReadyInfo(int stageNum, int heart, string atlasName, string mapName)
    {
        // SetStageNum stores nDeliveryStage here, and the start button and booster toggles rely on
        // that value later.
        SetStageNum(stageNum);
        SetMissionType(stageNum);
        SetClearGrade(heart);
        SetMap(atlasName, mapName);
        SetPetImg();
    }

    // Set ReadyUI Stage Number
    private void SetStageNum(int stageNum)
    {
        nDeliveryStage = stageNum;
        // The label depends on the digit count: 7 gives "Stage 07", 12 gives "Stage 12", and any
        // three-digit number such as 999 gives "Tutorial". Four or more digits, such as 1000, give
        // "Stage 1000".
        if (stageNum.ToString().Length == 1)
        {
            m_txtStage.text = "Stage 0" + stageNum.ToString();
        }
        else
        {
            if (stageNum.ToString().Length != 3)
            {
                m_txtStage.text = "Stage " + stageNum.ToString();
            }
        }

        if (stageNum.ToString().Length == 3)
        {
            m_txtStage.text = "Tutorial";
            
        }
        
    }

    // Set Map Texture
    private void SetMap(string atlasName, string mapName)
    {
        m_sprMap.atlas = Resources.Load("Atlas/2_Main/" + atlasName, typeof(UIAtlas)) as UIAtlas;
        m_sprMap.spriteName = mapName;
    }

    // Set Mission Type
    private void SetMissionType(int stageNum)
    {
        CAssStage assStage = CAssMgr.Inst.GetAssGameStage(stageNum);
        m_kRMInfo.SetMissionInfo(assStage.m_iMissionId);
    }

    // Set Clear Grade
    private void SetClearGrade(int heart)
    {
        for (int i = 0; i < m_Hearts.Count; ++i)
        {
            m_Hearts[i].gameObject.SetActive(false);
        }
        // heart is used directly as an index, so it must lie between 0 and m_Hearts.Count - 1.
        // Only that one sprite stays visible; for example, heart 2 shows m_Hearts[2].
        m_Hearts[heart].gameObject.SetActive(true);
    }

    // To Functions From Buttons
    private void ClickReadyButton(GameObject go)
    {
        if (go == m_Buttons[(int)EBUTTON.EXIT].gameObject)
        {
            CSingleton<CSoundMgr>.Inst.SetSFX(13);
            // Exiting hands control back to the main scene by unlocking its scroll and clearing
            // the shared click flag before closing.
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
            CloseUI();
        }

        else if (go == m_Buttons[(int)EBUTTON.START].gameObject)
        {
            CSingleton<CSoundMgr>.Inst.SetSFX(29);
            // Set Game Stage
            CSingletonObj<CGameMgr>.Inst.GameInfo.SetCurStage(nDeliveryStage);

            // The tutorial stage is entered without spending AP.
            if (nDeliveryStage == 999)
            {
                SetEnterTutorialStageInfo();
            }
            else
            {
                // ap check
                if (CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp > 0)
                {
                    // Game Start
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nAp--;
                    // The callback runs after the decrement, so its listener sees the reduced AP.
                    m_FuncAp();
                    CSingleton<CMasterControl>.Inst.AddApTime();
                    SetEnterStageInfo();
                }
                else
                {
                    // With 0 AP the dialog closes and the ad-start UI opens in its place; no scene
                    // is loaded.
                    CloseUI();
                    m_kAdStartUI.Show(true);
                }
            }
            
        }
    }

    // Set Enter Tutorial Stage Info
    private void SetEnterTutorialStageInfo()
    {
        CSingletonObj<CGameMgr>.Inst.GameInfo.IsForceTuto = true;

        // LoadScene finishes the switch on a later frame, so CloseUI below still runs on this
        // dialog.
        SceneManager.LoadScene("5_SnTutorial");

        CloseUI();
    }

    // Set Enter Stage Info
    private void SetEnterStageInfo()
    {
        // Check Buy Item From ShopDialog And ReadyDialog
        List<int> usedItemIdList = new List<int>();
        // Each selected toggle adds its booster's item id, whether the booster came from stock or
        // was bought here; an empty list is still sent when nothing is selected.
        for (int i = 0; i < m_Toggles.Count; ++i)
        {
            if (m_Toggles[i].value)
            {
                if (i == (int)ETOGGLE.ITEM_1)
                {
                    usedItemIdList.Add((int)EITEMID.SCOREUP);
                }
                else if (i == (int)ETOGGLE.ITEM_2)
                {
                    usedItemIdList.Add((int)EITEMID.COMBO10);
                }
                else if (i == (int)ETOGGLE.ITEM_3)
                {
                    usedItemIdList.Add((int)EITEMID.DEFENSE);
                }
                else if (i == (int)ETOGGLE.ITEM_4)
                {
                    usedItemIdList.Add((int)EITEMID.KEEPCOMBO);
                }
            }
        }

        CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_ItemBuyInStage(usedItemIdList);

        CSingletonObj<CGameMgr>.Inst.GameInfo.IsForceTuto = false;

        SceneManager.LoadScene("4_SnInGame");

        CloseUI();
    }

    // Scoreup Select Toggle
    public void SetToggle_Item1()
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(15);
        CheckItemUse((int)ETOGGLE.ITEM_1, (int)ESTOREID.SCOREUP);
    }

    // Combo10 Select Toggle
    public void SetToggle_Item2()
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(15);
        CheckItemUse((int)ETOGGLE.ITEM_2, (int)ESTOREID.COMBO10);
    }

    // Defense Select Toggle
    public void SetToggle_Item3()
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(15);
        CheckItemUse((int)ETOGGLE.ITEM_3, (int)ESTOREID.DEFENSE);
    }

    // Keepcombo Select Toggle
    public void SetToggle_Item4()
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(15);
        CheckItemUse((int)ETOGGLE.ITEM_4, (int)ESTOREID.KEEPCOMBO);
    }

    // Check Use Item Have
    public void CheckItemUse(int nToggleNum, int iStoreId)
    {
        // Check if you stage 999 stage
        if(nDeliveryStage == 999)
        {
            // The tutorial stage allows no boosters, so any attempt to select one is switched back
            // off.
            m_Toggles[nToggleNum].value = false;
            return;
        }

        bool bHasItem = false;            // Result Value
        int iItemIdx = 0;                 // Saving Item Arry Num

        CAssStore assStore = CAssMgr.Inst.GetAssStore(iStoreId);
        List<CItem> kItemList = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem;
        // If several entries match, the last one with a positive count wins; unselecting a booster
        // taken from stock finds its entry even when that took the last one.
        for (int i = 0; i < kItemList.Count; ++i)
        {
            if (kItemList[i].m_iID == assStore.m_nItemId && (kItemList[i].m_nCount > 0 || nBeforeKeepCount[nToggleNum] != nLastKeepCount[nToggleNum]))
            {
                iItemIdx = i;
                bHasItem = true;
            }
        }

        // OnOff 설정
        if (!m_Toggles[nToggleNum].value)     // OnOff False
        {
            // Deselect path. The toggle's current value is false. Example: stock 3 was selected
            // earlier, so before = 3 and last = 2; here the count goes back to 3 and last becomes
            // 3.
            if (bHasItem)                        // CheckItem True
            {
                // Not Buy Condition
                if (nBeforeKeepCount[nToggleNum] != nLastKeepCount[nToggleNum])
                {
                    // +1 Set Item Count
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem[iItemIdx].m_nCount += 1;

                    // After the item is returned, last equals before, so a second deselect does
                    // not return it again.
                    nLastKeepCount[nToggleNum] = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem[iItemIdx].m_nCount;

                    // When m_kOutItems has exactly one entry, the whole list is cleared. Otherwise
                    // only the first entry with this item id is removed.
                    if (CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count == 1)
                    {
                        CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Clear();
                    }
                    else
                    {
                        // Delete Buy Item List
                        for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count; ++i)
                        {
                            if (assStore.m_nItemId == CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems[i].m_iID)
                            {
                                CItem tempItem = CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems[i];
                                CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Remove(tempItem);
                                break;
                            }
                        }
                    }
                }
            }
            else                               // CheckItem False
            {
                // A booster that was bought here is taken out of m_kOutItems and its price is
                // refunded. For example, 300 money plus a price of 200 gives 500.
                if (isBuy[nToggleNum] == true)          // Buy Condition
                {
                    // Init Buy Check false
                    isBuy[nToggleNum] = false;

                    // Clear Temp Item List
                    if (CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count == 1)
                    {
                        CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Clear();
                    }
                    else
                    {
                        // Delete Buy Item List
                        for (int i = 0; i < CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Count; ++i)
                        {
                            if (assStore.m_nItemId == CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems[i].m_iID)
                            {
                                CItem tempItem = CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems[i];
                                CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Remove(tempItem);
                                break;
                            }
                        }
                    }

                    // Refund
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney += assStore.m_nPrice;
                    // The money callback runs after the refund so the displayed balance is
                    // updated.
                    m_FuncMoney();
                }
            }
            return;     // OnOff False 끝
        }
        else
        {
            // OnOFFTrue - item Have 여부 확인
            if (bHasItem)
            {
                // Select from stock. With a count of 1, before becomes 1 and the count and last
                // both become 0. That difference lets a later deselect find and restore the entry
                // even though it is empty.
                nBeforeKeepCount[nToggleNum] = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem[iItemIdx].m_nCount;

                // -1 Set Item Count
                CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem[iItemIdx].m_nCount -= 1;
                nLastKeepCount[nToggleNum] = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_listItem[iItemIdx].m_nCount;

                // ItemId, Count
                CItem tempItem = new CItem(assStore.m_nItemId, 1, -1);
                // SetOutItemList
                CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Add(tempItem);
                return;         // ItemHave find
            }
            // Item Have Not Find
            // Buy Item
            else
            {
                // Buy path. With 500 money and a price of 200, nMoneyLeft is 300, so the booster
                // is added and the balance becomes 300. A price of 600 would give -100 and open
                // the shop instead.
                int nMoneyLeft = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney - assStore.m_nPrice;
                if (nMoneyLeft >= 0)
                {
                    // Buy Check
                    isBuy[nToggleNum] = true;

                    // Have Money Enough
                    // SetOutItemList
                    CItem tempItem = new CItem(assStore.m_nItemId, 1, -1);
                    CSingletonObj<CGameMgr>.Inst.GameInfo.m_kOutItems.Add(tempItem);

                    // Set Money
                    CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nGameMoney = nMoneyLeft;
                    m_FuncMoney();
                }
                else
                {
                    // Move To ShopDlg
                    CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().Show(true);
                    // The shop dialog gets a reference to this dialog, and this dialog hides
                    // itself while the shop is shown.
                    CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().m_Component = this;
                    Show(false);
                    return;     // Move To ShopDlg
                }
            }
        }


    }

    // Function Assignment Delegate Function
    public void SetCallbackFuncMoney(FuncMoney func)
    {
        // Assigned by the owner of this dialog. CheckItemUse invokes it after every money change
        // and the start button invokes m_FuncAp after spending AP.
        m_FuncMoney = func;
    }
    public void SetCallbackFuncAp(FuncAp func)
    {
        m_FuncAp = func;
    }



    public delegate void FuncMoney();
    public delegate void FuncAp();

    public FuncMoney m_FuncMoney;
    public FuncAp m_FuncAp;
}
