using System;
using System.IO;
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
			Run("toggle TabGold on", "click BtnGold1", "click BtnOk", "wait 0.5", "click BtnOkOnly");
			Assert.Equal(paid, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
			Engine.LoadSceneNow("1_SnTitle");
			Run("wait 1", "click BtnStart", "wait 3");
			Assert.Equal(paid, CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nCash);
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
