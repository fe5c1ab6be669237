/*
 * Runs the player status screen: it shows name, level, area, friends, title and five gear slots
 * per attribution, and switches between the status, evolution, gender-selection and material
 * panels. Server state is read from scServerDataShareData. Pending equipment lives in
 * scSelectItemBlackBoard as two 5 by 5 grids indexed [attribution, kind]: nowEquipItem holds what
 * is equipped and afterEquipItem holds the user's edits. Start must run ObjectSetting, then
 * TapChangeMyStatus to seed the grids, then StartCharaStage and SetStatus. Each server request
 * sets commKind before StartCommunicateServer, so CommCallBack can route the reply to the gender
 * or equipment handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sc-prefixed stores, popup makers, MoveScreenObject, ChangeScene and sccessLoad are not
/// declared in this class and are used as inherited or shared state. Public Tap and Push methods
/// are entry points for UI events. Public callbacks receive popup button results by the name given
/// in each popup's sendMessageText.
/// </summary>
public class MyStatusScene : BaseScene
{
    /// <summary>
    /// Action that CallBackShortage sends when it starts a server call. CallBackSelectGenderPopup
    /// passes CHANGE_USER_GENDER directly and does not read this field. Because the field is public
    /// and serialized, the inspector can change the value.
    /// </summary>
    [EnumLabelAttribute("通信の種類")]
    public CommunicateDefine.ACTION_KIND actionKind = CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER;

    /// <summary>
    /// Records which request is in flight. It is assigned right before each StartCommunicateServer
    /// call, and CommCallBack switches on it when the reply arrives.
    /// </summary>
    public COMM_KIND commKind; //通信の種類

    /// <summary>
    /// CommCallBack handles CHANGE_GENDER and CHANGE_EQUIP; any other value falls to its default
    /// branch, which only logs an error.
    /// </summary>
    public enum COMM_KIND
    {
        [EnumLabelAttribute("キャラクター変更")]
        CHANGE_CHARA,                           // キャラクター変更
        [EnumLabelAttribute("性別変更")]
        CHANGE_GENDER,                          // 性別変更
        [EnumLabelAttribute("装備変更")]
        CHANGE_EQUIP                            // 装備変更
    }

    /// <summary>
    /// Gender picked on the selection panel: 0 from the boy button, 1 from the girl button. The
    /// field is static, so it keeps its value across instances and scene reloads, and
    /// CallBackSelectGenderPopup reads it after the popup closes.
    /// </summary>
    public static int selectGender = 0;  //性別選択の情報

    /// <summary>
    /// Set by TapChangeMyStatus after the first seeding of the equipment grids. While it is true,
    /// later calls to TapChangeMyStatus only switch panels and leave the grids untouched.
    /// </summary>
    public bool onceFlag; //SetNowEquip等があまりにも呼ばれすぎないよう 


    //マイステータスに必要な、GameObj、テキスト
    private GameObject myStatus; //マイステータス
    /// <summary>
    /// Every panel switch (TapChangeMyStatus, TapChangeEvolution, StartChangeSelectSeibetsu,
    /// TapChangeMaterialList) sets the visibility of all six of these panels through
    /// MoveScreenObject.
    /// </summary>
    private GameObject evolution; //進化
    private GameObject selectSeibetsu;  //性別選択
    private GameObject boyScrollView;  //男の子一覧
    private GameObject girlScrollView;  //女の子一覧
    private GameObject materialList;  //所持アイテム一覧

    //キャラクター関連のゲームオブジェクト
    private GameObject gmHotBoy1;
    /// <summary>
    /// Stage 1 and stage 2 evolution objects for each attribution and gender, filled by
    /// ObjectSetting and toggled by StartCharaStage according to the stage of the characters the
    /// player owns.
    /// </summary>
    private GameObject gmHotBoy2;
    private GameObject gmHotGirl1;
    private GameObject gmHotGirl2;
    private GameObject gmCuteBoy1;
    private GameObject gmCuteBoy2;
    private GameObject gmCuteGirl1;
    private GameObject gmCuteGirl2;
    private GameObject gmCharismaBoy1;
    private GameObject gmCharismaBoy2;
    private GameObject gmCharismaGirl1;
    private GameObject gmCharismaGirl2;
    private GameObject gmGeniusBoy1;
    private GameObject gmGeniusBoy2;
    private GameObject gmGeniusGirl1;
    private GameObject gmGeniusGirl2;
    private GameObject gmCoolBoy1;
    private GameObject gmCoolBoy2;
    private GameObject gmCoolGirl1;
    private GameObject gmCoolGirl2;

    //CloneItemListの匿名クラスオブジェクト
    private GameObject gmSaoButton;
    /// <summary>
    /// The five gear slot buttons in kind order 0 to 4. ReflectEquipSprite sends each of them
    /// SetSprite with the current attribution.
    /// </summary>
    private GameObject gmReelButton;
    private GameObject gmLineButton;
    private GameObject gmUkiButton;
    private GameObject gmHariButton;

    //名前、LV、エリア名、友達等の必要なテキスト
    private Text username;
    private Text levelText;
    private Text areaText;
    private Text nowFriend;
    private Text maxFriend;
    private Text saoLevel;
    private Text reelLevel;
    private Text lineLevel;
    private Text ukiLebel;
    private Text hariLevel;
    private Text titleText;
    private Text gutsShotText;
    private Text rodRushText;

    //倍率テキスト
    private Text bairitsuText;

    //キャラクターアイコン
    private Image characterIcon;

    //貢献属性
    private Image attributionBackColor;
    /// <summary>
    /// One background colour per attribution index 0 to 4, in the same order as the Hot, Cute,
    /// Charisma, Genius and Cool buttons. Any index outside 0 to 4 throws IndexOutOfRangeException.
    /// </summary>
    private Color[] attributionColor = new Color[] { new Color(0.5f, 0f, 0f), new Color(0f, 0.5f, 0f), new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0f), new Color(0f, 0f, 0.5f) };

    //立ち絵のイメージ
    private Image imBoyStanding;
    /// <summary>
    /// Targets for the boy and girl standing sprites. StartChangeSelectSeibetsu copies them from
    /// scSpriteBlackBoard after the load succeeds.
    /// </summary>
    private Image imGirlStanding;

    //シーン内で使用する、黒板
    private SelectItemBlackBoard select;

    /// <summary>
    /// Order matters here. ObjectSetting fills every field the later steps use. TapChangeMyStatus
    /// seeds the grids and resets StartPageItem before SetStatus reads it. The background colour is
    /// applied only after SetStatus may have replaced ItemAttribution with the server value.
    /// StartCharaStage and the colour lookup have no try block, so an exception there ends Start
    /// before the first-visit popup check.
    /// </summary>
    protected override void Start()
    {
        base.Start(); // ここ親

        //オブジェクトの初期化
        ObjectSetting();


        //Start時にマイステータスの状態にしておくメソッド
        TapChangeMyStatus();


        //キャラクターの初期化
        StartCharaStage();


        //Statusをセットする
        SetStatus();
        //貢献属性の初期化
        attributionBackColor.color = attributionColor[scSelectItemBlackBoard.ItemAttribution];


        //バディDBを参照するための、important_flagが立っているかどうかを検査するメソッド
        scSelectFish.PickUpFishes();

        //マイステータス初回呼び出しのためのメソッド
        if (PlayerPrefs.GetInt("FirstAccess_MyStatus") == 0)
        {

            //生成時パラメーター
            List<object> argList = new List<object>();

            //ステータスオブジェクトの作成
            SpecialPopupStatus spopupData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.FIRST_MY_STATUS, argList);

            //失敗した際は警告
            if (spopupData == null)
            {
                // Returning here skips the SetInt below, so the first-visit popup is tried again
                // on the next Start.
                Debug.LogError("作成に失敗!");
                return;
            }

            // The popup is shown without a callback: returnObject is null and the message name is
            // empty.
            spopupData.returnObject = null;
            spopupData.sendMessageText = string.Empty;
            CreateSpecialPopup(spopupData);

            // GetInt returns 0 while the key is unset, so the popup appears until this write
            // stores 1. After that it stays hidden for as long as the stored preferences keep the
            // key.
            PlayerPrefs.SetInt("FirstAccess_MyStatus", 1);
        }
    }

    //ここで各GameObj、テキストの初期化を行う
    private void ObjectSetting()
    {
        // All lookups share one try block, so the first missing object or component stops the
        // remaining assignments, leaves those fields null and only logs an error. GameObject.Find
        // returns only active objects, so each named object must be active when Start runs.
        try
        {
            //GameObj、テキストの初期化
            myStatus = GameObject.Find("MyStatus");
            evolution = GameObject.Find("Evolution");
            selectSeibetsu = GameObject.Find("SelectSeibetsu");
            boyScrollView = GameObject.Find("BoyScrollView");
            girlScrollView = GameObject.Find("GirlScrollView");
            materialList = GameObject.Find("MaterialList");
            // Transform.Find, unlike GameObject.Find, also reaches an inactive child, so
            // BlackBoard is found under Common even if it is inactive.
            select = GameObject.Find("Common").transform.Find("BlackBoard").GetComponent<SelectItemBlackBoard>();
            username = GameObject.Find("Name").GetComponent<Text>();
            levelText = GameObject.Find("LevelText").GetComponent<Text>();
            areaText = GameObject.Find("AreaText").GetComponent<Text>();
            nowFriend = GameObject.Find("NowFriend").GetComponent<Text>();
            maxFriend = GameObject.Find("MaxFriend").GetComponent<Text>();
            saoLevel = GameObject.Find("SaoLevel").GetComponent<Text>();
            reelLevel = GameObject.Find("ReelLevel").GetComponent<Text>();
            lineLevel = GameObject.Find("LineLevel").GetComponent<Text>();
            ukiLebel = GameObject.Find("UkiLevel").GetComponent<Text>();
            hariLevel = GameObject.Find("HariLevel").GetComponent<Text>();
            titleText = GameObject.Find("TitleText").GetComponent<Text>();
            gutsShotText = GameObject.Find("GutsShotText").GetComponent<Text>();
            rodRushText = GameObject.Find("RodRushText").GetComponent<Text>();
            // Names containing slashes are matched as hierarchy paths, which pins the lookup to
            // the child under Canvas/MyStatus rather than any object with that name.
            bairitsuText = GameObject.Find("Canvas/MyStatus/Tsurigu/ATKText").GetComponent<Text>();
            characterIcon = GameObject.Find("CharacterIcon").GetComponent<Image>();
            attributionBackColor = GameObject.Find("Canvas/MyStatus/AttributionColor").GetComponent<Image>();

            gmHotBoy1 = GameObject.Find("EvolutionHot1Boy");
            gmHotBoy2 = GameObject.Find("EvolutionHot2Boy");
            gmHotGirl1 = GameObject.Find("EvolutionHot1Girl");
            gmHotGirl2 = GameObject.Find("EvolutionHot2Girl");
            gmCuteBoy1 = GameObject.Find("EvolutionCute1Boy");
            gmCuteBoy2 = GameObject.Find("EvolutionCute2Boy");
            gmCuteGirl1 = GameObject.Find("EvolutionCute1Girl");
            gmCuteGirl2 = GameObject.Find("EvolutionCute2Girl");
            gmCharismaBoy1 = GameObject.Find("EvolutionCharisma1Boy");
            gmCharismaBoy2 = GameObject.Find("EvolutionCharisma2Boy");
            gmCharismaGirl1 = GameObject.Find("EvolutionCharisma1Girl");
            gmCharismaGirl2 = GameObject.Find("EvolutionCharisma2Girl");
            gmGeniusBoy1 = GameObject.Find("EvolutionGenius1Boy");
            gmGeniusBoy2 = GameObject.Find("EvolutionGenius2Boy");
            gmGeniusGirl1 = GameObject.Find("EvolutionGenius1Girl");
            gmGeniusGirl2 = GameObject.Find("EvolutionGenius2Girl");
            gmCoolBoy1 = GameObject.Find("EvolutionCool1Boy");
            gmCoolBoy2 = GameObject.Find("EvolutionCool2Boy");
            gmCoolGirl1 = GameObject.Find("EvolutionCool1Girl");
            gmCoolGirl2 = GameObject.Find("EvolutionCool2Girl");

            //各ボタンからアイテムIDを持つ匿名クラスオブジェクトを送ることができるメソッドに受け渡すのに必要なオブジェクト
            gmSaoButton = GameObject.Find("Canvas/MyStatus/Tsurigu/SaoButton");
            gmReelButton = GameObject.Find("Canvas/MyStatus/Tsurigu/ReelButton");
            gmLineButton = GameObject.Find("Canvas/MyStatus/Tsurigu/LineButton");
            gmUkiButton = GameObject.Find("Canvas/MyStatus/Tsurigu/UkiButton");
            gmHariButton = GameObject.Find("Canvas/MyStatus/Tsurigu/HariButton");

            //立ち絵のセットのために必要なイメージファイル
            imBoyStanding = GameObject.Find("Canvas/SelectSeibetsu/BoyTexture").GetComponent<Image>();
            imGirlStanding = GameObject.Find("Canvas/SelectSeibetsu/GirlTexture").GetComponent<Image>();

        }
        catch
        {
            //失敗して必要な情報を取ってこれなかった時にエラーを表示させる
            Debug.LogError("ObjectSettingでエラー発生");
        }
    }

    //マイステータスを表示状態にする
    private void TapChangeMyStatus()
    {
        // Both seeding branches run only while onceFlag is false. Coming from any scene but
        // ItemList, the grids are seeded from SearchFileData, ItemAttribution is taken from the
        // server and StartPageItem becomes 0, so SetStatus treats this as a fresh visit. Coming
        // back from ItemList, ItemAttribution and StartPageItem are left alone, so the attribution
        // chosen there survives, and ReloadEquipItemData keeps the pending picks.
        try
        {
            //表示したいGameObject 必須
            MoveScreenObject(myStatus.transform, true);

            //表示させないGameObject (必須ではない！この場合は省略してもOK)
            MoveScreenObject(evolution.transform, false);
            MoveScreenObject(materialList.transform, false);
            MoveScreenObject(selectSeibetsu.transform, false);
            MoveScreenObject(boyScrollView.transform, false);
            MoveScreenObject(girlScrollView.transform, false);


            //現在のシーンがアイテム一覧ではなく、初回の読み込み(Homeから抜けて初回)の際、dataをfalseで初期化
            if (scSceneChangeBlackBoard.nowSceneName != SceneDefine.SCENE_NAME.ItemList && !onceFlag)
            {
                //アイテム情報の初期化
                //一度配列の要素を空にする．．．2次元配列も配列であることに変わりはないので
                Array.Clear(scSelectItemBlackBoard.SetItemDataList, 0, scSelectItemBlackBoard.SetItemDataList.Length);
                // The server attribution becomes the starting selection, and StartPageItem is set
                // to 0 next so that SetStatus copies it again on its first pass.
                scSelectItemBlackBoard.ItemAttribution = scServerDataShareData.playerData.user_equip_attribution;
                scSelectItemBlackBoard.StartPageItem = 0; //スタートのページを初期化
                                                          //現在装備しているアイテムを取得する
                                                          //現在装備しているアイテムの取得
                SetNowEquip();
                //一度判定しておくことで、モードの切り替わりのない限りは、Setしないように
                onceFlag = true;
            }
            else if (scSceneChangeBlackBoard.nowSceneName == SceneDefine.SCENE_NAME.ItemList && !onceFlag)
            {

                //アイテム情報の初期化
                //一度配列の要素を空にする．．．2次元配列も配列であることに変わりはないので
                Array.Clear(scSelectItemBlackBoard.SetItemDataList, 0, scSelectItemBlackBoard.SetItemDataList.Length);

                //現在の装備しているアイテムをIDをリロード
                ReloadEquipItemData();
                Debug.Log("ReloadEquipItemdataが呼ばれました");
                onceFlag = true;
            }
        }
        catch
        {
            // A null panel left by ObjectSetting ends up here, which also skips the grid seeding
            // below the panel calls.
            Debug.LogError("MyStatusに切り替えができませんでした");
        }
    }

    //着手時に、現在着手しているアイテムを取得するメソッド
    private void SetNowEquip()
    {
        // Both grids are seeded from the current equipment, and afterEquipItem is the copy the
        // user edits afterwards. SearchFileData takes the kind first and the attribution second,
        // while the grids are indexed [attribution, kind], hence the swapped [j, i]. For example,
        // SearchFileData(0, 3) fills slot [3, 0], the kind-0 slot of attribution 3.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                scSelectItemBlackBoard.nowEquipItem[j, i] = SearchFileData(i, j);
                scSelectItemBlackBoard.afterEquipItem[j, i] = SearchFileData(i, j);
            }
        }
    }

    //戻ってきたときなどに、今の装備品を取ってくるメソッド
    private void ReloadEquipItemData()
    {
        // nowEquipItem is reread from SearchFileData. Each non-null afterEquipItem entry is
        // replaced by the itemPossessionList entry with the same item_possession_id, so picks made
        // on ItemList keep their identity but carry current values such as item_level. Null
        // entries, and entries with no match in the list, stay as they were.
        try
        {
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    //装備されていないかもしれないので、ここでは実データの入った装備を取ってくる
                    scSelectItemBlackBoard.nowEquipItem[j, i] = SearchFileData(i, j);

                    // retItem is read again on every pass. After a replacement the stored item has
                    // the same id, so further matches just assign again, and the last matching
                    // list entry wins.
                    foreach (MstItemPossession item in scServerDataShareData.itemPossessionList)
                    {
                        //終了しているデータのなかから、campに入っているデータを取得 ※装備が存在していなかった場合はnullになる
                        MstItemPossession retItem = scSelectItemBlackBoard.afterEquipItem[j, i];
                        //foreachで回し、終了したアイテムのIDと装備して終了したアイテムのIDが同じであれば
                        if (retItem != null && item.item_possession_id == retItem.item_possession_id)
                        {
                            //データを上書き
                            scSelectItemBlackBoard.afterEquipItem[j, i] = item;
                        }
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("ReloadEquipItemDataでエラーが発生");
        }
    }

    //進化状態にする
    private void TapChangeEvolution()
    {
        // Shows the evolution panel plus the scroll view for the player's gender: gender 0 shows
        // the boy list, and any other value shows the girl list.
        try
        {
            //表示させないGameObject
            MoveScreenObject(myStatus.transform, false);

            //表示したいGameObject 必須
            MoveScreenObject(evolution.transform, true);

            //表示させないGameObject (必須ではない！この場合は省略してもOK)
            MoveScreenObject(selectSeibetsu.transform, false);
            MoveScreenObject(materialList.transform, false);

            //性別判定
            if (scServerDataShareData.playerData.user_chara_gender == 0)
            {
                MoveScreenObject(boyScrollView.transform, true);
                MoveScreenObject(girlScrollView.transform, false);
            }
            else
            {
                MoveScreenObject(boyScrollView.transform, false);
                MoveScreenObject(girlScrollView.transform, true);
            }
        }
        catch
        {
            Debug.LogError("Evolutionに切り替えができませんでした");
        }
    }

    //性別選択を表示する
    private void TapChangeSelectSeibetsu()
    {
        // Switching is handed to the StartChangeSelectSeibetsu coroutine because the standing
        // sprites must be loaded before the selection panel is shown.
        try
        {
            StartCoroutine(StartChangeSelectSeibetsu());
        }
        catch
        {
            Debug.LogError("SelectSeibetsuに切り替えができませんでした");
        }
    }

    //性別選択を表示する
    private IEnumerator StartChangeSelectSeibetsu()
    {
        // sccessLoad is reset to true before the load, so a false value afterwards reflects only
        // this load. On failure the error popup is shown and the panels stay as they were. On
        // success the sprites are assigned before the panel switch, so the panel appears with the
        // freshly loaded images.
        Debug.Log("startchangegender");
        //ローカル画像の取得
        sccessLoad = true;
        yield return StartCoroutine(LoadCharaStandingGenderSprite(scServerDataShareData.playerData.user_chara_id));

        if (!sccessLoad)
        {
            DispLoadErrorGoTitlePopup();
            yield break;
        }

        //絵の割り当て
        imBoyStanding.sprite = scSpriteBlackBoard.character_boy_standing;
        imGirlStanding.sprite = scSpriteBlackBoard.character_girl_standing;

        //表示したいGameObject 必須
        MoveScreenObject(myStatus.transform, false);
        MoveScreenObject(evolution.transform, false);
        MoveScreenObject(materialList.transform, false);
        MoveScreenObject(selectSeibetsu.transform, true);
        MoveScreenObject(boyScrollView.transform, false);
        MoveScreenObject(girlScrollView.transform, false);
    }

    //素材一覧を表示する
    private void TapChangeMaterialList()
    {
        try
        {
            //表示させないGameObject
            MoveScreenObject(myStatus.transform, false);
            MoveScreenObject(evolution.transform, false);

            //表示したいGameObject 必須
            MoveScreenObject(materialList.transform, true);

            //表示させないGameObject (必須ではない！この場合は省略してもOK)
            MoveScreenObject(selectSeibetsu.transform, false);
            MoveScreenObject(boyScrollView.transform, false);
            MoveScreenObject(girlScrollView.transform, false);


            // SendMessage calls UpdMaterialCount on any component of materialList that defines it.
            // With the default options, Unity logs an error when no receiver exists.
            materialList.SendMessage("UpdMaterialCount");

        }
        catch
        {
            Debug.LogError("MaterialListに切り替えができませんでした");
        }
    }

    //TapBackTitleで遷移する前に確認ポップアップを出すかどうか裁く
    private void TapChangeHome()
    {
        // Decides whether leaving needs confirmation. popFlag is set by any [attribution, kind]
        // slot where nowEquipItem and afterEquipItem differ under !=, or by an ItemAttribution
        // different from the server's user_equip_attribution. For example, picking a new kind-0
        // item under attribution 2 changes slot [2, 0] and triggers the popup, while pressing Hot
        // with the server attribution already 0 and no slot changes goes straight to ChangeHome.
        try
        {
            bool popFlag = false;
            //装備が変更されているかどうか確かめるメソッド
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (scSelectItemBlackBoard.nowEquipItem[i, j] != scSelectItemBlackBoard.afterEquipItem[i, j])
                    {
                        popFlag = true;
                        // This break only leaves the inner loop; the popFlag check below ends the
                        // outer one.
                        break;
                    }
                }
                //確かめるメソッドが一つでも反応した場合はすでにポップアップを出すことが確定しているのでループを抜ける
                if (popFlag) break;
            }

            // 属性が変わっていた場合
            if (scServerDataShareData.playerData.user_equip_attribution != scSelectItemBlackBoard.ItemAttribution)
            {
                popFlag = true;
            }

            //装備が変更されているかされていないかで場合分け
            if (popFlag)
            {
                //装備変更があるため遷移時にポップアップを出す
                PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.CHANGE_ITEM_BACK);

                //失敗した際は警告
                if (popupData == null)
                {
                    Debug.LogError("作成に失敗!");
                    return;
                }

                // Names CallbackChangeEquipPopup on this object as the receiver of the button
                // result, so renaming that method means updating this string.
                popupData.returnObject = gameObject;
                popupData.sendMessageText = "CallbackChangeEquipPopup";
                CreatePopup(popupData);
            }
            else
            {
                //装備変更がないのでそのまま遷移する
                ChangeHome();
            }
        }
        catch
        {
            Debug.LogError("Homeに切り替えができませんでした");
        }
    }

    //HomeへのTapBackの際のポップアップに対するコールバック関数
    public void CallbackChangeEquipPopup(PopupDefine.POPUP_BUTTON popupButton)
    {
        // OK and YES both leave for Home without sending the pending changes to the server. CANCEL
        // and NO keep the user on this screen with the edits still in the grids.
        try
        {
            switch (popupButton)
            {
                case PopupDefine.POPUP_BUTTON.OK:
                    ChangeHome();
                    break;
                case PopupDefine.POPUP_BUTTON.YES:
                    ChangeHome();
                    break;
                case PopupDefine.POPUP_BUTTON.CANCEL:
                    break;
                case PopupDefine.POPUP_BUTTON.NO:
                    break;
            }
        }
        catch
        {
            Debug.LogError("CallbackChangeEquipPopupでエラーが発生しました!");
        }
    }

    /// <summary>
    /// Resets StartPageItem to 0 and clears every element of SetItemDataList before the scene
    /// change, so leftover page and list state does not carry into the next visit.
    /// </summary>
    private void ChangeHome()
    {
        //ホームに戻ること事態はここで確定しているので，手続きを終えて戻る
        try
        {
            //装備の属性情報の遷移がなかった場合は初期化しておく．．．
            scSelectItemBlackBoard.StartPageItem = 0;
            //canvasにメインスタンプをセットしないとき用に一度要素を空にする
            Array.Clear(scSelectItemBlackBoard.SetItemDataList, 0, scSelectItemBlackBoard.SetItemDataList.Length);

            //遷移完了
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.Home);
        }
        catch
        {
            Debug.LogError("何か起きました!");
        }
    }

    //キャラクター状態としてセットするポップアップをだす
    private void TapSetButton()
    {
        // Only opens the confirmation popup. Its callback, CallBackShortageOk, takes no action for
        // any button.
        try
        {
            SetCharacterPopup();
        }
        catch
        {
            Debug.Log("TapSetButtonでエラーが発生しました");
        }
    }

    //ステータスをセットするメソッド
    private void SetStatus()
    {
        // Refreshes the status panel texts from scServerDataShareData and the black boards. All
        // steps share one try, so an exception stops the fields after it. The title lookup comes
        // last, so a character missing from the master table leaves only the title unchanged.
        try
        {
            //ユーザーネームのセット
            username.text = scServerDataShareData.playerData.user_name;

            //LvをcharaPossesionListから引っ張ってきて表示させる
            int userLevel = 0;
            //引っ張って来る
            MstCharaPossesion charaLevel = scServerDataShareData.charaPossessionList.Find(key => key.chara_id == scServerDataShareData.playerData.user_chara_id);

            // Level stays 0 when the player's current character is not in charaPossessionList.
            if (charaLevel != null)
            {
                userLevel = charaLevel.chara_level;
            }
            //セット
            levelText.text = userLevel.ToString();



            //エリアテキストをセットする
            areaText.text = SetAreaName();

            //アイテムデータのセット ※Itemlist→Myと着た場合に変更後の属性になって欲しいので、条件判定をつけて変更を加えました
            if (scSelectItemBlackBoard.StartPageItem == 0)
            {
                // On the first pass (StartPageItem 0), the server attribution is copied and
                // StartPageItem becomes 1. Later passes, such as after ItemList or TapAutoEquip,
                // keep whatever ItemAttribution is currently set.
                scSelectItemBlackBoard.ItemAttribution = scServerDataShareData.playerData.user_equip_attribution;
                SetItemData(scSelectItemBlackBoard.ItemAttribution);
                //初回をオフにする
                scSelectItemBlackBoard.StartPageItem = 1;
            }
            else
            {
                //セットする
                SetItemData(scSelectItemBlackBoard.ItemAttribution);
            }

            //フレンドのセット
            if (scServerDataShareData.friendList != null)
            {
                // A null friend list and an empty one both show 0.
                if (scServerDataShareData.friendList.Count != 0)
                {
                    nowFriend.text = scServerDataShareData.friendList.Count.ToString();
                }
                else
                {
                    nowFriend.text = "0";
                }
            }
            else
            {
                nowFriend.text = "0";
            }
            //フレンド上限目のセット
            maxFriend.text = scServerDataShareData.playerData.user_friend_limit.ToString();


            //キャラクターアイコンのセット
            if (scServerDataShareData.playerData.user_chara_gender == 0)
            {
                //男
                characterIcon.sprite = scSpriteBlackBoard.character_sprites_boy[scServerDataShareData.playerData.user_chara_id];
            }
            else
            {
                //女
                characterIcon.sprite = scSpriteBlackBoard.character_sprites_girl[scServerDataShareData.playerData.user_chara_id];
            }

            //タイトルのセット
            int stage = scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == scServerDataShareData.playerData.user_chara_id).chara_stage;
            // chara_stage from the character master selects the entry in CHARACTER_TITLE. If Find
            // returns null, the .chara_stage access on the line above throws
            // NullReferenceException, which the catch below handles.
            titleText.text = ConstDBValue.CHARACTER_TITLE[stage];
        }
        catch
        {
            Debug.Log("SetStatusでエラーが発生しました");
        }
    }

    //エリアテキストを判別して戻すメソッド
    private string SetAreaName()
    {

        // Any exception, such as a user_area outside the range of AREA_NAME, makes this method
        // return null instead of throwing.
        try
        {
            return ConstDBValue.AREA_NAME[scServerDataShareData.playerData.user_area];
        }
        catch
        {
            return null;
        }
    }

    //アイテム情報のレベルをインデックスから取ってきて表示させる
    //第2変数はAtttibution
    private void SetItemData(int attributionId)
    {
        // Reads the five slots afterEquipItem[attributionId, 0..4], one per level text in kind
        // order 0 to 4, and shows each slot's item_level or "-" when the slot is empty. It then
        // sums CalcBairitsu over the same slots: slots worth 1.5 and 0.5 with the rest worth 0
        // give "x2". attributionId must be 0 to 4; any other value throws on the first index, and
        // the catch leaves every text as it was.
        try
        {
            //Itemの詳細
            //サオ
            if (scSelectItemBlackBoard.afterEquipItem[attributionId, 0] != null)
            {
                saoLevel.text = scSelectItemBlackBoard.afterEquipItem[attributionId, 0].item_level.ToString();
            }
            else
            {
                saoLevel.text = "-";
            }

            //リール
            if (scSelectItemBlackBoard.afterEquipItem[attributionId, 1] != null)
            {
                reelLevel.text = scSelectItemBlackBoard.afterEquipItem[attributionId, 1].item_level.ToString();
            }
            else
            {
                reelLevel.text = "-";
            }

            //ライン
            if (scSelectItemBlackBoard.afterEquipItem[attributionId, 2] != null)
            {
                lineLevel.text = scSelectItemBlackBoard.afterEquipItem[attributionId, 2].item_level.ToString();
            }
            else
            {
                lineLevel.text = "-";
            }

            //ウキ
            if (scSelectItemBlackBoard.afterEquipItem[attributionId, 3] != null)
            {
                ukiLebel.text = scSelectItemBlackBoard.afterEquipItem[attributionId, 3].item_level.ToString();
            }
            else
            {
                ukiLebel.text = "-";
            }

            //針
            if (scSelectItemBlackBoard.afterEquipItem[attributionId, 4] != null)
            {
                hariLevel.text = scSelectItemBlackBoard.afterEquipItem[attributionId, 4].item_level.ToString();
            }
            else
            {
                hariLevel.text = "-";
            }

            //各アイテムの倍率を詳細の下に書式表示
            float userBairitsu = 0f;

            // Empty slots are passed to CalcBairitsu as null along with the filled ones.
            for (int i = 0; i < 5; i++)
            {
                userBairitsu += CalcBairitsu(scSelectItemBlackBoard.afterEquipItem[attributionId, i]);
            }
            bairitsuText.text = "x" + userBairitsu.ToString();

            //ソケットに立ち絵を設定する処理
            ReflectEquipSprite(attributionId);

            //ロッドラッシュとガッツショット
            SetGutsShot();
            // SetGutsShot depends only on the player's character, so only SetRodRush takes the
            // attribution.
            SetRodRush(attributionId);
        }
        catch
        {
            Debug.Log("SetItemDataでエラーが発生しました");
        }
    }

    //詳細のところに立ち絵を反映する処理
    void ReflectEquipSprite(int attributionId)
    {
        // Each of the five slot buttons receives SetSprite with the attribution index; the
        // handlers live on those button objects.
        gmSaoButton.SendMessage("SetSprite", attributionId);
        gmReelButton.SendMessage("SetSprite", attributionId);
        gmLineButton.SendMessage("SetSprite", attributionId);
        gmUkiButton.SendMessage("SetSprite", attributionId);
        gmHariButton.SendMessage("SetSprite", attributionId);
    }

    //竿でセットしているロッドラッシュのデータをセットする
    private void SetRodRush(int attributionId)
    {
        // Text outcomes: "-" for an empty kind-0 slot, for an item missing from the item master,
        // or for a skill id with no special record. "なし" appears only when item_skill_id is
        // negative. A skill id of 0 is looked up like any other, unlike SetGutsShot, where 0 means
        // none.
        try
        {
            //今装備している竿を取得する．．．
            MstItemPossession currentRod = scSelectItemBlackBoard.afterEquipItem[attributionId, 0];

            //現在何も竿を装備していない場合はここで戻す．．．
            if (currentRod == null)
            {
                Debug.LogWarning("装備しているアイテムが存在していません!");
                rodRushText.text = "-";
                return;
            }

            //装備している竿がマスタ上に存在するか確認し，作られていない場合はエラーを贈ります．．．
            MstItem item = scMasterTable.getMstItemTable().recs.Find(
                key => key.item_kind_id == currentRod.item_kind_id && key.item_id == currentRod.item_id);

            if (item == null)
            {
                Debug.LogError("装備しているアイテムがマスタ上に存在しません!");
                rodRushText.text = "-";
                return;
            }

            //ヨットの値がスキルIDとなっているため，ここでロッドラッシュのIDを取得する...
            int rodrushId = item.item_skill_id;

            //スキルIDが 0 未満のばあい，強制終了...
            if (0 > rodrushId)
            {
                Debug.LogWarning("竿のロッドラッシュIDがなしとなっています!");
                rodRushText.text = "なし";
                return;
            }

            //スキルマスタからデータを探す...
            MstSpecial special = scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == rodrushId);

            if (special == null)
            {
                Debug.LogError("該当するロッドラッシュのデータが見つかりません!");
                rodRushText.text = "-";
                return;
            }

            //テキストにセットしていく...
            rodRushText.text = special.special_name;

        }
        catch
        {
            Debug.LogError("SetGutsShotでエラーが発生しました");
        }
    }

    //ガッツショットの情報をテキストに反映するためのメソッド
    private void SetGutsShot()
    {
        // Uses chara_special_id of the player's current character. An id of 0, a missing special
        // record or a missing character all show "なし". Lookups are repeated rather than stored, so
        // the master tables are searched up to four times.
        try
        {
            int userCharaId = scServerDataShareData.playerData.user_chara_id;

            if (scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == userCharaId) != null)
            {
                int gutsShotId = scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == userCharaId).chara_special_id;

                if (gutsShotId != 0 && scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == gutsShotId) != null)
                {
                    gutsShotText.text = scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == gutsShotId).special_name;
                }
                else
                {
                    //IDが0、またはスキルが見つからなければ、ガッツショットがないと判定し、なしと表示
                    gutsShotText.text = "なし";
                }
            }
            else
            {
                gutsShotText.text = "なし";
            }
        }
        catch
        {
            Debug.LogError("SetRodRushでエラーが発生しました");
        }
    }

    //レベルを各IDから取ってくる
    private int SearchLevel(int level, int attributionId)
    {
        // Returns the item_level of SearchFileData(kind, attribution), calling it twice. It
        // returns 0 when that call gives null or throws.
        try
        {
            if (SearchFileData(level, attributionId) != null)
            {
                int nowLevel = SearchFileData(level, attributionId).item_level;
                return nowLevel;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    //名前を装備ItemKindIDから引っ張ってくる
    private string SearchItemName(int saved_Kind_Id, int AttributionId)
    {
        // Returns the master item_name, or null when SearchMasterData finds nothing. The bare
        // throw rethrows any exception with its original stack trace.
        try
        {

            if (SearchMasterData(saved_Kind_Id, AttributionId) != null)
            {
                string name = SearchMasterData(saved_Kind_Id, AttributionId).item_name;
                return name;
            }

            return null;
        }
        catch
        {
            throw;
        }
    }

    //自己紹介ボタンを押したときのポップアップ処理
    public void PushSelfButton()
    {
        try
        {
            // MakeData receives null arguments here, whereas Start passes an empty list for its
            // popup.
            SpecialPopupStatus spopupData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.SELF_POPUP, null);

            if (spopupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            spopupData.returnObject = null;
            spopupData.sendMessageText = string.Empty;
            CreateSpecialPopup(spopupData);
        }
        catch
        {
            Debug.LogError("PushSelfButtonにてエラー発生!");
        }
    }

    //Myステの装備を押したときの処理 まずはやすりに飛ぶ
    public void PushItemButton()
    {
        try
        {
            // Kind id 5 lies outside the 0 to 4 that the five gear buttons store. It is left on
            // the black board for the next scene.
            select.ItemKindId = 5;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("PushSelfButtonにてエラー発生!");
        }
    }

    //キャラクターをセットするときの確認ポップアップ
    public void SetCharacterPopup()
    {
        try
        {
            // The popup's reply goes to CallBackShortageOk.
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SET_CHARACTER);

            //失敗した際は警告
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            popupData.returnObject = gameObject;
            popupData.sendMessageText = "CallBackShortageOk";
            CreatePopup(popupData);
        }
        catch
        {
            Debug.LogError("SetCharacterPopuでエラーが発生しました");
        }

    }

    public void CallBackShortageOk(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            switch (popupButton)
            {
                // OK and every other button end here without any action.
                case PopupDefine.POPUP_BUTTON.OK:
                    break;
            }
        }
        catch
        {
        }
    }

    //性別変更のコールバック
    public void CallBackShortage(PopupDefine.POPUP_BUTTON popupButton)
    {
        // OK and YES both stage the request with SendChangeGender, record CHANGE_GENDER, then
        // start the call with the actionKind field. Staging must come before
        // StartCommunicateServer: the request uses the staged args, and the reply is routed by
        // commKind. CANCEL and NO do nothing apart from the log lines below.
        try
        {
            switch (popupButton)
            {
                case PopupDefine.POPUP_BUTTON.OK:
                    SendChangeGender();
                    commKind = COMM_KIND.CHANGE_GENDER;
                    scCommunicateIF.StartCommunicateServer(actionKind, this.gameObject);
                    break;
                case PopupDefine.POPUP_BUTTON.YES:
                    SendChangeGender();
                    commKind = COMM_KIND.CHANGE_GENDER;
                    scCommunicateIF.StartCommunicateServer(actionKind, this.gameObject);
                    break;
                case PopupDefine.POPUP_BUTTON.CANCEL:
                    break;
                case PopupDefine.POPUP_BUTTON.NO:
                    break;
            }

            //デバッグ用にポップアップで何が押されたか表示しています...
            Debug.Log("リトライポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton.ToString());
        }
        catch
        {
        }
    }

    //性別変更を押したときの確認ポップアップ
    public void SetSelectGenderPopup()
    {
        try
        {
            // The popup's reply goes to CallBackSelectGenderPopup, which reads selectGender.
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SELECT_GENDER);

            //失敗した際は警告
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            popupData.returnObject = gameObject;
            popupData.sendMessageText = "CallBackSelectGenderPopup";
            CreatePopup(popupData);
        }
        catch
        {
            Debug.LogError("SetCharacterPopuでエラーが発生しました");
        }

    }

    //性別選択ポップアップに対する処理
    public void CallBackSelectGenderPopup(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            // Only YES, and only with a selectGender different from the current gender, does
            // anything. The cost threshold is 10000 cp: with user_possess_cp 9999 the shortage
            // popup opens, and with 10000 the change request starts directly. Unlike
            // CallBackShortage, this path always sends CHANGE_USER_GENDER rather than the
            // actionKind field.
            switch (popupButton)
            {
                case PopupDefine.POPUP_BUTTON.YES:
                    //選択された性別と現在キャラクターが持っている性別が異なっていたら処理を走らせる
                    if (selectGender != scServerDataShareData.playerData.user_chara_gender)
                    {
                        //残高が足りていない時は、不足ポップアップを出す
                        if (scServerDataShareData.playerData.user_possess_cp < 10000)
                        {
                            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SHORTAGE_CP);

                            //失敗した際は警告
                            if (popupData == null)
                            {
                                Debug.LogError("作成に失敗!");
                                return;
                            }

                            // The shortage popup's reply goes to CallBackShortageChangeGender.
                            popupData.returnObject = gameObject;
                            popupData.sendMessageText = "CallBackShortageChangeGender";
                            CreatePopup(popupData);

                        }
                        else
                        {
                            SendChangeGender();
                            commKind = COMM_KIND.CHANGE_GENDER;
                            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER, this.gameObject);

                        }

                    }
                    break;
                case PopupDefine.POPUP_BUTTON.NO:
                    break;
            }
        }
        catch
        {
        }
    }

    public void CallBackShortageChangeGender(PopupDefine.POPUP_BUTTON popupButton)
    {
    }

    //ホット属性を選択
    public void TapHotButton()
    {
        // The attribution buttons map 0 Hot, 1 Cute, 2 Charisma, 3 Genius and 4 Cool. Each one
        // writes its index to select.ItemAttribution, recolours the background from
        // attributionColor and redraws the gear panel for that attribution's row of the grids.
        try
        {
            select.ItemAttribution = 0;
            attributionBackColor.color = attributionColor[0];
            SetItemData(0);
        }
        catch
        {
            Debug.LogError("TapHotButtonでエラーが発生しました");
        }
    }

    //キュート属性を選択
    public void TapCuteButton()
    {
        try
        {
            select.ItemAttribution = 1;
            attributionBackColor.color = attributionColor[1];
            SetItemData(1);
        }
        catch
        {
            Debug.LogError("TapCuteButtonでエラーが発生しました");
        }
    }

    //カリスマ属性を選択
    public void TapCharismaButton()
    {
        try
        {
            select.ItemAttribution = 2;
            attributionBackColor.color = attributionColor[2];
            SetItemData(2);
        }
        catch
        {
            Debug.LogError("TapCharismaButtonでエラーが発生しました");
        }
    }

    //ジーニアス属性を選択
    public void TapGeniusButton()
    {
        try
        {
            select.ItemAttribution = 3;
            attributionBackColor.color = attributionColor[3];
            SetItemData(3);
        }
        catch
        {
            Debug.LogError("TapGeniusButtonでエラーが発生しました");
        }

    }

    //クール属性を選択
    public void TapCoolButton()
    {
        try
        {
            select.ItemAttribution = 4;
            attributionBackColor.color = attributionColor[4];
            SetItemData(4);
        }
        catch
        {
            Debug.LogError("TapCoolButtonでエラーが発生しました");
        }
    }

    //サオを選択したときの処理
    public void TapSaoButton()
    {
        try
        {
            // Each gear button stores its kind id on select before switching to ItemList: 0 here,
            // then 1 to 4 for reel, line, uki and hari. The kind is therefore on the black board
            // when ItemList starts.
            select.ItemKindId = 0;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("TapSaoButtonでエラーが発生しました");
        }
    }

    //リールを選択したときの処理
    public void TapReelButton()
    {
        try
        {
            select.ItemKindId = 1;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("TapReelButtonでエラーが発生しました");
        }
    }

    //ラインを選択したときの処理
    public void TapLineButton()
    {
        try
        {
            select.ItemKindId = 2;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("TapLineButtonでエラーが発生しました");
        }
    }

    //ウキを選択したときの処理
    public void TapUkiButton()
    {
        try
        {
            select.ItemKindId = 3;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("TapUkiButtonでエラーが発生しました");
        }
    }

    //針を選択したときの処理
    public void TapHariButton()
    {
        try
        {
            select.ItemKindId = 4;
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.ItemList);
        }
        catch
        {
            Debug.LogError("TapHariButtonでエラーが発生しました");
        }
    }

    //所持アイテムを見て、倍率が一番高いアイテムを識別し、変更後アイテムにセット
    public void TapAutoEquip()
    {
        // For each kind 0 to 4, gathers possessions with item_state 1 or 2 and keeps those whose
        // master item_attribution equals the current attribution. It then picks the one with the
        // highest CalcBairitsu, where ties keep the earlier item: for multipliers 0.1, 0.3, 0.3
        // the item at index 1 wins. The picks are written to all five slots of afterEquipItem for
        // that attribution, and SetStatus redraws the panel. Exceptions are swallowed silently.
        try
        {
            //現在装備中の属性 ホットの場合は0
            int currentAttribution = select.ItemAttribution;

            // Holds the chosen item_possession_id for each kind. Kinds with no pick keep the
            // default 0, so the final loop stores whatever Find returns for id 0 in those slots,
            // which is null when no possession has that id.
            int[] saveIndex = new int[5];

            //アイテムをidごとに調べる：サオ、リール、ライン、ウキ、針
            for (int idIndex = 0; idIndex < 5; idIndex++)
            {
                //アイテムを所持しているかどうか
                List<MstItemPossession> equipItem = scServerDataShareData.itemPossessionList.FindAll(key => key.item_kind_id == idIndex && (key.item_state == 1 || key.item_state == 2));

                if (equipItem.Count == 0)
                {
                    Debug.Log("kindid" + idIndex + "のアイテムを1つも所持していません!");
                    continue;
                }

                //1つの属性のアイテムだけをkind idに対してバケットに入れる

                //ここに竿のバケットを作る，．．．
                List<MstItemPossession> sabiki_item = new List<MstItemPossession>();

                // The Find predicate captures idIndex and runs immediately, so it always filters
                // on the current kind.
                for (int i = 0; i < equipItem.Count; i++)
                {
                    //装備可能となっているアイテムか検査する...
                    int itemId = equipItem[i].item_id;

                    //各アイテムが装備可能なデータを取得する...
                    MstItem item = scMasterTable.getMstItemTable().recs.Find(
                        key => key.item_id == itemId && key.item_kind_id == idIndex);

                    //マスタでデータが存在し，かつ属性が着手と同じであるかを確認する...
                    if (item != null && item.item_attribution == currentAttribution)
                    {
                        //条件を満たしていたデータをリストに突っ込む
                        sabiki_item.Add(equipItem[i]);
                    }
                }

                //属性と着手が同じなアイテムで，倍率が一番高いアイテムをインデックスを保存しておく
                //最大値
                int maxIndex = -1;
                // Starting at 0.1 means an item must beat 0.1 to be chosen. If none does, maxIndex
                // stays -1 and the kind is skipped.
                float maxBairitsu = 0.1f;
                float tempBairitsu = 0;
                for (int i = 0; i < sabiki_item.Count; i++)
                {
                    tempBairitsu = CalcBairitsu(sabiki_item[i]);
                    Debug.Log("  " + sabiki_item[i].item_possession_id + "の倍率は" + tempBairitsu);
                    if (tempBairitsu > maxBairitsu)
                    {
                        Debug.Log("先ほどの記録より値が大きいため,更新します!");
                        maxIndex = i;
                        maxBairitsu = tempBairitsu;
                    }
                }
                //アイテムがないことを保険
                if (maxIndex == -1) continue;
                saveIndex[idIndex] = sabiki_item[maxIndex].item_possession_id;
                Debug.Log(idIndex + "番目のアイテムは" + sabiki_item[maxIndex].item_possession_id + "が選択されました(倍率 : " + maxBairitsu + ")");
            }

            //保存したIndexから、必要な情報をひっぱってくる。
            for (int i = 0; i < 5; i++)
            {
                scSelectItemBlackBoard.afterEquipItem[currentAttribution, i] = scServerDataShareData.itemPossessionList.Find(key => key.item_possession_id == saveIndex[i]);
            }

            //主に詳細をリロードするためにしたかったので
            SetStatus();
        }
        catch
        {
        }
    }

    //キャラクターのステージチェックをするメソッド
    private void StartCharaStage()
    {
        // For each owned character, its master stage and attribution decide which evolution
        // objects show. Stage 2 shows the 2 pair and hides the 1 pair, stage 0 does the reverse,
        // and any other stage leaves them as they are. When several owned characters share an
        // attribution, the last one in charaPossessionList decides.
        for (int i = 0; i < scServerDataShareData.charaPossessionList.Count; i++)
        {
            // Each character is looked up twice. A chara_id absent from the master table makes
            // Find return null, and the property access then throws out of Start, because this
            // method has no try.
            int userStage = scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == scServerDataShareData.charaPossessionList[i].chara_id).chara_stage;
            int attribution = scMasterTable.getMstCharacterTable().recs.Find(key => key.chara_id == scServerDataShareData.charaPossessionList[i].chara_id).chara_attribution;

            if (userStage == 2)
            {
                switch (attribution)
                {
                    case 0:
                        gmHotBoy1.SetActive(false);
                        gmHotGirl1.SetActive(false);
                        gmHotBoy2.SetActive(true);
                        gmHotGirl2.SetActive(true);
                        break;
                    case 1:
                        gmCuteBoy1.SetActive(false);
                        gmCuteGirl1.SetActive(false);
                        gmCuteBoy2.SetActive(true);
                        gmCuteGirl2.SetActive(true);
                        break;
                    case 2:
                        gmCharismaBoy1.SetActive(false);
                        gmCharismaGirl1.SetActive(false);
                        gmCharismaBoy2.SetActive(true);
                        gmCharismaGirl2.SetActive(true);
                        break;
                    case 3:
                        gmGeniusBoy1.SetActive(false);
                        gmGeniusGirl1.SetActive(false);
                        gmGeniusBoy2.SetActive(true);
                        gmGeniusGirl2.SetActive(true);
                        break;
                    case 4:
                        gmCoolBoy1.SetActive(false);
                        gmCoolGirl1.SetActive(false);
                        gmCoolBoy2.SetActive(true);
                        gmCoolGirl2.SetActive(true);
                        break;
                }

            }
            else if (userStage == 0)
            {
                switch (attribution)
                {
                    case 0:
                        gmHotBoy1.SetActive(true);
                        gmHotGirl1.SetActive(true);
                        gmHotBoy2.SetActive(false);
                        gmHotGirl2.SetActive(false);
                        break;
                    case 1:
                        gmCuteBoy1.SetActive(true);
                        gmCuteGirl1.SetActive(true);
                        gmCuteBoy2.SetActive(false);
                        gmCuteGirl2.SetActive(false);
                        break;
                    case 2:
                        gmCharismaBoy1.SetActive(true);
                        gmCharismaGirl1.SetActive(true);
                        gmCharismaBoy2.SetActive(false);
                        gmCharismaGirl2.SetActive(false);
                        break;
                    case 3:
                        gmGeniusBoy1.SetActive(true);
                        gmGeniusGirl1.SetActive(true);
                        gmGeniusBoy2.SetActive(false);
                        gmGeniusGirl2.SetActive(false);
                        break;
                    case 4:
                        gmCoolBoy1.SetActive(true);
                        gmCoolGirl1.SetActive(true);
                        gmCoolBoy2.SetActive(false);
                        gmCoolGirl2.SetActive(false);
                        break;
                }

            }
        }
    }

    //男の性別選択ボックス
    public void TapSelectBoyButton()
    {
        // selectGender is set before the comparison so that CallBackSelectGenderPopup can read it.
        // Picking the gender already held just opens the evolution panel.
        try
        {
            //要素だけボーイにしとけば使いまわす
            selectGender = 0;

            //性別が異なっている場合はポップアップを出す
            if (scServerDataShareData.playerData.user_chara_gender != selectGender)
            {
                SetSelectGenderPopup();
            }
            //異なっていないならばそのまま，進化へ
            else
            {
                TapChangeEvolution();
            }
        }
        catch
        {
            Debug.Log("TapSelectBoyButtonでエラーが発生しました");
        }

    }

    //女の性別選択ボックス
    public void TapSelectGirlButton()
    {
        // Mirrors TapSelectBoyButton with selectGender 1.
        try
        {
            //要素だけガールにしとけば使いまわす
            selectGender = 1;

            //性別が異なっている場合はポップアップを出す
            if (scServerDataShareData.playerData.user_chara_gender != selectGender)
            {
                SetSelectGenderPopup();
            }
            //異なっていないならばそのまま，進化へ
            else
            {
                TapChangeEvolution();
            }
        }
        catch
        {
            Debug.Log("TapSelectGirlButtonでエラーが発生しました");
        }
    }

    //MyRodセットを押したされたときにサーバーと通信し、情報を受け取る
    public void TapMyRodSetButton()
    {
        // Builds the change list by walking every [attribution, kind] slot. Slots empty in both
        // grids are skipped. A slot empty on only one side gets a placeholder possession with id
        // -1, written into the black board grid itself. Each slot whose ids differ adds
        // "now_after", joined by commas: one slot going from 12 to 30 plus an empty slot given 7
        // yields "12_30,-1_7".
        string changeData = string.Empty;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                //nullの場合はidを-1に
                if (scSelectItemBlackBoard.nowEquipItem[i, j] == null && scSelectItemBlackBoard.afterEquipItem[i, j] == null) continue;
                if (scSelectItemBlackBoard.nowEquipItem[i, j] == null)
                {
                    scSelectItemBlackBoard.nowEquipItem[i, j] = new MstItemPossession();
                    scSelectItemBlackBoard.nowEquipItem[i, j].item_possession_id = -1;
                }
                if (scSelectItemBlackBoard.afterEquipItem[i, j] == null)
                {
                    scSelectItemBlackBoard.afterEquipItem[i, j] = new MstItemPossession();
                    scSelectItemBlackBoard.afterEquipItem[i, j].item_possession_id = -1;
                }

                //変更前と変更後の装備が違うならばすべて保存
                if (scSelectItemBlackBoard.nowEquipItem[i, j].item_possession_id !=
                    scSelectItemBlackBoard.afterEquipItem[i, j].item_possession_id)
                {
                    //複数変更時はデータを「,」で区切り、更新前と変更後は「_」で区切る
                    if (!string.IsNullOrEmpty(changeData))
                    {
                        changeData += ",";
                    }

                    changeData += scSelectItemBlackBoard.nowEquipItem[i, j].item_possession_id.ToString();
                    changeData += "_";
                    changeData += scSelectItemBlackBoard.afterEquipItem[i, j].item_possession_id.ToString();
                }
            }
        }

        // Sends a request when any slot changed or the attribution differs from the server's;
        // otherwise it returns Home directly without a request.
        if (!string.IsNullOrEmpty(changeData) || scServerDataShareData.playerData.user_equip_attribution != scSelectItemBlackBoard.ItemAttribution)
        {
            //送るデータの整理
            SChangeEquipArgs changeEquipArgs = new SChangeEquipArgs();
            changeEquipArgs.change_item_data = changeData;
            changeEquipArgs.change_attribution = scSelectItemBlackBoard.ItemAttribution;
            changeEquipArgs.user_id = PlayerPrefs.GetString("Setting_UserId");

            // user_equip_id comes from the kind-0 slot of the chosen attribution. When that slot
            // is null or holds the -1 placeholder set above, the server's current user_equip_id is
            // sent instead.
            if (scSelectItemBlackBoard.afterEquipItem[scSelectItemBlackBoard.ItemAttribution, 0] == null || scSelectItemBlackBoard.afterEquipItem[scSelectItemBlackBoard.ItemAttribution, 0].item_possession_id == -1)
            {
                changeEquipArgs.user_equip_id = scServerDataShareData.playerData.user_equip_id;
            }
            else
            {
                changeEquipArgs.user_equip_id = scSelectItemBlackBoard.afterEquipItem[scSelectItemBlackBoard.ItemAttribution, 0].item_id;
            }

            // The args are staged and commKind is set before StartCommunicateServer, so
            // CommCallBack routes the reply to CommCallBackEquip.
            scCommunicateIF.setSChangeEquipArgs(changeEquipArgs);
            commKind = COMM_KIND.CHANGE_EQUIP;
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.CHANGE_ITEM, gameObject);
        }
        else
        {
            //変更点がない場合はホームに戻る
            ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.Home);
        }
    }

    //性別変更
    private void SendChangeGender()
    {
        // (gender + 1) % 2 flips the current server gender, 0 to 1 and 1 to 0, regardless of
        // selectGender. This method only stages the args; callers start the request.
        try
        {
            SGetUserGenderArgs saveUserData = new SGetUserGenderArgs();

            saveUserData.user_id = PlayerPrefs.GetString("Setting_UserId");
            saveUserData.user_chara_gender = (scServerDataShareData.playerData.user_chara_gender + 1) % 2;

            scCommunicateIF.setSGetUserGenderArgs(saveUserData);
        }
        catch
        {
            Debug.Log("SaveUserDataでエラーが発生しました");
        }
    }

    //通信結果によって飛ぶ先を変えるためのコールバック
    protected override void CommCallBack(bool commResult)
    {
        // Overrides the reply hook and routes by commKind. If the dispatch itself throws,
        // cantTapButton is cleared in the catch.
        try
        {
            switch (commKind)
            {
                case COMM_KIND.CHANGE_GENDER:
                    // 性別変更   
                    CommCallBackGender(commResult);
                    break;
                case COMM_KIND.CHANGE_EQUIP:
                    // 装備変更   
                    CommCallBackEquip(commResult);
                    break;
                default:
                    Debug.LogError("通信の種類が定義されていません!");
                    break;
            }
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    //通信の結果による処理分担メソッド
    private void CommCallBackGender(bool commResult)
    {
        // Success needs both commResult and the reply's own result flag. On success, the local
        // gender and cp are overwritten from retData, the sprite reload coroutine starts, and the
        // scene reloads through a MyStatus to MyStatus change. Either kind of failure only clears
        // cantTapButton.
        try
        {
            Debug.Log("通信が終了しました 結果 : " + commResult.ToString());

            if (commResult)
            {
                if (scCommunicateIF.getChangeUserGender().result)
                {
                    SChangeUserGender data = scCommunicateIF.getChangeUserGender();
                    //手元の性別を書き変える
                    scServerDataShareData.playerData.user_chara_gender = data.retData.user_chara_gender;
                    scServerDataShareData.playerData.user_possess_cp = data.retData.user_possess_cp;

                    Debug.Log(ConstDBValue.CHARACTER_GENDER[data.retData.user_chara_gender] + "に変更完了しました");
                    StartCoroutine(LoadCharaSprite(scServerDataShareData.playerData.user_chara_gender, scServerDataShareData.playerData.user_chara_id));

                    ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.MyStatus);
                }
                else
                {
                    scNetworkBlackBoard.cantTapButton = false;
                }
            }
            else
            {
                scNetworkBlackBoard.cantTapButton = false;
            }
        }
        catch
        {
            Debug.LogError("CommCallBackでエラーが発生しました");
        }
    }

    //通信の結果による処理分担メソッド
    private void CommCallBackEquip(bool commResult)
    {
        try
        {
            // Only commResult is checked here. On success, the possession list and the server
            // attribution are updated from the reply before leaving for Home, so the shared data
            // matches what was saved.
            if (commResult)
            {
                //手元のデータの書き換え
                SChangeEquipData equipData = scCommunicateIF.getSChangeEquipData();

                // The List constructor copies the returned elements into a fresh list; the item
                // objects themselves are shared with the reply.
                scServerDataShareData.itemPossessionList = new List<MstItemPossession>(equipData.retData.itemPossessionList);
                scServerDataShareData.playerData.user_equip_attribution = equipData.retData.user_attribution;

                //遷移完了
                ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.Home);

            }
            else
            {
                scNetworkBlackBoard.cantTapButton = false;
            }
        }
        catch
        {
            Debug.LogError("CommCallBackでエラーが発生しました");
        }
    }

    //性別変更後にキャラクターセプライトをセットする(キャラだけ変更)
    private IEnumerator LoadCharaSprite(int gender, int charaId)
    {
        // Uses the same reset-then-check of sccessLoad as StartChangeSelectSeibetsu, but without a
        // yield break, so TapChangeEvolution runs after the error popup as well as after a
        // successful load.
        Debug.LogWarning("setgender");

        //ローカル画像の取得
        sccessLoad = true;
        yield return StartCoroutine(LoadCharaStandingSprite(charaId, gender));

        if (!sccessLoad)
        {
            DispLoadErrorGoTitlePopup();
        }

        TapChangeEvolution();
    }
}
