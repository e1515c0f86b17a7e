using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchase of the shop's cash products (store ids 7-12, index = id - 7). The store's
/// answer ends in the shop dialog: paid in InAppSuccess, which credits the cash, and the purchase
/// is posted to the server (SendToServer_BuyItemInfo); anything else in InAppFail.
/// </summary>
public class CUnityIAPHelper : MonoBehaviour
{
	// 구매중인 상점 아이템 id (CShopDlg가 설정)
	public static int ItemAssId = 0;

	private string[] m_sProductIds = new string[] { "dia30", "dia50", "dia100", "dia300", "dia500", "dia1000" };

	//------------------------------------------------------------------------------
	public void BuyConsumable(int index)
	{
		BillingStore.Purchase(m_sProductIds[index], OnPurchased, OnPurchaseFailed);
	}

	void OnPurchased(string sProductId)
	{
		Debug.Log("[IAP] paid " + sProductId + " (store id " + ItemAssId + ")");
		CShopDlg kShopDlg = FindObjectOfType<CShopDlg>();	// 물어본 상점 (메인 또는 게임 안)
		kShopDlg.InAppSuccess();
		kShopDlg.SendToServer_BuyItemInfo();
	}

	void OnPurchaseFailed(string sProductId, string sReason)
	{
		Debug.Log("[IAP] failed " + sProductId + " : " + sReason);
		FindObjectOfType<CShopDlg>().InAppFail();
	}
	//------------------------------------------------------------------------------
}
