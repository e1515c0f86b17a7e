/*
 * Shows the single savable field item of the current stage's mission as an icon with an x-prefixed
 * count. PrintItemCount refreshes that count from the mission's saved items.
 */
using UnityEngine;

public class CFieldItemSlotUI : MonoBehaviour
{
	[SerializeField]
	private UISprite m_ItemIcon;
	[SerializeField]
	private UILabel m_txtCount;
	
	/// <summary>
	/// Asset id of the shown item. 0 means no item, and PrintItemCount skips it.
	/// </summary>
	private int m_nItemID;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	
	public void SetItemIcon(string sIconName)
	{
        m_ItemIcon.spriteName = sIconName;
	}
	
	public void SetItemCount(int nCount)
	{
		try {
			// A count of 5 is shown as x5.
			string sCount = "x" + nCount.ToString();
			m_txtCount.text = sCount;
		}
		catch(System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	
	public void ResetItem()
	{
		ClearItem();
		int iCurStageIdx = CGameMgr.Inst.GameInfo.CurStageIdx;
		CAssMission assMission = CAssMgr.Inst.GetAssMission(iCurStageIdx);
		
		CAssItem assItem = null;
		bool bIsvalid = false;
		// Picks the first appearing item whose field-save flag is eSAVE. If none has that flag,
		// the slot stays cleared.
		for (int i=0; i<assMission.m_kAppearItems.Count; ++i)
		{
			CAssMission.SFiledItem item = assMission.m_kAppearItems[i];
			assItem = item.GetAssetItem();
		
			if (assItem.m_nFieldSaveFlag == (int)CItem.EFIELDITEM.eSAVE)
			{
				m_nItemID = assItem.m_id;
				bIsvalid = true;
				break;
			}
		}
		
		if (bIsvalid == true)
		{
			SetItemIcon(assItem.m_sIconName);
			SetItemCount(0);
		}
	}
	
	public void PrintItemCount()
	{
	    CMissionInfo missionInfo = CGameMgr.Inst.MissionInfo;
		if (m_nItemID != 0)
		{
			CItem kItem = missionInfo.GetFieldSaveItem(m_nItemID);
			if (kItem != null)
			{
				SetItemCount(kItem.m_nCount);
			}
		}
	}
	
	public void ClearItem()
	{
		m_nItemID = 0;
		m_ItemIcon.spriteName = string.Empty;
		m_txtCount.text = string.Empty;
	}

}
