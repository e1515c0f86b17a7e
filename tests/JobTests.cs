using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>One run of the start a job, as a player does it, on the stand-in server.</summary>
public class JobTests
{
	/// <summary>
	/// ToMain followed by three taps on Opening and a 0.2 s wait; these are the same taps the map
	/// test makes before it finds OPENING stored as 1.
	/// </summary>
	const string Main = GameRun.ToMain + "click Opening\nclick Opening\nclick Opening\nwait 0.2\n";

	/// <summary>
	/// Each line only has to appear somewhere in the output, in any order, unlike the ordered check
	/// in InGameTests; a failure prints the missing line together with the whole output.
	/// </summary>
	static void Has(string output, params string[] lines)
	{
		foreach (string line in lines)
			Assert.True(output.Contains(line), "missing: " + line + "\n" + output);
	}

	[Fact]
	public void StartUpShowsLogoThenTitleAndInstallsOnce()
	{
		GameRun game = new GameRun();
		// Screens are taken before and after a 2 s wait, so both the logo and the title's BtnStart
		// appear; BtnEnter then reaches the map showing 10 AP.
		string first = game.Run("screen\nwait 2\nscreen\nclick BtnEnter\nwait 1\nscreen Top");
		Has(first, "First Install", "Logo", "BtnStart", "LtAp \"10\"");
		// The second run shares the first one's PlayerPrefs file, so the install step is not
		// printed again.
		Assert.DoesNotContain("First Install", game.Run("wait 2"));
	}

	[Fact]
	public void LoginCreatesAnAccountAndBringsItsMoneyBack()
	{
		GameRun game = new GameRun();
		// A fresh user id makes the server create an account; buying BtnGold1 turns the starting 0
		// gold and 1,000 cash into 1,000 gold and 990 cash.
		string created = game.Run(Main + "click BtnShop\nclick BtnGold1\nclick BtnOk\nwait 0.5\nscreen Top");
		Has(created, "OnLogin_CreateAccount", "LtGold \"1,000\"", "LtCash \"990\"");
		// Same user, new process: the money comes back from the login, and no account is created
		// this time.
		string back = game.Run(GameRun.ToMain + "screen Top");
		Has(back, "LtGold \"1,000\"", "LtCash \"990\"");
		Assert.DoesNotContain("OnLogin_CreateAccount", back);
	}

	[Fact]
	public void FailedSignInOffersRetryAndQuit()
	{
		string output = new GameRun().Run("wait 2\nclick BtnStart\nscreen MsgBox(Clone)\nclick BtnOk\nclick BtnCancel\nscreen", signedIn: false);
		Has(output, "로그인을 실패했습니다");
		// Two starts of the sign-in callback show that BtnOk really retried.
		Assert.Equal(2, Regex.Matches(output, "Callback_GPGLoginInfo ----- start").Count);
		// The final bare screen command is never echoed because BtnCancel has already ended the
		// game; the earlier echo of "screen MsgBox(Clone)" does not match, because a space follows
		// "screen" there, not a line break.
		Assert.DoesNotContain("> screen\n", output);
	}

	[Fact]
	public void ServerDownShowsTheNetworkErrorBox()
	{
		// The proxy sends the game's HTTP where the test expects it to fail, so the server call
		// ends in an error.
		string output = new GameRun().Run("wait 2\nclick BtnStart\nwait 2\nscreen => ServerConn", proxy: "http://127.0.0.1:1");
		// The expected text comes from the game's own string table (id 150) through
		// ResourceString, so the check follows the data.
		Has(output, "LtMsg \"" + ResourceString(150) + "\"");
	}

	[Fact]
	public void TypedIdLoginAndEnterButtonReachTheMainScene()
	{
		GameRun game = new GameRun();
		// Appending x to the user gives an id the server has not seen, so typing it creates a new
		// account with 1,000 cash.
		Has(game.Run("wait 2\nclick BtnIdLogin\ntype InputID " + game.User + "x\nclick BtnLogin\nwait 2\nscreen Top"), "OnLogin_CreateAccount", "LtCash \"1,000\"");
		// The second run goes from the title without tapping BtnStart: Escape asks about quitting,
		// BtnCancel stays in the game, and BtnEnter reaches the map.
		Has(game.Run("wait 2\nkey Escape\nscreen ExitUI\nclick BtnCancel\nclick BtnEnter\nwait 1\nscreen Top"), "게임을 종료하시겠습니까?", "LtAp");
	}

