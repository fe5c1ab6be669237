/*
 * Runs the download screen. Start gathers the UI references, then runs the DownloadManager
 * coroutine, and reads the shared scDownloadShareData result to either start game initialisation
 * or open a retry popup. While the download runs, Update redraws the progress bar and counters
 * every frame from the same shared sizes. Separately, the skip button cycles through three text
 * and image groups, cross-fading the images over ChangeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DownloadScene : BaseScene 
{
    private float percentage;
    private float downloadSize;
    private float totalSize;

    private Image progress;
    private Text percentageText;
    private Text downloadText;
    private Button skipbutton;

    GameObject gmText1;
    GameObject gmText2;
    GameObject gmText3;
    Transform tfImageGroup1;
    Transform tfImageGroup2;
    Transform tfImageGroup3;

    /// <summary>
    /// Which text and image group is showing (1, 2 or 3). TapSkipButton advances it after each fade
    /// and wraps 3 back to 1.
    /// </summary>
    private int TapCount = 1;
    private float ChangeTime = 0.2f;

    List<Image> imageGroup1Images = new List<Image>();
    List<Image> imageGroup2Images = new List<Image>();
    List<Image> imageGroup3Images = new List<Image>();

    private DownloadManager downloadManager;

    protected override void Start()
    {
        base.Start();
        // downloadManager is assigned at the end of GetObjects, so this call must come before
        // StartDownload uses it.
        GetObjects();
        StartCoroutine(StartDownload());
    }

    void GetObjects()
    {
        // GameObject.Find returns null for a missing name, and the chained GetComponent would then
        // throw, so every named object must exist in the scene.
        progress = GameObject.Find("ProgressBar").GetComponent<Image>();
        percentageText = GameObject.Find("PercentageText").GetComponent<Text>();
        downloadText = GameObject.Find("DownloadText").GetComponent<Text>();
        skipbutton = GameObject.Find("SkipButton").GetComponent<Button>();

        gmText1 = GameObject.Find("Canvas/Text1");
        gmText2 = GameObject.Find("Canvas/Text2");
        gmText3 = GameObject.Find("Canvas/Text3");
        tfImageGroup1 = GameObject.Find("Canvas/ChangeImage/ImageGroup1").transform;
        tfImageGroup2 = GameObject.Find("Canvas/ChangeImage/ImageGroup2").transform;
        tfImageGroup3 = GameObject.Find("Canvas/ChangeImage/ImageGroup3").transform;

        foreach (Transform image in tfImageGroup1)
        {
            Image imageComponent = image.GetComponent<Image>();
            if (imageComponent != null)
            {
                imageGroup1Images.Add(imageComponent);
            }
        }
        foreach (Transform image in tfImageGroup2)
        {
            Image imageComponent = image.GetComponent<Image>();
            if (imageComponent != null)
            {
                imageGroup2Images.Add(imageComponent);
            }
        }
        foreach (Transform image in tfImageGroup3)
        {
            Image imageComponent = image.GetComponent<Image>();
            if (imageComponent != null)
            {
                imageGroup3Images.Add(imageComponent);
            }
        }
        // Sets up state 1 to match TapCount: only Text1 is active, and groups 2 and 3 become fully
        // transparent white.
        gmText2.SetActive(false);
        gmText3.SetActive(false);
        foreach (Transform image in tfImageGroup2)
        {
            Image imageComponent = image.GetComponent<Image>();
            if (imageComponent != null)
            {
                imageComponent.color = new Color(1.0f, 1.0f, 1f, 0f);
            }
        }
        foreach (Transform image in tfImageGroup3)
        {
            Image imageComponent = image.GetComponent<Image>();
            if (imageComponent != null)
            {
                imageComponent.color = new Color(1.0f, 1.0f, 1f, 0f);
            }
        }
        downloadManager = gameObject.GetComponent<DownloadManager>();
     }

    IEnumerator StartDownload()
    {
        // Waits for the whole download coroutine. The outcome is then read from the shared
        // succeededDownload flag, not from a return value.
        yield return StartCoroutine(downloadManager.StartExecuteDownload());
        if (scDownloadShareData.succeededDownload)
        {
            Debug.Log("ダウンロードが完了しました");
            StartCoroutine(scInitGame.StartInitGame());
        }
        else
        {
            Debug.Log("ダウンロードに失敗しました");
            OpenRetryPopup();
        }
    }

    void Update()
    {
        // These locals shadow the fields of the same name.
        int totalSize = scDownloadShareData.totalSize;
        int downloadedSize = scDownloadShareData.downloadedSize;
        int downloadingSize = scDownloadShareData.downloadingSize;
        // Example: total 200, downloaded 50 and in progress 25 give 75/200 = 0.375, so the bar
        // fills 0.375, the label shows 37 (Truncate drops the fraction) and the counter reads
        // 75/200.
        percentage = (float)(downloadedSize + downloadingSize) / (float)totalSize;
        float size = Mathf.Lerp(0, 1, percentage);
        progress.fillAmount = size;
        percentageText.text = "ダウンロード中・・" + System.Math.Truncate(percentage * 100) + "%";
        downloadText.text = downloadedSize + downloadingSize + "/" + totalSize;
    }

    /// <summary>
    /// A coroutine. State 1 fades to group 2, state 2 to group 3, and state 3 back to group 1, and
    /// each state shows the matching text.
    /// </summary>
    public IEnumerator TapSkipButton()
    {
        switch (TapCount)
        {
            case 1:
                gmText1.SetActive(false);
                gmText2.SetActive(true);
                gmText3.SetActive(false);
                yield return StartCoroutine(ChangeBackImage(imageGroup2Images, imageGroup1Images));
                // TapCount changes only after the fade ends. ChangeBackImage keeps the button
                // non-interactable during the fade, so a tap cannot skip a state.
                TapCount++;
                break;
            case 2:
                gmText1.SetActive(false);
                gmText2.SetActive(false);
                gmText3.SetActive(true);
                yield return StartCoroutine(ChangeBackImage(imageGroup3Images, imageGroup2Images));
                TapCount++;
                break;
            case 3:
                gmText1.SetActive(true);
                gmText2.SetActive(false);
                gmText3.SetActive(false);
                yield return StartCoroutine(ChangeBackImage(imageGroup1Images, imageGroup3Images));
                TapCount = 1;
                break;
        }

        Debug.Log(TapCount);

        yield return null;
    }


    /// <summary>
    /// Alpha runs from 1 to 0 over ChangeTime. The hidden group takes alpha and the shown group
    /// takes 1 - alpha. For example, at 0.05 s of 0.2 s, alpha is 0.75 and the shown group is at
    /// 0.25.
    /// </summary>
    IEnumerator ChangeBackImage(List<Image> dispImageGroup, List<Image> hideImageGroup)
    {
        skipbutton.interactable = false;
        float time = 0f;
        float alpha = 0f;
        while (time < ChangeTime)
        {
            time += Time.deltaTime;
            alpha = Mathf.Lerp(1f, 0f, time / ChangeTime);

            foreach (Image image in dispImageGroup)
            {
                image.color = new Color(1.0f, 1.0f, 1f, (1.0f - alpha));
            }
            foreach (Image image in hideImageGroup)
            {
                image.color = new Color(1.0f, 1.0f, 1f, alpha);
            }
            yield return null;           
        }
        // The end alphas of 1 and 0 are set explicitly, so both groups finish exactly there even
        // if the loop never ran.
        foreach (Image image in dispImageGroup)
        {
            image.color = new Color(1.0f, 1.0f, 1f, 1f);
        }
        foreach (Image image in hideImageGroup)
        {
            image.color = new Color(1.0f, 1.0f, 1f, 0f);
        }
        yield return null;
        // Re-enabled one frame after the final colours are applied.
        skipbutton.interactable = true;
    }
    void ReturnImage(Transform image)
    {
        image.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1f, 1f);
    }


    /// <summary>
    /// Builds RETRY popup data, stores this GameObject and the name CallBackShortage in it, and
    /// hands it to CreatePopup. A null result or an exception is only logged, and no popup opens.
    /// </summary>
    public void OpenRetryPopup()
    {
        try
        {
            PopupStatus retryPopupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.RETRY);
            if (retryPopupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            retryPopupData.returnObject = gameObject;
            retryPopupData.sendMessageText = "CallBackShortage";
            CreatePopup(retryPopupData);
        }
        catch
        {
            Debug.LogError("OpenRetryPopupにてエラー発生!");
        }
    }

    /// <summary>
    /// OK and YES both rerun game initialisation. CANCEL and NO both call ChangeScene with
    /// MENU_HOME and Title. Any other value only reaches the logs, and exceptions are swallowed.
    /// </summary>
    public void CallBackShortage(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            switch (popupButton)
            {
                case PopupDefine.POPUP_BUTTON.OK:
                    StartCoroutine(scInitGame.StartInitGame());
                    break;
                case PopupDefine.POPUP_BUTTON.YES:
                    StartCoroutine(scInitGame.StartInitGame());
                    break;
                case PopupDefine.POPUP_BUTTON.CANCEL:
                    ChangeScene(SceneDefine.SCENE_NAME.MENU_HOME, SceneDefine.SCENE_NAME.Title);
                    break;
                case PopupDefine.POPUP_BUTTON.NO:
                    ChangeScene(SceneDefine.SCENE_NAME.MENU_HOME, SceneDefine.SCENE_NAME.Title);
                    break;
            }
            Debug.Log("リトライポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton);
        }
        catch
        {

        }
    }
}
