/*
 * End-of-game dialog for a failed stage. Each OpenUI builds a fresh mission-values view for
 * dialogs under m_trMissionValueParent and fills in the stage number and message string 203. Again
 * and Exit both return through GotoMainScene, with true or false.
 */
using UnityEngine;

public class CResultFailedDlg : CDialogUI
{
    CMissionValues m_MissionValues;
    public Transform m_trMissionValueParent;

    public UILabel m_txtStage;
    public UILabel m_txtMsg;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        base.OnUpdate();
    }

    public override void OpenUI()
    {
        base.OpenUI();

        // A new instance is created on every open; PrintMissionScoreValue depends on this having
        // run.
        m_MissionValues = CMissionValues.CreateMissionValuesForDlg(m_trMissionValueParent);

        PrintStage();
        PrintInfoMsg();
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public void OnBnClicked_Again()
    {
        CSingletonObj<CGameMgr>.Inst.GetGameScene().GotoMainScene(true);
    }

    public void OnBnClicked_Exit()
    {
        CSingletonObj<CGameMgr>.Inst.GetGameScene().GotoMainScene(false);
    }

    public void PrintMissionScoreValue()
    {
        m_MissionValues.PrintMissionValue();
    }

    public void PrintInfoMsg()
    {
        m_txtMsg.text = _STR.GetString(203);
    }

    public void PrintStage()
    {
        CGameInfo kGameInfo = CSingletonObj<CGameMgr>.Inst.GameInfo;
        // For example, stage index 7 prints "STAGE 7".
        m_txtStage.text = "STAGE " + kGameInfo.CurStageIdx.ToString();
    }
    
	public override bool OnClicked_Escaped()
	{
        if (!base.OnClicked_Escaped())
        {
            return false;
        }
        OnBnClicked_Exit();
        return true;
	}
}
