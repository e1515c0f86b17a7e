using System.Text.RegularExpressions;
using Xunit;

/// <summary>One run of the start a job, as a player does it, on the stand-in server.</summary>
public class JobTests
{
	const string Main = GameRun.ToMain + "click Opening\nclick Opening\nclick Opening\nwait 0.2\n";

	static void Has(string output, params string[] lines)
	{
		foreach (string line in lines)
			Assert.True(output.Contains(line), "missing: " + line + "\n" + output);
	}

	[Fact]
	public void StartUpShowsLogoThenTitleAndInstallsOnce()
	{
		GameRun game = new GameRun();
		string first = game.Run("screen\nwait 2\nscreen\nclick BtnEnter\nwait 1\nscreen Top");
		Has(first, "First Install", "Logo", "BtnStart", "LtAp \"10\"");
		Assert.DoesNotContain("First Install", game.Run("wait 2"));
	}

	[Fact]
	public void LoginCreatesAnAccountAndBringsItsMoneyBack()
	{
		GameRun game = new GameRun();
		string created = game.Run(Main + "click BtnShop\nclick BtnGold1\nclick BtnOk\nwait 0.5\nscreen Top");
		Has(created, "OnLogin_CreateAccount", "LtGold \"1,000\"", "LtCash \"990\"");
		string back = game.Run(GameRun.ToMain + "screen Top");
		Has(back, "LtGold \"1,000\"", "LtCash \"990\"");
		Assert.DoesNotContain("OnLogin_CreateAccount", back);
	}

	[Fact]
	public void FailedSignInOffersRetryAndQuit()
	{
		string output = new GameRun().Run("wait 2\nclick BtnStart\nscreen MsgBox(Clone)\nclick BtnOk\nclick BtnCancel\nscreen", signedIn: false);
		Has(output, "로그인을 실패했습니다");
		Assert.Equal(2, Regex.Matches(output, "Callback_GPGLoginInfo ----- start").Count);
		Assert.DoesNotContain("> screen\n", output);
	}

	[Fact]
	public void ServerDownShowsTheNetworkErrorBox()
	{
		string output = new GameRun().Run("wait 2\nclick BtnStart\nwait 2\nscreen => ServerConn", proxy: "http://127.0.0.1:1");
		Has(output, "LtMsg \"" + ResourceString(150) + "\"");
	}

	[Fact]
	public void TypedIdLoginAndEnterButtonReachTheMainScene()
	{
		GameRun game = new GameRun();
		Has(game.Run("wait 2\nclick BtnIdLogin\ntype InputID " + game.User + "x\nclick BtnLogin\nwait 2\nscreen Top"), "OnLogin_CreateAccount", "LtCash \"1,000\"");
		Has(game.Run("wait 2\nkey Escape\nscreen ExitUI\nclick BtnCancel\nclick BtnEnter\nwait 1\nscreen Top"), "게임을 종료하시겠습니까?", "LtAp");
	}

	[Fact]
	public void MainMapShowsMoneyWorldsOptionsMailAndExit()
	{
		GameRun game = new GameRun();
		string output = game.Run(GameRun.ToMain + "screen Opening\nclick Opening\nclick Opening\nclick Opening\nscreen Top\nscreen Stage02\n"
			+ "click BtnOption\ntoggle ToggleBGM off\ntoggle ToggleSFX off\nclick BtnOption\nclick BtnMail\nscreen MailDlg\nclick BtnMailClose\n"
			+ "click BtnWorldNext\nscreen MsgBox(Clone)\nclick BtnOkOnly\nkey Escape\nscreen ExitUI\nclick BtnExitOk\nwait 1");
		Has(output, "LtGold \"0\"", "LtCash \"1,000\"", "m_txtWorld \"1 WORLD\"", "Lock", "m_txtNowMail", "이 월드의 모든 스테이지를 클리어해야 합니다.", "게임을 종료하시겠습니까?");
		string prefs = System.IO.File.ReadAllText(game.Prefs);
		Assert.Contains("BGM\ti\t1", prefs);
		Assert.Contains("SFX\ti\t1", prefs);
		Assert.Contains("OPENING\ti\t1", prefs);
	}

	static string ResourceString(int id)
	{
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		return _STR.GetString(id);
	}
}
