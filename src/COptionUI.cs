using UnityEngine;

/// <summary>
/// Option panel opened by the main scene's toggle button. Its music and effects toggles (on =
/// sound on) are the only writers of CLocalSave.BGM and CLocalSave.SFX (1 = off).
/// </summary>
public class COptionUI : CDialogUI
{
	[SerializeField] private UIToggle m_ToggleBGM = null;
	[SerializeField] private UIToggle m_ToggleSFX = null;

	//------------------------------------------------------------------------------
	public override void OpenUI()
	{
		base.OpenUI();

		// 저장값과 같으면 onChange 처리에서 아무것도 하지 않는다.
		m_ToggleBGM.value = (CSingleton<CLocalSave>.Inst.BGM == 0);
		m_ToggleSFX.value = (CSingleton<CLocalSave>.Inst.SFX == 0);
	}

	public void Close()
	{
		CloseUI();
	}

	//------------------------------------------------------------------------------
	public void OnChange_BGM()
	{
		bool bOn = m_ToggleBGM.value;
		if (bOn == (CSingleton<CLocalSave>.Inst.BGM == 0))
			return;

		if (bOn)
			CSingleton<CSoundMgr>.Inst.PlayBGM();
		else
			CSingleton<CSoundMgr>.Inst.StopBGM();

		CSingleton<CLocalSave>.Inst.BGM = bOn ? 0 : 1;
		CSingleton<CLocalSave>.Inst.Save();
	}

	public void OnChange_SFX()
	{
		bool bOn = m_ToggleSFX.value;
		if (bOn == (CSingleton<CLocalSave>.Inst.SFX == 0))
			return;

		CSingleton<CLocalSave>.Inst.SFX = bOn ? 0 : 1;
		CSingleton<CLocalSave>.Inst.Save();
	}
	//------------------------------------------------------------------------------
}
