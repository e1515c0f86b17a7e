/*
 * Manual login dialog that loads the local save on Awake, prefills the ID field from it when
 * opened, and logs in with the typed ID.
 */
using UnityEngine;

public class CLoginDlg : CDialogUI
{
	public UIInput m_inputID;					// 아이디 인풋

	void Awake()
	{
		CSingleton<CLocalSave>.Inst.Load();
	}

	void Start () 
	{
	
	}

    void Update()
    { 
	
	}

	public override void OpenUI()
	{
		base.OpenUI();
		m_inputID.value = CSingleton<CLocalSave>.Inst.m_sAccountID;
		// The dialog registers itself as the server adapter's parent UI each time it opens.
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.m_kParentUI = this;
	}

	public void OnBnClicked_Login()
	{
		string userId = m_inputID.value;

		// An empty ID returns without logging in; otherwise the nickname is the ID plus
		// "_NicName", so "abc" becomes "abc_NicName".
		if ( userId.Length == 0 )
		{
			return;
		}

		string userName = userId + "_NicName";
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.ConnectLogin( userId, userName );
	}
}
