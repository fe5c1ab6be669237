/*
 * Routes ad plugin event strings to the game's scene scripts. The plugin calls
 * onAppLovinEventReceived with a string, and the first branch whose keyword the string contains
 * handles it. Load results set adLoaded here and on the active scene's manager, display and hide
 * events raise and lower fadeScript.IAPnow, and hiding a rewarded ad either grants the reward or
 * shows a failure popup. Start must run first, since the cached EventSystem, StageSelectManager
 * and FadeManager objects are looked up only there.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AdListener : MonoBehaviour {
    private GameObject eventsystem;
    private GameObject stageSelectManager;
    private GameObject fadeManager;
    /// <summary>
    /// Set by the last display event and read on click to pick the interstitial or rewarded click
    /// counter; it starts true, so a click before any display counts as interstitial.
    /// </summary>
    private bool isInter = true;
    /// <summary>
    /// Set when the user closes a rewarded ad early and consumed by the next rewarded-hidden event,
    /// which then shows AdLoadFail instead of the reward and clears it.
    /// </summary>
    private bool cancel;
    /// <summary>
    /// Picks the reward in stage1 when a rewarded ad closes: 1 calls senceManager.rewardAdShowed, 2
    /// opens the hint popup, and any other value grants nothing there.
    /// </summary>
    public int KindOder;
    public bool adLoaded;

    // Use this for initialization
    void Start () {
        eventsystem = GameObject.Find("EventSystem");
        stageSelectManager = GameObject.Find("StageSelectManager");
        fadeManager = GameObject.Find("FadeManager");
    }

    /// <summary>
    /// Branches are tested in order with Contains, so an event string holding more than one keyword
    /// is handled only by the first match.
    /// </summary>
    void onAppLovinEventReceived(string ev) {
        if (ev.Contains("LOADEDINTER")) {
            adLoaded = true;
            if (SceneManager.GetActiveScene().name == "stage1") {
                eventsystem.GetComponent<senceManager>().adLoaded = true;
            }
        } else if (ev.Contains("LOADEDREWARDED")) {
            adLoaded = true;
            if (SceneManager.GetActiveScene().name == "stage1") {
                eventsystem.GetComponent<senceManager>().adLoaded = true;
            } else if (SceneManager.GetActiveScene().name == "stageSelect") {
                stageSelectManager.GetComponent<stageSelectManager>().adLoaded = true;
            }
        } else if (ev.Contains("HIDDENREWARDED")) {
            // Starts loading the next rewarded ad at once, whether or not this one was watched to
            // the end.
            AppLovin.LoadRewardedInterstitial();
            fadeManager.GetComponent<fadeScript>().IAPnow = false;
            if (!cancel) {
                if (SceneManager.GetActiveScene().name == "stage1") {
                    switch (KindOder) {
                        case 1:
                            GameObject.Find("EventSystem").GetComponent<senceManager>().rewardAdShowed();
                            break;
                        case 2:
                            GameObject.Find("popUp").transform.Find("HintWindow").gameObject.GetComponent<hintSystem>().popUpHint();
                            break;
                    }
                } else if (SceneManager.GetActiveScene().name == "Game") {
                    GameObject.Find("SystemManager").GetComponent<systemManager>().rewardAdShowed();
                } else if (SceneManager.GetActiveScene().name == "stageSelect") {
                    var getScript =  GameObject.Find("StageSelectManager");
                    getScript.GetComponent<stageSelectManager>().rewardAdShowed();
                }
            } else {
                cancel = false;
                GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject.SetActive(true);
            }
            var soundManager = GameObject.Find("SoundManager");
            if (soundManager != null) {
                soundManager.GetComponent<SoundManager>().playBGM();
            }
        } else if (ev.Contains("LOADINTERFAILED")) {
            adLoaded = false;
            if (SceneManager.GetActiveScene().name == "stage1") {
                eventsystem.GetComponent<senceManager>().adLoaded = false;
            }
        } else if (ev.Contains("LOADREWARDEDFAILED")) {
            adLoaded = false;
            if (SceneManager.GetActiveScene().name == "stage1") {
                eventsystem.GetComponent<senceManager>().adLoaded = false;
            } else if (SceneManager.GetActiveScene().name == "stageSelect") {
                stageSelectManager.GetComponent<stageSelectManager>().adLoaded = false;
            }
        } else if (ev.Contains("HIDDENINTER")) {
            var soundManager = GameObject.Find("SoundManager");
            if (soundManager != null) {
                soundManager.GetComponent<SoundManager>().playBGM();
            }
            fadeManager.GetComponent<fadeScript>().IAPnow = false;
        } else if (ev.Contains("USERCLOSEDEARLY")) {
            cancel = true;
        } else if (ev.Contains("CLICKED")) {
           
            // Counts the click for whichever ad type was displayed last, as recorded by the
            // display branches below.
            GameObject ad = GameObject.Find("httpManager");
            if (isInter) {
                ad.GetComponent<updateUserData>().updateAdInterClick();
            } else {
                ad.GetComponent<updateUserData>().updateAdRewardClick();
            }
        } else if (ev.Contains("DISPLAYEDINTER")) {
            isInter = true;
            fadeManager.GetComponent<fadeScript>().IAPnow = true;
        } else if (ev.Contains("DISPLAYEDREWARDED")) {
            isInter = false;
            fadeManager.GetComponent<fadeScript>().IAPnow = true;
        }
    }
}
