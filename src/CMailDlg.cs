/*
 * Mail dialog that connects its buttons to one listener in Awake and builds its mail list in
 * Start. Only the exit button has behavior: it closes the dialog and clears the game manager's
 * click lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMailDlg : CDialogUI
{
	/// <summary>
	/// These values index m_Buttons, so the inspector order must be exit, check, receipt.
	/// </summary>
	private enum EBUTTON { EXIT = 0, CHECK, RECEIPT };
	private enum EPREFAB { ITEM = 0, GOLD, CASH };

	[SerializeField] UILabel m_txtNowMail = null;
	[SerializeField] UILabel m_txtMaxMail = null;
	[SerializeField] private List<UIButton> m_Buttons = new List<UIButton>();
	[SerializeField] private List<Transform> m_PfSlots = new List<Transform>();
	[SerializeField] private Transform m_Parent = null;
	private List<Transform> m_MailLists = new List<Transform>();
	
    //------------------------------------------------------------------------------
	void Awake()
	{
		for(int i = 0; i < m_Buttons.Count; i++)
		{
			// Listeners are attached in Awake, so they are in place before Start builds the list.
			_DEF.SetBtnListener( m_Buttons[i].gameObject, ClickMailButton );
		}
	}
	
//------------------------------------------------------------------------------
	void Start()
	{
		CreateMailList();
	}
//------------------------------------------------------------------------------
	void CreateMailList()
	{
		bool bCheck = false;
		int nListNum = 0;
		if(bCheck)
		{
			for(int i = 0; i < nListNum; i++)
			{
				// Each slot is created from the prefab at the same index, placed at the local
				// origin under m_Parent and kept in m_MailLists.
				m_MailLists.Add( _DEF.CreateNguiTPrefab( m_PfSlots[i], m_Parent, new Vector3( 0.0f, 0.0f, 0.0f ) ) );
			}
		}
		else
		{
			return;
		}
	}
	
//------------------------------------------------------------------------------
	private void ClickMailButton(GameObject go)
	{
		if(go == m_Buttons[ (int)EBUTTON.EXIT ].gameObject)
		{
			CloseUI();
			CSingletonObj<CGameMgr>.Inst.IsClicked = false;
		}
		else if( go == m_Buttons[ (int)EBUTTON.CHECK ].gameObject )
		{
		}
		else if( go == m_Buttons[ (int)EBUTTON.RECEIPT ].gameObject )
		{
		}
	}
//------------------------------------------------------------------------------	
}
