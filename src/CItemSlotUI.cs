/*
 * Wraps one item slot widget: it shows the bound slot item's price and exposes its UIToggle as a
 * checked state, keeping the objects listed in UIToggledObjects.activate shown or hidden to match.
 */
using UnityEngine;

public class CItemSlotUI : MonoBehaviour {

    public  const   int     DITEMID_READINGGLASS1               = 3;        // 돋보기 1칸짜리
    public  const   int     DITEMID_READINGGLASS3               = 5;        // 돋보기 3칸짜리

    public  int         m_SlotId;
    public  UILabel     m_txtGold;

    [HideInInspector]
    public CSlotItem    m_kSlotItem;

    protected
    UIToggle            m_kToggleUI;
    protected
    UIToggledObjects    m_kToggleObjects;

	// Use this for initialization
	void Start () {
        m_kToggleUI         = GetComponent<UIToggle>();
        m_kToggleObjects    = GetComponent<UIToggledObjects>();
	}

    //-------------------
    // Interface

    public  void SetSlotItem ( CSlotItem kItem)
    {
        m_kSlotItem       = kItem;
        m_txtGold.text      = m_kSlotItem.m_nPrice.ToString();
    }
	
    public  void    ResetToggle ()
    {
        // This may run before Start has cached the toggle, so the toggle is fetched here if it is
        // still missing.
        if (m_kToggleUI == null) {
            m_kToggleUI = GetComponent<UIToggle>();
        }

        SetChecked(false);
    }

    public  bool    IsChecked()
    {
        // Before the toggle is cached, the slot reports unchecked.
        if (m_kToggleUI == null) {
            return false;
        }

        return  m_kToggleUI.value;
    }

    public  void    SetEnableToggle (bool bEnable)
    {
        if (m_kToggleUI != null) {
            m_kToggleUI.enabled     = bEnable;
        }
    }

    public  void    SetChecked(bool bValue)
    {
        if (m_kToggleUI != null) {
            m_kToggleUI.value       = bValue;
        }

        if (m_kToggleObjects != null) {
            // Each listed object is activated when checked and deactivated when unchecked, whether
            // or not a UIToggle was found.
            foreach (GameObject go in m_kToggleObjects.activate) {
                if (bValue)
                    go.SetActive(true);
                else
                    go.SetActive(false);
            }
        }
    }
}
