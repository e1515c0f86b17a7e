using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The in-game jobs, each a command script in scripts/ played from the start on the board that
/// the default Random seed lays out.
/// </summary>
public class InGameTests
{
	static string Play(string script)
	{
		return new GameRun().Run(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", script + ".txt")));
	}

	static void Has(string output, params string[] lines)
	{
		int at = 0;
		foreach (string line in lines)
		{
			int found = output.IndexOf(line, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing, in this order: " + line + "\n" + output);
			at = found;
		}
	}

	[Fact]
	public void StageIsPlayedFromTheFreeLookToTheSuccessDialog()
	{
		Has(Play("play"), "TutorialDlg", "Combo \"1 COMBO\"", "Score \"200\"", "Value \"20/25\"", "ContinueDlg", "< 202>",
			"FlagCount \"x0\"", "< 301>", "RewardGold \"110\"", "Hearts3", "LtGold \"110\"", "LtCash \"990\"");
	}

	[Fact]
	public void PauseRestartFailedDialogAndEscapeReturnToTheMap()
	{
		Has(Play("fail"), "PauseDlg", "Score \"200\"", "Score \"0.00\"", "ContinueDlg", "FailedDlg", "ReadyDlg", "FailedDlg",
			"Admob interstitial shown", "메인 화면으로 돌아가시겠습니까?", "LtAp \"5\"", "LtAp \"4\"");
	}

	[Fact]
	public void EachMissionTypeCountsOnTheHudAndTheHeartsOpenTheNextWorld()
	{
		Has(Play("missions"), "Value \"70/70\"", "STAGE 2", "Value \"4/4\"", "STAGE 7", "Value \"3/3\"", "STAGE 8", "STAGE 11",
			"SubValue \"18/20\"", "SubValue \"20/20\"", "STAGE 12", "Value \"36/36\"", "STAGE 14", "Value \"2/2\"", "STAGE 15",
			"m_txtTokenCount \"20\"", "< 204>", "다음 월드로 이동합니다.", "m_txtWorld \"2 WORLD\"");
	}

	[Fact]
	public void SlotItemsBoostersPetsAndFieldItemsWork()
	{
		Has(Play("items"), "< 202>", "Eff_Glass", "< 202>", "Eff_SuperGlass", "Eff_Shield", "Eff_ComboKeep", "AddScore \"+10%\"",
			"Eff_WallRemove", "구입할 수 없습니다.");
	}

	[Fact]
	public void FallingAnimalsDieOnOpenGroundAndTheMissionCountsThem()
	{
		string output = Play("animals");
		Has(output, "Eff_Shield", "STAGE 13", "Hearts1");
		string[] boards = output.Split("> screen MapUI");
		Func<string, int> animals = board => System.Text.RegularExpressions.Regex.Matches(board.Split("\n> ")[0], @"\(Clone\) \[(Chick|Rabbit|Piglet)\]").Count;
		// one animal a column: on row 0 those over the opened 3_0, 5_0 and 7_0 die, the shield is spent
		// on 6_0, and those over closed tiles and in the wall column live; on row 1 opened 6_1 kills one
		Assert.Equal(new[] { 9, 9, 6, 5 }, boards.Skip(1).Select(animals));
	}

	[Fact]
	public void ForcedTutorialRunsToItsEndAndBackToTheMap()
	{
		Has(Play("forcetuto"), "Tuto1", "CResultState.onEnter", "< 202>", "Tuto4", "Tuto14", "LtCash \"990\"", "LtAp \"10\"");
	}
}
