/*
 * Initializes the AppLovin SDK on iOS and Android at start, then plays a rewarded or interstitial
 * ad on request when one is loaded and the adDelete preference is not 1. PlayerPrefs.GetInt
 * returns 0 for a missing key, so ads play until that flag is set to exactly 1. After a show call,
 * the same method reports the view through the updateUserData component on an httpManager object
 * and stops music through the SoundManager object.
 */
using UnityEngine;

public class AdApplovin : MonoBehaviour
{

    void Start ()
    {
        // Only iOS sets the SDK key in code; the initialize, preload and listener steps that
        // follow run on both mobile platforms and on no other.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            //	iOSのみ、Androidはxmlから設定を読み込む。
            AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
        }
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer) {
            AppLovin.InitializeSdk ();
            AppLovin.LoadRewardedInterstitial ();
            AppLovin.PreloadInterstitial ();

            //  AdListener クラスに通知するように登録
            AppLovin.SetUnityAdListener("AdListener");

        }
	}

	//	リワード広告再生
	public void showReward(){
		//	Rewardが読み込まれているかつ、広告削除フラグがオフ
		if(AppLovin.IsIncentInterstitialReady() && PlayerPrefs.GetInt ("adDelete") !=1){
			//	リワード広告再生
			AppLovin.ShowRewardedInterstitial ();
			//	広告を見たことにする処理
			//	http manajaが存在するかの判定
			GameObject httpPrefab = GameObject.Find("httpManager");
			// Reporting happens in the same call, right after the show request rather than on an
			// ad-finished event, and is skipped when no httpManager object is found.
			if (httpPrefab != null) {
				//	処理実行
				httpPrefab.GetComponent<updateUserData>().updateAdRewardShowCount();
			}
            //	スタートシーンにあるSoundManager検索し、BGM停止
            GameObject gmSoundManager
                = GameObject.Find("SoundManager");
            gmSoundManager.GetComponent<SoundManager>().stopBGM();
		}
		//	広告削除購入済み
		if(PlayerPrefs.GetInt ("adDelete") == 1){
			GameObject bestyScore = GameObject.Find("AdBanner");
		}
	}

	//	インタースティシャル広告再生
	public void showInterstitial(){
		//	initerstitialが読み込まれているかつ、広告削除フラグがオフ
		if(AppLovin.HasPreloadedInterstitial() && PlayerPrefs.GetInt ("adDelete") !=1){
			//	インタースティシャル広告再生
			AppLovin.ShowInterstitial ();

			//	広告を見たことにする処理
			//	http manajaが存在するかの判定
			GameObject httpPrefab = GameObject.Find("httpManager");
			if (httpPrefab != null) {
				//	処理実行
				httpPrefab.GetComponent<updateUserData>().updateAdInterShowCount();
			}
            //	スタートシーンにあるSoundManager検索し、BGM停止
            GameObject gmSoundManager
                = GameObject.Find("SoundManager");
            gmSoundManager.GetComponent<SoundManager>().stopBGM();
		}
		//	広告削除購入済み
		if(PlayerPrefs.GetInt ("adDelete") == 1){
			GameObject bestyScore = GameObject.Find("AdBanner");
		}

	}
	
	void Update () {
		
		
	}
}
