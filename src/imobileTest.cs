/*
 * Shows an i-mobile rectangle ad, centered horizontally at the bottom of the screen. On iPhone and
 * Android, Start registers and starts the spot, then shows the ad one frame later and keeps the
 * returned id. OnEnable, OnDisable and SetVisibility toggle that ad by id, except in the editor.
 */
using System;
using System.Collections;
using UnityEngine;

public class imobileTest : MonoBehaviour
{
    private const string IMOBILE_BANNER_PID = "YOUR_IMOBILE_PUBLISHER_ID";
    private const string IMOBILE_BANNER_MID = "YOUR_IMOBILE_MEDIA_ID";
    private const string IMOBILE_BANNER_SID = "YOUR_IMOBILE_SPOT_ID";
    /// <summary>
    /// Holds the id returned by show; until then it is 0. OnEnable runs before Start, so its first
    /// call passes 0.
    /// </summary>
    int adId;

    const int AdWidth = 300;
    const int AdHeight = 250;

    
	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_SID);
		    IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID);
        }
        // The show call waits one frame through the coroutine below. In the editor it only logs.
        CallWaitForOneFrame(() => {
            if (Application.isEditor)
            {
                Debug.Log("editor");
            }else{
		        // show is called here on any non-editor platform, while registration in Start
		        // happens only on iPhone and Android.
		        adId = IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_SID, IMobileSdkAdsUnityPlugin.AdType.Rectangle, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, true);
            }
        });
	}
    /**
     * 有効になったときに呼ばれる
     */
    public void OnEnable()
    {
        if (!Application.isEditor)
        {
	        IMobileSdkAdsUnityPlugin.setVisibility(adId, true); 
        }
    }
    /**
     * 無効になったときに呼ばれる
     */
    public void OnDisable()
    {
        if (!Application.isEditor)
        {
            IMobileSdkAdsUnityPlugin.setVisibility(adId, false);
        }
    }
	/**
	 * 表示非表示を切り替え
	 */
	public void SetVisibility(bool visibled){
        if (!Application.isEditor)
        {
	        IMobileSdkAdsUnityPlugin.setVisibility(adId, visibled);
        }
	}

  public void CallWaitForOneFrame(Action act) {  
        StartCoroutine(DoCallWaitForOneFrame(act));  
    }  
    
    private IEnumerator DoCallWaitForOneFrame(Action act) {  
        // Yielding 0 resumes the coroutine on the next frame.
        yield return 0;  
        act();  
    }

	// Update is called once per frame
	void Update () {
	
	}
}