	[Fact]
	public void MainMapShowsMoneyWorldsOptionsMailAndExit()
	{
		GameRun game = new GameRun();
		// One run walks the whole map: the opening pages, the money bar, the Stage02 button, the
		// options, the mail, and BtnWorldNext on world 1, which shows a message box; then Escape
		// and BtnExitOk end the game.
		string output = game.Run(GameRun.ToMain + "screen Opening\nclick Opening\nclick Opening\nclick Opening\nscreen Top\nscreen Stage02\n"
			+ "click BtnOption\ntoggle ToggleBGM off\ntoggle ToggleSFX off\nclick BtnOption\nclick BtnMail\nscreen MailDlg\nclick BtnMailClose\n"
			+ "click BtnWorldNext\nscreen MsgBox(Clone)\nclick BtnOkOnly\nkey Escape\nscreen ExitUI\nclick BtnExitOk\nwait 1");
		Has(output, "LtGold \"0\"", "LtCash \"1,000\"", "m_txtWorld \"1 WORLD\"", "Lock", "m_txtNowMail", "이 월드의 모든 스테이지를 클리어해야 합니다.", "게임을 종료하시겠습니까?");
		// The prefs file holds one key per line as name, tab, type letter, tab, value; after both
		// toggles were set off and the opening was seen, all three keys read 1.
		string prefs = System.IO.File.ReadAllText(game.Prefs);
		Assert.Contains("BGM\ti\t1", prefs);
		Assert.Contains("SFX\ti\t1", prefs);
		Assert.Contains("OPENING\ti\t1", prefs);
	}

	[Fact]
	public void ApIsSpentOnStartAndRefillsOnTheTimerAndWhileAway()
	{
		// Starting Stage01 spends one AP (10 to 9); after leaving the stage, wait 60 shows the
		// refill timer in its 28th minute, and sleep 3 with focus off lets real time pass while
		// the game is away.
		string output = new GameRun().Run(Main + "click Stage01\nclick BtnReadyStart\nwait 1\nclick BtnTutoNext\nclick BtnTutoExit\nwait 3\n"
			+ "key Escape\nclick BtnOk\nwait 1\nscreen Top\nwait 60\nscreen ApTimer\nfocus off\nsleep 3\nfocus on\nwait 1.1\nscreen ApTimer\nwait 1800\nscreen Top\n"
			// the last point arrives while away: the timer reads 00:02 when the game is left for 4 s
			+ "click Stage01\nclick BtnReadyStart\nwait 3\nkey Escape\nclick BtnOk\nwait 1\nwait 1794\nscreen ApTimer\nfocus off\nsleep 4\nfocus on\nwait 1.1\nscreen Top");
		Has(output, "LtAp \"9\"", "LtApTime \"28:5", "ID = 206", "LtApTime \"00:02\"");
		MatchCollection timers = Regex.Matches(output, "LtApTime \"28:(\\d\\d)\"");
		// The seconds of the first and the last 28:xx reading must differ by at least 3, so the
		// time away was counted; for example, 28:58 then 28:54 passes, but 28:58 then 28:57 fails.
		Assert.True(int.Parse(timers[0].Groups[1].Value) - int.Parse(timers[timers.Count - 1].Groups[1].Value) >= 3, output);
		// The output is split on each "> screen Top" echo: tops[2] follows the reading after wait
		// 1800, and tops[3] follows the reading after the last time away, running to the end of
		// the output.
		string[] tops = output.Split("> screen Top");
		Assert.Contains("LtAp \"10\"", tops[2]);
		// The last point arrived while the game was away, so AP is full and no timer is listed.
		Assert.Contains("LtAp \"10\"", tops[3]);
		Assert.DoesNotContain("ApTimer", tops[3]);
	}

