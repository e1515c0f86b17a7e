/*
 * Checks the game's rules inside this test process by calling CAssMgr, CGameMgr and the objects
 * they hold, without a server. Both managers are process-wide singletons, set up once through
 * Game, and Round puts the game on a stage and resets it before a rule is exercised. Tests that
 * change shared table records, such as a mission's conditions or its fall list, undo the change in
 * finally, so later tests see the loaded data. Parallel runs are switched off for the assembly in
 * GameRun.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own classes as CGameMgr joins them.</summary>
public class RulesTests
{
	/// <summary>
	/// Sets up the asset tables first and then the game manager, each only if it is not yet
	/// installed, and returns the shared manager.
	/// </summary>
	static CGameMgr Game
	{
		get
		{
			if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
				CSingletonObj<CAssMgr>.Inst.Initialize();
			if (!CSingletonObj<CGameMgr>.Inst.IsInstalled)
				CSingletonObj<CGameMgr>.Inst.Initialize();
			return CSingletonObj<CGameMgr>.Inst;
		}
	}

	/// <summary>
	/// ResetGame runs after SetCurStage, so the reset happens with the chosen stage current.
	/// </summary>
	static CGameMgr Round(int stage)
	{
		CGameMgr game = Game;
		game.GameInfo.SetCurStage(stage);
		game.ResetGame();
		return game;
	}

	[Fact]
	public void TableRowsReachTheirRecordsWithListsAndPostLoadSteps()
	{
		// Reading Game sets both managers up; data is the shared table manager.
		CAssMgr data = Game != null ? CSingletonObj<CAssMgr>.Inst : null;
		CAssStage stage = data.GetAssGameStage(1);
		CAssMission mission = data.GetAssMission(stage.m_iMissionId);
		Assert.Equal(1, stage.m_iWorld);
		Assert.NotEmpty(mission.m_kConditionTypes);
		// ResetLists, the post-load step, pairs the raw columns into conditions
		Assert.Equal(mission.m_kConditionTypes.Count, mission.m_kConditions.Count);
		Assert.Equal(mission.m_kConditionValues[0], mission.m_kConditions[0].nValue);
		Assert.True(data.GetAssStore(16).m_nPrice > 0);
		Assert.False(string.IsNullOrEmpty(_STR.GetString(267)));
		// Stage 999 is a loaded record, and 12345 gives null rather than an exception.
		Assert.NotNull(data.GetAssGameStage(999));
		Assert.Null(data.GetAssGameStage(12345));
	}

	[Fact]
	public void ComboTapsScoreOpenedTilesTimesTheCombo()
	{
		CGameInfo info = Round(2).GameInfo;
		info.AddComboCount(1, 1);
		info.AddComboCount(1, 3);
		// A tap scores opened tiles times 10 times the combo, which rises by one with each call:
		// 1×10×1 = 10, then 3×10×2 = 60, for 70 in all.
		Assert.Equal(10 + 3 * 10 * 2, info.Score);
		Assert.Equal(info.Score, Game.MissionInfo.m_kMissionValues[(int)CAssMissionCondition.ETYPE.eScore].nValue);
		info.ClearComboCount();
		Assert.Equal(0, info.ComboCount);
		// Clearing the combo keeps the score.
		Assert.Equal(70, info.Score);
	}

	[Fact]
	public void HeartsFollowTheTouchesWithinTheStageLimits()
	{
		CGameInfo info = Round(1).GameInfo;
		CAssStage stage = info.GetCurAssetStage();
		Assert.True(info.IsFirstTouch);
		info.AddTouchCount(stage.m_nScoreStar3);
		Assert.False(info.IsFirstTouch);
		// Touches up to m_nScoreStar3 give 3 hearts; one more gives 2, and m_nScoreStar2 more on
		// top of that gives 1.
		Assert.Equal(3, info.CalculateHeartGrade());
		info.AddTouchCount(1);
		Assert.Equal(2, info.CalculateHeartGrade());
		info.AddTouchCount(stage.m_nScoreStar2);
		Assert.Equal(1, info.CalculateHeartGrade());
	}

	[Fact]
	public void TouchLimitEndsTheRoundAndNeedsTheBoardOpen()
	{
		CGameMgr game = Round(12);
		int touchType = (int)CAssMissionCondition.ETYPE.eTouchCount;
		int limit = game.MissionInfo.m_kMissionValues[touchType].nTotValue;
		// Before any touch the round is still on; reaching the stage's touch limit ends it, and
		// with the board still closed it is not a win.
		Assert.False(game.GameInfo.CheckGammingState());
		game.GameInfo.AddTouchCount(limit);
		Assert.True(game.GameInfo.CheckGammingState());
		Assert.False(game.GameInfo.IsVictoryResult());
	}

	[Fact]
	public void ConditionsCombineWithAndOrByOperationType()
	{
		CGameMgr game = Round(12);
		CAssMission mission = game.GameInfo.GetCurAssetMission();
		Assert.Equal(2, mission.m_kConditions.Count);
		Assert.False(game.MissionInfo.IsMissionComplete());
		int saved = mission.m_nOperationType;
		try
		{
			// with OR, one met condition (the score) is enough while the board is still closed
			mission.m_nOperationType = (int)CAssMission.EOPERATIONTYPE.eOr;
			mission.m_kConditions.Add(new CAssMission.STypeValue((int)CAssMissionCondition.ETYPE.eScore, 10));
			// The mission info is reset so that it takes in the added third condition.
			game.MissionInfo.ResetGame();
			Assert.False(game.MissionInfo.IsMissionComplete());
			game.GameInfo.AddComboCount(1, 1);
			// A one-tile tap scores 10, which meets the added score condition, and with OR nothing
			// else is needed.
			Assert.True(game.MissionInfo.IsMissionComplete());
		}
		finally
		{
			mission.m_nOperationType = saved;
			// Index 2 is the condition added above, after the mission's two own conditions; the
			// record is shared, so the change is undone.
			mission.m_kConditions.RemoveAt(2);
		}
	}

	[Fact]
	public void FlagsAreCountedAndPutBackOnContinue()
	{
		CGameMgr game = Round(1);
		CGameInfo info = game.GameInfo;
		int left = info.ModFlagCount;
		CTileNo tile = game.MapInfo.GetTileInfo(0, 0);
		tile.TileState = (int)CTileNo.ETILESTATE.eFlaged;
		// Flagging means setting the tile state and calling AddUsedFlagCount, which lowers the
		// flags left by one.
		info.AddUsedFlagCount(1, false, 0);
		Assert.Equal(left - 1, info.ModFlagCount);
		tile.TileState = (int)CTileNo.ETILESTATE.eOpened;
		// RestoreForContinueGame puts a counted flag back on its tile even after the tile was
		// opened.
		game.MapInfo.RestoreForContinueGame();
		Assert.Equal((int)CTileNo.ETILESTATE.eFlaged, tile.TileState);
		info.AddUsedFlagCount(-1, false, 0);
		tile.TileState = (int)CTileNo.ETILESTATE.eOpened;
		// After AddUsedFlagCount(-1), restoring leaves the opened tile alone, and the flags left
		// are back at their starting count.
		game.MapInfo.RestoreForContinueGame();
		Assert.Equal((int)CTileNo.ETILESTATE.eOpened, tile.TileState);
		Assert.Equal(left, info.ModFlagCount);
	}

	[Fact]
	public void EnteringTheCurrentStateDoesNothing()
	{
		CFSM fsm = new CFSM();
		fsm.Initialize();
		int entered = 0;
		fsm.MakeState(0, () => entered++, () => { }, () => { });
		fsm.MakeState(1, () => { }, () => { }, () => { });
		fsm.SetState(0, false);
		// Setting state 0 again while already in it does not call its enter action; leaving for
		// state 1 and coming back does.
		fsm.SetState(0, false);
		Assert.Equal(1, entered);
		fsm.SetState(1, false);
		fsm.SetState(0, false);
		Assert.Equal(2, entered);
	}

	[Fact]
	public void StageScoreKeepsTheBestResultOfTheCurrentStage()
	{
		CGameMgr game = Round(3);
		// A new save records under the current stage, which Round set to 3.
		CSaveInfo save = new CSaveInfo();
		Assert.Null(save.GetStage(3));
		save.SetCurStageScore(500, 2);
		save.SetCurStageScore(300, 3);
		CSaveInfo.SStage stage = save.GetStage(3);
		// Score and hearts are kept as separate bests: 500 beats 300, and 3 hearts beat 2.
		Assert.Equal(500, stage.nScore);
		Assert.Equal(3, stage.nHeart);
		Assert.Equal(1, stage.nWorldId);
	}

	[Fact]
	public void TenFallingAnimalsTakeTheNineColumnsThenShareThem()
	{
		CGameMgr game = Round(13);
		CAssMission mission = CAssMgr.Inst.GetAssMission(game.GameInfo.CurStageIdx);
		int nCount = mission.m_kFallObjIds.Count;
		try
		{
			// Stage 13's fall list gets one more copy of its first id, ten in all as asserted
			// below, so the tenth animal must share a column.
			mission.m_kFallObjIds.Add(mission.m_kFallObjIds[0]);
			CFallAnimalInfoList list = new CFallAnimalInfoList();
			list.Initialize();
			Assert.Equal(10, list.m_listAnimal.Count);
			// The first nine animals take nine different columns, and the tenth lands in one of
			// columns 0 to 8.
			Assert.Equal(9, list.m_listAnimal.Take(9).Select(a => a.m_xTilePos).Distinct().Count());
			Assert.InRange(list.m_listAnimal[9].m_xTilePos, 0, 8);
		}
		finally
		{
			// Everything past the original count is removed again.
			mission.m_kFallObjIds.RemoveRange(nCount, mission.m_kFallObjIds.Count - nCount);
		}
	}

	[Fact]
	public void ShakeStartedAgainWhileShakingEndsAtTheRestPosition()
	{
		GameObject go = new GameObject("Bg");
		go.transform.localPosition = new Vector3(5, 7, 3);
		CShakeBg shake = go.AddComponent<CShakeBg>();
		shake.OnPlay();
		Engine.Frame(0.1f);
		// The shake is started again during the first one; after 2 s more of 0.1 s frames, the
		// background must be back at 5, 7, 3, where it was before the first start.
		shake.OnPlay();
		for (int i = 0; i < 20; i++)
			Engine.Frame(0.1f);
		Assert.Equal(new Vector3(5, 7, 3), go.transform.localPosition);
		Object.Destroy(go);
	}
}
