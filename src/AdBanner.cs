/*
 * Keeps one i-mobile inline banner alive across scenes. Start registers and starts the SDK on
 * iPhone or Android, then shows the banner one frame later at bottom centre and keeps its adId.
 * OnEnable, OnDisable and SetVisibility toggle the banner through that adId. In the editor every
 * SDK call is skipped.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// サンプルコード:バナー広告を追加するクラス
/// </summary>
public class AdBanner : MonoBehaviour
{
	// バナー広告用のPID、MID、SID
	private const string IMOBILE_BANNER_PID = "YOUR_IMOBILE_PID";
	private const string IMOBILE_BANNER_MID = "YOUR_IMOBILE_MID";
	private const string IMOBILE_BANNER_SID = "YOUR_IMOBILE_BANNER_SID";

	// バナーを特定するためのID
	private int adId;

	/// <summary>
	/// The first AdBanner to wake becomes the instance; later copies destroy their own GameObject.
	/// </summary>
	public static AdBanner instance;
	/**
	 * シーンが起動したタイミングで呼び出される
	 */
	void Awake ()
	{
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
		}

		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		// エディタではSDKの優先度を下げるため、登録のみを先に行う
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			IMobileSdkAdsUnityPlugin.registerInline (IMOBILE_BANNER_PID, IMOBILE_BANNER_MID,
				IMOBILE_BANNER_SID); // インライン広告を登録
			IMobileSdkAdsUnityPlugin.start (IMOBILE_BANNER_SID); // 広告枠IDを指定してSDKを開始
		}
		//  以下を並行処理で実行するために1フレーム遅らせて実行する
		CallWaitForOneFrame(()=> {
			// エディタではSDKを起動しない
			if (Application.isEditor) {
				Debug.Log ("editor");
			} else {
				adId = IMobileSdkAdsUnityPlugin.show (IMOBILE_BANNER_SID, IMobileSdkAdsUnityPlugin.AdType.inline,
					IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, true);
			}
		});
	}

	public void OnEnable ()
	{
		if (!Application.isEditor) {
			// On the first enable this runs before Start, so adId still holds its default 0.
			IMobileSdkAdsUnityPlugin.setVisibility (adId, true);
		}
	}

	public void OnDisable ()
	{
		// エディタではSDKを起動しない
		if (!Application.isEditor) {
			IMobileSdkAdsUnityPlugin.setVisibility (adId, false);
		}
	}

	public void SetVisibility(bool visibled)
	{
		// エディタではSDKを起動しない
		if (!Application.isEditor) {
			IMobileSdkAdsUnityPlugin.setVisibility (adId, visibled);
		}
	}

	/**
	 * コルーチンで処理を並列で処理する
	 */
	public void CallWaitForOneFrame(System.Action act){
		StartCoroutine (DoCallWaitForOneFrame(act));
	}

	IEnumerator DoCallWaitForOneFrame(System.Action act){
		// Yielding 0 resumes on the next frame, which delays the action by exactly one frame.
		yield return 0;
		act ();
	}
}
