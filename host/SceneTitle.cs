/*
 * Registers the message-box prefab, whose child names CMsgBoxDlg looks up, and three scenes: the
 * logo that Program loads first, the title, and loading. The title scene wires its UI, exit dialog
 * and ID login dialog. A disabled placeholder CMainScene fills the exit dialog's scene field.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterTitle()
	{
		// 메시지 박스: 루트에 CMsgBoxDlg, 자식 LtMsg, BtnOk, BtnCancel, BtnOkOnly (CMsgBoxDlg.Initialize가 이름으로 찾는다)
		Engine.RegisterPrefab(_MsgBoxUI.DPATH_PREFAB, () =>
		{
			GameObject go = Obj("MsgBox");
			go.AddComponent<CMsgBoxDlg>();
			Add<UILabel>("LtMsg", go);
			Add<UIButton>("BtnOk", go);
			Add<UIButton>("BtnCancel", go);
			Add<UIButton>("BtnOkOnly", go);
			return go;
		});

		Engine.RegisterScene("0_SnLogo", () => Add<CLogoScene>("Logo", Obj("UI Root")));

		Engine.RegisterScene("1_SnTitle", () =>
		{
			GameObject root = Obj("UI Root");
			ScTitleUI kTitle = Add<ScTitleUI>("TitleUI", root);
			Set(kTitle, "m_Button", Obj("BtnStart", kTitle.gameObject));

			// 종료 대화상자 (ESC)
			CExitUI kExit = Add<CExitUI>("ExitUI", root);
			Button("BtnOk", kExit.gameObject, kExit, "OnClick_BtnOk");
			Button("BtnCancel", kExit.gameObject, kExit, "OnClick_BtnCancel");
			// m_kMainScene은 타이틀 씬에서 비어 있다: 빈 자리표시가 깨어나지 않게 꺼진 오브젝트에 둔다.
			GameObject goNoMain = Obj("m_kMainScene", kExit.gameObject);
			goNoMain.SetActive(false);
			// The placeholder CMainScene is added to an object that is already inactive.
			Set(kExit, "m_kMainScene", goNoMain.AddComponent<CMainScene>());
			kExit.gameObject.SetActive(false);
			Set(kTitle, "m_kExitUI", kExit);

			// 아이디 입력 로그인 대화상자: BtnIdLogin이 연다.
			CLoginDlg kLogin = Add<CLoginDlg>("LoginDlg", root);
			kLogin.m_inputID = Add<UIInput>("InputID", kLogin.gameObject);
			Button("BtnLogin", kLogin.gameObject, kLogin, "OnBnClicked_Login");
			kLogin.gameObject.SetActive(false);
			kTitle.m_LoginDlg = kLogin;
			// BtnIdLogin sits directly under root, so it stays clickable while the login dialog is
			// off.
			Button("BtnIdLogin", root, kLogin, "OpenUI");

			CTitleScene kScene = Add<CTitleScene>("TitleScene", root);
			Set(kScene, "m_BtnEnter", Obj("BtnEnter", kScene.gameObject).transform);
		});

		Engine.RegisterScene("9_SnLoading", () => Add<CLoadingScene>("Loading", Obj("UI Root")));
	}
}
