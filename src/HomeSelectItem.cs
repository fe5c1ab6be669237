/*
 * Runs the popup shown before fishing starts. It shows the five equipment slots for the selected
 * attribute and lets the player cycle the attribute. It also toggles five consumable items, whose
 * choice is kept in PlayerPrefs and checked against the player's CP. Start is enabled only when
 * every slot holds an item and the CP total is affordable. Pressing it checks guts and item
 * capacity, then PrepareGame copies character and rod data into the shared blackboards, picks
 * fish, loads sprites from persistent storage and sends the game-start request. On success
 * CommCallBack updates the player data and switches to the Game scene. Every exit closes the popup
 * through SetCloseFlg with a list whose first element is true only after a successful start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * ホーム画面の釣り開始選択画面のスクリプト
 * ホーム画面の釣り開始選択画面におけるボタンへの処理を管理します。
 */

public class HomeSelectItem : BaseScene
{
    /*
     * 参照用変数
     */
    // コンポーネント
    private SpecialPopup scSpecialPopup;

    // ユーザー情報ボード
    private GameObject gmUserInfoBoard;

    /*
     * 制御用の変数
     */
    // 移行時に状態を判定するためのフラグ
    private CommunicateDefine.ACTION_KIND actionKind = CommunicateDefine.ACTION_KIND.GAME_START;

    // リザルト画面に持って行く情報を格納する変数
    private List<System.Object> returnArgs;

    // 選択中の装備一覧（属性 × 装備種別）
    private MstItemPossession[,] nowEquip = new MstItemPossession[5, 5];

    // 未選択ボタンの色
    Color normal = new Color((155f / 255f), (155f / 255f), (155f / 255f), 1);

    // 選択済みボタンの色
    Color selected = new Color(1, 1, 1, 1);

    // 各ボタンのクラス格納用変数
    private Button[] items = new Button[5];

    // 装備アイコン格納用変数
    private Image[] imEquip = new Image[5];
    //装備アイコンのボタン（画像だけど）表示を切る用
    private Transform[] btnEquip = new Transform[5];

    // 装備が足りない場合の通知を表示するメッセージ
    private Transform tfCantSelectStart;

    // CPが足りない場合の通知を表示するメッセージ
    private Transform tfCantStartWithCP;

    // 属性名を書くための変数
    private Text txElement;

    // 属性色格納用変数
    private Image attributionBackColor;

    //CPが足りていない場合
    private bool cantStartWithCpOver = false;

    //スタートボタン
    private Button btnStart;

    //装備が足りていない場合
    private bool cantStartWithNoEquip = false;
    //各属性の色
    Color[] attributionColor = {
        new Color(0.5f, 0f, 0f, 1),
        new Color(0f, 0.5f, 0f, 1),
        new Color(0.5f, 0.5f, 0.5f, 1),
        new Color(0.5f, 0.5f, 0f, 1),
        new Color(0f, 0f, 0.5f, 1),
    };

    // 初期化処理
    protected override void Start()
    {
        // Setup order matters: GetObjects must run first because every later step uses the
        // references it finds, and SetNowEquip must fill nowEquip before ChangeEquipIcon reads it.
        // Any exception ends the rest of setup and is only logged.
        try
        {
            //親クラスのStartを実行
            base.Start();

            // 各オブジェクトの取得処理
            GetObjects();

            // 各属性の装備一覧を更新する
            SetNowEquip();

            // 装備アイコンの画像を変更する
            ChangeEquipIcon();

            // 属性の色を変更する
            attributionBackColor.color = attributionColor[scServerDataShareData.playerData.user_equip_attribution];

            // アイテムボタンを取得し、色を変更する
            for (int i = 0; i < 5; i++)
            {
                // Item buttons are found scene-wide by name ("Item 0" to "Item 4"), not under this
                // popup's transform. If several objects share a name, whichever one Find returns
                // is used.
                string name = "Item " + i;
                // If no object has that name, Find returns null and GetComponent throws. Start
                // then ends in its catch, leaving the later buttons and the CP check unset.
                items[i] = GameObject.Find(name).GetComponent<Button>();

                // 状態が可変になっているのでクリックするまでは現在設定値を取得する
                ColorBlock cBlock = items[i].colors;

                // 前回の選択状態をPlayerPrefsから取得する
                if (PlayerPrefs.GetInt("Use_Game_Item_" + i.ToString()) == 0)
                {
                    // GetInt returns 0 for a key that was never saved, so on a first run every
                    // item shows as unselected. TapItem writes the 0 or 1 value read here.
                    scGameBlackBoard.itemFlg[i] = false;
                    cBlock.normalColor = normal;
                    cBlock.highlightedColor = normal;
                    // ColorBlock is a struct, so the edited copy only takes effect once it is
                    // assigned back to colors. Both the normal and highlighted colors are set so
                    // that hovering does not change the look.
                    items[i].colors = cBlock;
                }
                else
                {
                    scGameBlackBoard.itemFlg[i] = true;
                    cBlock.normalColor = selected;
                    cBlock.highlightedColor = selected;
                    items[i].colors = cBlock;
                }
            }

            // 消費CPを計算する
            CalcSpentCP();

            // ChangeEquipIcon already called EnableStartButton, but that was before CalcSpentCP
            // set the CP flag. This second call makes the button and messages reflect both flags.
            EnableStartButton();

            // Stays true while this popup is open. The back, start-failure and successful-start
            // paths set it back to false; TapChangeButton keeps it true.
            scSceneChangeBlackBoard.prepareEquipment = true;
        }
        catch
        {
            Debug.LogError("初期処理中にエラー発生");
            return;
        }
    }

