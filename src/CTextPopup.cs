// 게임 화면에 잠깐 떴다 사라지는 안내 문구
public class CTextPopup : CBaseUI
{
	public UILabel m_txtMsg;
	public float m_fShowTime = 2.0f;

	public void OpenUI(string sMsg)
	{
		m_txtMsg.text = sMsg;
		Show(true);
		CancelInvoke("CloseUI");
		Invoke("CloseUI", m_fShowTime);
	}

	void CloseUI()
	{
		Show(false);
	}
}