	[Fact]
	public void ApIsNotLostWhenTheClockWasSetBackWhileAway()
	{
		GameRun game = new GameRun();
		// The first run spends one AP and leaves the stage, so the prefs file holds the AP_* time
		// at which the game was left.
		game.Run(Main + "click Stage01\nclick BtnReadyStart\nwait 1\nclick BtnTutoNext\nclick BtnTutoExit\nwait 3\nkey Escape\nclick BtnOk\nwait 1");
		// the time the game was left reads an hour ahead of the clock
		DateTime left = DateTime.Now.AddHours(1);
		Dictionary<string, int> stamp = new Dictionary<string, int> { { "AP_Year", left.Year }, { "AP_Month", left.Month }, { "AP_Day", left.Day },
			{ "AP_Hour", left.Hour }, { "AP_Minute", left.Minute }, { "AP_Second", left.Second } };
		// On each AP_* line only the value after the second tab is replaced; the key and its type
		// letter stay, and keys that are missing are not added.
		string[] prefs = System.IO.File.ReadAllLines(game.Prefs);
		for (int i = 0; i < prefs.Length; i++)
		{
			string[] parts = prefs[i].Split('\t');
			if (stamp.ContainsKey(parts[0]))
				prefs[i] = parts[0] + "\t" + parts[1] + "\t" + stamp[parts[0]];
		}
		System.IO.File.WriteAllLines(game.Prefs, prefs);
		// AP stays at 9: a leave time an hour in the future neither takes a point away nor adds
		// one.
		Has(game.Run(GameRun.ToMain + "screen Top"), "LtAp \"9\"");
	}

	[Fact]
	public void ReadyDialogBuysBoostersWithGoldAndStartsTheStage()
	{
		// the account holds one combo booster: taken, put back and taken again, it costs no gold
		GameRun game = new GameRun();
		// Puts one item 4, the combo booster, on the server account before the game logs in, so
		// the ready dialog finds it.
		GiveItem(game.User, 4, 1);
		string output = game.Run(Main + "click Stage01\nscreen ReadyDlg\ntoggle ToggleItem1 on\nscreen ShopDlg\nclick BtnGold1\nclick BtnOk\nwait 0.5\n"
			+ "click BtnOkOnly\nclick BtnShopClose\ntoggle ToggleItem1 off\ntoggle ToggleItem1 on\n"
			+ "toggle ToggleItem2 on\ntoggle ToggleItem2 off\ntoggle ToggleItem2 on\nscreen Top\nclick BtnReadyStart\nwait 2");
		// Gold ends at 500: the 1,000 bought in the shop less 500 for the second booster, while
		// the booster already held costs nothing each time it is toggled on.
		Has(output, "LtStage \"Stage 01\"", "BtnGold1", "LtGold \"500\"", "< 201>", "CReadyState.onEnter");
	}

