/*
 * Confirms quitting the game. Awake fills the message label from string 255, OK asks the game
 * manager to quit, and Cancel clears the click lock, unlocks main-scene scrolling and closes the
 * dialog.
 */
using UnityEngine;

public class CExitUI : CDialogUI
{
	[SerializeField] private CMainScene m_kMainScene = null;
	[SerializeField] private UILabel m_txtMsg = null;
    //------------------------------------------------------------------------------
	void Awake()
	{
		m_txtMsg.text = _STR.GetString( 255 );
    }
    //------------------------------------------------------------------------------
    public void OnClick_BtnOk()
    {
        CSingletonObj<CGameMgr>.Inst.QuitGame();
    }
    //------------------------------------------------------------------------------
    public void OnClick_BtnCancel()
    {
		CSingletonObj<CGameMgr>.Inst.IsClicked = false;

		// The scroll limit is reached through m_kMainScene, so it is unlocked only in the 2_SnMain
		// scene.
		if (Application.loadedLevelName == "2_SnMain") 
			m_kMainScene.GetScrollLimit().UnLockScroll();

		CloseUI();
    }
    //------------------------------------------------------------------------------
}
