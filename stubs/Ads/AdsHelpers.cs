// Stand-in for the ad SDK sample helpers the game calls (AdmobAdsHelper, UnityAdsHelper,
// VungleAdsHelper): a full-screen ad only logs that it showed; a rewarded ad "plays" and, on the
// next frame (after the caller has set its callback), calls the callback as finished: (true, 1).
using UnityEngine;

public static class AdmobAdsHelper
{
	public static void Init() { Debug.Log("[Ads] Admob initialised"); }

	public static void ShowGame() { Debug.Log("[Ads] Admob interstitial shown"); }
}

public static class UnityAdsHelper
{
	static System.Action<bool, int> s_Callback;

	public static void ShowRewardedAd() { RewardedAdPlayback.Play("UnityAds", () => s_Callback); }

	public static void SetCallback(System.Action<bool, int> callback) { s_Callback = callback; }
}

public static class VungleAdsHelper
{
	static System.Action<bool, int> s_Callback;

	public static bool IsPlayAd() { return true; }

	public static void PlayAd() { RewardedAdPlayback.Play("Vungle", () => s_Callback); }

	public static void SetCallback(System.Action<bool, int> callback) { s_Callback = callback; }
}

// The rewarded ad while it "plays": a hidden object that finishes it on its first Update.
class RewardedAdPlayback : MonoBehaviour
{
	const int REWARD = 1;
	string m_sNetwork;
	System.Func<System.Action<bool, int>> m_GetCallback;

	public static void Play(string network, System.Func<System.Action<bool, int>> getCallback)
	{
		Debug.Log("[Ads] " + network + " rewarded ad playing");
		GameObject go = new GameObject("RewardedAd");
		DontDestroyOnLoad(go);
		RewardedAdPlayback ad = go.AddComponent<RewardedAdPlayback>();
		ad.m_sNetwork = network;
		ad.m_GetCallback = getCallback;
	}

	void Update()
	{
		Destroy(gameObject);
		Debug.Log("[Ads] " + m_sNetwork + " rewarded ad finished");
		System.Action<bool, int> callback = m_GetCallback();
		if (callback != null) callback(true, REWARD);
	}
}
