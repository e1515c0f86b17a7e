using UnityEngine;

// CSingletonObj<_MsgBoxUI>.Inst 로 쓰는 메시지 박스 관리자
public class _MsgBoxUI
{
	public const string DPATH_PREFAB = "Prefabs/Common/MsgBox";

	public enum EMBTYPE
	{
		MB_OK,
		MB_OKCANCEL,
	}

	// 눌린 버튼. OK(1)은 _DEF.CreateMsgBox 의 박스 종류로도 쓴다.
	public enum EBTNTYPE
	{
		OK = 1,
		CANCEL = 2,
	}

	public delegate void MsgBoxCallback(EBTNTYPE eType);

	public CMsgBoxDlg m_MsgBoxUI;

	public void OpenUI(EMBTYPE eType, string sMsg, Transform trParent, MsgBoxCallback func)
	{
		m_MsgBoxUI = CMsgBoxDlg.Create(eType == EMBTYPE.MB_OK, sMsg, trParent, null);
		m_MsgBoxUI.m_Callback = func;
	}

	// 박스가 열려있으면 true. ESC는 CANCEL로 닫는다.
	public bool OnUpdate()
	{
		if (m_MsgBoxUI == null || !m_MsgBoxUI.IsShow())
			return false;

		if (Input.GetKeyDown(KeyCode.Escape))
			m_MsgBoxUI.CloseUI(true);
		return true;
	}
}
