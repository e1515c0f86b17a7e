/*
 * Title screen that starts login. Awake initializes the managers if needed, sets the title music,
 * activates Google Play Games and registers Callback_GPGLoginInfo with CGPGMgr. The start button
 * either logs in with the locally saved account ID or starts a Play Games login. The callback
 * passes the Play Games user ID and name to the server adapter, or on failure asks whether to
 * retry or quit. Escape opens the exit UI and sets IsClicked, which makes the start button return
 * early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;

public class ScTitleUI : MonoBehaviour
{
    [SerializeField] GameObject m_Button;
    [SerializeField] CExitUI		m_kExitUI;
    public CLoginDlg				m_LoginDlg;

	/// <summary>
	/// Awake sets m_bUseLoginDlg to false and this class never changes it, so OnBnClick_Start takes
	/// the Play Games branch.
	/// </summary>
	private bool	m_bUseLoginDlg;
	private bool	m_bLoginStartClicked;	// 로그인버튼이 클릭됬었느냐?
	
	void Awake()
	{
		if( CSingletonObj<CAssMgr>.Inst.IsInstalled == false )
		{
			CSingletonObj<CAssMgr>.Inst.Initialize();
		}

		if( CSingletonObj<CGameMgr>.Inst.IsInstalled == false )
		{
			CSingletonObj<CGameMgr>.Inst.Initialize();
		}

		CSingleton<CSoundMgr>.Inst.SetBGM( (int)CSoundMgr.EBGMID.SE_TITLE );

		mylog.Log("Unity SctitleUI","PlayGamePlatform Acitve...1");
		m_bUseLoginDlg = false;
		PlayGamesPlatform.Activate();
		CSingleton<CGPGMgr>.Inst.SetLoginDelegate( this.Callback_GPGLoginInfo );
		mylog.Log("Unity SctitleUI","PlayGamePlatform Acitve...2");
	}


	void Start()
	{
		_DEF.SetBtnListener( m_Button, this.OnBnClick_Start );
	}
	
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) && m_kExitUI != null )
		{
			CSingletonObj<CGameMgr>.Inst.IsClicked = true;
			m_kExitUI.OpenUI();
		}
	}

	//--------------------------------------------------------------------------------
	// 시작버튼을 클릭된 경우
	//--------------------------------------------------------------------------------
	public void OnBnClick_Start( GameObject go )
	{
		if( CSingletonObj<CGameMgr>.Inst.IsClicked == true )
		{
			return;
		}
		
		if ( m_bUseLoginDlg == true )
		{
			if( CSingleton<CLocalSave>.Inst.m_sAccountID == null || CSingleton<CLocalSave>.Inst.m_sAccountID == string.Empty) 
			{
				// 계정 ID를 입력하지않았으면 메인으로 넘어가지 않고 리턴
				return;
			}

			CSaveInfo _saveInfo = CSingletonObj<CGameMgr>.Inst.SaveInfo;
			_saveInfo.m_sUserId = CSingleton<CLocalSave>.Inst.m_sAccountID;
			// The nickname is the saved ID plus "_NicName", the same rule CLoginDlg uses.
			string nickName = _saveInfo.m_sUserId +"_NicName";
			
			CSingleton<CServerConn>.Inst.m_ServerkAdapter.ConnectLogin(_saveInfo.m_sUserId, nickName );
		}
		else 
		{
			// 로긴 버튼이 이미 눌린 경우에는 LogInGPGS 함수를 다시 호출 하지 않는다.
			if( m_bLoginStartClicked == false )
			{
				CSingleton<CGPGMgr>.Inst.LogInGPGS();
				// This flag is set after the first login attempt and never reset here, so later
				// presses do nothing even after a failed login. Retries go through
				// Callback_MsgBoxLogin instead.
				m_bLoginStartClicked = true;
			}
		}
	}


	//--------------------------------------------------------------------------------
	// 로긴 성공/실패에 대한 콜백
	//--------------------------------------------------------------------------------
	public void Callback_GPGLoginInfo( bool bSuccess )
	{
		Debug.Log("Callback_GPGLoginInfo ----- start");
		if( bSuccess == false )
		{
			_DEF.MsgBox(_MsgBoxUI.EMBTYPE.MB_OKCANCEL, "로그인을 실패했습니다. 다시 한번 더 로그인 하겠습니까?", this.transform, this.Callback_MsgBoxLogin);
		}
		else
		{
			string userId  = CSingleton<CGPGMgr>.Inst.GetLocalUserID();
			string userName= CSingleton<CGPGMgr>.Inst.GetLocalUserName();

			Debug.Log( "[UserId] " + userId );
			Debug.Log( "[UserName] " + userName );
			CSingleton<CServerConn>.Inst.m_ServerkAdapter.ConnectLogin( userId, userName );
			Debug.Log("Callback_GPGLoginInfo ----- end");
		}
	}


	//------------------------------------------------------------------------------
	// 메세지 박스에 대한 콜백
	//------------------------------------------------------------------------------
	public void Callback_MsgBoxLogin( _MsgBoxUI.EBTNTYPE eType )
	{
		// Any button other than OK quits the game.
		if ( eType == _MsgBoxUI.EBTNTYPE.OK ) 
		{
			CSingleton<CGPGMgr>.Inst.LogInGPGS();
		}
		else
		{
			CSingletonObj<CGameMgr>.Inst.QuitGame();
		}
	}
}
