/*
 * Runs one stage scene. On start it reads the chosen stage from the fadeScript on "FadeManager",
 * spawns that stage's prefab under backGraund and resets the shared static state. Stage objects
 * report progress through the static addActions, which records "main sub" strings in Actions and
 * either fills the item bar or reveals named children. Update watches the newest entry and starts
 * the StageClear or GameOver coroutine exactly once. Horizontal swipes and the arrow buttons move
 * the background between up to three panels, and coroutines animate the menu, item, clear and
 * game-over windows. Progress, play counts and one-time flags persist in PlayerPrefs, and ads are
 * shown through scene objects looked up by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene objects are found by name at runtime, for example FadeManager, LeftButton, RightButton,
/// Effects, popUp, SoundManager and httpManager. Start throws a NullReferenceException if
/// FadeManager is missing, because it calls GetComponent on the result straight away.
/// </summary>
public class senceManager : MonoBehaviour
{
    /// <summary>
    /// Holds everything done in the stage as "main sub" strings, with no duplicates. It is static
    /// so that stage objects can report without a reference. Start clears it, addActions appends to
    /// it, and Update reads only its last entry.
    /// </summary>
    public static List<string> Actions = new List<string>();
    /// <summary>
    /// While this is true, Update throws away any press in progress and skips swipe handling, so
    /// the background panels cannot be flicked.
    /// </summary>
    public static bool flickNow = false;
    /// <summary>
    /// addActions sets this when an item goes into a slot. Update consumes it on the next frame to
    /// fire the item window's "open" trigger, then clears it.
    /// </summary>
    public static bool itemGet = false;

    /// <summary>
    /// StageClear sets this to 1, GameOver sets it to 2, and a clear whose action contains
    /// "HappyEnd" sets it to 3. Opening or closing the menu resets it to 0. StageClear shows an
    /// interstitial only while it is still 1.
    /// </summary>
    public static int shareKind = 0;
    public static int shareGameoverKind = 0;

    public static bool systemTouchEnable = false;

    public GameObject backGraund;
    public GameObject MenuWindow;
    public GameObject ClearWindow;
    /// <summary>
    /// Update latches this after starting StageClear. The last action keeps matching on every later
    /// frame, so without the latch the coroutine would start again each frame.
    /// </summary>
    bool clear;
    public GameObject GameOverWindow;
    bool gameover;

    public GameObject GetItemWindow;
    public GameObject Effects;

    public bool menu = false;
    /// <summary>
    /// Records whether the allBlack overlay is shown for a landscape screen, so Update toggles the
    /// overlay only when the orientation changes.
    /// </summary>
    bool allBlack = false;

    //数字はステージナンバー
    public int[] stageNumberData;
    /// <summary>
    /// A clear, a game over or a menu close clears this. menuButton sets it, and openMenuWindow
    /// sets it again when its slide ends.
    /// </summary>
    public bool menuFinished = true;
    /// <summary>
    /// Says whether the loaded stage has a panel to the right or left of the center. Panel moves
    /// and arrow buttons are enabled only toward a side that exists.
    /// </summary>
    public bool RightWindow;
    public bool LeftWindow;
    /// <summary>
    /// Target local position of backGraund for the current panel. windowRefresh computes it and
    /// backGraundMove reads it.
    /// </summary>
    Vector3 windowPositionVector3 = Vector3.zero;
    /// <summary>
    /// Seconds the mouse has been held since the press was recorded. Update cancels the swipe once
    /// this passes 0.5.
    /// </summary>
    float touchTime;

    GameObject adManager;

    public float speed = 3f;
    public float fadeTime = 0.5f;
    /// <summary>
    /// Minimum horizontal drag, in screen pixels, for a swipe to count. With 80, a drag from x=300
    /// to x=400 (a distance of 100) moves the background, but a drag from 300 to 350 is ignored.
    /// </summary>
    public float flickDirection = 80f;
    public int stageNumber = 1;
    /// <summary>
    /// When non-zero, this replaces the stage number stored on fadeScript, so a single stage can be
    /// loaded directly.
    /// </summary>
    public int testStage = 0;
    //StageGameObject windowPosition == 1　が初期値
    public int windowPosition = 1;
    /// <summary>
    /// Vector3.zero marks that no press is being tracked.
    /// </summary>
    Vector3 touchStartPos = Vector3.zero;
    Vector3 touchEndPos = Vector3.zero;
    fadeScript fade;

    public bool adLoaded = false;

    //ステージ読み込み時のアクション受付
    string ActionName = string.Empty;
    /// <summary>
    /// endStage sets this. GameOver then skips its opening wait and plays its animations at five
    /// times speed.
    /// </summary>
    bool endStageButton = false;
    /// <summary>
    /// True when the stage was entered as stage 45. displayAdd then uses its own, lower ad
    /// threshold.
    /// </summary>
    bool randomStage;

    /// <summary>
    /// The spawned stage prefab. animeManage and oneStrokeTimerManage look up animated children
    /// under it by path.
    /// </summary>
    GameObject stageGameObject;

    // Use this for initialization
    void Start()
    {
        Debug.Log("ステージ読み込み開始");
        count = 0;
        try
        {
            // GameObject.Find returns null when "ADManager" is not in the scene, which leaves
            // adManager null.
            adManager = GameObject.Find("ADManager");
        }
        catch
        {

        }

        // Counts stage loads since the last interstitial. displayAdd compares it with a threshold
        // and resets it to 0 after showing an ad.
        int playCount = PlayerPrefs.GetInt("playCount");
        playCount++;
        Debug.Log(playCount);
        PlayerPrefs.SetInt("playCount", playCount);

        GameObject obj = GameObject.Find("FadeManager");
        fade = obj.GetComponent<fadeScript>();

        if (testStage != 0)
        {
            // The override is written back into fadeScript, so later reads of fade.stageNumber,
            // such as in next, see it too.
            fade.stageNumber = testStage;
        }
        stageNumber = fade.stageNumber;

        randomStage = false;
        // Stage 45 means a random stage. A number from 6 to 33 is drawn (the integer Random.Range
        // excludes 34) and cached in fade.randomStageNumber, so replay loads the same stage until
        // next, cancel or select reset the cache to 0. After the draw, stageNumber holds the drawn
        // number while fade.stageNumber stays 45.
        if (stageNumber == 45)
        {
            randomStage = true;
            if (fade.randomStageNumber != 0)
            {
                stageNumber = fade.randomStageNumber;
            }
            else
            {
                stageNumber = UnityEngine.Random.Range(6, 34);
                fade.randomStageNumber = stageNumber;
            }
        }
        else
        {
            //なぞなぞパズル初回プレイ時にアイコンポップアニメ
            if(stageNumber >= 36)
            {
                // With bitCheck true, the how-to-play prefab appears only the first time any stage
                // of the matching group is entered.
                howtoplay(true);
            }
        }


        GameObject hintPopButton = GameObject.Find("hintPopButton");
        if (hintPopButton != null)
        {
            // Stage 35 never shows the hint button. Other stages show it only when
            // fade.gameoverPopHint is set: GameOver and replay set that flag and StageClear clears
            // it.
            if (stageNumber == 35)
            {
                hintPopButton.SetActive(false);
            }
            else
            {
                hintPopButton.SetActive(fade.gameoverPopHint);
            }
        }

        // This report is sent only when adDelete is 0, and it is skipped if no "httpManager"
        // object exists.
        if (PlayerPrefs.GetInt("adDelete") == 0)
        {
            GameObject httpManager = GameObject.Find("httpManager");
            if (httpManager != null)
            {
                updateUserData updateHttp = httpManager.GetComponent<updateUserData>();
                updateHttp.updatePayStageNumber(stageNumber);
            }
        }

        clear = false;
        gameover = false;
        itemGet = false;

        menu = false;

        // Actions is static and would still hold the previous stage's entries, which Update would
        // read as an immediate clear or game over.
        Actions.Clear();

        // stageNumberData maps the stage number to the prefab suffix. For example, if
        // stageNumberData[7] is 12, the prefab "Stage/stage12" is loaded. The array must cover
        // every stage number used here and in animeManage, or indexing throws.
        stageGameObject = Instantiate<GameObject>(Resources.Load<GameObject>("Stage/stage" + stageNumberData[stageNumber]), this.backGraund.transform);

        // Places the background at the starting windowPosition and sets the arrow buttons before
        // play begins.
        windowRefresh();
        //別のステージで出来た仕掛けがあれば削除するやつ
        foreach (GameObject t in FindObjectsOfType(typeof(GameObject)))
        {
            // Objects named "gimmick <number>" are kept only when their second space-separated
            // word equals the current prefab number. With prefab 12 loaded, "gimmick 12" stays and
            // "gimmick 7" is destroyed. Inactive objects are never checked.
            if (t.activeInHierarchy)
            {
                if (t.name.Contains("gimmick"))
                {
                    string[] splitedName = t.name.Split(' ');
                    if (stageNumberData[stageNumber].ToString() != splitedName[1])
                    {
                        Destroy(t);
                    }
                }
            }
        }


        //ヒントのサムネイル
        if (fade.loadDescript[stageNumber].name != "loadDescript")
        {
            // A loadDescript entry still named "loadDescript" means the stage has no thumbnail, so
            // the miniHint area is hidden. Otherwise a copy is added at 90% scale, shifted 100
            // units to the left.
            GameObject miniDescript = Instantiate<GameObject>(fade.loadDescript[stageNumber], MenuWindow.transform.Find("miniHint"));
            miniDescript.transform.localScale = Vector3.one *0.9f;
            miniDescript.transform.localPosition = new Vector3(-100f, 0f, 0f);
        }
        else
        {
            MenuWindow.transform.Find("miniHint").gameObject.SetActive(false);
        }

        // The menu stays hidden until menuButton slides it in through openMenuWindow.
        MenuWindow.SetActive(false);

        //わんこがでるやつ
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            // Random.Range(0, 100) returns 0 to 99, so values 0 to 29 enable the dog: a 30% chance
            // per load.
            MenuWindow.transform.Find("dog").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the key from the sprite's name when subAction is given, otherwise from the Action
    /// string; a null Action leaves a trailing space, as in "gameOver ". The key is added only if
    /// it is new. An empty mainAction without a sprite is not recorded but still goes through the
    /// switch below.
    /// </summary>
    public static void addActions(string mainAction, Sprite subAction = null, string Action = null)
    {
        if (subAction != null)
        {
            if (!Actions.Contains(mainAction + " " + subAction.name))
            {
                Actions.Add(mainAction + " " + subAction.name);
                Debug.Log(mainAction + " " + subAction.name);
            }
        }else
        {
            if (mainAction != string.Empty && !Actions.Contains(mainAction + " " + Action))
            {
                Actions.Add(mainAction + " " + Action);
                Debug.Log(mainAction + " " + Action);
            }
        }

        switch (mainAction)
        {
            case "Get":
                // Puts the sprite into the first of Item1 to Item5 whose Image has no sprite,
                // shows it in the item window, and returns. When all five slots are full, nothing
                // happens and itemGet stays false.
                for (int i = 0; i < 5; i++)
                {
                    var itemIcon = GameObject.Find("Item" + (i + 1));
                    if (itemIcon.GetComponent<Image>().sprite == null)
                    {
                        itemIcon.GetComponent<Image>().sprite = subAction;
                        itemIcon.GetComponent<Image>().color = Vector4.one * 1f;
                        itemIcon.GetComponent<global::itemIcon>().useItem = true;
                        GameObject.Find("itemImage").GetComponent<Image>().sprite = subAction;
                        GameObject.Find("itemName").GetComponent<Text>().text = itemDatabase.getItemName(subAction);
                        itemGet = true;

                        //ハナコ顔
                        hanakoFaceSystem.hanakoFaceChange(5);

                        return;
                    }
                }
                break;
            case "Use":
                break;
            case "Action":
                if (Action != null)
                {
                    //ハナコ顔
                    hanakoFaceSystem.hanakoFaceChange(7);


                    GameObject g = GameObject.Find("action");
                    try
                    {
                        // Transform.Find returns null for a missing child, so .gameObject throws
                        // and the empty catch skips it. A reveal under "action" or "stageHint"
                        // therefore happens only where a child with that exact name exists.
                        g.transform.Find(Action).gameObject.SetActive(true);

                    }
                    catch
                    {

                    }

                    GameObject h = GameObject.Find("stageHint");
                    try
                    {
                        h.transform.Find(Action).gameObject.SetActive(true);
                    }
                    catch
                    {

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Moves one panel to the right. Going from the left panel to the center needs LeftWindow, and
    /// going from the center to the right panel needs RightWindow. From the right panel nothing
    /// changes, but windowRefresh still runs and starts a slide.
    /// </summary>
    public void backGraundRight()
    {
        switch (windowPosition)
        {
            case 0:
                if (LeftWindow)
                {
                    windowPosition = 1;
                }
                break;
            case 1:
                if (RightWindow)
                {
                    windowPosition = 2;
                }
                break;
        }
        windowRefresh();
    }

    /// <summary>
    /// Mirror of backGraundRight. Going from the right panel to the center needs RightWindow, and
    /// going from the center to the left panel needs LeftWindow.
    /// </summary>
    public void backGraundLeft()
    {
        switch (windowPosition)
        {
            case 2:
                if (RightWindow)
                {
                    windowPosition = 1;
                }
                break;
            case 1:
                if (LeftWindow)
                {
                    windowPosition = 0;
                }
                break;
        }
        windowRefresh();
    }

    public void windowRefresh()
    {
        // The offset is a third of backGraund's width. With a width of 1080, panel 0 sits at
        // x=360, panel 1 at 0 and panel 2 at -360.
        float width = backGraund.GetComponent<RectTransform>().rect.width;

        switch (windowPosition)
        {
            case 0:
                windowPositionVector3 = new Vector3(width / 3, 0, 0);
                // An arrow is hidden by making it fully transparent and removing it as a raycast
                // target, so it can neither be seen nor clicked.
                GameObject.Find("LeftButton").GetComponent<Image>().color = Vector4.zero;
                GameObject.Find("LeftButton").GetComponent<Image>().raycastTarget = false;
                if (LeftWindow)
                {
                    GameObject.Find("RightButton").GetComponent<Image>().color = Vector4.one;
                    GameObject.Find("RightButton").GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    GameObject.Find("RightButton").GetComponent<Image>().color = Vector4.zero;
                    GameObject.Find("RightButton").GetComponent<Image>().raycastTarget = false;
                }
                break;
            case 1:
                windowPositionVector3 = new Vector3(0, 0, 0);
                if (RightWindow)
                {
                    GameObject.Find("RightButton").GetComponent<Image>().color = Vector4.one;
                    GameObject.Find("RightButton").GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    GameObject.Find("RightButton").GetComponent<Image>().color = Vector4.zero;
                    GameObject.Find("RightButton").GetComponent<Image>().raycastTarget = false;
                }
                if (LeftWindow)
                {
                    GameObject.Find("LeftButton").GetComponent<Image>().color = Vector4.one;
                    GameObject.Find("LeftButton").GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    GameObject.Find("LeftButton").GetComponent<Image>().color = Vector4.zero;
                    GameObject.Find("LeftButton").GetComponent<Image>().raycastTarget = false;
                }
                break;
            case 2:
                windowPositionVector3 = new Vector3(-width / 3, 0, 0);
                GameObject.Find("RightButton").GetComponent<Image>().color = Vector4.zero;
                GameObject.Find("RightButton").GetComponent<Image>().raycastTarget = false;
                if (RightWindow)
                {
                    GameObject.Find("LeftButton").GetComponent<Image>().color = Vector4.one;
                    GameObject.Find("LeftButton").GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    GameObject.Find("LeftButton").GetComponent<Image>().color = Vector4.zero;
                    GameObject.Find("LeftButton").GetComponent<Image>().raycastTarget = false;
                }
                break;
        }
        // backGraundMove reads windowPositionVector3, so the switch above must set it before this
        // call.
        StartCoroutine("backGraundMove");
    }

    public void menuButton()
    {
        #region ステージのタイトル入力
        // Titles by stage number: 1 to 5 are the tutorial; 6 to 35 show "ステージ" with stageNumber-5
        // in full-width digits (stage 12 gives "ステージ７"); 36 to 38, 39 to 41 and 42 to 44 each get
        // a fixed label. Any other number leaves the previous text.
        if (stageNumber <= 5)
        {
            MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "チュートリアル";
        }
        else if (stageNumber <= 35)
        {
            MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "ステージ" + convertHalfToFull(stageNumber - 5);
        }
        else if (stageNumber <= 38)
        {
            MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "なぞなぞ" ;
        }
        else if (stageNumber <= 41) 
        {
            MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "ダンス" ;
        }
        else if (stageNumber <= 44)
        {
            MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "一筆書き" ;
        }
        #endregion

        menuFinished = true;
        menu = true;

        // Opening the menu pauses the stage animations and stops the timer before the slide
        // starts.
        animeManage(menu);
        oneStrokeTimerManage(!menu);

        shareKind = 0;
        StartCoroutine("openMenuWindow");
    }

    public void menuButtonClose()
    {
        // With menu false, openMenuWindow slides the window down and hides it. The stage
        // animations and timer resume at once.
        menuFinished = false;
        menu = false;

        animeManage(menu);
        oneStrokeTimerManage(!menu);

        shareKind = 0;
        StartCoroutine("openMenuWindow");
    }

    public void endGetItemWindow()
    {
        // The black overlay is hidden immediately, not after the shrink finishes.
        StartCoroutine("closeGetItemWindow");
        Effects.transform.Find("black").gameObject.SetActive(false);
    }

    //ステージクリア
    public void replay()
    {
        // Reloads the stage scene. fade.randomStageNumber is left untouched, so a random stage
        // replays the same draw. Setting gameoverPopHint shows the hint button after the reload.
        fade.FadeStart("stage1",2);
        fade.gameoverPopHint = true;

    }
    public void cancel()
    {
        // force skips the play-count threshold, but not the zero threshold of early stages or the
        // adDelete check.
        displayAdd(true);
        fade.randomStageNumber = 0;
        fade.FadeStart("title", 3);
    }

    //ステージセレクト
    public void select()
    {
        // Clears the random draw, so the next entry to stage 45 draws again.
        fade.randomStageNumber = 0;
        displayAdd(false);
        fade.FadeStart("stageSelect", 3);
    }

    //ゲームオーバー
    public void endStage()
    {
        // Recording "gameOver" makes Update start GameOver on its next run. endStageButton is set
        // before then, so GameOver sees it.
        addActions("gameOver", null, null);
        endStageButton = true;
        menuButtonClose();
    }

    public void next()
    {
        fade.randomStageNumber = 0;
        // For stages 36 to 48, except 45, the special-ad popup is shown instead of advancing when
        // that stage's "Special" key is 0 and ads are not removed. The key uses stageNumber-34, so
        // stage 36 checks "Special2".
        if(fade.stageNumber >= 36 && fade.stageNumber <= 48 && fade.stageNumber != 45
            && PlayerPrefs.GetInt("Special"+ (fade.stageNumber - 34)) == 0 && PlayerPrefs.GetInt("adDelete") != 1)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(true);

        }
        else
        {
            if (fade.stageNumber != 45)
            {
                // Stage 45 is never advanced. Because randomStageNumber was just cleared, the next
                // load draws a new random stage.
                fade.stageNumber++;
            }

            if (fade.stageNumber <= 5)
            {
                // Stages up to 5 pass 3 as FadeStart's second argument; every later stage passes
                // 2.
                fade.FadeStart("stage1", 3);
            }
            else if (fade.stageNumber == 6)
            {
                fade.FadeStart("stage1", 2);
            }
            else
            {
                fade.FadeStart("stage1", 2);
            }
        }
    }

    //ヒント広告ウィンドウから
    public void openHint()
    {
        // Sets AdListener.KindOder to 2 before showing the reward ad; nextSpecialStage sets 1
        // instead. If no ad is loaded, the AdLoadFail popup appears.
        GameObject.Find("AdListener").GetComponent<AdListener>().KindOder = 2;        if (adLoaded)
        {
            adManager.GetComponent<AdApplovin>().showReward();
        }
        else
        {
            GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject.SetActive(true);
        }
    }


    //スペシャルステージ進行
    public void nextSpecialStage()
    {
        // With ads removed, the popup closes and rewardAdShowed runs at once. The two ad-network
        // checks below are separate ifs, so each is still evaluated afterwards.
        if (PlayerPrefs.GetInt("adDelete") == 1)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            rewardAdShowed();
        }
        if (AdSetting.AppLovin)
        {
            if (adLoaded)
            {
                GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
                GameObject.Find("AdListener").GetComponent<AdListener>().KindOder = 1;                adManager.GetComponent<AdApplovin>().showReward();
            }
            else {
                GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject.SetActive(true);
            }
        }
        if (AdSetting.iMobile)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            adManager.GetComponent<MaioInitializer>().Show();
        }
    }

    public void rewardAdShowed()
    {
        // Writes 2, a non-zero value, under the same stageNumber-34 key that next checks, so that
        // stage no longer shows the popup. It then reports to the object named "httpManager".
        PlayerPrefs.SetInt("Special" + (fade.stageNumber - 34), 2);

        GameObject httpManager = GameObject.Find("httpManager");
        updateUserData updateHttp = httpManager.GetComponent<updateUserData>();
        updateHttp.updateSpecialReleaseNum();

    }

    //部屋の○マークからヒントだしてるやつ
    public void openHintPopUp()
    {
        //f ([ダンス][スポット][Action gameStart]) *([Action Result])
        //代表で　　　　　　　[Action gameStart] *([Action Result])
        if(Actions.Contains("Action gameStart") && !Actions.Contains("Action Result"))
        {
            // While "Action gameStart" is recorded without "Action Result", the hint window does
            // not open.
            return;
        }
        GameObject.Find("popUp").transform.Find("HintWindow").gameObject.SetActive(true);
        // Opening the hint pauses stage animations and stops the timer, as the menu does.
        animeManage(true);
        oneStrokeTimerManage(false);
    }

    public void openTirashi()
    {
        GameObject.Find("popUp").transform.Find("Taro").gameObject.SetActive(true);
    }

    public void touchHowToPlay()
    {
        howtoplay();
    }

    // Update is called once per frame
    void Update()
    {
        // Width greater than height means landscape. The allBlack overlay is switched on or off
        // only when the orientation differs from the last recorded state.
        if(Screen.width > Screen.height)
        {
            //横画面の部分を消したい
            if (!allBlack)
            {
                GameObject.Find("Effects").transform.Find("allBlack").gameObject.SetActive(true);
                allBlack = true;
            }
        }else
        {
            if (allBlack)
            {
                GameObject.Find("Effects").transform.Find("allBlack").gameObject.SetActive(false);
                allBlack = false;
            }
        }

        //GetItemWindowは消したいとき殺すだけなので、ステージ進行で変更してください。
        if (itemGet)
        {
            GetItemWindow.GetComponent<Animator>().SetTrigger("open");
            // Clearing the static flag here turns one addActions "Get" into exactly one "open"
            // trigger.
            itemGet = false;
        }




        if (Actions.Count != 0)
        {
            // Only the newest action is checked. If Actions is empty, ActionName keeps its
            // previous value.
            ActionName = Actions[Actions.Count - 1];
        }

        // Contains matches anywhere in the key, so "stageClear" with any sub part, or one embedded
        // in a longer name, starts the clear.
        if(ActionName.Contains("stageClear") && !clear)
        {
            //ハナコ顔
            hanakoFaceSystem.hanakoFaceChange(1);

            StartCoroutine("StageClear");
            clear = true;
        }
        if (ActionName.Contains("gameOver") && !gameover)
        {
            //ハナコ顔
            hanakoFaceSystem.hanakoFaceChange(2);

            StartCoroutine("GameOver");
            gameover = true;
        }

        // Swiping between panels works only in stages up to 35 and in stage 45.
        if (stageNumber <= 35 || stageNumber == 45)
        {
            if (fade.fadeNow())
            {
                // While the scene is fading, swipes are neither tracked nor timed.
                return;
            }

            // A press held for more than 0.5 seconds, or any press while flickNow is set, is
            // discarded, so a slow drag never moves the background.
            if (touchTime > 0.5f || flickNow)
            {
                touchTime = 0;
                touchEndPos = Vector3.zero;
                touchStartPos = Vector3.zero;
                return;
            }

            if (touchStartPos != Vector3.zero)
            {
                // touchTime grows only while a press is being tracked.
                touchTime = touchTime + Time.deltaTime;
            }
            
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            }
            if (Input.GetKeyUp(KeyCode.Mouse0) && touchStartPos != Vector3.zero)
            {
                touchTime = 0;
                touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
                // A drag to the right is positive and shows the panel on the left. Starting at
                // x=500 and ending at x=380 gives -120, which is below -80, so backGraundRight
                // runs.
                float swipePower = touchEndPos.x - touchStartPos.x;
                if (swipePower > flickDirection)
                {
                    // touchRequest refuses while any blocking overlay is active. The press is
                    // still cleared below either way.
                    if (touchRequest())
                    {
                        backGraundLeft();
                    }
                }
                else if (swipePower < -flickDirection)
                {
                    if (touchRequest())
                    {
                        backGraundRight();
                    }
                }

                touchEndPos = Vector3.zero;
                touchStartPos = Vector3.zero;
                return;
            }
        }
    }

    /// <summary>
    /// Moves MenuWindow in a straight line from where it is to 0 when opening, or to one
    /// parent-height below when closing, over fadeTime seconds. With fadeTime 0.5, after 0.25
    /// seconds it is halfway. The black overlay turns on as the menu opens and off only after it
    /// has finished closing. The window then snaps to the exact target.
    /// </summary>
    IEnumerator openMenuWindow()
    {
        Vector3 nowPos = MenuWindow.GetComponent<RectTransform>().localPosition;
        Vector3 targetPos;

        if (menu)
        {
            MenuWindow.SetActive(true);
            targetPos = new Vector3(0, 0, 0);
            Effects.transform.Find("black").gameObject.SetActive(menu);
        }
        else
        {
            targetPos = new Vector3(0, -MenuWindow.transform.parent.GetComponent<RectTransform>().rect.height, 0);
        }

        for (float time = 0; time < fadeTime; time += Time.deltaTime)
        {
            if (menu)
            {
                MenuWindow.GetComponent<RectTransform>().localPosition = nowPos + (targetPos - nowPos) * time / fadeTime;
            }
            else
            {
                MenuWindow.GetComponent<RectTransform>().localPosition = nowPos + (targetPos - nowPos) * time / fadeTime;
            }

            yield return null;
        }

        if (!menu)
        {
            Effects.transform.Find("black").gameObject.SetActive(menu);
            MenuWindow.SetActive(false);
        }
        MenuWindow.GetComponent<RectTransform>().localPosition = targetPos;
        menuFinished = true;
        yield break;
    }

    public static int count = 0;
    IEnumerator openGetItemWindow()
    {
        // itemWindowAnimating is shared with closeGetItemWindow, so an open and a close cannot
        // animate the window at the same time.
        if (itemWindowAnimating)
        {
            yield break;
        }
        itemWindowAnimating = true;
        // The window scales from 0 to 1 over 0.25 seconds; at 0.1 seconds its scale is 0.4.
        float fade = 0.25f;

        for (float time = 0; time < fade; time += Time.deltaTime)
        {
            GetItemWindow.GetComponent<RectTransform>().localScale = Vector3.one * (time / fade);
            yield return null;
        }
        GetItemWindow.GetComponent<RectTransform>().localScale = Vector3.one;
        itemWindowAnimating = false;
        yield break;
    }

    bool itemWindowAnimating = false;
    IEnumerator closeGetItemWindow()
    {
        // If either item-window animation is running, this close is dropped rather than queued.
        if (itemWindowAnimating)
        {
            yield break;
        }
        itemWindowAnimating = true;

        float fade = 0.25f;

        // The window shrinks over 0.25 seconds only from full scale. From any other scale it snaps
        // straight to zero.
        if (GetItemWindow.GetComponent<RectTransform>().localScale == Vector3.one)
        {
            for (float time = 0; time < fade; time += Time.deltaTime)
            {
                GetItemWindow.GetComponent<RectTransform>().localScale = Vector3.one * (1f - time / fade);
                yield return null;
            }
        }
        GetItemWindow.GetComponent<RectTransform>().localScale = Vector3.zero;
        itemWindowAnimating = false;
        yield break;

    }

    /// <summary>
    /// Moves backGraund in a straight line from its current position to windowPositionVector3 over
    /// 0.25 seconds. Going from x=0 to x=-360, it is at x=-180 after 0.125 seconds.
    /// backGraundMoveNoTouch is active during the move, so touchRequest refuses swipes.
    /// </summary>
    IEnumerator backGraundMove()
    {
        GameObject.Find("Effects").transform.Find("backGraundMoveNoTouch").gameObject.SetActive(true);
        Vector3 direction = backGraund.GetComponent<RectTransform>().localPosition - windowPositionVector3;
        Vector3 nowPos = backGraund.GetComponent<RectTransform>().localPosition;
        float time = 0.25f;
        for (float f = 0; f < time; f += Time.deltaTime)
        {
            backGraund.GetComponent<RectTransform>().localPosition = nowPos - direction * f / time;
            yield return null;
        }
        backGraund.GetComponent<RectTransform>().localPosition = windowPositionVector3;
        GameObject.Find("Effects").transform.Find("backGraundMoveNoTouch").gameObject.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Waits one frame and does nothing else; the same holds for closeHintWindow.
    /// </summary>
    IEnumerator openHintWindow()
    {
        yield return null;
    }

    IEnumerator closeHintWindow()
    {
        

        yield return null;
    }

    IEnumerator StageClear()
    {
        // Marks clear progress. Stages up to 35 OR their bit into "stageClear". Stage 8 has bit 8
        // (2^3), so a saved value of 6 (stages 6 and 7) becomes 14.
        PlayerPrefs.SetInt("howToPlay", 1);

        adbrixAnalistic();

        if (stageNumber <= 35)
        {
            int a = PlayerPrefs.GetInt("stageClear");

            PlayerPrefs.SetInt("stageClear", (a | stageBit(stageNumber)));

            Debug.Log(PlayerPrefs.GetInt("stageClear"));
        }
        else if ((stageNumber >= 36 && stageNumber != 45))
        {
            // Special-stage clears use stageNumber-35 here, so stage 36 sets "Special1" to 1.
            PlayerPrefs.SetInt("Special" + (stageNumber - 35), 1);
        }

        menuFinished = false;
        shareKind = 1;

        GameObject fadeManager = GameObject.Find("FadeManager");
        fadeScript fade = fadeManager.GetComponent<fadeScript>();
        fade.gameoverPopHint = false;

        // If the menu is open, menuButton runs again: it sets menuFinished back to true and
        // restarts the opening slide.
        if (menu)
        {
            menuButton();
        }

        Effects.transform.Find("clearNoTouch").gameObject.SetActive(true);

        // Waits 1.5 seconds before the clear window animates.
        for (float f = 0f; f < 1.5f; f += Time.deltaTime)
        {
            yield return null;
        }

        GameObject clWindow = ClearWindow.transform.Find("clear").gameObject;

        clWindow.GetComponent<Animator>().speed = 1;

        if (PlayerPrefs.GetInt("adDelete") == 1)
        {
            clWindow.GetComponent<Animator>().SetBool("noAd", true);
        }

        //特殊演出
        if (ActionName.Contains("HappyEnd"))
        {
            clWindow.GetComponent<Animator>().SetBool("trueEnd",true);
            PlayerPrefs.SetInt("allClear", 1);

            shareKind = 3;
        }

        for (float f = 0f; f < 1f; f += Time.deltaTime)
        {
            yield return null;
        }
        bool Rev = false;
        // The review popup appears once: after at least 5 counted clears, while bit 6 of "system"
        // is unset. Setting the bit prevents it from showing again, and Rev suppresses the
        // interstitial for this clear.
        if (stageClearLock() >= 5 && (PlayerPrefs.GetInt("system") & (1 << 6)) == 0)
        {
            GameObject.Find("popUp").transform.Find("Review").gameObject.SetActive(true);
            PlayerPrefs.SetInt("system", PlayerPrefs.GetInt("system") | (1 << 6));
            Rev = true;
        }
        
        GameObject httpManager = GameObject.Find("httpManager");
        updateUserData updateHttp = httpManager.GetComponent<updateUserData>();
        updateHttp.updateClearStageNumber();

        GameObject soundManager = GameObject.Find("SoundManager");
        SoundManager scSoundManager = soundManager.GetComponent<SoundManager>();
        scSoundManager.playBGM();

        // Adds a random delay of 0.1 to 1 second before any ad.
        float randam = UnityEngine.Random.Range(0.1f, 1f);
        for (float f = 0f; f < randam; f += Time.deltaTime)
        {
            yield return null;
        }

        // No interstitial follows a HappyEnd clear (shareKind 3) or a clear that showed the review
        // popup.
        if (shareKind == 1 && !Rev)
        {
            displayAdd();
        }
        yield break;
    }

    /// <summary>
    /// GameOver flow: close the item window, set the hint flag for the next load, block input, play
    /// the game-over animation, restart the BGM, then wait 1 second plus a random 0.1 to 1 second
    /// before displayAdd.
    /// </summary>
    IEnumerator GameOver()
    {
        menuFinished = false;
        shareKind = 2;

        endGetItemWindow();

        GameObject fadeManager = GameObject.Find("FadeManager");
        fadeScript fade = fadeManager.GetComponent<fadeScript>();
        fade.gameoverPopHint = true;

        Effects.transform.Find("clearNoTouch").gameObject.SetActive(true);
        
        // A normal game over waits 1.5 seconds. One triggered by endStage skips the wait and
        // speeds up the overlay instead.
        if (!endStageButton)
        {
            for (float f = 0f; f < 1.5f; f += Time.deltaTime)
            {
                yield return null;
            }
        }
        else
        {
            Effects.transform.Find("clearNoTouch").gameObject.GetComponent<Animator>().speed = 5;
        }
        GameObject.Find("Effects").transform.Find("noTouch").gameObject.SetActive(true);

        GameObject gow = GameOverWindow.transform.Find("over").gameObject;

        if (!endStageButton)
        {
            gow.GetComponent<Animator>().speed = 1;
        }
        else
        {
            gow.GetComponent<Animator>().speed = 5;
        }
        gow.GetComponent<Animator>().SetBool("AddPlus", true);

        GameObject soundManager = GameObject.Find("SoundManager");
        SoundManager sM = soundManager.GetComponent<SoundManager>();
        sM.playBGM();

        if (PlayerPrefs.GetInt("adDelete") == 1)
        {
            gow.GetComponent<Animator>().SetBool("noAd", true);
        }


        for (float f = 0f; f < 1f; f += Time.deltaTime)
        {
            yield return null;
        }

        float randam = UnityEngine.Random.Range(0.1f, 1f);
        for (float f = 0f; f < randam; f += Time.deltaTime)
        {
            yield return null;
        }

        // force is not passed, so the play-count threshold applies.
        displayAdd();
        yield break;
    }

    bool touchRequest()
    {
        // GameObject.Find returns only active objects, so each overlay blocks swipes only while it
        // is enabled.
        if (GameObject.Find("black") != null)
        {
            return false;
        }

        if (GameObject.Find("clearNoTouch") != null)
        {
            return false;
        }

        if (GameObject.Find("noTouch") != null)
        {
            return false;
        }

        if (GameObject.Find("backGraundMoveNoTouch") != null)
        {
            return false;
        }

        return true;
    }

    public void animeManage(bool isStop)
    {
        // Only prefab numbers 4, 12, 19 and 24 have an animated child that is paused (speed 0) or
        // resumed (speed 1); for any other prefab nothing changes. If the path is missing,
        // Transform.Find returns null, .gameObject throws, and the catch returns without changing
        // anything.
        if (stageNumberData[stageNumber] == 4)
        {
            GameObject an;
            try
            {
                an = stageGameObject.transform.Find("action/gomi").gameObject;
            }
            catch
            {
                return;
            }
            if (an != null)
            {
                if (isStop)
                {
                    an.GetComponent<Animator>().speed = 0;
                }
                else
                {
                    an.GetComponent<Animator>().speed = 1;
                }
            }
        }
        if (stageNumberData[stageNumber] == 12)
        {
            GameObject an;
            try
            {
                an = stageGameObject.transform.Find("action/otherNekoTape").gameObject;
            }
            catch
            {
                return;
            }
            if (an != null)
            {
                if (isStop)
                {
                    an.GetComponent<Animator>().speed = 0;
                }
                else
                {
                    an.GetComponent<Animator>().speed = 1;
                }
            }
        }
        if (stageNumberData[stageNumber] == 19)
        {
            GameObject an;
            try
            {
                an = stageGameObject.transform.Find("object/Center/TV/sadako").gameObject;
            }
            catch
            {
                return;
            }
            if (an != null)
            {
                if (isStop)
                {
                    an.GetComponent<Animator>().speed = 0;
                }
                else
                {
                    an.GetComponent<Animator>().speed = 1;
                }
            }
        }
        if (stageNumberData[stageNumber] == 24)
        {
            GameObject an;
            try
            {
                an = stageGameObject.transform.Find("action/jiji_2").gameObject;
            }
            catch
            {
                return;
            }
            if (an != null)
            {
                if (isStop)
                {
                    an.GetComponent<Animator>().speed = 0;
                }
                else
                {
                    an.GetComponent<Animator>().speed = 1;
                }
            }
        }
    }

    void displayAdd(bool force = false)
    {
        int progressNextAdShow = 1;
        // Stages up to 10, and stage 35, get threshold 0. The condition below then always passes,
        // but the inner non-zero check fails, so no ad is shown, even with force.
        if (stageNumber <= 10 || stageNumber == 35)
        {
            progressNextAdShow = 0;
        }
        else if (stageNumber <= 15)
        {
            // The integer Random.Range excludes its upper bound: stages 11 to 15 need 5 to 7
            // loads, 16 to 20 need 4 to 6, 21 to 30 need 3 to 5, and 31 to 34 need 2 or 3. Stages
            // 36 and above keep a threshold of 1.
            progressNextAdShow = UnityEngine.Random.Range(5, 8);
        }
        else if (stageNumber <= 20)
        {
            progressNextAdShow = UnityEngine.Random.Range(4, 7);
        }
        else if (stageNumber <= 30)
        {
            progressNextAdShow = UnityEngine.Random.Range(3, 6);
        }
        else if (stageNumber <= 34)
        {
            progressNextAdShow = UnityEngine.Random.Range(2, 4);
        }

        //演出つけるランダムステージだけ表示
        if(randomStage)
        {
            // A random stage needs 1 or 2 loads, whatever number was drawn.
            progressNextAdShow = UnityEngine.Random.Range(1, 3);
        }
        
        // For example, at stage 18 with a drawn threshold of 5: a playCount of 5 shows an ad and
        // resets the count to 0, while a playCount of 3 shows nothing unless force is set.
        if (PlayerPrefs.GetInt("playCount") >= progressNextAdShow || force)
        {

            if (progressNextAdShow != 0 && PlayerPrefs.GetInt("adDelete") != 1)
            {
                PlayerPrefs.SetInt("playCount", 0);
                
                if (AdSetting.AppLovin)
                {
                    GameObject adManager = GameObject.Find("ADManager");
                    adManager.GetComponent<AdApplovin>().showInterstitial();
                }
                else if (AdSetting.iMobile)
                {
                    GameObject adManager = GameObject.Find("AdFullScreen");
                    adManager.GetComponent<AdFullScreen>().show();
                }

            }
        }
    }

    public void oneStrokeTimerManage(bool isStart)
    {
        // Only prefab 29 has a timer. Starting is skipped while its text reads "７０．００", and
        // stopping always goes through.
        if (stageNumberData[stageNumber] == 29)
        {
            GameObject an = stageGameObject.transform.Find("object/Center/timerBack/gameTimer").gameObject;
            if (an != null)
            {
                if(isStart)
                {
                    if (an.GetComponent<Text>().text != "７０．００")
                    {
                        an.GetComponent<timer>().startTimer();
                    }
                }
                else
                {
                    an.GetComponent<timer>().stopTimer();
                }
            }
        }
    }

     /// <summary>
     /// The Unicode offset from the ASCII digits U+0030 to U+0039 to the full-width digits U+FF10
     /// to U+FF19. For example, '3' (0x33) becomes U+FF13.
     /// </summary>
     const int ConvertionConstant = 0xFEE0;
    /// <summary>
    /// Converts each decimal digit separately: 7 becomes "７", 25 becomes "２５" and 105 becomes
    /// "１０５". Numbers of 1000 or more return "１".
    /// </summary>
    string convertHalfToFull(int number)
    {
        if (number < 10)
        {
            return string.Empty + (char)(number.ToString()[0] + ConvertionConstant);
        }
        if (number < 100)
        {
            int num0;
            int num1;
            num0 = number / 10;
            num1 = number % 10;
            return string.Empty + (char)(num0.ToString()[0] + ConvertionConstant) + (char)(num1.ToString()[0] + ConvertionConstant);
        }
        if (number < 1000)
        {
            int num0;
            int num1;
            int num2;
            num0 = number / 100;
            num1 = (number % 100) / 10;
            num2 = number % 10;
            return string.Empty + (char)(num0.ToString()[0] + ConvertionConstant) + (char)(num1.ToString()[0] + ConvertionConstant) + (char)(num2.ToString()[0] + ConvertionConstant);
        }
        return "１";
    }

    /// <summary>
    /// Counts the set bits for stages 5 to 34. At i=5 it tests bit 1, which stages 1 to 5 all
    /// share, so any tutorial clear adds one. Stage 35's bit is never counted.
    /// </summary>
    public int stageClearLock()
    {
        int a = PlayerPrefs.GetInt("stageClear");
        int clearNumber = 0;
        for (int i = 5; i < 35; i++)
        {
            if ((a & stageBit(i)) != 0)
            {
                clearNumber++;
            }
        }

        return clearNumber;
    }

    /// <summary>
    /// Stages up to 5 share the value 1. After that each stage doubles: 6 gives 2, 7 gives 4, and
    /// 35 gives 2^30, which still fits in an int.
    /// </summary>
    public int stageBit(int stageNumber)
    {
        if (stageNumber <= 5)
        {
            return 1;
        }
        else
        {
            return (int)Mathf.Pow(2f, (stageNumber - 5));
        }
    }

    /// <summary>
    /// With bitCheck true, each group of special stages (36 to 38, 39 to 41, 42 to 44, 46 to 48)
    /// shows its how-to prefab only while its bit, 11 to 14 in "system", is unset, then sets that
    /// bit. With bitCheck false, as from the button, the prefab always appears, and any other stage
    /// gets the general HowToPlay.
    /// </summary>
    void howtoplay(bool bitCheck = false)
    {
        int system = PlayerPrefs.GetInt("system");
        switch (stageNumber)
        {
            case 36:
            case 37:
            case 38:
                if ((system & (1 << 11)) == 0 || !bitCheck)
                {
                    Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/stageHowTo/SpecialHowToPlay1"), GameObject.Find("Canvas").transform);
                    PlayerPrefs.SetInt("system", system | (1 << 11));
                }
                break;
            case 39:
            case 40:
            case 41:
                if ((system & (1 << 12)) == 0 || !bitCheck)
                {
                    Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/stageHowTo/SpecialHowToPlay2"), GameObject.Find("Canvas").transform);
                    PlayerPrefs.SetInt("system", system | (1 << 12));
                }
                break;
            case 42:
            case 43:
            case 44:
                if ((system & (1 << 13)) == 0 || !bitCheck)
                {
                    Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/stageHowTo/SpecialHowToPlay3"), GameObject.Find("Canvas").transform);
                    PlayerPrefs.SetInt("system", system | (1 << 13));
                }
                break;
            case 46:
            case 47:
            case 48:
                if ((system & (1 << 14)) == 0 || !bitCheck)
                {
                    Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/stageHowTo/SpecialHowToPlay4"), GameObject.Find("Canvas").transform);
                    PlayerPrefs.SetInt("system", system | (1 << 14));
                }
                break;
            default:
                if (!bitCheck)
                {
                    Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/stageHowTo/HowToPlay"), GameObject.Find("Canvas").transform);
                }
                break;
        }
    }

    /// <summary>
    /// Sends a first-time event for tutorial clears and for stages 10, 15, 20, 25, 30 and 35. Each
    /// label uses the stage number minus 5, so stage 10 sends "clear-Stage5". Other stages send
    /// nothing.
    /// </summary>
    void adbrixAnalistic()
    {
        if (stageNumber <= 5)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Tutorial");
        }
        else if (stageNumber == 10)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage5");
        }
        else if (stageNumber == 15)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage10");
        }
        else if (stageNumber == 20)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage15");
        }
        else if (stageNumber == 25)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage20");
        }
        else if (stageNumber == 30)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage25");
        }
        else if (stageNumber == 35)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("clear-Stage30");
        }
    }
}
