/*
 * Loads the ad prefab from Resources and instantiates it; its maioTest component then sets up maio
 * with test mode on. Load stores a one-shot can-show callback and passes a reward callback to
 * Init. Init registers the event handlers, and the reward callback runs only for plays that were
 * not skipped. Update fires the can-show callback the first frame an ad is available, then clears
 * it, and drains the queue that OnChangedCanShow fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Maio;

public class maioTest : MonoBehaviour
{
    public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";

    public UnityAction canShowAction;
    private readonly System.Collections.Generic.Queue<System.Action> _mainQueue = new System.Collections.Generic.Queue<System.Action>();

    public static maioTest Load(UnityAction callback,UnityAction canShowCallback)
    {
        GameObject obj = Resources.Load<GameObject>("Prefabs/ad/AdInterstitalView");
        // This renames the loaded prefab asset itself before instantiating; the clone gets the
        // name with "(Clone)" appended.
        obj.name = "AdInterstitalView";
        GameObject go = Instantiate(obj);
        maioTest script = go.GetComponent<maioTest>();
        script.canShowAction = canShowCallback;
        script.Init(callback);
        return go.GetComponent<maioTest>();
    }

    public void Show()
    {
        // Does nothing when no ad is ready.
        if (Maio.Maio.CanShow())
        {
            Maio.Maio.Show();
        }
    }

    public void Init(UnityAction callback)
    {
        Debug.Log("Hello world!");
        Debug.Log(Maio.Maio.PluginVersion);
        // Handlers go onto static events, so every Init call adds another set alongside the
        // earlier ones.
        Maio.Maio.OnInitialized += () => {
            Debug.LogFormat("Maio.OnInitialized()"); };
        Maio.Maio.OnChangedCanShow += (string zoneId, bool newValue) => {
            Debug.LogFormat("Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue);
            lock (_mainQueue)
            {
                _mainQueue.Enqueue(() =>{});
            }
        };
        Maio.Maio.OnStartAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnStartAd('{0}')", zoneId); };
        Maio.Maio.OnFinishedAd += (string zoneId, int playtime, bool skipped, string rewardParam) => {
            Debug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);
            if (!skipped)
            {
                // Called directly from inside the event handler, not through _mainQueue.
                callback();
            }
        };
        Maio.Maio.OnClickedAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnClickedAd('{0}')", zoneId); };
        Maio.Maio.OnClosedAd += (string zoneId) => {
            Debug.LogFormat("Maio.OnClosedAd('{0}')", zoneId); };
        Maio.Maio.OnFailed += (string zoneId, Maio.FailReason reason) => {
            Debug.LogFormat("Maio.OnFailed({0}, {1})", (zoneId == null) ? "null" : '\'' + zoneId + '\'', reason);
        };
        // Test mode is switched on before Start.
        Maio.Maio.SetAdTestMode(true);
        Maio.Maio.Start(MEDIA_ID);
    }

    void Start()
    {
    }

    void Update()
    {

        // Set to null after the first call, so it fires at most once per Load, even though CanShow
        // stays true on later frames.
        if (Maio.Maio.CanShow() && canShowAction != null)
        {
            canShowAction();
            canShowAction = null;
        }
        while (_mainQueue.Count > 0)
        {
            System.Action act;
            // Locked so the dequeue does not run at the same time as the enqueue in
            // OnChangedCanShow.
            lock (_mainQueue)
            {
                act = _mainQueue.Dequeue();
            }
            act();
        }
    }
}