	/// <summary>The stand-in server's account of user gets count of item, as a gift would.</summary>
	static void GiveItem(string user, int itemId, int count)
	{
		// Logs in as the user to read the session key from the JSON answer, then posts an in-stage
		// item buy carrying that key, 10 AP, 0 game money and the item list; both calls block on
		// Result.
		using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
		{
			Func<string, Dictionary<string, string>, string> post = (path, form) => http.PostAsync("http://game.server.example/game_mine/" + path,
				new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
			string login = post("login/index.php", new Dictionary<string, string> { { "id", user }, { "nick", user } });
			string key = System.Text.Json.JsonDocument.Parse(login).RootElement.GetProperty("key").GetString();
			post("set/shop/itembuyinstage.php", new Dictionary<string, string> { { "key", key }, { "ap", "10" }, { "gamemoney", "0" },
				{ "itemdata", "[{\"itemid\":\"" + itemId + "\",\"itemcount\":\"" + count + "\"}]" } });
		}
	}

	[Fact]
	public void WithoutApTheAdStartsTheStageOrTheApShopSellsAp()
	{
		string spend = "";
		// Ten starts use up all 10 AP; only the first one shows the tutorial pages, so only it
		// needs the Next and Exit taps.
		for (int i = 0; i < 10; i++)
			spend += "click Stage01\nclick BtnReadyStart\nwait 3\n" + (i == 0 ? "click BtnTutoNext\nclick BtnTutoExit\n" : "") + "key Escape\nclick BtnOk\nwait 1\n";
		// With 0 AP the ready button opens AdStartUI; the ad starts the stage once, and after
		// leaving, its AP shop sells 5 AP for 5 cash (1,000 to 995).
		string output = new GameRun().Run(Main + spend + "screen Top\nclick Stage01\nclick BtnReadyStart\nscreen AdStartUI\nclick BtnAdStart\nwait 2\n"
			+ "key Escape\nclick BtnOk\nwait 1\nclick Stage01\nclick BtnReadyStart\nclick BtnAdStartApShop\nclick BtnAp1\nclick BtnOk\nwait 0.3\n"
			+ "click BtnOkOnly\nscreen Top");
		Has(output, "LtAp \"0\"", "행동력이 부족합니다.", "Vungle rewarded ad finished", "LtAp \"5\"", "LtCash \"995\"");
		// There are eleven "< 201>" lines: the ten AP starts and the ad start; buying AP adds
		// none.
		Assert.Equal(11, Regex.Matches(output, "< 201>").Count);
	}

	[Fact]
	public void TutorialPagesShowOnTheFirstVisitOnlyAndStaySeenInTheNextRun()
	{
		GameRun game = new GameRun();
		string start = "click Stage01\nclick BtnReadyStart\nwait 1\nscreen TutorialDlg\n";
		// TutorialDlg followed by a line break means the dialog itself was listed on the first
		// visit; the second run, with the same prefs file, reports it as not active.
		Has(game.Run(Main + start), "TutorialDlg\n");
		Has(game.Run(GameRun.ToMain + start), "CReadyState.onEnter", "no active object TutorialDlg");
	}

	[Fact]
	public void ReplayDialogShowsTheTutorialsReached()
	{
		// Slot1 shows its Cover, and after the replay dialog closes, the option menu still opens
		// the shop.
		string output = new GameRun().Run(Main + "click BtnOption\nclick BtnTutorial\nscreen ReplayDlg\nclick Slot1\nscreen ReplayDlg\nclick BtnReplayExit\nclick BtnOption\nclick BtnShop\nscreen ShopDlg");
		Has(output, "Cover", "BtnGold1");
	}

	[Fact]
	public void ShopSellsGoldForCashAndCashPurchaseEndsUnpaid()
	{
		// Gold costs 10 cash through the server; the purchase on the cash tab ends unpaid with a
		// message box and leaves the money as it was.
		string output = new GameRun().Run(Main + "click BtnShop\nclick BtnGold1\nclick BtnOk\nwait 0.5\nclick BtnOkOnly\ntoggle TabCash on\n"
			+ "click BtnCash1\nscreen MsgBox(Clone)\nclick BtnOkOnly\nclick BtnShopClose\nscreen Top");
		Has(output, "resultprice", "unpaid", "구입할 수 없습니다.", "LtGold \"1,000\"", "LtCash \"990\"");
	}

	[Fact]
	public void RewardedAdsPayAndCoolDown()
	{
		// The cash ad pays 5 and starts a cooldown shown in its 14th minute; a second tap is
		// refused, and the AP ad lifts AP from 10 to 11.
		string output = new GameRun().Run(Main + "click BtnAdCash\nwait 0.3\nscreen RewardDlg\nclick BtnRewardClose\nwait 3\nscreen AdCash\n"
			+ "click BtnAdCash\nscreen MsgBox(Clone)\nclick BtnOkOnly\nclick BtnAdAp\nwait 0.3\nclick BtnRewardClose\nscreen Top");
		Has(output, "Value \"+5\"", "Time \"14:5", "아직 광고를 볼 수 없습니다", "LtAp \"11\"", "LtCash \"1,005\"");
	}

	[Fact]
	public void NextWorldNeedsTokensOrCash()
	{
		// the token button tapped twice opens one confirm box, and none is left after the answer
		string output = new GameRun().Run(Main + "click BtnLovePotion\nclick BtnPotionNextWorld\nclick BtnNextWorldToken\nclick BtnNextWorldToken\nclick BtnOk\nwait 0.2\n"
			+ "screen MsgBox(Clone)\nclick BtnOkOnly\nscreen MsgBox(Clone)\nclick BtnLovePotion\nclick BtnPotionNextWorld\nclick BtnNextWorldCash\nclick BtnOk\nwait 0.3\n"
			+ "click BtnOkOnly\nwait 0.3\nscreen Top\n"
			// with 200 cash the 800 of the next world is refused before anything is posted
			+ "click BtnLovePotion\nclick BtnPotionNextWorld\nclick BtnNextWorldCash\nclick BtnOk\nwait 0.3\nscreen MsgBox(Clone)\nclick BtnOkOnly\nwait 0.3\nscreen Top");
		// The token path is refused for lack of tokens and leaves no box open; paying 800 of the
		// 1,000 cash moves the player to world 2 and leaves 200.
		Has(output, "보유 Token이 부족합니다.", "no active object MsgBox(Clone)", "LtCash \"200\"", "m_txtWorld \"2 WORLD\"");
		// tops[2] follows the last screen: the second cash try changed neither the cash nor the
		// world, and only the first try printed "< 204>".
		string[] tops = output.Split("> screen Top");
		Assert.Contains("LtCash \"200\"", tops[2]);
		Assert.Contains("m_txtWorld \"2 WORLD\"", tops[2]);
		Assert.Equal(1, Regex.Matches(output, "< 204>").Count);
	}

	[Fact]
	public void PetsAreBoughtChosenAndShownInTheReadyDialog()
	{
		// Two pets cost 80 cash in all (1,000 to 920); Prev goes back to the first pet bought,
		// which is chosen and then shows in the ready dialog as Pet_Turtle.
		string output = new GameRun().Run(Main + "click BtnPet\nclick BtnPetNext\nclick BtnPetNext\nclick BtnPetBuy\nwait 0.3\nclick BtnPetNext\n"
			+ "click BtnPetBuy\nwait 0.3\nclick BtnPetPrev\nclick BtnPetChoose\nwait 0.3\nclick BtnPetClose\nscreen Top\nclick Stage01\nscreen ReadyDlg");
		Has(output, "< 212>", "ID = 203", "LtCash \"920\"", "[Pet_Turtle]");
	}

	[Fact]
	public void RankingListsThePlayersAndClosesBackToTheMap()
	{
		// The ranking fills RankList starting from first place, and closing it leaves the shop
		// button working.
		string output = new GameRun().Run(Main + "click BtnRank\nwait 0.3\nscreen RankingDlg\nclick BtnRankClose\nclick BtnShop\nscreen ShopDlg");
		Has(output, "< 207>", "RankList \"1. ", "BtnGold1");
	}

	[Fact]
	public void LovePotionAndRequestDialogsLeadToEachOther()
	{
		string output = new GameRun().Run(Main + "click BtnLovePotion\nclick BtnPotionRequest\nscreen RequestDlg\nclick BtnRequestClose\nscreen LovePotionDlg\n"
			+ "click BtnPotionRequest\nclick BtnRequestSend\nscreen\nclick BtnShop\nscreen ShopDlg");
		Has(output, "BtnRequestSend", "BtnPotionNextWorld", "BtnGold1");
		// After the last bare screen, no RequestDlg line at that indentation is listed, so sending
		// closed the request dialog.
		Assert.DoesNotContain("    RequestDlg", output.Substring(output.LastIndexOf("> screen\n")));
	}

	[Fact]
	public void EffectTestSceneRunsItsEffectsAndNumberWidgets()
	{
		// Loads the effect test scene directly, with no sign-in; SetNumber 2024 shows as digit
		// sprites, checked here through num_2 and num_4.
		string output = new GameRun().Run("load EffectTest\nclick BtnPlay\nscreen m_TextAniLength\nclick BtnPopupTestStart\nwait 1\nscreen LabelAni\n"
			+ "call CUINumFont.SetNumber 2024 true\nscreen NumFont\ncall CShakeBg.OnPlay\nwait 1.5");
		Has(output, "m_TextAniLength \"2\"", "LabelAni \"12300\"", "[num_2]", "[num_4]");
		// The output includes standard error, so no exception may be printed anywhere in it.
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// Reads a string from the game's tables inside the test process, setting up the asset manager
	/// only when it is not yet installed.
	/// </summary>
	static string ResourceString(int id)
	{
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		return _STR.GetString(id);
	}
}
