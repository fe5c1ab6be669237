/*
 * Builds the stage-select screen and pages between its three windows. Start seeds special-stage
 * preferences on first run and sets banner visibility. It then restores the highlighted icon and
 * window from fadeS.stageNumber and badges each icon: normal icons from the stageClear bit mask,
 * special icons from their SpecialN preference. Flicks and button presses go through
 * fieldController, which shifts the selectField animator's window integer, clears the selection
 * and disables both paging buttons until the buttonEnable coroutine re-enables the valid ones.
 * touchShowAd and rewardAdShowed unlock a special stage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class stageSelectManager : MonoBehaviour {

    GameObject mainCamera;
    GameObject icon;

    Vector3 touchStartPos = Vector3.zero;
    Vector3 touchEndPos = Vector3.zero;

    public float flickDirection = 80f;

    Camera main;


    GameObject adListener;

    fadeScript fadeS;

    private bool clearFlag;
    const int STAGE_NUM = 35;

    const int SPECIAL_STAGE_NUM = 13;

    public bool adLoaded;
    public int specialStageNum;

    void Start () {
        // Special1 at 0 marks a first run. Special1, 4, 7 and 11 set to 2 fall into the icon
        // loop's last branch with no badge, and loadSpecialStage opens them without the ad popup;
        // Special10 is governed by allClear instead.
        if (PlayerPrefs.GetInt("Special1")==0)
        {
            PlayerPrefs.SetInt("Special1", 2);
            PlayerPrefs.SetInt("Special4", 2);
            PlayerPrefs.SetInt("Special7", 2);
            PlayerPrefs.SetInt("Special10", 2);
            PlayerPrefs.SetInt("Special11", 2);

        }
        adListener = GameObject.Find("AdListener");

        GameObject banner = GameObject.Find("AdBanner");
        if (banner != null)
        {
            if (PlayerPrefs.GetInt("adDelete") == 1)
            {
                banner.GetComponent<AdxBanner>().SetVisibility(false);
            }
            else
            {
                banner.GetComponent<AdxBanner>().SetVisibility(true);
            }
        }

        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeS = FadeManager.GetComponent<fadeScript>();
        fadeS.FADE_TIME = 0.5f;
        fadeS.BLACKOUT_TIME = 0.5f;
        popUp = GameObject.Find("popUp");
        // A carried-over nonzero stage is highlighted again, and stages 1 to 5 collapse to icon 1,
        // matching stageBit's single shared bit for them.
        if (fadeS.stageNumber != 0)
        {
            if (fadeS.stageNumber<=5)
            {
                fadeS.stageNumber = 1;
            }
            GameObject.Find("stageicon" + fadeS.stageNumber).GetComponent<Animator>().SetBool("select", true);
        }
        Animator selectField = GameObject.Find("selectField").GetComponent<Animator>();
        // Window 1 holds stages up to 20, window 2 holds up to 35 plus stage 45, and window 3
        // holds the rest, so selection 0 opens window 1.
        if(fadeS.stageNumber<=20)
        {
            selectField.SetInteger("window", 1);
        }
        else if (fadeS.stageNumber<=STAGE_NUM || fadeS.stageNumber == 45 )
        {
            selectField.SetInteger("window", 2);

        }
        else
        {
            selectField.SetInteger("window", 3);
        }

        // Speed 1000 makes the animator jump straight to the chosen window; fieldController
        // restores speed 1 for visible paging.
        selectField.speed = 1000;
        GameObject left = GameObject.Find("left");
        left.GetComponent<Button>().interactable = false;
        GameObject right = GameObject.Find("right");
        right.GetComponent<Button>().interactable = false;


        StartCoroutine("buttonEnable");
        FadeManager.GetComponent<fadeScript>().gameoverPopHint = false;
        
        if (PlayerPrefs.GetInt("stageClear")==0)
        {
            clearFlag = true;
        }

        //全クリアしていた場合のリワードの表示
        if (PlayerPrefs.GetInt("allClear") == 1 && PlayerPrefs.GetInt("showPopup")==0)
        {
            GameObject backGround = GameObject.Find("BackGround");
            backGround.transform.Find("popUp/specialPopup").gameObject.SetActive(true);
            // Setting showPopup to 1 keeps the reward popup from appearing again on later visits.
            PlayerPrefs.SetInt("showPopup", 1);
        }

        // Each stage gets a fresh stateImage, which is parented under the icon's +SceneLoad child
        // when a badge is needed and destroyed otherwise. raycastTarget false lets taps reach the
        // icon beneath the badge.
        for (int i = 1; i <= STAGE_NUM; i++)
        {
            GameObject stageIcon = GameObject.Find("stageicon"+i);
            GameObject stateImage = new GameObject("stateImage");
            stateImage.AddComponent<Image>();
            Image stateImageImage = stateImage.GetComponent<Image>();
            stateImageImage.raycastTarget = false;
            if ((PlayerPrefs.GetInt("stageClear") & stageBit(i)) != 0)
            {
                clearFlag = true;
                stateImageImage.sprite = Resources.Load<Sprite>("Sprite/stageSelect/clearIcon");
                Transform sceneLoadTransform = stageIcon.transform.Find("+SceneLoad");
                sceneLoadTransform.GetComponent<touchLoadScene>().canTouch = true;
                stateImage.transform.SetParent(sceneLoadTransform, false);
                stateImage.transform.localPosition = new Vector3(20, -16, 0);
                stateImage.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                stateImageImage.preserveAspect = true;
            }
            else if(i> (stageClearLock()+9) || (i == STAGE_NUM && stageClearLock() < 30))
            {
                stateImageImage.sprite = Resources.Load<Sprite>("Sprite/stageSelect/lock");
                Transform sceneLoadTransform = stageIcon.transform.Find("+SceneLoad");
                sceneLoadTransform.GetComponent<touchLoadScene>().canTouch = false;
                stateImage.transform.SetParent(sceneLoadTransform, false);
                stateImage.transform.localPosition = new Vector3(0, 0, 0);
                stateImage.transform.localScale = new Vector3(0.6f, 0.6f, 1);

            }
            else
            {
                clearFlag = false;                
                Transform sceneLoadTransform = stageIcon.transform.Find("+SceneLoad");
                sceneLoadTransform.GetComponent<touchLoadScene>().canTouch = true;
                Destroy(stateImage);

            }
        }

        // Special icons are numbered 36 to 48, after the 35 normal ones, and read Special1 to
        // Special13.
        for (int i = 0; i < SPECIAL_STAGE_NUM; i++)
        {
            GameObject stageIcon = GameObject.Find("stageicon" + (i + STAGE_NUM + 1));
            GameObject stateImage = new GameObject("stateImage");
            stateImage.AddComponent<Image>();
            Image stateImageImage = stateImage.GetComponent<Image>();
            stateImageImage.raycastTarget = false;
            // A preference of 0 means locked and 1 means cleared; other values get no badge. Index
            // 9 (icon 45, Special10) skips these branches and is only dimmed, with +SceneLoad
            // disabled, while allClear is 0.
            if (PlayerPrefs.GetInt("Special" + (i + 1))==0 && i!=9)
            {
                stateImageImage.sprite = Resources.Load<Sprite>("Sprite/stageSelect/special/lock");
                Transform sceneLoadTransform = stageIcon.transform.Find("+SceneLoad");
                sceneLoadTransform.GetComponent<touchLoadScene>().canTouch = false;
                stateImage.transform.SetParent(sceneLoadTransform, false);
                stateImage.transform.localPosition = new Vector3(0, 0, 0);
                stateImage.transform.localScale = new Vector3(0.7f, 0.7f, 1);

                Outline shadow = stateImage.AddComponent<Outline>();
                shadow.effectColor = new Vector4(191, 67, 49, 255) / 255;
                shadow.effectDistance = new Vector2(2f, 2f);
                
            }else if (PlayerPrefs.GetInt("Special" + (i + 1)) == 1 && i != 9)
            {
                clearFlag = true;
                stateImageImage.sprite = Resources.Load<Sprite>("Sprite/stageSelect/clearIcon");
                Transform sceneLoadTransform = stageIcon.transform.Find("+SceneLoad");
                sceneLoadTransform.GetComponent<touchLoadScene>().canTouch = true;
                stateImage.transform.SetParent(sceneLoadTransform, false);
                stateImage.transform.localPosition = new Vector3(20, -16, 0);
                stateImage.transform.localScale = new Vector3(0.35f, 0.35f, 1);
                stateImageImage.preserveAspect = true;
            }
            else if (i==9)
            {
                if (PlayerPrefs.GetInt("allClear") == 0)
                {
                    stageIcon.GetComponent<Image>().color = Vector4.one * 0.3f;
                    stageIcon.transform.Find("+SceneLoad").gameObject.SetActive(false);
                }
            }
            else
            {
                Destroy(stateImage);

            }
        }
    }

    /// <summary>
    /// With adDelete at 1 the reward is granted immediately. Otherwise each enabled AdSetting flag
    /// runs its own branch. One branch shows the reward only when adLoaded is true, and otherwise
    /// swaps the ad popup for AdLoadFail. The other hides the popup and asks the listener to show.
    /// Both flags are tested separately, so both branches can run.
    /// </summary>
    public void touchShowAd()
    {
        if (PlayerPrefs.GetInt("adDelete")==1)
        {
            rewardAdShowed();
            return;
        }
        if (AdSetting.AppLovin)
        {
            if (adLoaded)
            {
                adListener.GetComponent<AdApplovin>().showReward();
                GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
                GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject.SetActive(true);
            }
        }

        if (AdSetting.iMobile)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            adListener.GetComponent<MaioInitializer>().Show();
        }
        
    }

    /// <summary>
    /// specialStageNum is set by touchLoadScene.loadSpecialStage, and subtracting 35 maps icon 36
    /// to Special1. Value 2 unlocks the stage without marking it cleared, and the lock badge is
    /// hidden at once.
    /// </summary>
    public void rewardAdShowed()
    {
        PlayerPrefs.SetInt("Special" + (specialStageNum - STAGE_NUM), 2);
        GameObject icon = GameObject.Find("stageicon" + specialStageNum);
        icon.transform.Find("+SceneLoad/stateImage").gameObject.SetActive(false);
        icon.transform.Find("+SceneLoad").GetComponent<touchLoadScene>().canTouch = true;

        GameObject http = GameObject.Find("httpManager");
        http.GetComponent<updateUserData>().updateSpecialReleaseNum();
    }

    float touchTime;

    GameObject popUp;

    void Update () {
        // Vector3.zero marks that no press is tracked. A tracked press is dropped after 0.5
        // seconds, or while any popup is open, so it cannot page.
        if (touchStartPos != Vector3.zero)
        {
            touchTime += Time.deltaTime;
            if (touchTime>.5f || windowEnable())
            {
                touchTime = 0;
                touchEndPos = Vector3.zero;
                touchStartPos = Vector3.zero;
                return;
            }
        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

        }

        if (Input.GetKeyUp(KeyCode.Mouse0) && touchStartPos != Vector3.zero)
        {
            touchTime = 0;
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            float dis = touchEndPos.x - touchStartPos.x;
            // A rightward drag of more than flickDirection pixels pages left, and a leftward drag
            // pages right. Each works only while the matching button is interactable, so flicks
            // follow buttonEnable's rules.
            if (dis > flickDirection)
            {
                GameObject left = GameObject.Find("left");
                if (left.GetComponent<Button>().interactable)
                {
                    fieldController(-1);
                }

            }
            else if (dis < -flickDirection)
            {
                GameObject right = GameObject.Find("right");
                if (right.GetComponent<Button>().interactable)
                {
                    fieldController(+1);
                }
            }
            touchEndPos = Vector3.zero;
            touchStartPos = Vector3.zero;
            return;
        }
    }

    /// <summary>
    /// Counts set bits for stages 5 to 34, so stage 5 stands in for the shared bit of stages 1 to
    /// 5, and 30 is the maximum that unlocks stage 35. Until howToPlay is set, any count of 10 or
    /// fewer returns -8.
    /// </summary>
    public int stageClearLock()
    {
        int stageClear = PlayerPrefs.GetInt("stageClear");
        int clearNumber = 0;
        for(int i= 5;i< STAGE_NUM;i++)
        {
            if ((stageClear & stageBit(i)) != 0)
            {
                clearNumber++;
            }
        }
        if (PlayerPrefs.GetInt("howToPlay")==0 && clearNumber <=10)
        {
            return -8;
        }
        return clearNumber;
    }

    /// <summary>
    /// Same mapping as selectMonitor.stageBit; stage 35 uses 2^30, the highest bit that still fits
    /// a positive int.
    /// </summary>
    public int stageBit(int stageNumber)
    {
        if (stageNumber <= 5)
        {
            return 1;
        }
        else
        {
            return (int)Mathf.Pow(2, stageNumber - 5);

        }
    }

    /// <summary>
    /// num is a window offset of -1 or +1, or 3, which first sets the window to 0 so the result
    /// lands on window 3. A move outside 1 to 3 is ignored, as is any move while fadeS.fadeNow() is
    /// true. A successful move deselects the icon and refreshes both monitors.
    /// </summary>
    public void fieldController(int num) 
    {
        Animator selectField = GameObject.Find("selectField").GetComponent<Animator>();
        if(num==3)
        {
            selectField.SetInteger("window", 0);
        }
        if (selectField.GetInteger("window") + num < 1 || selectField.GetInteger("window") + num>3)
        {
            return;
        }
        if (fadeS.fadeNow())
        {
            return;
        }
        SoundManager.playSystemSE(1);

        selectField.SetInteger("window",selectField.GetInteger("window") + num);
        selectField.speed = 1;
        if (fadeS.stageNumber != 0)
        {
            GameObject.Find("stageicon" + fadeS.stageNumber).GetComponent<Animator>().SetBool("select", false);
        }
        fadeS.stageNumber = 0;
        GameObject.Find("Monitor2").GetComponent<selectMonitor>().Refresh();
        GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
        GameObject left = GameObject.Find("left");
        left.GetComponent<Button>().interactable = false;
        GameObject right = GameObject.Find("right");
        right.GetComponent<Button>().interactable = false;
        StartCoroutine("buttonEnable");
    }

    /// <summary>
    /// Waits one frame so the animator enters the new state. It then polls until normalizedTime
    /// reaches 0.9 or about 1.5 seconds pass, and enables only the buttons leading to an existing
    /// window; on window 2 the right button also needs allClear.
    /// </summary>
    IEnumerator buttonEnable()
    {
        Animator anime = GameObject.Find("selectField").GetComponent<Animator>();
        yield return null;
        for (float i = 0; i < 1.5f; i += Time.deltaTime)
        {
            if (anime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
            {
                break;
            }
            yield return null;
        }
        switch (anime.GetInteger("window"))
        {
            case 1:
                GameObject.Find("left").GetComponent<Button>().interactable = false;
                GameObject.Find("right").GetComponent<Button>().interactable = true;
                break;
            case 2:
                GameObject.Find("left").GetComponent<Button>().interactable = true;


                if (PlayerPrefs.GetInt("allClear") == 1)
                {
                    GameObject.Find("right").GetComponent<Button>().interactable = true;
                }
                else
                {
                    GameObject.Find("right").GetComponent<Button>().interactable = false;
                }
                break;
            case 3:
                GameObject.Find("left").GetComponent<Button>().interactable = true;
                GameObject.Find("right").GetComponent<Button>().interactable = false;
                break;
            default:
                Debug.Log("Error " + this.GetType().FullName);
                break;
        }
    }

    /// <summary>
    /// Returns true when any direct child of popUp is active, which Update treats as an open popup.
    /// </summary>
    private bool windowEnable()
    {
        int childCount = popUp.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (popUp.transform.GetChild(i).gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }
}
