/*
 * Instantiates the message box prefab under a parent, finds its label and three buttons by child
 * name, and shows either the OK/Cancel pair or the single OK button. Every click goes to
 * ClickButton. With a click delegate, the caller gets the pressed button and the box stays open.
 * Without one, the box closes, destroys itself and reports OK or CANCEL through m_Callback, which
 * callers assign after Create returns.
 */
using UnityEngine;

// 메시지 박스 프리팹(_MsgBoxUI.DPATH_PREFAB)의 루트에 붙는다.
// 자식: LtMsg(UILabel), BtnOk, BtnCancel, BtnOkOnly
public class CMsgBoxDlg : CDialogUI
{
	UILabel m_txtMsg;
	GameObject m_BtnOk;
	GameObject m_BtnCancel;
	GameObject m_BtnOkOnly;

	UIEventListener.VoidDelegate m_funcClicked;
	public _MsgBoxUI.MsgBoxCallback m_Callback;

	// bOkOnly: BtnOkOnly 하나만 보인다. func가 있으면 눌린 버튼을 그대로 넘기고 닫기는 호출한 쪽이 한다.
	public static CMsgBoxDlg Create(bool bOkOnly, string sMsg, Transform trParent, UIEventListener.VoidDelegate func)
	{
		GameObject goPrefab = Resources.Load(_MsgBoxUI.DPATH_PREFAB) as GameObject;
		GameObject goBox = _DEF.CreateNGUIPrefab(goPrefab, trParent.gameObject, Vector3.zero);
		CMsgBoxDlg kMsgBox = goBox.GetComponent<CMsgBoxDlg>();
		kMsgBox.Initialize(bOkOnly, sMsg, func);
		return kMsgBox;
	}

	void Initialize(bool bOkOnly, string sMsg, UIEventListener.VoidDelegate func)
	{
		m_txtMsg = transform.Find("LtMsg").GetComponent<UILabel>();
		m_BtnOk = transform.Find("BtnOk").gameObject;
		m_BtnCancel = transform.Find("BtnCancel").gameObject;
		m_BtnOkOnly = transform.Find("BtnOkOnly").gameObject;

		m_txtMsg.text = sMsg;
		m_BtnOk.SetActive(!bOkOnly);
		m_BtnCancel.SetActive(!bOkOnly);
		m_BtnOkOnly.SetActive(bOkOnly);

		m_funcClicked = func;
		_DEF.SetBtnListener(m_BtnOk, ClickButton);
		_DEF.SetBtnListener(m_BtnCancel, ClickButton);
		_DEF.SetBtnListener(m_BtnOkOnly, ClickButton);

		OpenUI();
	}

	void ClickButton(GameObject go)
	{
		if (m_funcClicked != null)
		{
			m_funcClicked(go);
			return;
		}

		CloseUI(false);
		// Both BtnOk and BtnOkOnly report OK; only BtnCancel reports CANCEL.
		if (m_Callback != null)
			m_Callback(go == m_BtnCancel ? _MsgBoxUI.EBTNTYPE.CANCEL : _MsgBoxUI.EBTNTYPE.OK);
	}

	// bCallback: 닫으면서 콜백에 CANCEL을 넘긴다 (ESC).
	public void CloseUI(bool bCallback)
	{
		CloseUI();
		// Destroy takes effect at the end of the frame, so m_Callback can still be read below.
		Destroy(gameObject);
		if (bCallback && m_Callback != null)
			m_Callback(_MsgBoxUI.EBTNTYPE.CANCEL);
	}
}
