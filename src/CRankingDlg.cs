/*
 * Fills the rank list and the player's own line from SaveInfo once a reply arrives, polling
 * CGameMgr's shared reply flags every frame. There is no pending-request check, so any received
 * reply is read as the ranking while this dialog updates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Ranking list. The main scene asks the server first, then opens the dialog; the reply comes
/// back through CGameMgr flags polled in Update and fills the labels.
/// </summary>
public class CRankingDlg : CDialogUI
{
	[SerializeField] private UILabel m_txtRankList = null;
	[SerializeField] private UILabel m_txtMyRank = null;

	//------------------------------------------------------------------------------
	void Update()
	{
		ReceiveServerData();
	}

	public void RequestToServer_RankData()
	{
		// Clearing both labels keeps the previous ranking off screen while the request is out.
		m_txtRankList.text = string.Empty;
		m_txtMyRank.text = string.Empty;
		CSingleton<CServerConn>.Inst.m_ServerkAdapter.RequestToServer_Rank();
	}

	public void ReceiveServerData()
	{
		if (!CSingletonObj<CGameMgr>.Inst.m_IsReceived)
			return;

		if (CSingletonObj<CGameMgr>.Inst.m_IsAccessFailed)
		{
			_DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OK, _STR.GetString(150), CSingletonObj<CGameMgr>.Inst.GetMainScene().transform);
		}
		else
		{
			CSaveInfo info = CSingletonObj<CGameMgr>.Inst.SaveInfo;
			StringBuilder sb = new StringBuilder();
			List<CSaveInfo.SRank> listRank = info.m_listRank;
			for (int i = 0; i < listRank.Count; ++i)
			{
				// A record with rank "1", name "Nick" and score "5200" becomes the line "1. Nick
				// 5200".
				sb.Append(listRank[i].sRank + ". " + listRank[i].sName + "  " + listRank[i].sScore + "\n");
			}
			m_txtRankList.text = sb.ToString();
			// The player's own line takes its name from m_sNickName, not from m_MyRank.
			m_txtMyRank.text = info.m_MyRank.sRank + ". " + info.m_sNickName + "  " + info.m_MyRank.sScore;
		}
		// Cleared on both the failure and success paths, so each reply is shown once.
		CSingletonObj<CGameMgr>.Inst.m_IsReceived = false;
	}

	//------------------------------------------------------------------------------
	public void OnClick_Close()
	{
		CSingletonObj<CGameMgr>.Inst.IsClicked = false;
		CSingletonObj<CGameMgr>.Inst.GetMainScene().GetScrollLimit().UnLockScroll();
		CloseUI();
	}
	//------------------------------------------------------------------------------
}
