/*
 * Keeps one top banner alive across scenes and loads it on devices unless the saved adDelete flag
 * is 1. Awake enforces a single instance, Start calls loadBanner, and the load handlers show the
 * banner or request a fresh one; SetVisibility and OnDisable show or hide the current bannerView.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
 

using System;

public class AdxBanner : MonoBehaviour {
	 
	#region Attribute
	private const string ADUNITID = "YOUR_AD_UNIT_ID";
    public static AdxBanner instance;
	#endregion
    public BannerView bannerView;

    void Awake()
    {
        // Any later copy destroys itself, so the first instance and its banner stay the only ones.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        if (Application.isEditor)
        {
            Debug.Log("editor");
        }
        else
        {
            loadBanner();
        }      
    }

    void loadBanner()
    {
        if (PlayerPrefs.GetInt("adDelete", 0) != 1)
        {
            bannerView = new BannerView(ADUNITID, AdSize.Banner, AdPosition.Top);
            AdRequest request =
                    new AdRequest.Builder().Build();
            bannerView.OnAdLoaded += HandleAdLoaded;
            bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerView.LoadAd(request);
        }

    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        // The adDelete flag is checked again here and on failure, so a flag set while a load is
        // pending keeps the banner from being shown or reloaded.
        if (PlayerPrefs.GetInt("adDelete") != 1)
        {
            bannerView.Show();
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (PlayerPrefs.GetInt("adDelete") != 1)
        {
            // Handlers are attached only in loadBanner, so this replacement view's own load result
            // reaches neither handler.
            bannerView = new BannerView(ADUNITID, AdSize.Banner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    public void OnEnable() {
    }
	 
	public void OnDisable() {
        if (!Application.isEditor && bannerView != null) {
            bannerView.Hide();
        }
    }
	 
	public void SetVisibility(bool visibled) {
        if (!Application.isEditor && bannerView != null) {
            if (visibled)
            {
                bannerView.Show();
                // Showing clears the child debug text by passing an empty string.
                showDebugText(string.Empty);
            }
            else
            {
                bannerView.Hide();
            }
        }
    }

    public void CallWaitForOneFrame(System.Action act)
    {
        StartCoroutine(DoCallWaitForOneFrame(act));
    }

    private IEnumerator DoCallWaitForOneFrame(System.Action act)
    {
        yield return null;
        act();
    }

    /// <summary>
    /// デバッグテキストを表示
    /// </summary>
    /// <param name="text"></param>
    public void showDebugText(string text)
    {
        // Find expects the adCanvas/adDebugText child path under this object; the object is
        // activated before its Text is set.
        var debugTextObject = gameObject.transform.Find("adCanvas/adDebugText").gameObject;
        
        debugTextObject.SetActive(true);
        debugTextObject.GetComponent<Text>().text = text;
    }
}
