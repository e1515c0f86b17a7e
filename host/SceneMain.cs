/*
 * Builds the main menu scene and the prefabs it loads by path: one world prefab per world, the
 * stage button, and the tutorial Spine. BuildMain creates a CMainScene root and fills its private
 * fields by name with labels, main buttons, the scrolling world map, and dialogs. ReadyDlg and
 * MainDialogs supply the rest. The lists handed to the scene must keep the index order its code
 * expects. Every dialog is wired while active and switched off at the end, so only the top bar,
 * world map and opening remain visible.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Both the prefab registration and the world list given to CWorldUI use this count, so they
	/// stay in step.
	/// </summary>
	const int WORLD_COUNT = 5;
	const string PF_WORLD = "Prefabs/2_Main/PfWorld";
	const string PF_STAGE_BUTTON = "Prefabs/2_Main/PfStageButton";

	static void RegisterMain()
	{
		Engine.RegisterScene("2_SnMain", BuildMain);
		for (int i = 1; i <= WORLD_COUNT; i++)
		{
			// The for-loop variable is shared by all iterations. Copying it means each factory
			// keeps its own number; capturing i directly would give every factory 6.
			int world = i;
			Engine.RegisterPrefab(PF_WORLD + world, () => PfWorld(world));
		}
		Engine.RegisterPrefab(PF_STAGE_BUTTON, PfStageButton);
		Engine.RegisterPrefab("Spine/Tutorial/PfTutorial", PfTutorial);
	}

	// 메인 씬: 재화 라벨, 메인 버튼, 월드맵, 옵션, 종료, 우편, 준비창, 튜토리얼 다시보기, 오프닝
	static void BuildMain()
	{
		GameObject root = Obj("MainScene");

		// 오프닝 스파인: CMainScene.Start가 애니메이션 목록을 읽기 전에 CSpineEffect.Start가 돌도록 먼저 붙인다
		GameObject opening = Obj("Opening", root);
		SkeletonAnimation skeleton = opening.AddComponent<SkeletonAnimation>();
		for (int i = 1; i <= 3; i++)
			skeleton.skeletonDataAsset.animations.Add(new Spine.Animation("opening_" + i, 3f));
		CSpineEffect spine = opening.AddComponent<CSpineEffect>();

		CMainScene scene = root.AddComponent<CMainScene>();
		// Clicking the opening object calls ClickOpening on the scene.
		opening.AddComponent<UIButton>().onClick.Add(new EventDelegate(scene, "ClickOpening"));
		Set(scene, "m_kSpineEffect", spine);

		// 라벨 (EMAINSCENE_LABEL 순서), AP 타이머 라벨은 부모와 함께 켜고 끈다
		GameObject top = Obj("Top", root);
		GameObject apTimer = Obj("ApTimer", top);
		Set(scene, "m_Labels", new List<UILabel> { Add<UILabel>("LtGold", top), Add<UILabel>("LtCash", top),
			Add<UILabel>("LtAp", top), Add<UILabel>("LtApTime", apTimer) });

		// 메인 버튼 (EBUTTON 순서): ClickMainButton이 받는다
		UIButton option = Add<UIButton>("BtnOption", top);
		// BtnOption is both the first main button and a toggle, whose changes call
		// SetToggleOption.
		option.gameObject.AddComponent<UIToggle>().onChange.Add(new EventDelegate(scene, "SetToggleOption"));
		Set(scene, "m_Buttons", new List<UIButton> { option, Add<UIButton>("BtnAdCash", top), Add<UIButton>("BtnPet", top),
			Add<UIButton>("BtnShop", top), Add<UIButton>("BtnMail", top), Add<UIButton>("BtnRank", top), Add<UIButton>("BtnAdAp", top) });
		Set(scene, "m_kTokenUI", Add<CTokenUI>("TokenUI", top));

		// 월드맵: 스크롤 안의 CWorldUI가 현재 월드 프리팹을 만든다
		CScrollLimit scroll = Add<CScrollLimit>("Scroll", root);
		CWorldUI world = Add<CWorldUI>("WorldUI", scroll.gameObject);
		List<Transform> worlds = new List<Transform>();
		for (int i = 1; i <= WORLD_COUNT; i++)
			worlds.Add(Resources.Load<Transform>(PF_WORLD + i));
		Set(world, "m_PfWorld", worlds);
		Set(scene, "m_kScrollLimit", scroll);
		Set(scene, "m_kWorldUI", world);

		// 튜토리얼 다시보기: 슬롯 "SlotN" (Cover/On/Off), 옵션창의 버튼이 연다
		CReplayDlg replay = Add<CReplayDlg>("ReplayDlg", root);
		// Nine slots are built, each with Cover, On and Off children.
		List<Transform> slots = Slots("Slot", replay.gameObject, 9);
		foreach (Transform slot in slots)
		{
			Obj("Cover", slot.gameObject);
			Obj("On", slot.gameObject);
			Obj("Off", slot.gameObject);
		}
		Set(replay, "m_BtnSlots", slots);
		Set(replay, "m_BtnNext", Button("BtnReplayNext", replay.gameObject, replay, "OnClick_Next").transform);
		Button("BtnReplayExit", replay.gameObject, replay, "OnClick_Exit");

		COptionUI optionUI = Add<COptionUI>("OptionUI", root);
		Set(optionUI, "m_ToggleBGM", Toggle("ToggleBGM", optionUI.gameObject, optionUI, "OnChange_BGM"));
		Set(optionUI, "m_ToggleSFX", Toggle("ToggleSFX", optionUI.gameObject, optionUI, "OnChange_SFX"));
		// The option window's tutorial button opens the replay dialog.
		Button("BtnTutorial", optionUI.gameObject, replay, "OpenUI");
		Set(scene, "m_kOptionUI", optionUI);

		CExitUI exit = Add<CExitUI>("ExitUI", root);
		// The exit dialog gets a back-reference to the scene.
		Set(exit, "m_kMainScene", scene);
		Button("BtnExitOk", exit.gameObject, exit, "OnClick_BtnOk");
		Button("BtnExitCancel", exit.gameObject, exit, "OnClick_BtnCancel");
		Set(scene, "m_kExitUI", exit);

		// 우편: EXIT, CHECK, RECEIPT
		CMailDlg mail = Add<CMailDlg>("MailDlg", root);
		Set(mail, "m_Buttons", new List<UIButton> { Add<UIButton>("BtnMailClose", mail.gameObject),
			Add<UIButton>("BtnMailCheck", mail.gameObject), Add<UIButton>("BtnMailReceipt", mail.gameObject) });
		Set(scene, "m_kMailDlg", mail);

		// ReadyDlg also adds the ad-start window as a separate child of root.
		CReadyDlg ready = ReadyDlg(root);
		Set(scene, "m_kReadyDlg", ready);

		MainDialogs(root, scene);

		// These five are switched off after all wiring; MainDialogs switches off its own dialogs.
		foreach (MonoBehaviour dlg in new MonoBehaviour[] { replay, optionUI, exit, mail, ready })
			dlg.gameObject.SetActive(false);
	}

	// 준비창: 스테이지, 미션(조건 1개/2개 배치), 하트, 부스터 토글 4개(가격 "Price/LtPrice"), 나가기/시작
	static CReadyDlg ReadyDlg(GameObject root)
	{
		CReadyDlg ready = Add<CReadyDlg>("ReadyDlg", root);
		GameObject go = ready.gameObject;
		Set(ready, "m_txtStage", Add<UILabel>("LtStage", go));

		CReadyMissionInfo mission = Add<CReadyMissionInfo>("MissionInfo", go);
		GameObject mission1 = Obj("Mission1", mission.gameObject);
		GameObject mission2 = Obj("Mission2", mission.gameObject);
		Set(mission, "m_Mission1", mission1.transform);
		Set(mission, "m_Mission2", mission2.transform);
		// Mission1 gets 2 value labels and one icon; Mission2 gets 4 value labels and 2 icons.
		Set(mission, "m_txtMissions1", Many<UILabel>("LtValue", mission1, 2));
		Set(mission, "m_sprMission1", Add<UISprite>("Icon", mission1));
		Set(mission, "m_txtMissions2", Many<UILabel>("LtValue", mission2, 4));
		Set(mission, "m_sprMissions2", Many<UISprite>("Icon", mission2, 2));
		Set(mission, "m_txtMissionInfos", new List<UILabel> { Add<UILabel>("LtInfo", mission1), Add<UILabel>("LtInfo", mission2) });
		Set(ready, "m_kRMInfo", mission);

		Set(ready, "m_Hearts", Hearts(Obj("Hearts", go)));
		List<UIToggle> toggles = new List<UIToggle>();
		for (int i = 1; i <= 4; i++)
		{
			// The toggles call SetToggle_Item1 to SetToggle_Item4 on the ready dialog.
			UIToggle toggle = Toggle("ToggleItem" + i, go, ready, "SetToggle_Item" + i);
			Add<UILabel>("LtPrice", Obj("Price", toggle.gameObject));
			toggles.Add(toggle);
		}
		Set(ready, "m_Toggles", toggles);
		// Index 0 is exit and index 1 is start.
		Set(ready, "m_Buttons", new List<UIButton> { Add<UIButton>("BtnReadyExit", go), Add<UIButton>("BtnReadyStart", go) });

		// AP가 없을 때 준비창 대신 뜨는 광고 시작창 (준비창이 닫혀도 보이도록 형제로 둔다)
		CAdStartUI adStart = Add<CAdStartUI>("AdStartUI", root);
		Button("BtnAdStart", adStart.gameObject, adStart, "OnClick_AdStart");
		Button("BtnAdStartApShop", adStart.gameObject, adStart, "OnClick_ApShop");
		Button("BtnAdStartExit", adStart.gameObject, adStart, "OnClick_Exit");
		Set(ready, "m_kAdStartUI", adStart);
		adStart.gameObject.SetActive(false);
		return ready;
	}

	// 하트 등급 0-3 이미지, 처음엔 0(빈 하트)만 켠다
	static List<UISprite> Hearts(GameObject parent)
	{
		List<UISprite> hearts = new List<UISprite>();
		for (int i = 0; i < 4; i++)
		{
			hearts.Add(Add<UISprite>("Heart" + i, parent));
			// Only Heart0 starts active; 1 to 3 stay off until a grade is shown.
			hearts[i].gameObject.SetActive(i == 0);
		}
		return hearts;
	}

	// 월드 프리팹: CStageUI, 스테이지 "StageNN"(CStageInfo, 이름의 두 자리가 번호; 1월드의 Stage00은 연습 999), 이전/다음 월드
	static GameObject PfWorld(int world)
	{
		CStageUI stageUI = Add<CStageUI>("PfWorld" + world, null);
		GameObject go = stageUI.gameObject;
		stageUI.m_Prefab = Resources.Load<GameObject>(PF_STAGE_BUTTON);
		Set(stageUI, "m_BtnBeforeStage", Add<UIButton>("BtnWorldPrev", go).transform);
		Set(stageUI, "m_BtnNextStage", Add<UIButton>("BtnWorldNext", go).transform);
		// 씬의 다음 월드 창은 CWorldUI가 SetNextWorldDlg로 넣는다. 빈 자리는 꺼진 채로 둔다
		GameObject none = Obj("NextWorldDlgNone", go);
		none.SetActive(false);
		Set(stageUI, "m_kNextWorldDlg", none.AddComponent<CNextWorldDlg>());
		// World 1 starts at 0, giving Stage00 to Stage20 (21 stages), while other worlds give
		// Stage01 to Stage20. Each stage sits 150 units apart, so Stage05 is at x 750.
		for (int n = (world == 1 ? 0 : 1); n <= 20; n++)
			Add<CStageInfo>("Stage" + n.ToString("00"), go).transform.localPosition = new Vector3(150 * n, 0, 0);
		return go;
	}

	// 스테이지 버튼 이미지: m_Stage [0] 잠김, [1] 열림, 하트
	static GameObject PfStageButton()
	{
		CStageStateUI state = Add<CStageStateUI>("PfStageButton", null);
		GameObject go = state.gameObject;
		UISprite open = Add<UISprite>("Open", go);
		// The Lock image (index 0) starts visible and Open (index 1) starts hidden.
		open.gameObject.SetActive(false);
		Set(state, "m_Stage", new List<Transform> { Add<UISprite>("Lock", go).transform, open.transform });
		GameObject heart = Obj("Heart", go);
		heart.SetActive(false);
		Set(state, "m_Heart", heart.transform);
		// The four heart images sit under the inactive Heart object, so they stay hidden until it
		// is switched on.
		Set(state, "m_ImgHeart", Hearts(heart));
		state.m_txtStage = Add<UILabel>("LtStage", go);
		state.m_txtShadow = Add<UILabel>("LtShadow", go);
		return go;
	}

	// 튜토리얼 스파인 (CTutorialDlg, CReplayDlg): 표의 애니메이션 이름을 그대로 튼다
	static GameObject PfTutorial()
	{
		GameObject go = Obj("PfTutorial");
		go.AddComponent<SkeletonAnimation>();
		go.AddComponent<CSpineEffect>();
		return go;
	}
}
