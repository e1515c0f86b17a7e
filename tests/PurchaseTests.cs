using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The shop's in-app purchase of cash through CUnityIAPHelper, from the start and the login on the
/// stand-in server; in this process, since only the test's own call makes the store answer paid.
/// </summary>
public class PurchaseTests
{
	[Fact]
	public void OnlyAPaidAnswerOfTheStoreAddsCashAndTheServerKeepsIt()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
		Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "buyer" + Guid.NewGuid().ToString("N").Substring(0, 10));
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Scenes.Register();
			Engine.LoadSceneNow("0_SnLogo");
			Engine.Frame(Program.FRAME_STEP);
			Run("wait 3", "click BtnStart", "wait 3", "click Opening", "click Opening", "click Opening", "click BtnShop", "toggle TabCash on");
			int cash = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash;
			Run("click BtnCash1", "click BtnOkOnly");
			Assert.Equal(cash, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
			Assert.DoesNotContain("< 210>", log.ToString());

			BillingStore.SetPaidForTest(true);
			Run("click BtnCash1", "wait 0.3", "screen MsgBox(Clone)", "click BtnOkOnly");
			int paid = cash + CSingletonObj<CAssMgr>.Inst.GetAssStore(7).m_nBuyValue;
			Assert.Contains("결제가 완료되었습니다", log.ToString());
			Assert.Equal(paid, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);

			// the server holds the same cash: a gold purchase answers with it, and so does the next login
			paid -= CSingletonObj<CAssMgr>.Inst.GetAssStore(1).m_nPrice;
			Run("toggle TabGold on", "click BtnGold1", "click BtnOk", "wait 0.5", "click BtnOkOnly", "click BtnShopClose");
			Assert.Equal(paid, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
			Engine.LoadSceneNow("1_SnTitle");
			Run("wait 1", "click BtnStart", "wait 3");
			Assert.Equal(paid, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);

			// with no cash left, a mine's continue offer sends the player to the in-game shop, which buys the same way
			Run("click BtnShop", "toggle TabGold on");
			for (; paid > 0; paid -= CSingletonObj<CAssMgr>.Inst.GetAssStore(6).m_nPrice)
				Run("click BtnGold6", "click BtnOk", "wait 0.5", "click BtnOkOnly");
			Run("click BtnShopClose", "click Stage01", "click BtnReadyStart", "wait 1", "click BtnTutoNext", "click BtnTutoExit", "wait 2");
			CMapInfo map = CSingletonObj<CGameMgr>.Inst.MapInfo;
			int mine = Enumerable.Range(0, map.TileNumX * map.TileNumY).First(i => map.GetTileInfo(i % map.TileNumX, i / map.TileNumX).TileType == (int)CTileNo.ETILETYPE.eMine);
			string tile = "click " + mine % map.TileNumX + "_" + mine / map.TileNumX;
			int posted = log.ToString().Length;
			// the first tap is the free look, the second opens the mine
			Run(tile, "wait 3", tile, "wait 2",
				"click BtnContinue", "screen MsgBox(Clone)", "click BtnOk", "toggle TabCash on", "click BtnCash2", "wait 0.3", "screen MsgBox(Clone)", "click BtnOkOnly");
			string inGame = log.ToString().Substring(posted);
			Assert.Contains("캐시가 부족합니다", inGame);
			Assert.Contains("결제가 완료되었습니다", inGame);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(inGame, "< 210>"));
			Assert.Equal(CSingletonObj<CAssMgr>.Inst.GetAssStore(8).m_nBuyValue, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
		}
		finally
		{
			BillingStore.SetPaidForTest(false);
			Console.SetOut(console);
		}
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}
}
