using UnityEngine;
using System.Collections.Generic;

public class CDialogUI : CBaseUI
{
	// 열린 순서대로 쌓이는 대화상자들. 마지막으로 열린(아직 열려있는) 것이 포커스를 가진다.
	static List<CDialogUI> m_listOpened = new List<CDialogUI>();

	public static bool IsPopupOpend
	{
		get { return GetFocusedDialog() != null; }
	}

	public static bool IsFocusedDialog(CDialogUI kDlg)
	{
		return GetFocusedDialog() == kDlg;
	}

	static CDialogUI GetFocusedDialog()
	{
		// 닫혔거나 씬 전환으로 파괴된 대화상자는 빼낸다.
		m_listOpened.RemoveAll(kDlg => kDlg == null || !kDlg.gameObject.activeInHierarchy);
		if (m_listOpened.Count == 0)
			return null;
		return m_listOpened[m_listOpened.Count - 1];
	}

	public override void Show(bool bShow)
	{
		base.Show(bShow);
		m_listOpened.Remove(this);
		if (bShow)
			m_listOpened.Add(this);
	}

	public virtual void OpenUI()
	{
		Show(true);
	}

	public virtual void CloseUI()
	{
		Show(false);
	}

	// ESC를 받을 대화상자(포커스)이면 true. 하위 클래스가 override 해서 닫기 처리를 한다.
	public virtual bool OnClicked_Escaped()
	{
		return IsFocusedDialog(this);
	}

	// 하위 대화상자의 Update에서 부른다.
	public bool OnUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && IsFocusedDialog(this))
			return OnClicked_Escaped();
		return false;
	}
}
