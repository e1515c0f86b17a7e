/*
 * Dialog with two buttons that each hand control to another dialog: the first opens the next-world
 * dialog and the second opens the request dialog. In both cases the target dialog opens before
 * this one closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CLovePotionDlg : CDialogUI
{
	[SerializeField] private List<UIButton> m_Buttons = new List<UIButton>();
	[SerializeField] private List<GameObject> m_Objects = new List<GameObject>();

	[SerializeField] CNextWorldDlg m_kNextWorldDlg=null;
	[SerializeField] CRequestDlg m_kRequestDlg=null;

//------------------------------------------------------------------------------
	void Awake()
	{
    }
//------------------------------------------------------------------------------
	void Start()
	{ 
		//저장해놓은 버튼 리스너 세팅
		for(int i = 0; i < m_Buttons.Count; i++)
		{
			// All buttons share one listener, which tells them apart by their index in m_Buttons,
			// so the inspector order matters.
			_DEF.SetBtnListener( m_Buttons[i].gameObject, ClickButton );
		}
	}
//------------------------------------------------------------------------------
	//버튼 리스너 함수
	private void ClickButton(GameObject go)
	{
		if(go == m_Buttons[ 0 ].gameObject) //Next World
		{
			m_kNextWorldDlg.OpenUI();
			CloseUI();
		}
		else if( go == m_Buttons[ 1 ].gameObject) //Request
		{
			// Only the request path clears the game manager's click lock before switching dialogs.
			CSingletonObj<CGameMgr>.Inst.IsClicked = false;
			m_kRequestDlg.OpenUI();
			CloseUI();
		}

	}//end of func ClickButton
	
	//------------------------------------------------------------------------------
}
