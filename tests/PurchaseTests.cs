using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The shop's in-app purchase of cash through CUnityIAPHelper, as the main scene holds it.</summary>
public class PurchaseTests
{
	[Fact]
	public void OnlyAPaidAnswerOfTheStoreAddsCash()
	{
		System.Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.GetTempFileName());
		if (!CSingletonObj<CAssMgr>.Inst.IsInstalled)
			CSingletonObj<CAssMgr>.Inst.Initialize();
		if (!CSingletonObj<CGameMgr>.Inst.IsInstalled)
			CSingletonObj<CGameMgr>.Inst.Initialize();
		CSingleton<CLocalSave>.Inst.Load();
		Scenes.Register();
		Engine.LoadSceneNow("2_SnMain");
		Engine.Frame(0.1f);
		foreach (string command in new[] { "click Opening", "click Opening", "click Opening", "click BtnShop", "toggle TabCash on", "click BtnCash1" })
			Program.Run(command);
		CSaveInfo save = CSingletonObj<CGameMgr>.Inst.SaveInfo;
		int cash = save.m_nCash;
		Program.Run("click BtnOkOnly");
		Assert.Equal(cash, save.m_nCash);
		try
		{
			BillingStore.SetPaidForTest(true);
			Program.Run("click BtnCash1");
			Assert.Equal(cash + CSingletonObj<CAssMgr>.Inst.GetAssStore(7).m_nBuyValue, save.m_nCash);
		}
		finally
		{
			BillingStore.SetPaidForTest(false);
		}
	}
}
