using UnityEngine;
using GooglePlayGames;

// 구글 플레이 게임 서비스 로그인
public class CGPGMgr : CSingleton<CGPGMgr>
{
	private System.Action<bool> m_funcLogin;

	public void SetLoginDelegate(System.Action<bool> funcLogin)
	{
		m_funcLogin = funcLogin;
	}

	public void LogInGPGS()
	{
		PlayGamesPlatform.Activate();
		// Call SetLoginDelegate first; that delegate receives whether login succeeded.
		Social.localUser.Authenticate(m_funcLogin);
	}

	public string GetLocalUserID()
	{
		return Social.localUser.id;
	}

	public string GetLocalUserName()
	{
		return Social.localUser.userName;
	}
}
