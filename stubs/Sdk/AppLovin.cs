// Stand-in for the AppLovin Unity plugin (legacy, pre-MAX): a static AppLovin class whose events
// reach the listener object named in SetUnityAdListener as onAppLovinEventReceived(string), on the
// next frame. Loads succeed; a shown ad is displayed and hidden at once.
using UnityEngine;

public static class AppLovin
{
	const string EventMethod = "onAppLovinEventReceived";
	static string listener;
	static bool interstitialReady;
	static bool rewardedReady;

	public static void SetSdkKey(string sdkKey)
	{
		Debug.Log("AppLovin.SetSdkKey(" + sdkKey + ")");
	}

	public static void InitializeSdk()
	{
		Debug.Log("AppLovin.InitializeSdk");
	}

	public static void SetUnityAdListener(string gameObjectToNotify)
	{
		Debug.Log("AppLovin.SetUnityAdListener(" + gameObjectToNotify + ")");
		listener = gameObjectToNotify;
	}

	public static void PreloadInterstitial()
	{
		Debug.Log("AppLovin.PreloadInterstitial");
		interstitialReady = true;
		Notify("LOADEDINTER");
	}

	public static bool HasPreloadedInterstitial()
	{
		Debug.Log("AppLovin.HasPreloadedInterstitial: " + interstitialReady);
		return interstitialReady;
	}

	// The game never preloads again after a show, so the SDK loads the next interstitial itself.
	public static void ShowInterstitial()
	{
		Debug.Log("AppLovin.ShowInterstitial");
		if (!interstitialReady) {
			return;
		}
		Notify("DISPLAYEDINTER");
		Notify("HIDDENINTER");
		Notify("LOADEDINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin.LoadRewardedInterstitial");
		rewardedReady = true;
		Notify("LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady()
	{
		Debug.Log("AppLovin.IsIncentInterstitialReady: " + rewardedReady);
		return rewardedReady;
	}

	// A rewarded ad is used up by showing it; the game loads the next one on HIDDENREWARDED.
	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin.ShowRewardedInterstitial");
		if (!rewardedReady) {
			return;
		}
		rewardedReady = false;
		Notify("DISPLAYEDREWARDED");
		Notify("HIDDENREWARDED");
	}

	public static void ShowAd(float x, float y)
	{
		Debug.Log("AppLovin.ShowAd(" + x + ", " + y + ")");
	}

	// The listener is looked up when the event is delivered, so one set later in the same frame
	// still gets it.
	static void Notify(string ev)
	{
		SdkMessages.Post(() => SdkMessages.SendNow(listener, EventMethod, ev));
	}
}
