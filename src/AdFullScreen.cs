/*
 * Shows an i-mobile full-screen ad and resumes the game when the ad ends. Start registers the ad
 * and this object as callback observer unless "adDelete" is 1. show either plays the ad or, with
 * ads removed, unpauses at once. The plugin callbacks report clicks and shows to the httpManager
 * object. Close and failure restore time and sound only when timeScale is 0; any other failure
 * re-runs Start.
 */
using UnityEngine;
/// <summary>
/// サンプルコード:フルスクリーン広告を表示するクラス
/// </summary>
public class AdFullScreen : MonoBehaviour
{
	// フルスクリーン広告用のPID、MID、SID
	private const string IMOBILE_BANNER_PID = "YOUR_IMOBILE_PID";
	private const string IMOBILE_BANNER_MID = "YOUR_IMOBILE_MID";
	private const string IMOBILE_BANNER_SID = "YOUR_IMOBILE_FULLSCREEN_SID";

	void Start ()
	{
		if (PlayerPrefs.GetInt ("adDelete") != 1) {
			// エディタではSDKの優先度を下げるため、登録のみを先に行う
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				// Registers this GameObject's name with the plugin as the target of the callback
				// methods below.
				IMobileSdkAdsUnityPlugin.addObserver (gameObject.name); // プラグインへのコールバックを
				IMobileSdkAdsUnityPlugin.registerFullScreen (IMOBILE_BANNER_PID, IMOBILE_BANNER_MID,
					IMOBILE_BANNER_SID); // FullScreen型の広告情報を登録
				IMobileSdkAdsUnityPlugin.start (IMOBILE_BANNER_SID); // SDKの起動
			}
		}
	}

	public void show(){
		if (PlayerPrefs.GetInt ("adDelete") == 1) {
			// With ads removed no close callback will arrive, so the paused game resumes here
			// directly.
			Time.timeScale = 1;
			SoundManager.allSoundStart();
		}else{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				IMobileSdkAdsUnityPlugin.show (IMOBILE_BANNER_SID);
			}
		}
	}

	/**
	 * スポットがタップされた
	 */
	void imobileSdkAdsSpotDidClick (string spotId)
	{
		if(spotId == IMOBILE_BANNER_SID){
			GameObject httpManager = GameObject.Find("httpManager");
			// Assumes a GameObject named "httpManager" with an updateUserData component exists.
			httpManager.GetComponent<updateUserData>().updateAdInterClick();
		}
	}

	/**
	 * スポットが表示された
	 */
	void imobileSdkAdsSpotDidShow (string spotId)
	{
		if (spotId == IMOBILE_BANNER_SID) {
			GameObject httpManager = GameObject.Find("httpManager");
			httpManager.GetComponent<updateUserData>().updateAdInterShowCount();
		}
	}

	/**
	 * スポットが閉じられた
	 */
	void imobileSdkAdsSpotDidClose (string spotId)
	{
		// Unpauses only if the game was paused at timeScale 0 while the ad was open.
		if (spotId == IMOBILE_BANNER_SID && Time.timeScale == 0) {
			Time.timeScale = 1;
			SoundManager.allSoundStart();
		}
	}

	/**
	 * スポットのリクエストが失敗した
	 */
	void imobileSdkAdsSpotDidFail (string spotIdAndFailReason)
	{
		// 「,」で文字列を分割
		string[] messages = spotIdAndFailReason.Split(new char[]{','});

		string spotId = messages [0]; // 広告枠ID
		string failReason = messages [1]; // 失敗理由
		if (spotId == IMOBILE_BANNER_SID && Time.timeScale == 0) {
			Time.timeScale = 1;
			SoundManager.allSoundStart();
			return;
		}
		// Registers and starts the SDK again so a later show can succeed.
		Start ();
	}
}
