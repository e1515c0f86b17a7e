/*
 * Keeps the in-game item slot widgets keyed by slot id, binds each slot item in GameInfo to its
 * widget, and turns slot clicks into the selected slot stored in GameInfo. The two slots act as a
 * pair: checking one unchecks the other, and unchecking the clicked slot stores a selection of 0.
 * IsLock reports a flag set by LockItemSlot and cleared by Initialize or UnLockItemSlot.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInGameSlotUI : MonoBehaviour {

    Dictionary<int, CItemSlotUI>     m_kSlotUIs      = new Dictionary<int, CItemSlotUI>();
    bool                            m_bLockSlot     = false;

    public
    bool    IsLock  {   get { return m_bLockSlot; } }

    public
    Dictionary<int, CItemSlotUI> GetSlotUIList ()
    {
        return  m_kSlotUIs;
    }

    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () {

    }

    public
    void Initialize (CHudUI kHudUI)
    {
        m_kSlotUIs.Clear();
        CItemSlotUI[]       arrSlotUI     = transform.GetComponentsInChildren<CItemSlotUI>();
        for (int i=0; i<arrSlotUI.Length; ++i)
        {
            // Each child slot needs a distinct m_SlotId, because Dictionary.Add throws on a
            // duplicate key.
            m_kSlotUIs.Add(arrSlotUI[i].m_SlotId , arrSlotUI[i]);
        }

        for (int i=0; i<CSingletonObj<CGameMgr>.Inst.GameInfo.m_kSlotItems.Count; ++i)
        {
            CSlotItem       kData           = CSingletonObj<CGameMgr>.Inst.GameInfo.m_kSlotItems[i];
            // Every slot item's m_iSlotID must match a child widget's id, or the indexer throws
            // KeyNotFoundException.
            m_kSlotUIs[kData.m_iSlotID].SetSlotItem(kData);
        }

        UnLockItemSlot();
    }

    public
    void    UnLockItemSlot ()
    {
        m_bLockSlot     = false;
    }

    public
    void LockItemSlot ()
    {
        m_bLockSlot     = true;
    }

    public  void    OnClicked_Item1()
    {
        // Clicks do nothing until Initialize has filled the map; after that, both SLOT_1 and
        // SLOT_2 must be present.
        if (m_kSlotUIs.Count == 0)
            return;

        int             iSlot       = (int)CGameInfo.EITEMSLOT.SLOT_1;
        int             iUnCheck    = (int)CGameInfo.EITEMSLOT.SLOT_2;

        CItemSlotUI     kSlotUI     = m_kSlotUIs[iSlot];
        if (Clicked_Slot(kSlotUI, iSlot, iUnCheck) == false)
            return;
    }

    public  void    OnClicked_Item2()
    {
        if (m_kSlotUIs.Count == 0)
            return;
 

        int             iSlot       = (int)CGameInfo.EITEMSLOT.SLOT_2;
        int             iUnCheck    = (int)CGameInfo.EITEMSLOT.SLOT_1;

        CItemSlotUI     kSlotUI     = m_kSlotUIs[iSlot];
        if (Clicked_Slot(kSlotUI, iSlot, iUnCheck) == false)
            return;
    }

    bool    Clicked_Slot (CItemSlotUI kSlotUI , int iSlot , int iUnCheckSlot)
    {
        // While a popup is open the click is undone by unchecking this slot, and the selection
        // does not change.
        if (CDialogUI.IsPopupOpend) {
            kSlotUI.SetChecked(false);
            return  false;
        }

        // While GameInfo.IsFirstTouch is set, checking a slot is refused: the slot is unchecked
        // and the text for string id 268 is shown as a popup.
        if (CSingletonObj<CGameMgr>.Inst.GameInfo.IsFirstTouch && kSlotUI.IsChecked()) {
            kSlotUI.SetChecked(false);
            string strMsg = _STR.GetString(268);
            CSingletonObj<CGameMgr>.Inst.GetGameScene().ShowTextPopupMsg(strMsg);
            return false;
        }

        CItemSlotUI     kUnCheckSlotUI   = m_kSlotUIs[iUnCheckSlot];
        kUnCheckSlotUI.SetChecked(false);

        // Clicking SLOT_2 on stores SLOT_2's value and clears SLOT_1; clicking it again to turn it
        // off stores 0, meaning no slot is selected.
        if (kSlotUI.IsChecked() == false)
            iSlot       = 0;

        CSingletonObj<CGameMgr>.Inst.GameInfo.SetSelectedSlot(iSlot);

        return  true;
    }

    public void ResetItemSlot ()
    {
        foreach (KeyValuePair<int, CItemSlotUI> Iter in m_kSlotUIs) {
            CItemSlotUI kItemSlotUI = Iter.Value;
            if (kItemSlotUI.IsChecked())
            {
                kItemSlotUI.ResetToggle();
            }
        }
        // Only checked slots are reset, but the using-item flag in GameInfo is cleared even when
        // no slot was checked.
        CSingletonObj<CGameMgr>.Inst.GameInfo.IsUsingSlotItem = false;
    }

    public
    void    SetEnableSlotItemAll (bool bEnable)
    {
        foreach (KeyValuePair<int, CItemSlotUI> Iter in m_kSlotUIs) {
            CItemSlotUI kItemSlotUI = Iter.Value;
            kItemSlotUI.SetEnableToggle(bEnable);
        }
    }

    public
    CItemSlotUI GetItemSlotUI (CGameInfo.EITEMSLOT eSlot)
    {
        // Returns null for a slot id with no widget instead of throwing.
        if (m_kSlotUIs.ContainsKey((int) eSlot))
            return  m_kSlotUIs[(int)eSlot];
        else
            return  null;
    }
}
