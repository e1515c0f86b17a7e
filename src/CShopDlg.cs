/*
 * Shop dialog that fills gold and cash item buttons from CAssMgr store entries and turns a click
 * into a purchase according to the entry's buy type. Awake wires the button listeners, and Start
 * selects the gold tab and writes each button's name and price; gold buttons map to store ids
 * starting at 1 and cash buttons to ids starting at 7. Type 1 goes to the in-app purchase helper,
 * while type 3 asks for confirmation in a message box and then sends the purchase to the server.
 * Update polls ReceiveServerData every frame, which reports the outcome once CGameMgr's received
 * flag is set and then clears it. While a message box is open, m_IsMsgBox blocks item clicks and
 * the exit button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CShopDlg : CDialogUI
{    
    [SerializeField] private List<UIButton> m_GoldItems = new List<UIButton>();
    [SerializeField] private List<UIButton> m_CashItems = new List<UIButton>();
    [SerializeField] private List<UIToggle> m_ToggleTabs = new List<UIToggle>();
    [SerializeField] private UIButton m_BtnExit = new UIButton();
    private string[] skus = new string[] { "dia30", "dia50", "dia100", "dia300", "dia500", "dia1000" };
    public static bool IsPurchaseSuccess = false;

    /// <summary>
    /// Values double as indexes into m_ToggleTabs: GOLD is 0 and CASH is 1.
    /// </summary>
    protected enum ETAP
    {
        GOLD,
        CASH,
    }

    public delegate void FuncCash();
    public delegate void FuncGameMoney();

    [HideInInspector]
    public int m_iTabIdx;
    /// <summary>
    /// Cash left after a type 3 purchase, computed in BuyItem; ClickMsgBox1 only sends the purchase
    /// when it is zero or more.
    /// </summary>
    protected int m_nResultPrice;
    [HideInInspector]
    public Component m_Component;
    /// <summary>
    /// Store id of the purchase in progress; ReceiveServerData, InAppSuccess and
    /// SendToServer_BuyItemInfo all read the entry for it, so it has to stay set until the result
    /// is handled.
    /// </summary>
    private int m_iItemId;
    /// <summary>
    /// Counts credits for the current in-app purchase; BuyItem and InAppItems reset it to 0, and
    /// InAppSuccess only credits while it is 0.
    /// </summary>
    private int m_nCount;

    /// <summary>
    /// Callbacks run after purchases; m_FuncCash must be assigned before a type 1 or 3 result is
    /// handled, and m_FuncGameMoney before a type 2 or 3 result.
    /// </summary>
    public FuncCash m_FuncCash;
    public FuncGameMoney m_FuncGameMoney;

    protected Transform m_MsgBox1;
    protected Transform m_MsgBox2;
    /// <summary>
    /// True while one of this dialog's message boxes is open; both ShowMessageBox methods set it,
    /// and it is cleared by Cancel in box 1 or by OK in box 2.
    /// </summary>
    protected bool m_IsMsgBox;

    public static bool IsCompletePurchaseProcess;

    private void Awake()
    {
        Initialize_Awake();
    }

    private void Start()
    {
        Initialize_Start();
    }

    protected void Initialize_Awake()
    {
        for (int i = 0; i < m_GoldItems.Count; ++i)
        {
            _DEF.SetBtnListener(m_GoldItems[i].gameObject, ClickGoldItems);
        }

        for (int i = 0; i < m_CashItems.Count; ++i)
        {
            _DEF.SetBtnListener(m_CashItems[i].gameObject, ClickCashItems);
        }

        _DEF.SetBtnListener(m_BtnExit.gameObject, ClickExit);
    }

    protected void Initialize_Start()
    {        
        int iTabIdx = (int)ETAP.GOLD;
        InitTab(iTabIdx);

        InitItemInfo();
    }

    void Update()
    {
        ReceiveServerData();
    }

    private void InitItemInfo()
    {
        for (int i = 0; i < m_GoldItems.Count; ++i)
        {
            // Store ids are 1-based, so gold button 0 shows entry 1.
            int nIdx = i + 1;
            CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(nIdx);   
            m_GoldItems[i].transform.FindChild("Info").GetComponent<UILabel>().text = _STR.GetString(AssStore.m_nNameStringId);
            m_GoldItems[i].transform.FindChild("Price").GetComponent<UILabel>().text = AssStore.m_nPrice.ToString();
        }

        for (int i = 0; i < m_CashItems.Count; ++i)
        {
            // Cash entries follow the gold ones, so cash button 0 shows store entry 7.
            int nIdx = i + 7;
            CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(nIdx);            
            m_CashItems[i].transform.FindChild("Info").GetComponent<UILabel>().text = _STR.GetString(AssStore.m_nNameStringId);
            m_CashItems[i].transform.FindChild("Price").GetComponent<UILabel>().text = AssStore.m_nPrice.ToString();
        }
    }

    private void InitTab(int iTabIdx)
    {
        // Only the chosen tab's toggle is set here; the other toggle is not touched.
        switch((ETAP)iTabIdx)
        {
            case ETAP.GOLD:
                m_ToggleTabs[(int)ETAP.GOLD].value = true;
                break;
            case ETAP.CASH:
                m_ToggleTabs[(int)ETAP.CASH].value = true;
                break;
        }                
    }
    private void BuyItem(int idx)
    {
        CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(idx);

        // Buy type 2 does nothing at click time.
        switch (AssStore.m_nBuyType)
        {
            case 1:
                // Resetting the counter lets InAppSuccess credit this purchase once.
                m_nCount = 0;
                m_iItemId = idx;
                // Maps the store id to the helper's product index; for example, store id 9 gives
                // index 2.
                int iShopItemIdx = m_iItemId - 7;
                CUnityIAPHelper kIAPHelper = CSingletonObj<CGameMgr>.Inst.GetMainScene().m_kIAPHelper;
                CUnityIAPHelper.ItemAssId = m_iItemId;
                kIAPHelper.BuyConsumable( iShopItemIdx );
                break;
            case 2:
                break;
            case 3:
                m_iItemId = idx;
                // A negative result means the player cannot afford the item, and the check waits
                // for confirmation in ClickMsgBox1; for example, 100 cash and a price of 150 give
                // -50.
                m_nResultPrice = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash - AssStore.m_nPrice;
                string sMsg = _STR.GetString(189);
                ShowMessageBox1(0, sMsg);
                m_IsMsgBox = true;
                break;
        }
    }

    public virtual void ShowMessageBox1(int btnType, string sMsg)
    {
        m_IsMsgBox = true;
        // Box 1 is the confirmation box, and its buttons land in ClickMsgBox1.
        m_MsgBox1 = _DEF.CreateMsgBox(btnType, sMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox1);

    }

    public virtual void ShowMessageBox2(int btnType, string sMsg)
    {
        m_IsMsgBox = true;
        // Box 2 shows results and errors, and its button lands in ClickMsgBox2.
        m_MsgBox2 = _DEF.CreateMsgBox(btnType, sMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2);
    }

    public void ReceiveServerData()
    {        
        // The method acts only while the flag is set and resets the flag at the end, so each
        // result is shown once even though Update calls this every frame.
        if (CSingletonObj<CGameMgr>.Inst.m_IsReceived == true)
        {
            if (CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed == true)
            {
                string sMsg = _STR.GetString(191);
                ShowMessageBox2(1, sMsg);                
            }
            else
            {
                CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(m_iItemId);

                string sMsg = "";

                // The result is interpreted from the entry of m_iItemId, the last item passed to
                // BuyItem.
                switch (AssStore.m_nBuyType)
                {
                    case 1:
                        // For type 1, m_FuncCash runs here and runs again inside InAppSuccess when
                        // that call makes the credit.
                        m_FuncCash.Invoke();
                        sMsg = _STR.GetString(192);
                        InAppSuccess();
                        break;
                    case 2:
                        m_FuncGameMoney.Invoke();
                        break;
                    case 3:
                        m_FuncGameMoney.Invoke();
                        m_FuncCash.Invoke();
                        sMsg = _STR.GetString(190);
                        break;
                }
                
                ShowMessageBox2(1, sMsg);
            }
            
            CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
        }
    }

    private void CallBackMsgBox_BuyResult(_MsgBoxUI.EBTNTYPE eType)
    {   
        Show(true); //- Keep Going
    }

    private void ClickGoldItems(GameObject go)
    {
        if (m_IsMsgBox == true) return;
        CSingleton<CSoundMgr>.Inst.SetSFX(13);

        // Button order in the list sets the store id: entry 0 is id 1 and entry 5 is id 6. A
        // GameObject that matches none keeps id 0.
        int iItemId = 0;
        if (go == m_GoldItems[0].gameObject)
        {
            iItemId = 1;      
        }
        else if (go == m_GoldItems[1].gameObject)
        {
            iItemId = 2;
        }
        else if (go == m_GoldItems[2].gameObject)
        {
            iItemId = 3;
        }
        else if (go == m_GoldItems[3].gameObject)
        {
            iItemId = 4;
        }
        else if (go == m_GoldItems[4].gameObject)
        {
            iItemId = 5;
        }
        else if (go == m_GoldItems[5].gameObject)
        {
            iItemId = 6;
        }

        BuyItem(iItemId);
    }

    private void ClickCashItems(GameObject go)
    {
        if (m_IsMsgBox == true) return;
        CSingleton<CSoundMgr>.Inst.SetSFX(13);

        // Same mapping as ClickGoldItems, shifted to ids 7 to 12.
        int iItemId = 0;
        if (go == m_CashItems[0].gameObject)
        {
            iItemId = 7;
        }        
        else if (go == m_CashItems[1].gameObject)
        {
            iItemId = 8;
        }
        else if (go == m_CashItems[2].gameObject)
        {
            iItemId = 9;
        }
        else if (go == m_CashItems[3].gameObject)
        {
            iItemId = 10;
        }
        else if (go == m_CashItems[4].gameObject)
        {
            iItemId = 11;
        }
        else if (go == m_CashItems[5].gameObject)
        {
            iItemId = 12;
        }

        BuyItem(iItemId);
    }
    public virtual void InAppFail()
    {    
        string sMsg = _STR.GetString(191);
        ShowMessageBox2(1, sMsg);
    }
    protected virtual void InitInApp(){}
    public virtual void InAppSuccess()
    {
        // The guard limits the credit to one per BuyItem call even if this runs more than once, as
        // it can from ReceiveServerData.
        if (m_nCount == 0)
        {
            CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(m_iItemId);
            // Adds the entry's buy value, not its price, to the saved cash.
            CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash += AssStore.m_nBuyValue;
            m_FuncCash.Invoke();
            m_nCount++;
        }
    }

    protected virtual void InAppItems()
    {        
        // Clearing the counter lets the next InAppSuccess credit again.
        m_nCount = 0;
    }

    protected virtual void ClickExit(GameObject go)
    {
        if (m_IsMsgBox == true) return;     

        // With no opener recorded, exit closes the shop, releases the click lock and unlocks the
        // world scroll. Otherwise the matching opener is shown again, this dialog is hidden and
        // m_Component is cleared.
        if (m_Component == null)
        {
            CSingletonObj<CGameMgr>.Inst.IsClicked = false;
            CloseUI();
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
        }
        else if (m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg())
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().Show(true);
            Show(false);
            m_Component = null;
        }
        else if (m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetPetDlg())
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetPetDlg().Show(true);
            Show(false);
            m_Component = null;
        }
        else if (m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg())
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg().Show(true);
            Show(false);
            m_Component = null;
        }
        else if (m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI())
        {
            CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI().Show(true);
            Show(false);
            m_Component = null;
        }
    }

    protected void ClickMsgBox1(GameObject go)
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(13);
        // BtnOk sends the purchase only when m_nResultPrice is not negative and otherwise shows
        // the failure text in box 2; BtnCancel reopens clicks.
        if (go.name == "BtnOk")
        {           
            // After OK, m_IsMsgBox stays true until box 2 is closed, so the shop stays locked
            // while the reply is pending.
            if (m_nResultPrice >= 0)
            {
                SendToServer_BuyItemInfo();
            }
            else
            {
                string sMsg = _STR.GetString(191);
                ShowMessageBox2(1, sMsg);
            }
        }
        else if (go.name == "BtnCancel")
        {   
            m_IsMsgBox = false;
        }

        // Box 1 is destroyed whichever button was pressed.
        Destroy(m_MsgBox1.gameObject);
    }

    protected void ClickMsgBox2(GameObject go)
    {
        CSingleton<CSoundMgr>.Inst.SetSFX(13);
        // Only BtnOkOnly closes box 2; any other name leaves it open and the shop locked.
        if (go.name == "BtnOkOnly")
        {
            m_IsMsgBox = false;
            Destroy(m_MsgBox2.gameObject);
            Show(true); //Keep Going!
        }
    }

    public void SendToServer_BuyItemInfo()
    {
        
        // Sends the id, buy type, price and buy value from the store entry; ReceiveServerData
        // handles the reply.
        CAssStore AssStore = CSingletonObj<CAssMgr>.Inst.GetAssStore(m_iItemId);
        int iBuyType = AssStore.m_nBuyType;
        int iItemPrice = AssStore.m_nPrice;
        int iBuyValue = AssStore.m_nBuyValue;
        CSingleton<CServerConn>.Inst.m_ServerkAdapter.SendToServer_BuyItemInfo( m_iItemId, iBuyType, iItemPrice, iBuyValue );
    }
}