    // オブジェクトを取得する関数
    private bool GetObjects()
    {
        // Each Find path is relative to this popup's transform. A missing child makes GetComponent
        // throw, so the method returns false and the references after it stay null.
        try
        {
            // ポップアップオブジェクトからスクリプトを取得
            scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
            if (scSpecialPopup == null)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            }
            // 属性表示テキストを取得
            txElement = transform.Find("Board/Element").GetComponent<Text>();
            if (txElement == null) Debug.LogError("属性表示用のTextが見つかりません");

            //属性色表示UIを取得
            attributionBackColor = transform.Find("Board/AttributionColor").gameObject.GetComponent<Image>();

            // The stored attribute index is used here and, in Start, to index attributionColor,
            // which has five entries, so the index must stay within 0–4.
            txElement.text = ConstDBValue.ATTRIBUTION_NAME[scServerDataShareData.playerData.user_equip_attribution];

            // スタートボタンを取得
            btnStart = transform.Find("Board/Buttons/Start").GetComponent<Button>();

            //開始不能メッセージを取得
            tfCantSelectStart = transform.Find("Board/TextCantSelectStart");
            //CP超過メッセージを取得
            tfCantStartWithCP = transform.Find("Board/TextCPOver");

            // アイテム装備一覧取得処理
            for (int i = 0; i < imEquip.Length; i++)
            {
                // change0 to change4 are the five equipment-kind slots, in the order of nowEquip's
                // second index and of TapRod through TapHari (0 to 4).
                imEquip[i] = transform.Find("Board/Buttons/change" + i + "/IconFore").GetComponent<Image>();
                if (imEquip[i] == null)
                {
                    Debug.LogError("装備の画像表示用Imageの取得に失敗");
                }
            }

            //装備アイコンの取得
            for (int i = 0; i < 5; i++)
            {
                // The slot transforms are kept so ChangeEquipIcon can send SetSprite or
                // SetNoSprite to them. Find returns null for a missing slot, and ChangeEquipIcon
                // skips such slots.
                btnEquip[i] = transform.Find("Board/Buttons/change" + i);
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Sums CalcBairitsu over the five equipment kinds of the selected attribute and truncates the
    /// total to two decimals. SaveEquipData stores the result as toolBonus.
    /// </summary>
    private float CalcAllBairitsu()
    {
        float bairitsu = 0;

        for (int i = 0; i < 5; i++)
        {
            bairitsu += CalcBairitsu(nowEquip[scServerDataShareData.playerData.user_equip_attribution, i]);
        }

        // This truncates rather than rounds: a sum of 1.2378 becomes 123.78, then 123, then 1.23.
        // The int cast truncates toward zero, so -0.456 becomes -0.45.
        bairitsu *= 100f;

        int intBairitsu = (int)bairitsu;

        bairitsu = intBairitsu / 100f;

        return bairitsu;
    }

    //**********************************
    //  オブジェクトのボタンイベント
    //**********************************
    // 開始ボタンのタップ処理
    public void TapStartButton()
    {
        // The checks run in order: remaining guts first, then item capacity. PrepareGame starts
        // only if both pass, and both failure branches close this popup with a single false.
        try
        {
            // 残基数を取得する
            int remain_guts = scGameBlackBoard.userLocalGuts;

            // 残基数判定
            if (remain_guts <= 0)
            {
                // ポップアップに表示する文字列とポップアップ内容を設定
                PopupStatus status = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SHORTAGE_GUTS);

                // nullチェック
                if (status == null)
                {
                    // Returning here leaves this popup open with no notice shown.
                    Debug.LogError("作成に失敗!");
                    return;
                }

                // コールバック情報を設定する
                status.returnObject = this.gameObject;
                status.sendMessageText = "";

                // 子オブジェクト生成処理
                CreatePopup(status);

                // Clears the shared scene-change flags before closing so the home menu can be used
                // again.
                scSceneChangeBlackBoard.prepareEquipment = false;
                scSceneChangeBlackBoard.cantPushMenu = false;

                // ゲームは開始しない
                // 追加引数を設定する
                returnArgs = new List<System.Object>();
                // A single false means the game was not started. Only CommCallBack closes with
                // true.
                returnArgs.Add(false);

                // ポップアップ終了処理
                scSpecialPopup.SetCloseFlg(true, returnArgs);
            }
            else
            {
                // A true result from CheckItemCapacity is treated as "cannot start": a notice
                // popup is made and this popup closes without starting a game.
                if (CheckItemCapacity())
                {
                    MakeFullItemPopup();

                    scSceneChangeBlackBoard.prepareEquipment = false;
                    scSceneChangeBlackBoard.cantPushMenu = false;

                    // ゲームは開始しない
                    // 追加引数を設定する
                    returnArgs = new List<System.Object>();
                    returnArgs.Add(false);

                    // ポップアップ終了処理
                    scSpecialPopup.SetCloseFlg(true, returnArgs);

                    // Returning keeps PrepareGame from starting after the popup has been told to
                    // close.
                    return;
                }

                // ゲーム開始コルーチンを実行する
                StartCoroutine(PrepareGame());
            }
        }
        catch
        {
            Debug.LogError("HomeSelectite : シーン遷移に失敗しました！");
        }
    }

    private IEnumerator PrepareGame()
    {
        try
        {
            // Blocks further taps during preparation and the server round trip. Each failure path
            // below clears this flag again.
            scNetworkBlackBoard.cantTapButton = true;

            // ダミーオブジェクトを呼び出す
            StartLoadingTransparent();

            // ここで必要なデータを格納する
            // ゲームで使用するキャラ情報を変数に格納する
            if (SaveCharaData() == false)
            {
                // Throwing jumps to the catch below, which removes the loading overlay, re-enables
                // taps and ends the coroutine. The popup stays open.
                throw new InvalidOperationException();
            }

            // ゲームで使用する装備情報を変数に格納する
            if (SaveEquipData() == false)
            {
                throw new InvalidOperationException();
            }

            // 魚情報を抽選する
            StartPickUpFishes();

            // 読み込みに成功したことにする
            sccessLoad = true;
        }
        catch
        {
            EndLoadingTransparent();

            scNetworkBlackBoard.cantTapButton = false;

            yield break;
        }

        // The load runs outside the try blocks because C# forbids yield return inside a try that
        // has a catch. sccessLoad was set to true just before, and each sprite loader sets it to
        // false on a failed file, so one bad image fails the whole start.
        yield return StartCoroutine(LoadSpriteData());

        try
        {
            // 全ファイルの読み込みに失敗していたら終了
            if (sccessLoad == false)
            {
                // A load failure closes the popup with false and -1, the only exit that adds a
                // second element.
                scNetworkBlackBoard.cantTapButton = false;

                scSceneChangeBlackBoard.prepareEquipment = false;
                scSceneChangeBlackBoard.cantPushMenu = false;

                EndLoadingTransparent();

                // 追加引数を設定する
                returnArgs = new List<System.Object>();
                returnArgs.Add(false);
                returnArgs.Add(-1);

                // ポップアップ終了処理
                scSpecialPopup.SetCloseFlg(true, returnArgs);

                yield break;
            }

            // Must run after SaveEquipData, because the request carries scGameBlackBoard.rodId.
            SetGameStartArgs();

            // プレミアムゲームかを判定する
            JudgePremiam();

            EndLoadingTransparent();
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
        }

        // Waits one frame, then starts the game-start request with this gameObject passed along.
        // The outcome is handled in CommCallBack.
        yield return null;

        // ゲームスタートの送受信処理を開始する
        scCommunicateIF.StartCommunicateServer(actionKind, gameObject);
    }

    // バイナリ化された画像データを読み込む関数
    public IEnumerator LoadSpriteData()
    {
        // The loaders run one after another, each finishing before the next starts. A failing
        // loader sets sccessLoad to false, but the later loaders still run.
        yield return StartCoroutine(LoadFishSprite());

        yield return StartCoroutine(LoadCharaStandingSprite());

        // The rod image needs rodId, so SaveEquipData must already have run. The character loaders
        // likewise need charaId and charaGender from SaveCharaData.
        yield return StartCoroutine(LoadRodCutInSprite());

        yield return StartCoroutine(LoadMiniCharaSprite());

        yield return StartCoroutine(LoadGUTSURICharaSprite());

        yield break;
    }

    /*
     * ファイルパス作成処理
     */
    private string CreateFishPath(string fileName)
    {
        string retPath = string.Empty;

        try
        {
            retPath = "file://" + Application.persistentDataPath + "/Fishes/" + fileName;

            return retPath;
        }
        catch
        {
            Debug.LogError("パスの作成に失敗!");

            return string.Empty;
        }
    }

    private string CreateCharaTexturePath(string fileName)
    {
        string retPath = string.Empty;

        try
        {
            // No separator is inserted here, so fileName must start with "/", as every
            // "/Characters/..." caller does.
            retPath = "file://" + Application.persistentDataPath + fileName;

            return retPath;
        }
        catch
        {
            Debug.LogError("パスの作成に失敗!");

            return string.Empty;
        }
    }

    /*
     * 魚画像を読み込む関数
     */
    private IEnumerator LoadFishSprite()
    {
        // Loads two images per fish in fishList order and stores them at spBallSprite[j, i].
        // StartPickUpFishes runs first and may have removed a fish, so j follows the reduced list.
        string filePath = string.Empty;

        for (int j = 0; j < scServerDataShareData.fishList.Count; j++)
        {
            for (int i = 0; i < 2; i++)
            {
                filePath = string.Empty;

                filePath = CreateFishPath(scServerDataShareData.fishList[j].fish_id.ToString());

                filePath = filePath + "/" + i + ".png";

                Sprite sprite = null;

                using (WWW www = new WWW(filePath))
                {
                    // Yielding the WWW suspends the coroutine until the file read finishes.
                    yield return www;

                    if (www.error != null)
                    {
                        Debug.LogError("画像の読み込みに失敗しました");

                        //読み込みに失敗したことにする
                        sccessLoad = false;

                        // Stops at the first missing file. Sprites for later fish, and the second
                        // image of this fish, keep whatever values they had.
                        yield break;
                    }

                    // The sprite covers the whole texture, with its pivot slightly right of and
                    // above the center (0.52, 0.54), unlike the centered character sprites.
                    sprite = Sprite.Create(www.texture,
                                           new Rect(0, 0, www.texture.width, www.texture.height),
                                           new Vector2(0.52f, 0.54f));
                }
                scGameBlackBoard.spBallSprite[j, i] = sprite;
            }
        }

        yield break;
    }

    /*
     * キャラ画像を読み込む関数
     */

    // キャラ立ち絵を読み込む
    private IEnumerator LoadCharaStandingSprite()
    {
        Sprite sprite = null;

        // The path is /Characters/Standing/<charaId>/<charaGender>.png under persistentDataPath,
        // built from the values SaveCharaData copied into scGameBlackBoard.
        string filePath = CreateCharaTexturePath("/Characters/Standing/" + scGameBlackBoard.charaId + "/" +
                                                 scGameBlackBoard.charaGender + ".png");

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗しました");

                //読み込みに失敗したことにする
                sccessLoad = false;

                yield break;
            }

            sprite = Sprite.Create(www.texture,
                                   new Rect(0, 0, www.texture.width, www.texture.height),
                                   new Vector2(0.5f, 0.5f));
        }

