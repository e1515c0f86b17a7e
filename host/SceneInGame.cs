/*
 * Builds the play scene and everything it loads by path: scenes 4_SnInGame and 5_SnTutorial share
 * InGameScene, and the tutorial only adds a forced-tutorial dialog under the same root. Prefab
 * factories are registered for tiles, world backgrounds, mission counters, falling animals and
 * their line, one Spine effect per effect-table row, and the mission-success animation.
 * InGameScene hands the HUD and result windows to InGameHud and InGameResult. These build their
 * leaves with the small InGame* helpers and wire private fields by field-name strings, which must
 * match the component fields exactly. Dialogs are built active, wired, then switched off.
 * HostTileName renames each tile from its coordinates so scripts can click it.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterInGame()
	{
		// Every load runs the builder again, so each scene instance gets fresh objects.
		Engine.RegisterScene("4_SnInGame", () => InGameScene());
		// 강제 튜토리얼(스테이지 999): 같은 게임 씬에 CForceTutoDlg 가 더해진다
		Engine.RegisterScene("5_SnTutorial", () =>
		{
			// InGameScene returns its root, so the tutorial dialog becomes a child of the
			// CGameScene object.
			CForceTutoDlg tuto = Add<CForceTutoDlg>("ForceTutoDlg", InGameScene());
			Set(tuto, "m_Gap", Obj("Gap", tuto.gameObject).AddComponent<Animation>().transform);
			// Tuto1 to Tuto14 are added to m_Tutorials in order, so index 0 is Tuto1. Each has a
			// Center/Lt label and starts inactive.
			for (int i = 1; i <= 14; i++)
			{
				GameObject step = Obj("Tuto" + i, tuto.gameObject);
				Add<UILabel>("Lt", Obj("Center", step));
				step.SetActive(false);
				tuto.m_Tutorials.Add(step.transform);
			}
		});

		// 타일: 루트 스프라이트 크기가 타일 간격. 닫힌 블록이 열린 바탕보다 먼저라서 "click x_y" 는 보이는 쪽을 누른다
		Engine.RegisterPrefab(CMapUI.DTILE_PREFAB, () =>
		{
			GameObject go = Obj("Tile");
			UISprite sprite = go.AddComponent<UISprite>();
			sprite.width = sprite.height = 70;
			CTileUI tile = go.AddComponent<CTileUI>();
			// HostTileName.Start reads m_imgTile and m_imgBg, so both must be assigned in this
			// factory.
			go.AddComponent<HostTileName>();
			tile.m_imgTile = InGameSprite("Block", go, "Tile");
			tile.m_imgBg = InGameSprite("Bg", go, "TileBg");
			// The event strings must match the CTileUI method names exactly, including the
			// spelling "OpendTile".
			tile.m_imgTile.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tile, "OnBnClicked_ClosedTile"));
			tile.m_imgBg.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tile, "OnBnClicked_OpendTile"));
			// Mine, Num and Item get a null sprite name, so screen shows no [sprite] for them
			// until game code sets one.
			tile.m_imgMine = InGameSprite("Mine", go, null);
			tile.m_imgFlag = InGameSprite("Flag", go, "Flag");
			tile.m_imgFlag.gameObject.AddComponent<CBaseAniPlayer>();
			tile.m_imgWall = InGameSprite("Wall", go, "Wall");
			tile.m_imgNum = InGameSprite("Num", go, null);
			tile.m_imgItemObj = InGameSprite("Item", go, null);
			// The 0.3-second cover animation starts inactive.
			tile.m_AniPlayer = InGameAni("Cover", go, 0.3f);
			tile.m_AniPlayer.gameObject.SetActive(false);
			return go;
		});

		for (int i = 1; i <= 5; i++)
		{
			string name = "Bg_World" + i;
			// name is declared inside the loop body, so each factory captures its own value, from
			// Bg_World1 to Bg_World5. The sprite name equals the object name.
			Engine.RegisterPrefab(CInGameBgUI.DPREFAB_PATH + name, () => InGameSprite(name, null, name).gameObject);
		}
		// MissionType5 builds one mission element and MissionType6 builds two.
		Engine.RegisterPrefab(CMissionValues.DPATH_PREFAB_MISSIONVALUE + "MissionType5", () => InGameMissionValues("MissionType5", 1));
		Engine.RegisterPrefab(CMissionValues.DPATH_PREFAB_MISSIONVALUE + "MissionType6", () => InGameMissionValues("MissionType6", 2));

		// 떨어지는 동물: 스프라이트, 애니(AnimalIdle/AnimalDead), CFallAnimalMesh. 기둥 표시(AnimalLine)
		foreach (string name in new[] { "Chick", "Rabbit", "Piglet" })
			Engine.RegisterPrefab("Prefabs/4_InGame/Animal/" + name, () =>
			{
				// The foreach variable is a fresh copy per iteration, so each registered factory
				// builds the animal it was registered for.
				GameObject go = Obj(name);
				go.AddComponent<UISprite>();
				go.AddComponent<CBaseAniPlayer>();
				go.AddComponent<CFallAnimalMesh>();
				return go;
			});
		Engine.RegisterPrefab("Prefabs/4_InGame/AnimalLine", () => Add<CFallAnimalLineUI>("AnimalLine", null).gameObject);

		// 이펙트 테이블의 행마다 Spine 이펙트 하나. 끝나면 스스로 사라진다
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		// The asset manager is initialized here only when it is not yet installed, because the
		// effect rows must exist at registration time. Rows added later get no prefab.
		foreach (CAssBase effect in CSingletonObj<CAssMgr>.Inst.GetAssetInfoList((int)CAssBase.ETYPE.EEFFECT).Values)
		{
			string name = effect.m_name;
			// Effect prefabs pass autoDestroy as true, unlike the HUD arrows.
			Engine.RegisterPrefab("Spine/Effect/" + name, () => InGameSpine(name, null, true).gameObject);
		}

		// 미션 성공 연출: 평소엔 꺼져 있고 Play 가 보이게 한다
		Engine.RegisterPrefab("Prefabs/4_InGame/MissionSuccess", () =>
		{
			// The 2-second clip starts hidden.
			CBaseAniPlayer ani = InGameAni("MissionSuccess", null, 2f);
			ani.gameObject.SetActive(false);
			return ani.gameObject;
		});
	}

	// 4_SnInGame: CGameScene 아래에 배경, 맵, HUD, 결과창, 이펙트, 안내문구
	static GameObject InGameScene()
	{
		GameObject root = Obj("GameScene");
		CGameScene scene = root.AddComponent<CGameScene>();
		scene.m_InGameBgUI = Add<CInGameBgUI>("Background", root);

		// 맵: CMapUI 의 부모는 스크롤 크기를 주는 UIPanel
		CMapView view = Add<CMapView>("MapView", root);
		// The 630 by 630 clip size is set on the map view's panel.
		view.gameObject.AddComponent<UIPanel>().clipSize = new Vector2(630, 630);
		CMapUI map = Add<CMapUI>("MapUI", view.gameObject);
		map.m_trInitTilePos = Obj("InitTilePos", map.gameObject).transform;
		// The map view reaches its map through this private field, set by name.
		Set(view, "m_MapUI", map);

		InGameHud(root);
		InGameResult(root);
		Add<CEffectMgr>("EffectMgr", root);

		scene.m_TxtPopup = Add<CTextPopup>("TextPopup", root);
		scene.m_TxtPopup.m_txtMsg = Add<UILabel>("Msg", scene.m_TxtPopup.gameObject);
		// The popup and its message label start inactive.
		scene.m_TxtPopup.gameObject.SetActive(false);
		return root;
	}

	// HUD: CGameScene 바로 아래 (CHudUI.Awake 가 부모에서 씬을 찾는다)
	static void InGameHud(GameObject root)
	{
		CHudUI hud = Add<CHudUI>("Hud", root);
		GameObject go = hud.gameObject;
		// Both HUD toggles call back into CHudUI: one for flag mode, one for pause.
		hud.m_UseFlagToggleOn = Toggle("BtnFlag", go, hud, "OnRadioBtnClicked_FlagOn");
		hud.m_PauseToggle = Toggle("BtnPause", go, hud, "OnToggleClicked_Pause");
		Set(hud, "m_textStage", Add<UILabel>("Stage", go));
		Set(hud, "m_txtCombo", InGameLabel("Combo", go));
		Set(hud, "m_txtFixedCombo", InGameLabel("FixedCombo", go));
		Set(hud, "m_txtScore", InGameLabel("Score", go));
		Set(hud, "m_txtFlagCount", Add<UILabel>("FlagCount", go));
		// The field name m_AniReayStart is used as it stands; the clip lasts 1 second.
		hud.m_AniReayStart = InGameAni("ReadyStart", go, 1f);

		CHudHeaderUI header = Add<CHudHeaderUI>("Header", go);
		Set(header, "m_txtMissionInfo", Add<UILabel>("MissionInfo", header.gameObject));
		Add<CObjectPos>("MissionPos", header.gameObject);
		Add<CFieldItemSlotUI>("FieldItemSlot", header.gameObject);
		Add<CHeartGradeUI>("HeartGrade", header.gameObject);

		// 돋보기 슬롯: 1칸(상점 16), 3칸(상점 17)
		CInGameSlotUI slots = Add<CInGameSlotUI>("ItemSlots", go);
		// This builds BtnItem1 and BtnItem2 with slot ids 1 and 2 and callbacks OnClicked_Item1
		// and OnClicked_Item2.
		for (int i = 1; i <= 2; i++)
		{
			UIToggle toggle = Toggle("BtnItem" + i, slots.gameObject, slots, "OnClicked_Item" + i);
			CItemSlotUI slot = toggle.gameObject.AddComponent<CItemSlotUI>();
			slot.m_SlotId = i;
			slot.m_txtGold = Add<UILabel>("Price", toggle.gameObject);
			GameObject check = InGameSprite("Check", toggle.gameObject, "SlotCheck").gameObject;
			check.SetActive(false);
			// UIToggledObjects.activate links each Check sprite to its slot toggle, so the check
			// starts off along with the toggle.
			toggle.gameObject.AddComponent<UIToggledObjects>().activate.Add(check);
		}

		CTileScrollPointer pointer = Add<CTileScrollPointer>("TileScrollPointer", go);
		// The scroll arrows use autoDestroy false, so they persist after playing.
		pointer.m_AniLeft = InGameSpine("ArrowLeft", pointer.gameObject, false);
		pointer.m_AniRight = InGameSpine("ArrowRight", pointer.gameObject, false);

		// 일시정지: 부모가 CHudUI 여야 한다 (OnBnClicked_Replay)
		hud.m_PauseDlg = Add<CPauseDlg>("PauseDlg", go);
		Button("BtnResume", hud.m_PauseDlg.gameObject, hud.m_PauseDlg, "OnBnClicked_Replay");
		Button("BtnRestart", hud.m_PauseDlg.gameObject, hud.m_PauseDlg, "OnBnClicked_Restart");
		Button("BtnWorldMap", hud.m_PauseDlg.gameObject, hud.m_PauseDlg, "OnBnClicked_ToWorldMap");
		hud.m_PauseDlg.gameObject.SetActive(false);

		// 스테이지 첫 방문 튜토리얼: 페이지 넘김, 마지막 페이지에서 나가기
		CTutorialDlg tuto = Add<CTutorialDlg>("TutorialDlg", go);
		// The exit button is stored as a transform, and the next and back buttons are only wired
		// by event.
		Set(tuto, "m_BtnExit", Button("BtnTutoExit", tuto.gameObject, tuto, "OnClick_Exit").transform);
		Button("BtnTutoNext", tuto.gameObject, tuto, "OnClick_NextPage");
		Button("BtnTutoBack", tuto.gameObject, tuto, "OnClick_BackPage");
		Set(tuto, "m_Parent", Obj("Page", tuto.gameObject).transform);
		tuto.gameObject.SetActive(false);
		hud.m_kTutorialDlg = tuto;
	}

	// 결과: 성공, 이어하기, 실패, 게임 안 상점
	static void InGameResult(GameObject root)
	{
		CResultUI result = Add<CResultUI>("Result", root);
		GameObject go = result.gameObject;

		CResultSuccessDlg success = Add<CResultSuccessDlg>("SuccessDlg", go);
		success.m_txtStage = Add<UILabel>("Stage", success.gameObject);
		success.m_txtScore = InGameNumberLabel("Score", success.gameObject);
		success.m_txtRewardGold = InGameNumberLabel("RewardGold", success.gameObject);
		success.m_txtRewardCash = InGameNumberLabel("RewardCash", success.gameObject);
		success.m_txtAddScore = Add<UILabel>("AddScore", success.gameObject);
		success.m_txtAddGold = Add<UILabel>("AddGold", success.gameObject);
		// 결과 하트: 등급(1-3)에 맞는 애니 하나만 보인다
		CHeartGradeResultUI hearts = Add<CHeartGradeResultUI>("HeartGrade", success.gameObject);
		// The field names m_AniHeart1 to m_AniHeart3 are built from the loop index, each holding a
		// 1-second clip.
		for (int i = 1; i <= 3; i++)
			Set(hearts, "m_AniHeart" + i, InGameAni("Hearts" + i, hearts.gameObject, 1f));
		Button("BtnNext", success.gameObject, success, "OnBnClicked_Next");
		Button("BtnAgain", success.gameObject, success, "OnBnClicked_Again");
		Button("BtnExit", success.gameObject, success, "OnBnClicked_Exit");
		result.m_ResultSuccessDlg = success;

		// 이어하기 제안은 애니가 끝나면(10초) 실패창으로 넘어간다
		CResultContinueDlg cont = Add<CResultContinueDlg>("ContinueDlg", go);
		// The 10-second clip length is the countdown duration.
		cont.m_AniPlayerContinue = InGameAni("CountDown", cont.gameObject, 10f);
		Button("BtnContinue", cont.gameObject, cont, "OnBnClicked_Continue");
		Button("BtnExit", cont.gameObject, cont, "OnBnClicked_Exit");
		result.m_ResultContinueDlg = cont;

		CResultFailedDlg failed = Add<CResultFailedDlg>("FailedDlg", go);
		failed.m_trMissionValueParent = Obj("MissionPos", failed.gameObject).transform;
		failed.m_txtStage = Add<UILabel>("Stage", failed.gameObject);
		failed.m_txtMsg = Add<UILabel>("Msg", failed.gameObject);
		Button("BtnAgain", failed.gameObject, failed, "OnBnClicked_Again");
		Button("BtnExit", failed.gameObject, failed, "OnBnClicked_Exit");
		result.m_ResultFailedDlg = failed;

		// 게임 안 상점: 메인 상점과 같은 모양 (버튼은 코드가 UIEventListener 로 잇는다)
		CInGameShopDlg shop = Shop<CInGameShopDlg>(go, 12);
		result.m_ShopDlg = shop;

		// All four result windows are wired first and then switched off. CResultUI turns on the
		// one it needs.
		foreach (CDialogUI dlg in new CDialogUI[] { success, cont, failed, shop })
			dlg.gameObject.SetActive(false);
	}

	// 미션 카운터: 요소마다 부모(아이콘+값+보조값), 값 라벨엔 애니. 세번째 값은 동물 낙하까지 남은 터치
	static GameObject InGameMissionValues(string name, int elements)
	{
		GameObject go = Obj(name);
		CMissionValues values = Add<CMissionValues>("MissionValues", go);
		// m_Element1 and m_Element2 are always set. When elements is 1, as for MissionType5,
		// m_Element2 is an empty SElement with no icon or labels.
		for (int i = 1; i <= 2; i++)
		{
			CMissionValues.SElement element = new CMissionValues.SElement();
			if (i <= elements)
			{
				GameObject parent = Obj("Mission" + i, values.gameObject);
				element.m_Icon = InGameSprite("Icon", parent, null);
				element.m_txtValue = InGameLabel("Value", parent);
				element.m_txtSubValue = InGameLabel("SubValue", parent);
			}
			Set(values, "m_Element" + i, element);
		}
		// The third value label, in Mission3, is built whatever the element count.
		Set(values, "m_txtValue3", InGameLabel("TouchLeft", Obj("Mission3", values.gameObject)));
		return go;
	}

	static UISprite InGameSprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		// Passing null leaves the sprite unnamed, and game code can set it later.
		sprite.spriteName = spriteName;
		return sprite;
	}

	// 애니가 붙은 라벨 (숫자가 바뀔 때 튀는 연출)
	static UILabel InGameLabel(string name, GameObject parent)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.gameObject.AddComponent<CBaseAniPlayer>();
		return label;
	}

	// 결과창 숫자: 창이 열린 뒤(0.3초) 0부터 올라간다
	static UILabel InGameNumberLabel(string name, GameObject parent)
	{
		UILabel label = Add<UILabel>(name, parent);
		// The 0.3-second delay applies to every number built here: score, gold and cash.
		label.gameObject.AddComponent<CUILabelNumberAni>().m_fDelayTime = 0.3f;
		return label;
	}

	// Unity Animation 하나(클립 길이 seconds)를 재생하는 CBaseAniPlayer
	static CBaseAniPlayer InGameAni(string name, GameObject parent, float seconds)
	{
		CBaseAniPlayer ani = Add<CBaseAniPlayer>(name, parent);
		// The clip goes to the Animation on the same object, and its length is the seconds
		// argument.
		ani.GetComponent<Animation>().clip = new AnimationClip { name = name, length = seconds };
		return ani;
	}

	static CSpineEffect InGameSpine(string name, GameObject parent, bool autoDestroy)
	{
		GameObject go = Obj(name, parent);
		// SkeletonAnimation is added before CSpineEffect, the same order as the opening and
		// tutorial Spine objects.
		go.AddComponent<SkeletonAnimation>();
		CSpineEffect effect = go.AddComponent<CSpineEffect>();
		effect.m_AutoDestroy = autoDestroy;
		return effect;
	}
}

// 타일 이름에 좌표를 붙인다: 루트 "Tilex_y", 누르는 블록과 바탕 "x_y" (스크립트가 click x_y)
public class HostTileName : MonoBehaviour
{
	/// <summary>
	/// A tile whose TileInfo has m_x 3 and m_y 4 becomes "Tile3_4", and its block and background
	/// are both named "3_4". "click 3_4" then finds the block while it is active and the background
	/// once the block is off.
	/// </summary>
	void Start()
	{
		CTileUI tile = GetComponent<CTileUI>();
		string xy = tile.TileInfo.m_x + "_" + tile.TileInfo.m_y;
		name = "Tile" + xy;
		tile.m_imgTile.name = xy;
		tile.m_imgBg.name = xy;
	}
}
