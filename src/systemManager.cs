/*
 * Runs the in-game menu, the stage clear and game over sequences, ad display, the unlocking of
 * special stages, and the first-run how-to prompt. Start caches the windows, freezes the clear and
 * game-over animators, and then may show the how-to, which stops the timer. Menu buttons slide
 * MenuWindow with the openMenuWindow coroutine and use timerManage to pause the game stream and
 * block touch. StageClear and GameOver set the shared shareKind that Share reads, then play their
 * animation, wait, and try to show an ad. The static addActions records deduplicated "main sub"
 * strings and drives the item slots and the revealed action objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニュー、ステージクリア、ステージオーバーを司るスクリプト
/// </summary>
public class systemManager : MonoBehaviour
{
    /// <summary>
    /// メニューウィンドウ(ゲーム中のタイトルに戻るボタンやヒント)
    /// </summary>
    private GameObject MenuWindow;
    /// <summary>
    /// 暗転用のImage
    /// </summary>
    private GameObject Effects;

    private GameStreamMaster gameStreamMaster;
    private GameMaster gameMaster;

    /// <summary>
    /// フェード・シーン遷移用スクリプト
    /// </summary>
    private fadeScript fade;

    /// <summary>
    /// ゲームオーバー時のウィンドウ
    /// </summary>
    private GameObject GameOverWindow;

    /// <summary>
    /// ステージクリア時のウィンドウ
    /// </summary>
    private GameObject ClearWindow;

    private bool clear;
    
    /// <summary>
    /// 広告呼び出し用オブジェクト
    /// </summary>
    private GameObject adManager;

    /// <summary>
    /// 広告の読み込み状態を受け取るスクリプト
    /// </summary>
    private AdListener adListener;

    /// <summary>
    /// 現状取った行動を保存するリスト
    /// </summary>
    static public List<string> Actions = new List<string>();
    
    /// <summary>
    /// 0=何もしない1=ステージクリアやチュートリアルをクリアした時に表示Spriteを
    /// 2=ゲームオーバー時に表示するSprite
    /// </summary>
    static public int shareKind { get { return senceManager.shareKind; } set { senceManager.shareKind = value; } } // Share reads senceManager's

    /// <summary>
    /// メニューが開かれているか
    /// </summary>
    public bool menu;

    /// <summary>
    /// 操作説明を表示したか
    /// </summary>
    public bool howToShow;

    /// <summary>
    /// ステージヒント追加時にアイテムの取得判定が取れるように使用
    /// </summary>
    static public bool itemGet = false;

    /// <summary>
    /// メニュー開閉処理途中の為に他のボタンを押せないようにしている
    /// </summary>
    public bool menuFinished = true;

    /// <summary>
    /// 開閉処理にかかる時間
    /// </summary>
    public float fadeTime = 0.5f;

    /// <summary>
    /// スペシャルステージ終了ボタンが押されたか判定
    /// </summary>
    private bool endStageButton;

    /// <summary>
    /// Startメソッド内
    /// </summary>
    void Start()
    {
        //Find関数で使用
        MenuWindow = GameObject.Find("MenuWindow");
        // These four lookups are not null-checked, so MenuWindow, Effects, gameOver and stageClear
        // must be active at start.
        Effects = GameObject.Find("Effects");
        GameOverWindow = GameObject.Find("gameOver");
        ClearWindow = GameObject.Find("stageClear");

        GameObject FadeManager = GameObject.Find("FadeManager");
        // fade, gameMaster and gameStreamMaster stay null when their objects are missing; replay,
        // next, select and timerManage then fail on null.
        if (FadeManager != null)
        {
            fade = FadeManager.GetComponent<fadeScript>();
        }

        GameObject gameManager = GameObject.Find("GameMaster");
        if (gameManager != null)
        {
            gameMaster = gameManager.GetComponent<GameMaster>();
            gameStreamMaster = gameManager.GetComponent<GameStreamMaster>();
        }

        //ゲームオーバーやステージクリア時の演出用GO取得
        GameObject gameOverAnim = GameOverWindow.transform.Find("over").gameObject;
        // Speed 0 holds both result animations on their first frame until StageClear or GameOver
        // sets the speed.
        gameOverAnim.GetComponent<Animator>().speed = 0;
        GameObject ClearAnim = ClearWindow.transform.Find("clear").gameObject;
        ClearAnim.GetComponent<Animator>().speed = 0;

        
        // If AdListener is missing, only a log line is written and adListener stays null.
        try
        {
            //広告処理関連もらう判定
            adManager = GameObject.Find("ADManager");
            adListener = GameObject.Find("AdListener").GetComponent<AdListener>();
        }
        catch
        {
            Debug.Log("広告システムの読み込みに失敗");
        }

        //スペシャルステージではヒント開く押さないようにしている
        MenuWindow.transform.Find("moveHint").GetComponent<Button>().interactable = false;
        MenuWindow.transform.Find("miniHint").gameObject.SetActive(false);
        //はなこの説明

        howtoplay(true);
    }

    /// <summary>
    /// メニューオープンボタン
    /// </summary>
    public void menuButton()
    {
        // The menu cannot open while a round is running, meaning "gameStart" is recorded but
        // "Result" is not yet.
        if (senceManager.Actions.Contains("Action gameStart") && !senceManager.Actions.Contains("Action Result"))
        {
            return;
        }
        MenuWindow.transform.Find("stageTitle").gameObject.GetComponent<Text>().text = "ボール遊び";
        menuFinished = true;
        menu = true;
        timerManage(true);
        shareKind = 0;
        // The coroutine is started by name; it reads the menu flag when it starts, so menu must be
        // set before this call.
        StartCoroutine("openMenuWindow");
    }

    /// <summary>
    /// メニュークローズボタン
    /// </summary>
    public void menuButtonClose()
    {
        // menuFinished stays false until the slide finishes, which marks the close as still in
        // progress.
        menuFinished = false;
        menu = false;
        timerManage(false);
        shareKind = 0;
        StartCoroutine("openMenuWindow");
    }

    /// <summary>
    /// メニューの開閉処理
    /// </summary>
    IEnumerator openMenuWindow()
    {
        //現在位置
        var nowPos = MenuWindow.GetComponent<RectTransform>().localPosition;
        Vector3 targetPos;
        if (menu)
        {
            MenuWindow.SetActive(true);
            targetPos = new Vector3(0, 0, 0);
            Effects.transform.Find("black").gameObject.SetActive(menu);
        }
        //メニューウィンドウの高さを取得しメニューウィンドウをすべて表示しないようにしている
        else
        {
            // Closing moves the window down by the parent's full height, which puts it just out of
            // view.
            targetPos = new Vector3(0, -MenuWindow.transform.parent.GetComponent<RectTransform>().rect.height, 0);
        }

        // A linear move over fadeTime seconds; for example, with fadeTime 0.5 and t = 0.25 the
        // window is halfway between its start and target.
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            if (menu)
            {
                MenuWindow.GetComponent<RectTransform>().localPosition = nowPos + (targetPos - nowPos) * t / fadeTime;
            }
            else
            {
                MenuWindow.GetComponent<RectTransform>().localPosition = nowPos + (targetPos - nowPos) * t / fadeTime;
            }
            yield return null;
        }

        //閉じた時に黒背景とMenuWindowを非表示に
        if (!menu)
        {
            Effects.transform.Find("black").gameObject.SetActive(menu);
            MenuWindow.SetActive(false);
        }
        // Frame steps can end the loop short of fadeTime, so the position is snapped exactly to
        // the target.
        MenuWindow.GetComponent<RectTransform>().localPosition = targetPos;

        menuFinished = true;
    }

    /// <summary>
    /// ヒント開くミス等での説明文が入ったポップアップを表示
    /// </summary>
    public void openHintPopUp()
    {
        // Uses the same running-round guard as menuButton.
        if (senceManager.Actions.Contains("Action gameStart") && !senceManager.Actions.Contains("Action Result"))
        {
            return;
        }
        GameObject.Find("popUp").transform.Find("HintWindow").gameObject.SetActive(true);
        timerManage(true);
    }

    /// <summary>
    /// リプレイボタン
    /// </summary>
    public void replay()
    {
        fade.FadeStart("Game", 2);
        fade.gameoverPopHint = true;
    }

    /// <summary>
    /// スペシャルステージ終了ボタン
    /// </summary>
    public void endStage()
    {
        endStageButton = true;
        //メニューウィンドウを閉じて操作できないようにしている
        menuButtonClose();
        StartCoroutine("GameOver");
        timerManage(true);
    }
    
    /// <summary>
    /// クリア時の呼び出し処理
    /// </summary>
    public void clearStage()
    {
        StartCoroutine(StageClear());
    }

    /// <summary>
    /// クリア時の処理
    /// </summary>
    IEnumerator StageClear()
    {
        //処理中は操作できない設定
        menuFinished = false;

        //はなこの説明見たフラグを立てる
        PlayerPrefs.SetInt("howToPlay", 1);
        Debug.Log(PlayerPrefs.GetInt("howToPlay"));

        // Clear state 1 selects the clear text and image in Share and also enables the ad at the
        // end of this coroutine.
        shareKind = 1;
        GameObject fadeManager = GameObject.Find("FadeManager");

        //ゲームオーバーできないように
        fadeScript fade = fadeManager.GetComponent<fadeScript>();
        fade.gameoverPopHint = false;

        //メニューが開いていればメニューボタン処理を呼ぶ
        if (menu)
        {
            // menuButton also sets shareKind to 0, which makes the shareKind == 1 check at the end
            // skip the ad.
            menuButton();
        }

        //画面下部ボタンを操作できないようにする
        Effects.transform.Find("clearNoTouch").gameObject.SetActive(true);
        //ボタンを押してから少し経ってからクリア演出
        float t1 = 0;
        // A 1.5-second delay, counted in frames, before the clear effects begin.
        while (t1 < 1.5f)
        {
            yield return null;
            t1 += Time.deltaTime;
        }

        GameObject soundManager = GameObject.Find("SoundManager");

        //ステージクリアのBGM再生、BGM速度調整
        soundManager.GetComponent<SoundManager>().playBGM();
        soundManager.GetComponent<SoundManager>().ChangePitch(1.0f);

        //クリアウィンドウ取得し表示
        GameObject clWindow = ClearWindow.transform.Find("clear").gameObject;
        clWindow.GetComponent<Animator>().speed = 1.0f;
        //ラスト特殊ステージでネクストボタン押せないように
        if (fade.stageNumber == 48)
        {
            // Stage 48 has no following stage, so NEXT is disabled there.
            clWindow.transform.Find("NEXT").gameObject.GetComponent<Button>().interactable = false;
        }
        //特殊ステージ一つクリアしたら特殊ステージが一つ解放される
        if (fade.stageNumber >= 36 && fade.stageNumber != 45)
        {
            // Clearing stage 36 or higher, except 45, stores 1 under "Special" plus (stage − 35);
            // for example, clearing stage 40 sets "Special5".
            PlayerPrefs.SetInt("Special" + (fade.stageNumber - 35), 1);
        }

        //クリアステージのデータをオンラインで更新
        GameObject httpManager = GameObject.Find("httpManager");
        // Requires an httpManager object with updateUserData in the scene.
        httpManager.GetComponent<updateUserData>().updateClearStageNumber();

        //1秒待つ
        float t = 0;
        while (t < 1f)
        {
            yield return null;
            t += Time.deltaTime;
        }

        //広告表示のランダマイズ
        float randam = Random.Range(0.1f, 1f);
        // After the fixed one-second wait, a random extra wait of 0.1 to 1 second comes before the
        // ad.
        float randomTime = 0;

        while (randomTime < randam)
        {
            yield return null;
            randomTime += Time.deltaTime;
        }
        //クリア状態のままなら広告表示
        if(shareKind == 1 ) 
        {
            // Skipped if shareKind changed while waiting, for example when the menu set it to 0 or
            // a game over set it to 2.
            displayAdd();
        }
    }

    /// <summary>
    /// ゲームオーバー時の呼び出し時
    /// </summary>
    IEnumerator GameOver()
    {
        // Blocks the menu buttons for the rest of the game-over sequence.
        menuFinished = false;
        //ゲームオーバーの共有用Spriteを表示するための数値を変更
        shareKind = 2;

        GameObject fadeManager = GameObject.Find("FadeManager");

        //ゲームオーバーできるように
        fadeScript fade = fadeManager.GetComponent<fadeScript>();
        fade.gameoverPopHint = true;

        //ボタン操作できないように
        Effects.transform.Find("clearNoTouch").gameObject.SetActive(true);

        //ボタンを押してから1.5秒後にゲームオーバー
        if (!endStageButton)
        {
            // A normal game over waits 1.5 seconds; ending from the menu skips the wait and plays
            // the cover animation five times as fast.
            float t1 = 0;
            while (t1 < 1.5f)
            {
                yield return null;
                t1 += Time.deltaTime;
            }
        }
        else
        {
            // clearNoTouch was activated just above, so its Animator can be sped up here.
            Effects.transform.Find("clearNoTouch").gameObject.GetComponent<Animator>().speed = 5;
        }
                
        //ゲームオーバーの演出表示用の操作できないGO表示
        GameObject.Find("Effects").transform.Find("noTouch").gameObject.SetActive(true);

        GameObject soundManager = GameObject.Find("SoundManager");

        //Bgm再生と速度変更
        soundManager.GetComponent<SoundManager>().playBGM();
        soundManager.GetComponent<SoundManager>().ChangePitch(1.0f);

        GameObject gow = GameOverWindow.transform.Find("over").gameObject;
        if (!endStageButton)
        {
            gow.GetComponent<Animator>().speed = 1;
        }
        else
        {
            gow.GetComponent<Animator>().speed = 5;
        }
        // Every game over sets "AddPlus" on the game-over animator.
        gow.GetComponent<Animator>().SetBool("AddPlus", true);

        float t = 0;
        while (t < 1f)
        {
            yield return null;
            t += Time.deltaTime;
        }
        //広告表示ランダマイズ
        float randam = Random.Range(0.1f, 1f);
        float randomTime = 0;

        while (randomTime < randam)
        {
            yield return null;
            randomTime += Time.deltaTime;
        }
        // Unlike StageClear, this does not check shareKind before calling the ad.
        displayAdd();
    }

    /// <summary>
    /// プレイヤーの行動ごとに出来るリストに登録するメソッド
    /// 
    /// メインアクションが「Get」「Use」「Action」「gameOver」
    /// 
    /// Spriteが取得したアイテムやかぶせた食べ物もしくは空箱
    /// 
    /// Actionがオブジェクトのアクションを登録
    /// </summary>
    static public void addActions(string mainAction, Sprite subAction = null, string Action = null)
    {
        //アクション登録
        if (subAction != null)
        {
            // Entries are deduplicated by the string "mainAction sprite-name", so a repeated
            // pickup or use is recorded once.
            if (!Actions.Contains(mainAction + " " + subAction.name))
            {
                Actions.Add(mainAction + " " + subAction.name);
                Debug.Log(mainAction + " " + subAction.name);
            }
        }
        else if (mainAction != string.Empty && !Actions.Contains(mainAction + " " + Action))
        {
            // Without a sprite, the key is "mainAction Action"; a null Action leaves a trailing
            // space, for example "Use ".
            Actions.Add(mainAction + " " + Action);
            Debug.Log(mainAction + " " + Action);
        }

        //メインアクションがアイテム取得やアイテム使用、オブジェクトの操作はそれに合わせた行動を行う
        switch (mainAction)
        {
            case "Get":
                // The switch runs even when the entry was a duplicate; "Get" fills the first empty
                // slot among Item1 to Item5 and does nothing when all five are full.
                for (int i = 0; i < 5; i++)
                {
                    GameObject item = GameObject.Find("Item" + (i + 1));
                    // Each of Item1 to Item5 must exist when searched, because Find is not
                    // null-checked here.
                    if (item.GetComponent<Image>().sprite == null)
                    {
                        item.GetComponent<Image>().sprite = subAction;
                        item.GetComponent<Image>().color = Vector4.one * 1f;
                        item.GetComponent<itemIcon>().useItem = true;
                        GameObject itemImage = GameObject.Find("itemImage");
                        itemImage.GetComponent<Image>().sprite = subAction;
                        GameObject Name = GameObject.Find("itemName");
                        Name.GetComponent<Text>().text = itemDatabase.getItemName(subAction);
                        itemGet = true;
                        hanakoFaceSystem.hanakoFaceChange(5);
                        break;
                    }
                }
                break;
            case "Use":
                break;

            case "Action":
                // Action is used as a child name under "action" and "stageHint"; matching children
                // are shown.
                if(Action != null)
                {
                    hanakoFaceSystem.hanakoFaceChange(7);
                    GameObject act = GameObject.Find("action");
                    // A missing parent or child throws inside the try and is ignored, so an action
                    // with no matching object still counts.
                    try
                    {
                        act.transform.Find(Action).gameObject.SetActive(true);
                    }
                    catch
                    {
                    }
                    GameObject stageHint = GameObject.Find("stageHint");
                    try
                    {
                        stageHint.transform.Find(Action).gameObject.SetActive(true);
                    }
                    catch
                    {
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// タイマーを止めるときはタッチ出来なくしている
    /// </summary>
    public void timerManage(bool isStop)
    {
        //ヒントを開いている時とか、きれいに止まっていて時間が進まないように
        gameStreamMaster.setIsStop(isStop);
        // Pausing and touch are always switched together: a stopped stream means no touch.
        gameMaster.setCanTouch(!isStop);
    }
    
    /// <summary>
    /// ゲームオーバーやステージクリアした時に表示する広告を呼ぶ処理
    /// </summary>
    private void displayAdd(bool force = false)
    {
        int max = 0;
        if (PlayerPrefs.GetInt("playCount") < max && !force)
        {
            return;
        }
        if (max == 0)
        {
            return;
        }
        PlayerPrefs.SetInt("playCount", 0);

        //広告会社に応じた広告呼び出し
        if (AdSetting.AppLovin)
        {
            GameObject adMan = GameObject.Find("ADManager");
            adMan.GetComponent<AdApplovin>().showInterstitial();
        }
        else if (AdSetting.iMobile)
        {
            GameObject adMan = GameObject.Find("AdFullScreen");
            adMan.GetComponent<AdFullScreen>().show();
        }
    }

    /// <summary>
    /// 次のステージへ行くボタン
    /// </summary>
    public void next()
    {
        // randomStageNumber is reset to 0 before every transition out of the stage.
        fade.randomStageNumber = 0;

        //次のスペシャルステージが解放されていなければ広告ポップアップを表示
        if (fade.stageNumber < 48 && PlayerPrefs.GetInt("Special" + (fade.stageNumber - 34)) == 0 && PlayerPrefs.GetInt("adDelete") != 1)
        {
            // The check uses "Special" plus (stage − 34), one index above the key set by clearing
            // this stage; while it is 0 and ads have not been removed, the ad popup is shown
            // instead of advancing.
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(true);
            return;
        }

        //ステージ一つ増やしてステージへ
        fade.stageNumber++;
        // A successful next always moves exactly one stage forward.
        fade.FadeStart("Game", 2);
    }

    /// <summary>
    /// リワード広告を見た証拠をPlayerPrefsに登録
    /// </summary>
    public void rewardAdShowed()
    {
        // Value 2 marks the next special stage as unlocked by a reward; it is the key that next()
        // checks, so the following next() goes through.
        PlayerPrefs.SetInt("Special" + (fade.stageNumber - 34), 2);
        GameObject httpManager = GameObject.Find("httpManager");
        httpManager.GetComponent<updateUserData>().updateSpecialReleaseNum();
    }

    /// <summary>
    /// タイトルに戻る
    /// </summary>
    public void cancel()
    {
        // true skips the playCount comparison, and that is the only difference from select's call.
        displayAdd(true);
        fade.randomStageNumber = 0;
        fade.FadeStart("title", 3);
    }

    /// <summary>
    /// ステージセレクトに戻る
    /// </summary>
    public void select()
    {
        fade.randomStageNumber = 0;
        displayAdd();
        fade.FadeStart("stageSelect", 3);
    }

    /// <summary>
    /// 次のスペシャルステージへ行く
    /// AppLovinかiMobileかで処理を変えている
    /// </summary>
    public void nextSpecialStage()
    {
        // With ads removed, the next special stage is unlocked directly; the ad branches below are
        // still checked afterwards.
        if (PlayerPrefs.GetInt("adDelete") == 1)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            rewardAdShowed();
        }

        if (AdSetting.AppLovin)
        {
            //読み込めていれば
            if (adListener.adLoaded)
            {
                // KindOder is set to 1 on the listener before the reward ad is shown.
                GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
                GameObject.Find("AdListener").GetComponent<AdListener>().KindOder = 1;
                adManager.GetComponent<AdApplovin>().showReward();
            }
            else
            {
                //読み込み出来ていなかったら
                GameObject.Find("popUp").transform.Find("AdLoadFail").gameObject.SetActive(true);
            }
        }
        // Checked separately from the AppLovin branch, so if both flags are true both paths run.
        if (AdSetting.iMobile)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(false);
            adManager.GetComponent<MaioInitializer>().Show();
        }
    }

    /// <summary>
    /// はなこ説明をタッチするとここまで飛ばされる
    /// </summary>
    public void touchHowToPlay()
    {
        howtoplay();
    }

    /// <summary>
    /// はなこ説明を開くメソッド
    /// </summary>
    private void howtoplay(bool bitCheck = false)
    {
        // Bit 14 (value 16384) of the "system" pref records that the how-to was shown.
        int system = PlayerPrefs.GetInt("system");
        // At start (bitCheck true) the how-to appears only while bit 14 is clear; touchHowToPlay
        // passes false, so it always shows then.
        if ((system & 1 << 14) == 0 || !bitCheck)
        {
            howToShow = true;
            GameObject prefab = Resources.Load<GameObject>("Prefabs/stageHowTo/SpecialHowToPlay4");
            GameObject.Instantiate(prefab, GameObject.Find("Canvas").transform);
            // Only bit 14 is set and the other bits are kept; for example, system 0 becomes 16384.
            PlayerPrefs.SetInt("system", system | 1 << 14);
            timerManage(true);
        }
    }
}
