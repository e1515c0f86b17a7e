/*
 * Two-button dialog whose listeners are attached in Start. Send only closes it. Exit first reopens
 * the linked love potion dialog and then closes this one.
 */
using UnityEngine;

public class CRequestDlg : CDialogUI {
    [SerializeField]
    private CLovePotionDlg m_kLovePotionDlg;

    [SerializeField]
    private UIButton m_BtnExit = new UIButton();        // 닫기버튼
    [SerializeField]
    private UIButton m_BtnSend = new UIButton();        // 보내기버튼

	void Awake () {
	}

    void Start()
    {
        // 버튼 연동 함수 연결
        _DEF.SetBtnListener(m_BtnExit.gameObject, ClickExit);
        _DEF.SetBtnListener(m_BtnSend.gameObject, ClickSend);
    }

    private void ClickSend(GameObject go)
    {
        CloseUI();
    }

    private void ClickExit(GameObject go)
    {
        m_kLovePotionDlg.OpenUI();
        CloseUI();
    }
}
