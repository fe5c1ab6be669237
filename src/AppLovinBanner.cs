/*
 * On Android and iPhone builds, starts the AppLovin SDK, setting the SDK key first on iPhone only.
 * It then preloads a rewarded and a standard interstitial, registers a listener object by the name
 * "AdListener", and shows an ad with the fixed arguments -10000 and -40000.
 */
using UnityEngine;

public class AppLovinBanner : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        }
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AppLovin.InitializeSdk();
            AppLovin.LoadRewardedInterstitial();
            AppLovin.PreloadInterstitial();
            AppLovin.SetUnityAdListener("AdListener");
            AppLovin.ShowAd(-10000, -40000);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
