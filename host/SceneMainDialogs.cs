/*
 * Builds the main scene's remaining dialogs under root: shop and payment helper, AP shop, two ad
 * timers, reward, next world, pet, ranking, love potion and request. Each one is stored into a
 * CMainScene field by name. The love potion dialog holds references to the next-world and request
 * dialogs, and the request dialog points back to it, so all three are created before being linked.
 * Every dialog here starts inactive; only the BtnLovePotion button stays visible.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// 메인 씬 대화상자: 상점, AP 상점, 광고, 보상, 다음 월드, 펫, 랭킹, 러브포션, 요청
	static void MainDialogs(GameObject root, CMainScene scene)
	{
		// 상점: 골드 탭(상점 id 1-6, 캐쉬로 구매), 캐쉬 탭(7-12, 인앱 결제)
		CShopDlg shop = Shop<CShopDlg>(root, 11);
		Set(scene, "m_kShopDlg", shop);
		Set(scene, "m_kIAPHelper", Add<CUnityIAPHelper>("IAPHelper", root));

		// AP 상점 (상점 id 23-26): 준비창의 AP 부족 광고창(CAdStartUI.OnClick_ApShop)이 연다
		CApUI ap = Add<CApUI>("ApDlg", root);
		// The four AP items are BtnAp slots, each with Info and Price labels.
		List<Transform> apItems = Slots("BtnAp", ap.gameObject, 4);
		foreach (Transform item in apItems) { Add<UILabel>("Info", item.gameObject); Add<UILabel>("Price", item.gameObject); }
		Set(ap, "m_listBtnAp", apItems);
		Set(ap, "m_BtnExit", Add<UIButton>("BtnApClose", ap.gameObject));
		Set(scene, "m_kApUI", ap);

		// 광고 버튼의 대기시간 표시: Ad1 = 캐쉬("Btn6"), Ad2 = AP("Btn5")
		Set(scene, "m_kAd1UI", AdUI("AdCash", root, "Btn6"));
		Set(scene, "m_kAd2UI", AdUI("AdAp", root, "Btn5"));

		CRewardDlg reward = Add<CRewardDlg>("RewardDlg", root);
		Set(reward, "m_txtValue", Add<UILabel>("Value", reward.gameObject));
		Set(reward, "m_sprIcon", Add<UISprite>("Icon", reward.gameObject));
		Set(reward, "m_sprEffectIcon", Add<UISprite>("EffectIcon", reward.gameObject));
		// The reward close control is stored as a plain object's transform with no button
		// component.
		Set(reward, "m_btnExit", Obj("BtnRewardClose", reward.gameObject).transform);
		Set(scene, "m_kRewardDlg", reward);

		// 다음 월드: EXIT, TOKEN, CASH
		CNextWorldDlg nextWorld = Add<CNextWorldDlg>("NextWorldDlg", root);
		// The list order is close, token, cash.
		Set(nextWorld, "m_Buttons", new List<UIButton> { Add<UIButton>("BtnNextWorldClose", nextWorld.gameObject),
			Add<UIButton>("BtnNextWorldToken", nextWorld.gameObject), Add<UIButton>("BtnNextWorldCash", nextWorld.gameObject) });
		Set(nextWorld, "m_txtNowToken", Add<UILabel>("NowToken", nextWorld.gameObject));
		Set(scene, "m_kNextWorldDlg", nextWorld);

		CPetDlg pet = Add<CPetDlg>("PetDlg", root);
		Set(pet, "m_txtName", Add<UILabel>("PetName", pet.gameObject));
		Set(pet, "m_txtPrice", Add<UILabel>("PetPrice", pet.gameObject));
		Set(pet, "m_txtSkill", Add<UILabel>("PetSkill", pet.gameObject));
		Set(pet, "m_sprPet", Add<UISprite>("PetSprite", pet.gameObject));
		Set(pet, "m_BtnBuy", Button("BtnPetBuy", pet.gameObject, pet, "OnClick_Buy"));
		Set(pet, "m_BtnChoose", Button("BtnPetChoose", pet.gameObject, pet, "OnClick_Choose"));
		Button("BtnPetPrev", pet.gameObject, pet, "OnClick_Prev");
		Button("BtnPetNext", pet.gameObject, pet, "OnClick_Next");
		Button("BtnPetClose", pet.gameObject, pet, "OnClick_Close");
		Set(scene, "m_kPetDlg", pet);

		CRankingDlg rank = Add<CRankingDlg>("RankingDlg", root);
		Set(rank, "m_txtRankList", Add<UILabel>("RankList", rank.gameObject));
		Set(rank, "m_txtMyRank", Add<UILabel>("MyRank", rank.gameObject));
		Button("BtnRankClose", rank.gameObject, rank, "OnClick_Close");
		Set(scene, "m_kRankingDlg", rank);

		// 러브포션: [0] 다음 월드, [1] 요청. 코드에서 여는 곳이 없어 메인 버튼이 연다
		CLovePotionDlg potion = Add<CLovePotionDlg>("LovePotionDlg", root);
		CRequestDlg request = Add<CRequestDlg>("RequestDlg", root);
		Set(potion, "m_Buttons", new List<UIButton> { Add<UIButton>("BtnPotionNextWorld", potion.gameObject),
			Add<UIButton>("BtnPotionRequest", potion.gameObject) });
		// m_Objects is set to an empty list.
		Set(potion, "m_Objects", new List<GameObject>());
		Set(potion, "m_kNextWorldDlg", nextWorld);
		Set(potion, "m_kRequestDlg", request);
		Set(request, "m_kLovePotionDlg", potion);
		Set(request, "m_BtnExit", Add<UIButton>("BtnRequestClose", request.gameObject));
		Set(request, "m_BtnSend", Add<UIButton>("BtnRequestSend", request.gameObject));
		// BtnLovePotion sits directly under root, so it stays active while the potion dialog is
		// off.
		Button("BtnLovePotion", root, potion, "OpenUI");

		// 누가 열기 전까지 닫혀 있는 대화상자들
		foreach (MonoBehaviour dlg in new MonoBehaviour[] { shop, ap, reward, nextWorld, pet, rank, potion, request })
			dlg.gameObject.SetActive(false);
	}

	// 광고 버튼: 버튼 이미지(name / name_1), 남은 시간, "무료" 표시
	static CAdvertiseUI AdUI(string name, GameObject parent, string sprite)
	{
		// Each ad timer gets a sprite child plus Time and Free labels.
		CAdvertiseUI ad = Add<CAdvertiseUI>(name, parent);
		Add<UISprite>("Sprite", ad.gameObject).spriteName = sprite;
		Set(ad, "m_txtTime", Add<UILabel>("Time", ad.gameObject));
		Set(ad, "m_txtFree", Add<UILabel>("Free", ad.gameObject));
		return ad;
	}
}
