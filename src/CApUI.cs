/*
 * Shows AP purchase buttons priced from store assets and confirms a purchase through a message
 * box. If the player has enough cash the purchase is sent to the server; otherwise the shop dialog
 * opens. Update polls the game manager's received flag each frame and shows a success or failure
 * message once per response. m_IsMsgBox blocks button and exit clicks while a message box is open,
 * and m_Component remembers which dialog to reopen on exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class CApUI : CDialogUI
{
	public delegate void FuncAp();
	public delegate void FuncCash();

	/// <summary>
	/// Both delegates are invoked on a successful server response, so callers must assign them
	/// before one arrives.
	/// </summary>
	public FuncAp m_FuncAp = null;
	public FuncCash m_FuncCash = null;

	[SerializeField]
	private UIButton m_BtnExit = null;

	[SerializeField]
	private List<Transform> m_listBtnAp = new List<Transform>();

	[HideInInspector]
	public Component m_Component = null;

	/// <summary>
	/// Store id of the chosen button, which is 23 plus the button's position in m_listBtnAp.
	/// </summary>
	private int m_iItemId;

	/// <summary>
	/// Store entries whose use place is 5, in asset order; the n-th entry labels the n-th button.
	/// </summary>
	private List<CAssStore> kUseStoreInfos = new List<CAssStore>();
	private int m_nStoreCount = 0;

	private Transform m_MsgBox1 = null;
	private Transform m_MsgBox2 = null;
	private bool m_IsMsgBox = false;

    void Awake()
    {
		_DEF.SetBtnListener( m_BtnExit.gameObject, ClickExit );
		for (int i = 0; i < m_listBtnAp.Count; i++) {
			_DEF.SetBtnListener( m_listBtnAp[i].gameObject, ClickAp );
		}

		m_nStoreCount = CSingletonObj<CAssMgr>.Inst.GetAssetInfoSize( CAssBase.ETYPE.ESTORE );

		SetApInfo ();
	}

	void Update ()
	{
		ReceiveServerData ();
	}

	private void SetApInfo() {

		for (int i = 0; i < m_nStoreCount; i++) {
			CAssStore kInfo = CSingletonObj<CAssMgr>.Inst.GetAssStore( i + 1 );
			if (kInfo.m_nUsePlace == 5) {
				kUseStoreInfos.Add( kInfo );
			}
		}

		for (int i = 0; i < m_listBtnAp.Count; i++) {
			// Needs at least as many matching store entries as buttons, because the two lists are
			// indexed together.
			m_listBtnAp [i].FindChild ("Price").GetComponent<UILabel> ().text = kUseStoreInfos [i].m_nPrice.ToString ();
			m_listBtnAp [i].FindChild ("Info").GetComponent<UILabel> ().text = _STR.GetString (kUseStoreInfos [i].m_nNameStringId);
		}
	}

	public void ReceiveServerData()
	{
		if ( CSingletonObj<CGameMgr>.Inst.m_IsReceived ) {
			if (CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed) {				
				string kMsg = _STR.GetString( 263 );
				m_MsgBox2 = _DEF.CreateMsgBox( _MsgBoxUI.EBTNTYPE.OK, kMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2 );
			} else {
				m_FuncAp();
				m_FuncCash();
				string kMsg = _STR.GetString( 194 );
				m_MsgBox2 = _DEF.CreateMsgBox( _MsgBoxUI.EBTNTYPE.OK, kMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox2 );
			}
			// Clearing the flag makes the message appear once per response instead of on every
			// frame.
			CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
		}
	}

	void ClickAp(GameObject go) {
		if (m_IsMsgBox) {
			return;
		}
		for (int i = 0; i < m_listBtnAp.Count; i++) {
			if ( go == m_listBtnAp[i].gameObject ) {
				// Example: the second button (i = 1) gets id 24, which ClickMsgBox1 maps back to
				// kUseStoreInfos[1].
				m_iItemId = 23 + i;
				m_IsMsgBox = true;
				string kMsg = _STR.GetString( 193 );
				m_MsgBox1 = _DEF.CreateMsgBox( 0, kMsg, CSingletonObj<CGameMgr>.Inst.GetMainScene().transform, ClickMsgBox1 );
			}
		}
	}

	void ClickExit( GameObject go )
	{
		if(m_IsMsgBox) {
			return;
		}
		if( m_Component == null ) {
			CSingletonObj<CGameMgr>.Inst.IsClicked = false;
			CloseUI();
		} else if( m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg() ) {
			CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().Show( true );
			Show( false );
			m_Component = null;
		} else if( m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetPetDlg() ) {
			CSingletonObj<CGameMgr>.Inst.GetMainScene().GetPetDlg().Show( true );
			Show( false );
			m_Component = null;
		} else if( m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg() ) {
			CSingletonObj<CGameMgr>.Inst.GetMainScene().GetReadyDlg().Show( true );
			Show( false );
			m_Component = null;
		} else if( m_Component == CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI() ) {
			CSingletonObj<CGameMgr>.Inst.GetMainScene().GetApUI().Show( true );
			Show( false );
			m_Component = null;
		}
	}
	
	void ClickMsgBox1(GameObject go) {
		if (go.name == "BtnOk") {
			// A negative result means the cash cannot cover the price, so the shop dialog opens
			// with this dialog recorded as the one to return to.
			int nCheck = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash - kUseStoreInfos[m_iItemId - 23].m_nPrice;
			if(nCheck >= 0) {
				SendToServer_BuyApInfo();
			} else {
				CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().Show( true );
				CSingletonObj<CGameMgr>.Inst.GetMainScene().GetShopDlg().m_Component = this;
				Show( false );
				m_IsMsgBox = false;
			}
		} else if (go.name == "BtnCancel") {
			m_IsMsgBox = false;
		}
		// The first box is destroyed for every button, but after a successful cash check
		// m_IsMsgBox stays set until the OK button on the server reply box is pressed.
		Destroy( m_MsgBox1.gameObject );
	}

	void ClickMsgBox2(GameObject go) {
		if (go.name == "BtnOkOnly") {
			m_IsMsgBox = false;
			Destroy( m_MsgBox2.gameObject );
			Show( true );
		}
	}

	public void SendToServer_BuyApInfo() 
	{
		// Price and bought amount are read here by store id, while the cash check used the
		// position in the filtered list.
		CAssStore kInfo = CSingletonObj<CAssMgr>.Inst.GetAssStore (m_iItemId);
		int nPrice = kInfo.m_nPrice;
		int nBuyValue = kInfo.m_nBuyValue;

		CSingleton<CServerConn>.Inst.m_ServerkAdapter.SendToServer_BuyApInfo (m_iItemId, nPrice, nBuyValue);
	}
}