        // Replaced only on success. After a failure, spCharaStanding keeps its previous value.
        scGameBlackBoard.spCharaStanding = sprite;

        yield break;
    }

    // キャラのミニ絵
    private IEnumerator LoadMiniCharaSprite()
    {
        Sprite sprite = null;
        // Same pattern as the standing image, reading from /Characters/MiniChara and storing into
        // spCharaMini.
        string filePath = CreateCharaTexturePath("/Characters/MiniChara/" + scGameBlackBoard.charaId + "/" +
                                                 scGameBlackBoard.charaGender + ".png");

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗しました");

                //読み込みに失敗したことにする
                sccessLoad = false;

                yield break;
            }

            sprite = Sprite.Create(www.texture,
                                   new Rect(0, 0, www.texture.width, www.texture.height),
                                   new Vector2(0.5f, 0.5f));
        }

        scGameBlackBoard.spCharaMini = sprite;

        yield break;
    }

    // キャラのカットイン画像
    private IEnumerator LoadCharaCutInSprite()
    {
        // Same pattern, reading from /Characters/CutIn and storing into spCharaCutIn.
        Sprite sprite = null;

        string filePath = CreateCharaTexturePath("/Characters/CutIn/" + scGameBlackBoard.charaId + "/" +
                                                 scGameBlackBoard.charaGender + ".png");

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗しました");

                //読み込みに失敗したことにする
                sccessLoad = false;

                yield break;
            }

            sprite = Sprite.Create(www.texture,
                                   new Rect(0, 0, www.texture.width, www.texture.height),
                                   new Vector2(0.5f, 0.5f));
        }

        scGameBlackBoard.spCharaCutIn = sprite;

        yield break;
    }

    /*
     * 竿画像を読み込む
     */
    private IEnumerator LoadRodCutInSprite()
    {
        // Calls LoadItemDetailprite with 0 and the rod id, then reads the sprite left in
        // scSpriteBlackBoard.item_detail. The 0 matches the item_kind_id that SaveEquipData uses
        // to find rods.
        yield return StartCoroutine(LoadItemDetailprite(0, scGameBlackBoard.rodId));

        scGameBlackBoard.spRodCutIn = scSpriteBlackBoard.item_detail;

        yield break;
    }

    // キャラのガッツ時立ち絵
    private IEnumerator LoadGutsCharaSprite()
    {
        // Same pattern, reading from /Characters/Guts and storing into spCharaGutsu.
        Sprite sprite = null;

        string filePath = CreateCharaTexturePath("/Characters/Guts/" + scGameBlackBoard.charaId + "/" +
                                                 scGameBlackBoard.charaGender + ".png");

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗しました");

                //読み込みに失敗したことにする
                sccessLoad = false;

                yield break;
            }

            sprite = Sprite.Create(www.texture,
                                   new Rect(0, 0, www.texture.width, www.texture.height),
                                   new Vector2(0.5f, 0.5f));
        }

        scGameBlackBoard.spCharaGutsu = sprite;

        yield break;
    }

    // キャラのガッツ時立ち絵
    private IEnumerator LoadGUTSURICharaSprite()
    {
        // Same pattern, reading from /Characters/Gutsuri and storing into spCharaGUTSURI.
        Sprite sprite = null;

        string filePath = CreateCharaTexturePath("/Characters/Gutsuri/" + scGameBlackBoard.charaId + "/" +
                                                 scGameBlackBoard.charaGender + ".png");

        using (WWW www = new WWW(filePath))
        {
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗しました");

                //読み込みに失敗したことにする
                sccessLoad = false;

                yield break;
            }

            sprite = Sprite.Create(www.texture,
                                   new Rect(0, 0, www.texture.width, www.texture.height),
                                   new Vector2(0.5f, 0.5f));
        }

        scGameBlackBoard.spCharaGUTSURI = sprite;

        yield break;
    }

    // 戻るボタンを押したときのタップ処理
    public void TapBackButton()
    {
        // Clears the shared flags and closes this popup with false, the same close used by the
        // start-failure paths.
        try
        {
            scSceneChangeBlackBoard.prepareEquipment = false;
            scSceneChangeBlackBoard.cantPushMenu = false;

            // 追加引数を設定する
            returnArgs = new List<System.Object>();
            returnArgs.Add(false);

            // ポップアップ終了処理
            scSpecialPopup.SetCloseFlg(true, returnArgs);
        }
        catch
        {
            Debug.Log("ポップアップ終了時にエラー発生");
        }
    }

    /*
     * 装備アイコンの切り替え
     */
    private void ChangeEquipIcon()
    {
        // Reads the five slots of the currently selected attribute. Any empty slot blocks the
        // start through cantStartWithNoEquip.
        int attribution = scServerDataShareData.playerData.user_equip_attribution;
        bool setSuccess = true;

        //装備アイコンを変更
        for (int k = 0; k < 5; k++)
        {
            // A slot whose transform was not found is skipped and does not count as missing
            // equipment.
            if (btnEquip[k] != null)
            {
                if (nowEquip[attribution, k] != null)
                {
                    // SendMessage calls a method named SetSprite on the slot object's components,
                    // passing the possession record. An empty slot gets SetNoSprite with no
                    // argument.
                    btnEquip[k].SendMessage("SetSprite", nowEquip[attribution, k]);
                }
                else
                {
                    btnEquip[k].SendMessage("SetNoSprite");
                    setSuccess = false;
                }
            }
        }

        //装備を外している場合はスタートボタンを切る
        cantStartWithNoEquip = !setSuccess;
        //スタートボタンの可否を判定
        EnableStartButton();
    }

    /*
     * スタートボタンの可否
     */
    private void EnableStartButton()
    {
        // A CP shortage takes priority over missing equipment: with both flags true, only the CP
        // message is shown. Either flag disables the Start button.
        if (cantStartWithCpOver == false && cantStartWithNoEquip == false)
        {
            btnStart.interactable = true;
            tfCantStartWithCP.gameObject.SetActive(false);
            tfCantSelectStart.gameObject.SetActive(false);
        }
        else if (cantStartWithCpOver == true)
        {
            btnStart.interactable = false;
            tfCantStartWithCP.gameObject.SetActive(true);
            tfCantSelectStart.gameObject.SetActive(false);
        }
        else
        {
            btnStart.interactable = false;
            tfCantStartWithCP.gameObject.SetActive(false);
            tfCantSelectStart.gameObject.SetActive(true);
        }
    }

    /*
     * 装備一覧を更新する
     */
    private void SetNowEquip()
    {
        // Fills every attribute and kind cell, not just the selected attribute, so later attribute
        // switches need no new lookup. SearchFileData takes the kind first and the attribute
        // second, while the arrays are indexed attribute first. afterEquipItem gets a separate
        // SearchFileData call with the same arguments.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // 現在の装備を取得する
                nowEquip[j, i] = SearchFileData(i, j);

                //アイテムに渡す
                scSelectItemBlackBoard.nowEquipItem[j, i] = nowEquip[j, i];

                //更新する
                scSelectItemBlackBoard.afterEquipItem[j, i] = SearchFileData(i, j);
            }
        }
    }

    /*
     * リザルトで使用するキャラ情報を格納する
     */
    private bool SaveCharaData()
    {
        // Copies the selected character's gender, id, level, exp and stage into scGameBlackBoard,
        // then its special-move data. If the character is missing from charaPossessionList or the
        // master table, accessing a member of the null Find result throws, and the catch returns
        // false, which stops PrepareGame.
        try
        {
            scGameBlackBoard.charaGender = scServerDataShareData.playerData.user_chara_gender;

            scGameBlackBoard.charaId = scServerDataShareData.playerData.user_chara_id;

            scGameBlackBoard.charaLevel = scServerDataShareData.charaPossessionList.Find(x => x.chara_id == scGameBlackBoard.charaId).chara_level;

            scGameBlackBoard.charaExp = scServerDataShareData.charaPossessionList.Find(x => x.chara_id == scGameBlackBoard.charaId).chara_exp;

            scGameBlackBoard.charaState = scMasterTable.getMstCharacterTable().recs.Find(x => x.chara_id == scGameBlackBoard.charaId).chara_stage;

            MstCharacter chara = scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == scServerDataShareData.playerData.user_chara_id);

            if (chara == null)
            {
                Debug.Log("該当するキャラのデータが見つかりませんでした!");
                return false;
            }


            // ガッツショットIDを検索する
            int gutsShotId = chara.chara_special_id; // 魚撃ちスキル要素(例 : 1001)

            // Stored even when it is negative, which the comment above treats as having no guts
            // shot.
            scGameBlackBoard.useSpecial = gutsShotId;

            //キャラの属性を取得
            scGameBlackBoard.charaAttribution = chara.chara_attribution;

            //ガッツショットを持っている場合(-1ではない場合)
            if (gutsShotId >= 0)
            {
                // 上で取得したスキルIDから必要魚数を割り出す(キャラ)
                MstSpecial sp = scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == gutsShotId);

                if (sp == null)
                {
                    Debug.Log("該当する必殺技のデータが見つかりませんでした!");
                    return false;
                }

                // special_fish is the fish count needed for the guts shot. For example,
                // special_fish 30 sets fishCountGutsShot to 30.
                int currentGutsShotRequireFish = sp.special_fish;

                scGameBlackBoard.fishCountGutsShot = currentGutsShotRequireFish;
                scGameBlackBoard.gutsShotData = sp;

                if (scGameBlackBoard.debugSpecialFlg)
                {
                    // The debug flag overrides the master value, so the guts shot needs only one
                    // fish.
                    scGameBlackBoard.fishCountGutsShot = 1;
                }
            }

            Debug.Log("####################");
            Debug.Log("選択中キャラID : " + scGameBlackBoard.charaId);
            Debug.Log("ガッツショットID : " + scGameBlackBoard.useSpecial);
            Debug.Log("必要魚数 : " + scGameBlackBoard.fishCountGutsShot);
            Debug.Log("####################");

            return true;
        }
        catch
        {
            Debug.LogError("SaveCharaDataにてエラーが発生しました!");
            return false;
        }
    }

    /*
     * リザルトで使用する装備情報を格納しておく関数
     */
    private bool SaveEquipData()
    {
        // Finds an equipped rod (item_kind_id 0, item_state 2) whose master item has the selected
        // attribute. It copies the rod's ids, levels, skill data and rarity into scGameBlackBoard
        // and derives toolBonus and the rod-rush fish count. Returning false stops PrepareGame.
        try
        {
            // 装備属性IDを取得
            int rodElement = scServerDataShareData.playerData.user_equip_attribution;

            // ゲームブラックボードに格納する
            scGameBlackBoard.rodElement = rodElement;

            // 選択中の属性別にスキルを所有しているかどうかを検索する
            // 装備中の竿を検索する
            List<MstItemPossession> equipRodList = scServerDataShareData.itemPossessionList.FindAll(key => key.item_kind_id == 0 &&
                                                                                                                  key.item_state == 2);

            if ( equipRodList == null ||
                 equipRodList.Count == 0)
            {
                Debug.Log("装備中の竿が見つけられませんでした!");
                return false;
            }

            MstItemPossession currentRod = new MstItemPossession();
            MstItem mstItem = null;

            // Equipped rods may have different attributes. The loop keeps the first one whose
            // master item_attribution matches and skips possessions with no master record.
            for (int i = 0; i < equipRodList.Count; i++)
            {
                MstItem Item = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == equipRodList[i].item_kind_id &&
                                                                                key.item_id == equipRodList[i].item_id);

                if (Item == null)
                {
                    Debug.LogError("存在しないアイテムを参照しました!");

                    continue;
                }

                if (Item.item_attribution == rodElement)
                {
                    mstItem = Item;
                    currentRod = equipRodList[i];

                    break;
                }
            }

            if (mstItem == null)
            {
                Debug.LogError("選択属性の竿を装備していません!");

                return false;
            }

            // The master item's item_skill_id is the rod-rush special id, used to look up
            // MstSpecial.
            int rodRushId = mstItem.item_skill_id;

            // 竿のスキルIDから必要魚数を割り出す
            MstSpecial sp = scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == rodRushId);

            if (sp == null)
            {
                Debug.Log("該当する必殺技の情報が見つかりませんでした");
                return false;
            }

            // 使用するアイテム変数に装備品情報をコピーする
            scGameBlackBoard.rodId = currentRod.item_id;
            scGameBlackBoard.rodPossessionId = currentRod.item_possession_id;
            scGameBlackBoard.rodLevel = currentRod.item_level;
            scGameBlackBoard.rodExp = currentRod.item_exp;
            scGameBlackBoard.useSkill = rodRushId;
            scGameBlackBoard.fishCountRodRush = sp.special_fish;
            scGameBlackBoard.rodRushData = sp;
            scGameBlackBoard.rodSkillLevel = currentRod.item_skill_level;
            scGameBlackBoard.rodSkillExp = currentRod.item_skill_exp;
            scGameBlackBoard.rodRarity = mstItem.item_rarity;

            // Depends on nowEquip having been filled by SetNowEquip.
            scGameBlackBoard.toolBonus = CalcAllBairitsu();

            // These four ids replace special_fish with a level-based table. rodRushId equals the
            // useSkill value that ChangeFishCountRodRush switches on.
            if (rodRushId == 1039 ||
                rodRushId == 1040 ||
                rodRushId == 1057 ||
                rodRushId == 1058 )
            {
                ChangeFishCountRodRush();
            }


            // Runs after the level tables, so the debug value of 1 overrides them.
            if (scGameBlackBoard.debugSpecialFlg)
            {
                scGameBlackBoard.fishCountRodRush = 1;
            }

            Debug.Log("####################");
            Debug.Log("選択中竿属性ID : " + mstItem.item_attribution);
            Debug.Log("選択中竿ID : " + mstItem.item_id);
            Debug.Log("ロッドラッシュID : " + scGameBlackBoard.useSkill);
            Debug.Log("必要魚数 : " + scGameBlackBoard.fishCountRodRush);
            Debug.Log("倍率 : " + scGameBlackBoard.toolBonus);
            Debug.Log("####################");

            return true;
        }
        catch
        {
            Debug.LogError("SaveEquipDataにてエラーが発生しました!");
            return false;
        }
    }

    //----------------------------
    // 竿必殺技の状態で変わる処理
    //----------------------------

    /// <summary>
    /// 選択した竿の必殺技のレベルで変化
    /// </summary>
    private void ChangeFishCountRodRush()
    {
        // Reads useSkill and rodSkillLevel, so it must run after SaveEquipData has assigned both.
        // Ids without a case leave fishCountRodRush unchanged.
        int rod_rush_id = scGameBlackBoard.useSkill;
        int skill_level = scGameBlackBoard.rodSkillLevel;

        switch (rod_rush_id)
        {
            // 姫影丸
            case 1039:
                ChangeFishHimejima(skill_level);
                break;

            // 姫影丸進化
            case 1040:
                ChangeFishHimejima(skill_level);
                break;

            // 大連太郎1
            case 1057:
                ChangeFishOodenta1(skill_level);
                break;

            // 大連太郎2
            case 1058:
                ChangeFishOodenta2(skill_level);
                break;
        }
    }


    /// <summary>
    /// ロッドラッシュ : 姫影丸
    /// 引数で必殺技のレベルに応じた必要匹数にする
    /// </summary>
    /// <param name="level"></param>
    private void ChangeFishHimejima(int level)
    {
        // Used for both 1039 and 1040. Levels 1–7 map to 28, 25, 22, 19, 16, 14 and 12; any other
        // level, including 0, keeps 28. For example, level 4 gives 19.
        int count = 28;

        switch (level)
        {
            //1
            case 1:
                break;
            //2
            case 2:
                count = 25;
                break;
            //3
            case 3:
                count = 22;
                break;
            //4
            case 4:
                count = 19;
                break;
            //5
            case 5:
                count = 16;
                break;
            //6
            case 6:
                count = 14;
                break;
            //7
            case 7:
                count = 12;
                break;

            default:
                break;
        }

        scGameBlackBoard.fishCountRodRush = count;
    }


    /// <summary>
    /// ロッドラッシュ : 大連太郎
    /// 引数で必殺技のレベルに応じた必要匹数にする
    /// </summary>
    /// <param name="level"></param>
    private void ChangeFishOodenta1(int level)
    {
        // One fewer fish per level: 28 at level 1 down to 22 at level 7 (29 − level). Other levels
        // keep 28. For example, level 5 gives 24.
        int count = 28;

        switch (level)
        {
            //1
            case 1:
                break;
            //2
            case 2:
                count = 27;
                break;
            //3
            case 3:
                count = 26;
                break;
            //4
            case 4:
                count = 25;
                break;
            //5
            case 5:
                count = 24;
                break;
            //6
            case 6:
                count = 23;
                break;
            //7
            case 7:
                count = 22;
                break;

            default:
                break;
        }

        scGameBlackBoard.fishCountRodRush = count;
    }


    /// <summary>
    /// ロッドラッシュ : 大連太郎の進化
    /// 引数で必殺技のレベルに応じた必要匹数にする
    /// </summary>
    /// <param name="level"></param>
    private void ChangeFishOodenta2(int level)
    {
        // Three fewer fish per level over nine levels: 69 − 3 × (level − 1). Level 9 gives 45, and
        // levels outside 1–9 keep 69.
        int count = 69;

        switch (level)
        {
            //1
            case 1:
                break;
            //2
            case 2:
                count = 66;
                break;
            //3
            case 3:
                count = 63;
                break;
            //4
            case 4:
                count = 60;
                break;
            //5
            case 5:
                count = 57;
                break;
            //6
            case 6:
                count = 54;
                break;
            //7
            case 7:
                count = 51;
                break;
            //8
            case 8:
                count = 48;
                break;
            //9
            case 9:
                count = 45;
                break;

            default:
                break;
        }

        scGameBlackBoard.fishCountRodRush = count;
    }



    /*
     * 魚を抽選する
     */
    private void StartPickUpFishes()
    {
        // After PickUpFishes, if item 3 (itemFlg[3]) is selected, removes one random fish. The
        // fish must match neither the character's nor the rod's attribute nor the time slot of the
        // last pick. The removed fish's attribute slot in fishData is also cleared.
        try
        {
            // 魚情報を抽選する
            scSelectFish.PickUpFishes();

            // アイテムボタンが押されていた場合は、キャラ・竿の属性と時間帯に該当しない魚を一匹除外する
            List<MstFish> afterFishList = new List<MstFish>();
            // afterFishList is the same list object as fishList, so the Remove below changes the
            // shared list directly. The new List created above is discarded.
            afterFishList = scServerDataShareData.fishList;

            if (scGameBlackBoard.itemFlg[3] == true)
            {
                // 属性は指定しているか
                int charaAttribution = scGameBlackBoard.charaAttribution;
                int rodAttribution = scGameBlackBoard.rodElement;

                // 今何時か判定
                System.DateTime date;
                // If no pick time is stored, hour stays 0 and the filter still runs with slot 0.
                int hour = 0;

                if (string.IsNullOrEmpty(PlayerPrefs.GetString("Last_Pick_Fishes")) == true)
                {
                    Debug.LogError("魚の抽選が行われていません");
                }
                else
                {
                    if (System.DateTime.TryParse(PlayerPrefs.GetString("Last_Pick_Fishes"), out date) == false)
                    {
                        Debug.LogError("最終魚抽選日時変換に失敗");

                        // Returning here also skips the fishList write-back and rerollFishListFlg.
                        return;
                    }

                    // Time slots are 6:00–14:59 → 0, 15:00–17:59 → 1, and anything else
                    // (18:00–5:59) → 2. For example, a stored time of 16:40 gives 1.
                    if (6 <= date.Hour &&
                        date.Hour < 15)
                    {
                        hour = 0;
                    }
                    else if (15 <= date.Hour &&
                             date.Hour < 18)
                    {
                        hour = 1;
                    }
                    else
                    {
                        hour = 2;
                    }
                }


                List<MstFish> fishPickUpList = new List<MstFish>();

                foreach (MstFish mf in afterFishList)
                {
                    // A fish qualifies only if all four conditions hold, so fish with attribute 5
                    // or above are never removed.
                    if (mf.fish_attribution != charaAttribution &&
                        mf.fish_attribution != rodAttribution &&
                        mf.fish_time != hour &&
                        mf.fish_attribution < 5)
                    {
                        fishPickUpList.Add(mf);
                    }
                }

                // The integer Random.Range excludes its max, giving an index from 0 to Count − 1.
                int fishPickUpNum = UnityEngine.Random.Range(0, fishPickUpList.Count);

                // fishData is indexed by the fish's attribute.
                scGameBlackBoard.fishData[fishPickUpList[fishPickUpNum].fish_attribution] = null;

                afterFishList.Remove(fishPickUpList[fishPickUpNum]);
            }

            // 抽選後の魚リストを反映する
            scServerDataShareData.fishList = afterFishList;

            // 魚図鑑用
            scGameBlackBoard.rerollFishListFlg = true;
        }
        catch
        {
            Debug.LogError("魚選別中にエラー発生");
            return;
        }
    }

    /*
     * 通信用引数をセットする
     */
    private void SetGameStartArgs()
    {
        try
        {
            // Sums ITEM_PRICE over the selected items the same way CalcSpentCP does. The total is
            // sent as consumed_cp along with the PlayerPrefs user id, mode, attribute and rod id.
            int useCp = 0;

            for (int i = 0; i < scGameBlackBoard.itemFlg.Length; i++)
            {
                if (scGameBlackBoard.itemFlg[i] == true)
                {
                    useCp += GameDefine.ITEM_PRICE[i];
                }
            }

            // 通信に使用する引数クラスを作成する
            SGetStartGameDataArgs sendArgs = new SGetStartGameDataArgs();
            sendArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            sendArgs.selected_mode = scGameBlackBoard.selectMode;
            sendArgs.user_attribution = scServerDataShareData.playerData.user_equip_attribution;
            sendArgs.user_equip_id = scGameBlackBoard.rodId;
            sendArgs.consumed_cp = useCp;

            // Only stores the args. The request itself is started separately through
            // StartCommunicateServer.
            scCommunicateIF.setSGetStartGameDataArgs(sendArgs);
        }
        catch
        {
            Debug.Log("SetGameStartArgsでエラーが発生しました");
            return;
        }
    }

    //****************************
    //  コールバック用関数
    //****************************
    // 通信終了後の処理
    protected override void CommCallBack(bool commResult)
    {
        // On success, the server's guts, last-use guts and CP replace the local player data before
        // the switch to the Game scene. The popup then closes with true.
        try
        {
            Debug.Log("通信が終了しました 結果 : " + commResult);

            if (commResult == true)
            {
                SGetStartGameData result = scCommunicateIF.getSGetStartGameData();

                if (result.result == true)
                {
                    scServerDataShareData.playerData.user_guts = scCommunicateIF.getSGetStartGameData().retData.user_guts;
                    scServerDataShareData.playerData.user_last_use_guts = scCommunicateIF.getSGetStartGameData().retData.user_last_use_guts;
                    scServerDataShareData.playerData.user_possess_cp = scCommunicateIF.getSGetStartGameData().retData.user_possess_cp;

                    // prepareMail is also cleared here, the only place this class touches it.
                    scSceneChangeBlackBoard.prepareEquipment = false;

                    scSceneChangeBlackBoard.prepareMail = false;
                    scSceneChangeBlackBoard.cantPushMenu = false;

                    // シーンを変更する
                    ChangeScene(SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Game);

                    // ポップアップ終了処理
                    returnArgs = new List<System.Object>();
                    returnArgs.Add(true);
                    scSpecialPopup.SetCloseFlg(true, returnArgs);

                    //シーン遷移が完了したら、BGMを停止する
                    scBGMManager.StopBGM();
                }
            }
            else
            {
                // A communication failure only re-enables taps, and the popup stays open.
                scNetworkBlackBoard.cantTapButton = false;
            }
        }
        catch
        {
            Debug.LogError("CommCallBackでエラーが発生しました");
            return;
        }
    }

    /*
     * プレミアムゲームかどうかを判定する
     */
    public void JudgePremiam()
    {
        try
        {
            // Random.Range(0, 100) returns 0–99, so key 0 is a 1-in-100 chance. This method only
            // ever sets the flag to true.
            int key = UnityEngine.Random.Range(0, 100);

            // プレミアムかどうかを判定する
            if (key == 0)
            {
                scGameBlackBoard.premiumGame = true;
            }
        }
        catch
        {
            // どうでもいい情報
        }
    }

    /*
     * CP不足ポップアップのコールバック関数
     */
    public void CallBackShortage(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            // OK and YES both rebuild the args and resend the game-start request. CANCEL and NO
            // only unblock taps. Any other value just logs.
            switch (popupButton)
            {
                case PopupDefine.POPUP_BUTTON.OK:
                    {
                        // 通信用の引数をセットする
                        SetGameStartArgs();

                        // ゲームスタートの送受信処理を開始する
                        scCommunicateIF.StartCommunicateServer(actionKind, gameObject);

                        break;
                    }
                case PopupDefine.POPUP_BUTTON.YES:
                    {
                        // 通信用の引数をセットする
                        SetGameStartArgs();

                        // ゲームスタートの送受信処理を開始する
                        scCommunicateIF.StartCommunicateServer(actionKind, gameObject);

                        break;
                    }
                case PopupDefine.POPUP_BUTTON.CANCEL:
                    {
                        scNetworkBlackBoard.cantTapButton = false;
                        break;
                    }
                case PopupDefine.POPUP_BUTTON.NO:
                    {
                        scNetworkBlackBoard.cantTapButton = false;
                        break;
                    }
            }

            Debug.Log("リトライポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton);
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// Steps the attribute back by one, wrapping 0 to 4.
    /// </summary>
    public void TapLeft()
    {
        try
        {
            ChangeAttribution(-1);
        }
        catch
        {
            Debug.LogError("装備属性変更中にエラー発生");
        }
    }

    /// <summary>
    /// Steps the attribute forward by one, wrapping 4 to 0.
    /// </summary>
    public void TapRight()
    {
        try
        {
            ChangeAttribution(1);
        }
        catch
        {
            Debug.LogError("装備属性変更中にエラー発生");
        }
    }

    /// <summary>
    /// Writes the new attribute straight into the shared player data, then refreshes the name,
    /// color and icons. ChangeEquipIcon re-evaluates the Start button.
    /// </summary>
    public void ChangeAttribution(int getNum)
    {
        try
        {
            int changeTo = scServerDataShareData.playerData.user_equip_attribution;
            changeTo += getNum;

            // Any result below 0 becomes 4, and any result of 5 or more becomes 0. For example,
            // from 3, a step of +4 gives 0.
            if (changeTo < 0)
            {
                changeTo = 4;
            }
            else if (changeTo >= 5)
            {
                changeTo = 0;
            }

            scServerDataShareData.playerData.user_equip_attribution = changeTo;
            txElement.text = ConstDBValue.ATTRIBUTION_NAME[changeTo];
            attributionBackColor.color = attributionColor[changeTo];

            ChangeEquipIcon();
        }
        catch
        {
            Debug.LogError("装備属性変更中にエラー発生");
        }
    }

    /*
     * 各装備品ボタンのタップ処理
     */
    public void TapRod()
    {
        try
        {
            // Equipment kind 0. TapReel, TapLine, TapUki and TapHari pass 1 to 4, in the same
            // order as the change0 to change4 slots.
            TapChangeButton(0);
        }
        catch
        {
            Debug.LogError("装備アイコン変更中にエラー発生");
        }
    }
    public void TapReel()
    {
        try
        {
            TapChangeButton(1);
        }
        catch
        {
            Debug.LogError("装備アイコン変更中にエラー発生");
        }
    }
    public void TapLine()
    {
        try
        {
            TapChangeButton(2);
        }
        catch
        {
            Debug.LogError("装備アイコン変更中にエラー発生");
        }
    }
    public void TapUki()
    {
        try
        {
            TapChangeButton(3);
        }
        catch
        {
            Debug.LogError("装備アイコン変更中にエラー発生");
        }
    }
    public void TapHari()
    {
        try
        {
            TapChangeButton(4);
        }
        catch
        {
            Debug.LogError("装備アイコン変更中にエラー発生");
        }
    }

    /// <summary>
    /// Passes the slot kind and the current attribute to scSelectItemBlackBoard and refreshes the
    /// equipment arrays stored there. It then switches to the ItemList scene and closes this popup
    /// with false.
    /// </summary>
    public void TapChangeButton(int itemKind)
    {
        try
        {
            scSelectItemBlackBoard.ItemKindId = itemKind;

            scSelectItemBlackBoard.ItemAttribution = scServerDataShareData.playerData.user_equip_attribution;

            SetNowEquip();

            // Unlike the other exits, this one keeps prepareEquipment true, and sets cantPushMenu
            // true as well, while the item list is open.
            scSceneChangeBlackBoard.prepareEquipment = true;

            scSceneChangeBlackBoard.cantPushMenu = true;

            // シーンを変更する
            ChangeScene(scSceneChangeBlackBoard.nextSceneName, SceneDefine.SCENE_NAME.ItemList);

            // ポップアップ終了処理
            returnArgs = new List<System.Object>();
            returnArgs.Add(false);
            scSpecialPopup.SetCloseFlg(true, returnArgs);
        }
        catch
        {
            Debug.LogError("装備変更ボタン押下時の処理でエラー発生");
        }
    }

    /*
     * アイテム使用ボタンの設定
     */
    public void TapItem0()
    {
        try
        {
            // TapItem0 to TapItem4 are parameterless wrappers for TapItem with indices 0 to 4.
            TapItem(0);
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    public void TapItem1()
    {
        try
        {
            TapItem(1);
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    public void TapItem2()
    {
        try
        {
            TapItem(2);
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    public void TapItem3()
    {
        try
        {
            TapItem(3);
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    public void TapItem4()
    {
        try
        {
            TapItem(4);
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    /// <summary>
    /// Toggles one item: flips itemFlg, switches the button between the gray and white colors, and
    /// saves 0 or 1 under Use_Game_Item_&lt;n&gt; so Start can restore it next time.
    /// </summary>
    public void TapItem(int buttonNum)
    {
        try
        {
            // ボタンの色を変更する
            ColorBlock cb = items[buttonNum].colors;

            if (scGameBlackBoard.itemFlg[buttonNum] == true)
            {
                scGameBlackBoard.itemFlg[buttonNum] = false;

                cb.normalColor = normal;
                cb.highlightedColor = normal;
                items[buttonNum].colors = cb;

                PlayerPrefs.SetInt("Use_Game_Item_" + buttonNum, 0);
            }
            else
            {
                scGameBlackBoard.itemFlg[buttonNum] = true;

                cb.normalColor = selected;
                cb.highlightedColor = selected;
                items[buttonNum].colors = cb;

                PlayerPrefs.SetInt("Use_Game_Item_" + buttonNum, 1);
            }

            // 消費CPを計算する
            CalcSpentCP();

            // Runs after CalcSpentCP, so the Start button reflects the new selection at once.
            EnableStartButton();
        }
        catch
        {
            Debug.LogError("アイテム設定エラー");
        }
    }

    /// <summary>
    /// Totals ITEM_PRICE for every selected item and blocks Start only when the total exceeds the
    /// player's CP; an equal total is allowed. For example, items priced 30 and 50 against 80 CP
    /// give 80, which is not over 80, so start is allowed; against 70 CP the start is blocked.
    /// </summary>
    private int CalcSpentCP()
    {
        int spent = 0;

        for (int i = 0; i < scGameBlackBoard.itemFlg.Length; i++)
        {
            if (scGameBlackBoard.itemFlg[i] == true)
            {
                spent += GameDefine.ITEM_PRICE[i];
            }
        }

        if (spent > scServerDataShareData.playerData.user_possess_cp)
        {
            //CP不足
            cantStartWithCpOver = true;
        }
        else
        {
            //CP充足
            cantStartWithCpOver = false;
        }

        return spent;
    }
}
