/*
 * Wires the maio video-ad SDK into the game and starts it with the media ID. Playback start and
 * close stop and restart all sounds. A play that ends without a skip grants a reward through
 * whichever manager belongs to the active scene. Clicks, and successful Show calls, are reported
 * through the updateUserData component on httpManager. OnChangedCanShow only enqueues an action
 * into _mainQueue under a lock, and Update drains that queue every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Maio;
using System;

public class MaioInitializer : MonoBehaviour
{
    public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";
    private GameObject eventsystem;
    private GameObject stageSelectManager;
    private GameObject fadeManager;
    void Start()
    {
        Debug.Log("Hello world!");
        Debug.Log(Maio.Maio.PluginVersion);
        // These lookups run once in Start; GameObject.Find returns null for objects that are
        // inactive or absent at that moment.
        eventsystem = GameObject.Find("EventSystem");
        stageSelectManager = GameObject.Find("StageSelectManager");
        fadeManager = GameObject.Find("FadeManager");
        // Handlers are added with += to static events, so every Start of another instance adds
        // another full set, and each event then fires once per set.
        Maio.Maio.OnInitialized += () => {
            Debug.LogFormat("Maio.OnInitialized()"); };
        Maio.Maio.OnChangedCanShow += (string zoneId, bool newValue) => {
            Debug.LogFormat("Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue);
            // Locked so the enqueue and the dequeue in Update never touch the queue at the same
            // time.
            lock (_mainQueue)
            {
                _mainQueue.Enqueue(() =>
                {
                });
            }
        };
        Maio.Maio.OnStartAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnStartAd('{0}')", zoneId);
            SoundManager.allSoundStop();
        };
        Maio.Maio.OnFinishedAd += (string zoneId, int playtime, bool skipped, string rewardParam) => {
            Debug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);
            // Skipped plays grant nothing; the reward target is chosen by the active scene's name.
            if (!skipped)
            {
                if (SceneManager.GetActiveScene().name == "stage1"){
                    // In stage1, if a HintWindow object is active, the reward opens the hint via
                    // popUp's child; otherwise it goes to senceManager on EventSystem.
                    if (GameObject.Find("HintWindow") != null)
                    {
                        hintSystem hintSystem = GameObject.Find("popUp").transform.Find("HintWindow").gameObject.GetComponent<hintSystem>();
                        hintSystem.popUpHint();
                    }
                    else
                    {
                        senceManager senceManager = GameObject.Find("EventSystem").GetComponent<senceManager>();
                        senceManager.rewardAdShowed();
                    }
                }

                else if (SceneManager.GetActiveScene().name == "Game")
                {
                    systemManager systemmanager = GameObject.Find("SystemManager").GetComponent<systemManager>();
                    systemmanager.rewardAdShowed();
                }
                else if (SceneManager.GetActiveScene().name == "stageSelect")
                {
                    // Looked up again here rather than taken from the field set in Start; this
                    // local has the same name as that field.
                    GameObject stageSelectManager = GameObject.Find("StageSelectManager");
                    stageSelectManager stageselectmanager = stageSelectManager.GetComponent<stageSelectManager>();
                    stageselectmanager.rewardAdShowed();
                }
            } 
        };
        Maio.Maio.OnClickedAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnClickedAd('{0}')", zoneId);
            GameObject httpManager = GameObject.Find("httpManager");
            updateUserData getUpdateClick = httpManager.GetComponent<updateUserData>();
            getUpdateClick.updateAdRewardClick(); }
        ;
        Maio.Maio.OnClosedAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnClosedAd('{0}')", zoneId);
            SoundManager.allSoundStart();
        };
        Maio.Maio.OnFailed += (string zoneId, Maio.FailReason reason) => {
            Debug.LogFormat("Maio.OnFailed({0}, {1})", (zoneId == null) ? "null" : '\'' + zoneId + '\'', reason); };
        Maio.Maio.Start(MEDIA_ID);
    }

    public void Show() {
        // When no ad is ready, the AdLoadFail child under popUp is activated instead of showing
        // anything.
        if (Maio.Maio.CanShow()) {
            Maio.Maio.Show();

            GameObject httpManager = GameObject.Find("httpManager");
            // The show count is reported only after Show has been called, and only if httpManager
            // exists.
            if (httpManager != null)
            {
                updateUserData getUpdateShow = httpManager.GetComponent<updateUserData>();
                getUpdateShow.updateAdRewardShowCount();
            }
        } else {
            GameObject AdLoadFail = GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject;
            AdLoadFail.SetActive(true);
        }
    }
    void Update()
    {
        // Count is read outside the lock, while each Dequeue happens inside it; every action runs
        // on the main thread.
        while (_mainQueue.Count > 0)
        {
            System.Action act;
            lock (_mainQueue){act = _mainQueue.Dequeue();}
            act();
        }
    }
    /// <summary>
    /// Initialized as a field, so the queue exists before Start registers the handler that fills
    /// it.
    /// </summary>
    private readonly System.Collections.Generic.Queue<System.Action> _mainQueue = new System.Collections.Generic.Queue<System.Action>();
}
