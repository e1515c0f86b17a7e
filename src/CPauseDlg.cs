/*
 * Pause menu for the game scene. Restart and world map both go through the loading scene to
 * "2_SnMain", and IsRestart tells them apart. Replay closes the menu and clears the pause toggle
 * on the parent CHudUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CPauseDlg : CDialogUI
{
    // Use this for initialization
    void Start()
    {

    }

    public override void OpenUI()
    {
        base.OpenUI();
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public void OnBnClicked_Restart()
    {
		// NextSceneName is set before "9_SnLoading" is loaded, so the loading scene knows where to
		// go next.
		CSingletonObj<CGameMgr>.Inst.GameInfo.IsRestart = true;
        
		CSingletonObj<CGameMgr>.Inst.NextSceneName = "2_SnMain";

        SceneManager.LoadScene("9_SnLoading");
    }

    public void OnBnClicked_ToWorldMap()
    {
		CSingletonObj<CGameMgr>.Inst.GameInfo.IsRestart = false;
		CSingletonObj<CGameMgr>.Inst.NextSceneName = "2_SnMain";

        SceneManager.LoadScene("9_SnLoading");
    }

    public void OnBnClicked_Replay()
    {
        CloseUI();
        // Needs a CHudUI on this dialog's parent transform.
        CHudUI kHudUI = transform.parent.GetComponent<CHudUI>();
        kHudUI.SetPauseToggle(false);
    }

}
