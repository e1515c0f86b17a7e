// Stand-in for the app store's purchase service that CUnityIAPHelper calls: it answers at once,
// unpaid (onFailed with reason "unpaid") unless a test called SetPaidForTest(true) in this process.
namespace UnityEngine.Purchasing
{
	public static class BillingStore
	{
		static bool s_bPaid;

		public static void Purchase(string productId, System.Action<string> onPaid, System.Action<string, string> onFailed)
		{
			Debug.Log("[Billing] purchase " + productId + (s_bPaid ? ": paid" : ": unpaid"));
			if (s_bPaid) onPaid(productId);
			else onFailed(productId, "unpaid");
		}

		public static void SetPaidForTest(bool paid) { s_bPaid = paid; }
	}
}
