/*
 * Drives the gacha screen: it fetches the list of draw events, lets the player pick one through
 * confirmation popups, requests a draw and shows the one- or ten-item result after an animation.
 * Each server request sets commKind first, because the single CommCallBack entry point dispatches
 * on it. Popups report the player's choice by message to the named callback methods, which check
 * CP and start the draw. After a draw reply, SetGachaResult diffs the item list.
 * DoSingleGachaAnimation then plays the effect, switches to the matching result panel and clears
 * cantTapButton.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// ガチャシーンを管理するクラス
/// </summary>
public class GachaScene : BaseScene
{
    // サーバー通信の種類
    public enum GACHA_COMM_KIND
    {
        /// <summary>
        /// These values select which handler CommCallBack runs for the next server reply; commKind
        /// holds the one in flight.
        /// </summary>
        [EnumLabel("ガチャ一覧取得")] GET_GACHA_LIST = 0,
        [EnumLabel("ガチャ実行(シングル)")] DRAW_GACHA_SINGLE,
        [EnumLabel("ガチャ実行(10連)")] DRAW_GACHA_10,
    }

    // ガチャの種類
    GACHA_COMM_KIND commKind;

    // どのガチャボタンが押されたか
    int gachaButton;

    /// <summary>
    /// Assigned in the Inspector. Start hides it, and BlackOut shows it for animationTime seconds.
    /// </summary>
    [SerializeField]
    private GameObject gmBlackOut;

    // 3つのシーン
    GameObject selectGachaScene;    // ガチャ一覧
    GameObject gachaResult1;        // ガチャ結果(一回)
    GameObject gachaResult10;       // ガチャ結果(10回)

    // シーン背景
    GachaAnimation scGachaAnimation;

    /// <summary>
    /// This object holds the MakeListData and ListManager components that build the event list in
    /// CommCallBackGachaList.
    /// </summary>
    GameObject gmGachaScrollView;

    // 選択したガチャ情報
    MstGachaEvent mstGachaEvent;

    // 暗転にかかる時間
    float animationTime = 2.0f;

	// Use this for initialization
    // 初期化
    protected override void Start()
    {
        base.Start();
        gmBlackOut.SetActive(false);

        // The lookups by name must finish before the panels are positioned below.
        GetObjects();

        // ファイナルシーンをガチャ一覧にセットする
        MoveScreenObject(selectGachaScene.transform, true);
        MoveScreenObject(gachaResult1.transform, false);
        MoveScreenObject(gachaResult10.transform, false);

        // 図鑑のデータを使用します
        // 初めてガチャにアクセスしたときにピックアップさせる
        scSelectFish.PickUpFishes();

        // サーバーとのやり取りを開始します
        // ガチャ情報をサーバーに取りに行きます
        commKind = GACHA_COMM_KIND.GET_GACHA_LIST;
        // commKind is set just before this call so the reply is routed to CommCallBackGachaList.
        scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GACHA_LIST, gameObject);
    }

    /// <summary>
    /// オブジェクトを割り当てる
    /// </summary>
    private void GetObjects()
    {
        selectGachaScene = GameObject.Find("SelectGachaScene");
        gachaResult1 = GameObject.Find("GachaResult1");
        gachaResult10 = GameObject.Find("GachaResult10");
        gmGachaScrollView = GameObject.Find("Canvas/SelectGachaScene/List/ScrollView");
        scGachaAnimation = GameObject.Find("GachaAnimation").GetComponent<GachaAnimation>();

    }

    /// <summary>
    /// サーバー通信のコールバック
    /// </summary>
    /// <param name="commResult">結果</param>
    protected override void CommCallBack(bool commResult)
    {
        // 失敗 = 過去これに阻まれたことありの為、注意
        // 今回は、サーバー通信の種類を変数で判別します
        try
        {
            // On failure no handler runs; only the cantTapButton flag is cleared.
            if (!commResult)
            {
                Debug.LogError("通信エラーです!");
                scNetworkBlackBoard.cantTapButton = false;
                return;
            }

            // Routing uses commKind because commResult carries only success or failure.
            switch (commKind)
            {
                case GACHA_COMM_KIND.GET_GACHA_LIST:
                    CommCallBackGachaList();
                    break;

                case GACHA_COMM_KIND.DRAW_GACHA_SINGLE:
                    CommCallBackSingleGacha();
                    break;

                case GACHA_COMM_KIND.DRAW_GACHA_10:
                    CommCallBack10Gacha();
                    break;

                default:
                    Debug.LogError("通信の種類が異常です!");
                    break;
            }
        }
        catch
        {
            // An exception from a handler ends here without logging, with the flag cleared.
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// ガチャトップ情報を受け取った時のコールバック
    /// </summary>
    private void CommCallBackGachaList()
    {
        // リストとりあえず作る
        // 全部作ってしまうが、直接jsonを見る
        try
        {
            SGetGachaEventData sData = scCommunicateIF.getSGetGachaEventData();
            if (sData == null)
            {
                Debug.LogError("帰ってきたデータがnullです!");
                return;
            }
            else
            {
                Debug.Log("有効なガチャデータ : " + sData.retData.gacha_event_list.Count + "件");
            }

            // ガチャリスト取得
            List<object> objects = gmGachaScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.GACHA_LIST);
            // MakeList builds the row objects and ListManager turns them into scroll-view entries,
            // both for the GACHA_LIST kind.
            gmGachaScrollView.GetComponent<ListManager>().StartCreateScrollView(objects,ListDefine.LIST_KIND.GACHA_LIST);

            // 初回アクセス時のみポップアップを表示する
            if (PlayerPrefs.GetInt("FirstAccess_Gacha") == 0)
            {
                // PlayerPrefs returns 0 for an unset FirstAccess_Gacha, so the introduction popup
                // shows until the key is set to 1 after it is created.
                List<object> argsList = new List<object>();
                SpecialPopupStatus statusData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.FIRST_GACHA, argsList);

                if (statusData == null)
                {
                    Debug.LogError("作成に失敗!");
                    return;
                }

                statusData.returnObject = null;
                statusData.sendMessageText = string.Empty;

                CreateSpecialPopup(statusData);
                PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
            }
        }
        catch
        {
            Debug.LogError("ガチャ情報の取得後処理でエラー発生!");
        }
        finally
        {
            // Runs on every exit, including the early returns for null data or a failed popup.
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// ガチャ情報を受け取った時のコールバック(一回)
    /// </summary>
    private void CommCallBackSingleGacha()
    {
        // リストとりあえず作る
        // 全部作ってしまうが、直接jsonを見る
        try
        {
            // Result slots are filled before the animation starts, so they are set when
            // DoSingleGachaAnimation switches panels. Every single draw plays the LOGIN_GACHA_CP
            // animation.
            SetGachaResult(0); // 0は１回になります

            StartCoroutine(DoSingleGachaAnimation(ConstDBValue.GACHA_NAME.LOGIN_GACHA_CP,true));
            // ステータス更新 ※GetStatic直接もエラーだったのでInfoBoard経由
            GameObject gmUserInfo = GameObject.Find("UserInfoBoard");
            // Sent by message to the object named UserInfoBoard; if Find returns null, the
            // exception lands in the catch below.
            gmUserInfo.SendMessage("ReloadPlayerData");

            
        }
        catch
        {
            // エラーもダメだが・・
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// ガチャ情報を受け取った時のコールバック(10回)
    /// </summary>
    private void CommCallBack10Gacha()
    {
        try
        {
            SetGachaResult(1); // 1は10回になります
            // false makes DoSingleGachaAnimation bring in the ten-item result panel afterwards.
            StartCoroutine(DoSingleGachaAnimation(ConstDBValue.GACHA_NAME.SPECIAL10_GACHA,false));

            // ステータス更新なかったので追加
            GameObject gmUserInfo = GameObject.Find("UserInfoBoard");
            gmUserInfo.SendMessage("ReloadPlayerData");

        }
        catch
        {
            // エラーもダメだが・・
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// ガチャの結果をセットする
    /// gachaNum 0:ノーマルガチャ 1:10連ガチャ
    /// </summary>
    private void SetGachaResult(int gachaNum)
    {

        int drawCount = 0;
        // Any other gachaNum leaves drawCount at 0, which matches only an empty difference.
        if (gachaNum == 0)
        {
            drawCount = 1;
        }
        else if (gachaNum == 1)
        {
            drawCount = 10;
        }

        
        // リストとりあえず作る
        // 全部作ってしまうが、直接jsonを見る
        SDrawGachaData sData = scCommunicateIF.getSDrawGachaData();
        if (sData == null)
        {
            Debug.LogError("帰ってきたデータがnullです!");
            return;
        }

        // 表と裏のリストを作っておく
        List<MstItemPossession> previousList = new List<MstItemPossession>(scServerDataShareData.itemPossessionList); // 前のリスト
        List<MstItemPossession> updateList = new List<MstItemPossession>(sData.retData.item_possess_list); // 今回取ってきたリスト
        List<MstItemPossession> result = new List<MstItemPossession>(updateList);                  // 増えた分が入る差分リスト

        // 裏データ持ち手に表の情報を獲得させる
        scServerDataShareData.playerData.user_possess_cp = sData.retData.user_possess_cp;
        scServerDataShareData.itemPossessionList = new List<MstItemPossession>(sData.retData.item_possess_list);
        
        // 差分リストにある以前のリストにあるIDを削除していく
        for ( int count = result.Count - 1 ; count >= 0 ; count -- )
        {
            int idNum = result[count].item_possession_id; // 所持IDを事前に取得しておく

            if ( previousList.Find( key => key.item_possession_id == idNum ) != null )
            {
                result.Remove(result[count]);
            }
        }

        // 違いを見る
        Debug.Log("増えたアイテムの数は " + result.Count + " 件");
        
        // エラー判定、数が違う場合もエラー
        if ( drawCount != result.Count )
        {
            // A count mismatch leaves every result slot as it was.
            Debug.LogError("数が異常です!");
            return;
        }

        // n回目のロットガチャ
        for (int count = 0; count < drawCount; count++)
        {
            // Slots are named by draw count and index: Result1_0 for one draw, Result10_0 through
            // Result10_9 for ten. A missing slot is skipped, and its item is not shown.
            GameObject resultItem = GameObject.Find("Result" + drawCount + "_" + count);
            if (null == resultItem)
            {
                continue;
            }
            // Each slot receives the full possession record and then its id, in the order of the
            // server list.
            resultItem.SendMessage("SetSpriteFromPossessionData",result[count]);
            resultItem.SendMessage("SetPossessionId",result[count].item_possession_id);
        }
    }

    /// <summary>
    /// ガチャボタンをタップした時の処理
    /// </summary>
    /// <param name="mstGachaEvent">選択して内容</param>
    public void TapDrawGachaButton(MstGachaEvent gachaData)
    {
        if (gachaData == null)
        {
            Debug.LogError("ガチャデータがありません!");
            return;
        }

        // The event is stored before the switch because the popup callbacks and CreateSendData
        // read it later. It is replaced even when gacha_kind_id matches no case.
        mstGachaEvent = gachaData;

        // ガチャの種別で分割する
        switch (gachaData.gacha_kind_id)
        {
            // ログインガチャ
            case 0:
                TapLogin();
                break;
            // 通常ガチャ
            case 1:
                TapNomal();
                break;
            // レア度が一定以上のガチャ
            case 2:
                TapSpecialGacha();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// データ送信用データ管理クラスを作る
    /// </summary>
    private void CreateSendData(int gachaNum)
    {
        // Every caller here passes gachaNum 0 for one draw and 1 for ten. The event id comes from
        // mstGachaEvent, so TapDrawGachaButton must have run first.
        SDrawGachaArgs sendData = new SDrawGachaArgs();
        sendData.user_id = PlayerPrefs.GetString("Setting_UserId");
        sendData.gacha_id = mstGachaEvent.gacha_id;
        sendData.gacha_num = gachaNum;
        scCommunicateIF.setSDrawGachaArgs(sendData);
    }

    /// <summary>
    /// ログインガチャを行う
    /// </summary>
    public void TapLogin()
    {
        try
        {
            // A full inventory stops the flow with its own popup before any draw popup is built.
            if (CheckItemCapacity())
            {
                MakeFullItemPopup();
                return;
            }

            List<object> argsList = new List<object>();
            argsList.Add(mstGachaEvent);
            SpecialPopupStatus statusData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.LOGIN_GACHA, argsList);

            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            // The popup reports its result by calling CallBackLogin on this object with a list of
            // arguments.
            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallBackLogin";

            CreateSpecialPopup(statusData);
        }
        catch
        {
            Debug.LogError("TapLoginにてエラー発生!");
        }
    }

    public void CallBackLogin(List<object> args)
    {
        try
        {
            if (args == null)
            {
                return;
            }
            else if ((int)args[0] == 1)
            {
                // Only a first argument of 1 starts the draw. The current local time is stored
                // under Draw_Login_Gacha as a 24-hour yyyy-MM-dd HH:mm:ss string.
                string nowTime = DateTime.Now.ToString(@"yyyy-MM-dd HH:mm:ss");
                PlayerPrefs.SetString("Draw_Login_Gacha",nowTime);

                // gachaButton 1 marks the login draw; BlackOut shows the single result for every
                // value except 4.
                gachaButton = 1;
                CreateSendData(0);
                commKind = GACHA_COMM_KIND.DRAW_GACHA_SINGLE;
                scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT, gameObject);
            }
        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomalにてエラー発生");
        }
    }

    /// <summary>
    /// 通常ガチャを行う
    /// </summary>
    public void TapNomal()
    {
        try
        {
            if (CheckItemCapacity())
            {
                MakeFullItemPopup();
                return;
            }

            List<object> argsList = new List<object>();
            argsList.Add(mstGachaEvent);
            SpecialPopupStatus statusData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.NORMAL_GACHA, argsList);

         
            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallBackNomal";

            CreateSpecialPopup(statusData);
            
        }
        catch
        {
            Debug.LogError("TapNomalにてエラー発生!");
        }
    }

    public void CallBackNomal(List<object> args)
    {
        try
        {
            if (args == null)
            {
                return;
            }
            else if ((int)args[0] == 2)
            {
                // Only a first argument of 2 reaches this check. The normal draw needs 10000 CP or
                // more; below that the shortage popup opens and nothing is sent.
                if (scServerDataShareData.playerData.user_possess_cp >= 10000)
                {
                    gachaButton = 2;
                    CreateSendData(0);
                    commKind = GACHA_COMM_KIND.DRAW_GACHA_SINGLE;
                    scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT, gameObject);
                }
                else
                {
                    // ポップアップ表示
                    MakeShortageCpPopup();
                }
            }
        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomalにてエラー発生");
        }
    }

    /// <summary>
    /// シングルガチャのアニメーションを行う
    /// </summary>
    private IEnumerator DoSingleGachaAnimation(ConstDBValue.GACHA_NAME gachaId,bool isSingle)
    {
        // Waits for the whole effect, about 7.5 seconds, before the result panel is moved in.
        yield return StartCoroutine(scGachaAnimation.StartGachaAnimation(gachaId));
        if ( true == isSingle )
        {
            ChangeGachaResult1();
        }
        else
        {
            ChangeGachaResult10();
        }
        // This flag is cleared here only after a successful draw reply, once the panel has
        // changed.
        scNetworkBlackBoard.cantTapButton = false;
    }

    /// <summary>
    /// 特別ガチャを行う
    /// </summary>
    public void TapSpecialGacha()
    {
        try
        {
            if (CheckItemCapacity())
            {
                MakeFullItemPopup();
                return;
            }

            List<object> argsList = new List<object>();
            argsList.Add(mstGachaEvent);
            SpecialPopupStatus statusData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.SPECIAL_GACHA, argsList);

            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallSpecialGacha";

            CreateSpecialPopup(statusData);
        }
        catch
        {
            Debug.LogError("TapSpecialGachaにてエラー発生!");
        }
    }

    public void CallSpecialGacha(List<object> args)
    {
        // The popup's first argument picks the draw, 3 for one and 4 for ten, and is kept in
        // gachaButton either way.
        gachaButton = (int)args[0];
        try
        {
            if (gachaButton == 3)
            {
                SpecialGacha1();
            }
            else if (gachaButton == 4)
            {
                SpecialGacha10();
            }
            else
            {
                return;
            }
        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomalにてエラー発生");
        }
    }
    
    /// <summary>
    /// 特別ガチャ1回
    /// </summary>
    public void SpecialGacha1()
    {
        try
        {
            if (CheckItemCapacity())
            {
                MakeFullItemPopup();
                return;
            }

            // The confirmation text is the event price with a CP suffix, for example 300CP for a
            // gacha_spent_cp of 300.
            PopupStatus statusData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.GACHA_CONFIRM, mstGachaEvent.gacha_spent_cp + "CP");

            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallBackSpecialGacha1";

            CreatePopup(statusData);
        }
        catch
        {
            Debug.LogError("SpecialGacha1にてエラー発生!");
        }
    }

    public void CallBackSpecialGacha1(PopupDefine.POPUP_BUTTON popupButton)
    {

        try
        {
            if (popupButton == PopupDefine.POPUP_BUTTON.YES)
            {
                // Equal CP is enough: 300 owned against a price of 300 passes.
                if (scServerDataShareData.playerData.user_possess_cp >= mstGachaEvent.gacha_spent_cp)
                {
                    gachaButton = 3;
                    commKind = GACHA_COMM_KIND.DRAW_GACHA_SINGLE;
                    CreateSendData(0);
                    scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT, gameObject);
                }
                else
                {
                    // ポップアップ表示
                    MakeShortageCpPopup();
                }
            }

        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomalにてエラー発生");
        }
    }

    /// <summary>
    /// 特別ガチャ１０回
    /// </summary>
    public void SpecialGacha10()
    {
        try
        {
            if (CheckItemCapacity())
            {
                MakeFullItemPopup();
                return;
            }

            // Ten draws cost eight times the single price: a gacha_spent_cp of 300 shows 2400CP,
            // and CallBackSpecialGacha10 requires the same amount.
            PopupStatus statusData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.GACHA_CONFIRM, (mstGachaEvent.gacha_spent_cp * 8) + "CP");

            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallBackSpecialGacha10";

            CreatePopup(statusData);
        }
        catch
        {
            Debug.LogError("SpecialGacha1にてエラー発生!");
        }
    }

    public void CallBackSpecialGacha10(PopupDefine.POPUP_BUTTON popupButton)
    {

        try
        {
            if (popupButton == PopupDefine.POPUP_BUTTON.YES)
            {


                if (scServerDataShareData.playerData.user_possess_cp >= mstGachaEvent.gacha_spent_cp * 8)
                {
                    gachaButton = 4;
                    // commKind and gacha_num 1 must agree, so the reply goes to
                    // CommCallBack10Gacha and SetGachaResult expects ten items.
                    commKind = GACHA_COMM_KIND.DRAW_GACHA_10;
                    CreateSendData(1);
                    scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT, gameObject);
                }
                else
                {
                    // ポップアップ表示
                    MakeShortageCpPopup();
                }

            }
        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomal0にてエラー発生");
        }
    }

    /// <summary>
    /// ホームシーンに戻る
    /// </summary>
    public void TapBack()
    {
        try
        {
            // Passes the current scene first and then the target, Home.
            ChangeScene( SceneDefine.SCENE_NAME.Gacha, SceneDefine.SCENE_NAME.Home);
        }
        catch
        {
            Debug.LogError("GatyaScene : シーン遷移に失敗しました！");
        }
    }

    /// <summary>
    /// ガチャ一覧への表示に変更
    /// </summary>
    public void ChangeSelectGachaScene()
    {
        try
        {
            // Each panel switch moves exactly one of the three panels on screen and the other two
            // off, the same pattern Start uses.
            MoveScreenObject(selectGachaScene.transform, true);
            MoveScreenObject(gachaResult1.transform, false);
            MoveScreenObject(gachaResult10.transform, false);
        }
        catch
        {
            Debug.LogError("ChangeSelectGachaSceneにてエラー発生");
        }
    }

    /// <summary>
    /// ガチャ結果１に変更する
    /// </summary>
    public void ChangeGachaResult1()
    {
        try
        {
            MoveScreenObject(selectGachaScene.transform, false);
            MoveScreenObject(gachaResult1.transform, true);
            MoveScreenObject(gachaResult10.transform, false);
        }
        catch
        {
            Debug.LogError("ChangeGachaResult1にてエラー発生");
        }
    }

    /// <summary>
    /// ガチャ結果１０に変更する
    /// </summary>
    public void ChangeGachaResult10()
    {
        try
        {
            MoveScreenObject(selectGachaScene.transform, false);
            MoveScreenObject(gachaResult1.transform, false);
            MoveScreenObject(gachaResult10.transform, true);
        }
        catch
        {
            Debug.LogError("ChangeSelectGachaSceneにてエラー発生");
        }
    }

    public void SpecialItemInformationPopup(int possessionId)
    {
        try
        {
            // The string form of StartCoroutine passes one argument and lets the coroutine be
            // stopped by name.
            StartCoroutine("GetItemInformation",possessionId);
        }
        catch
        {
            Debug.LogError("SpecialItemInformationPopupにてエラー発生!");
        }
    }

    private IEnumerator GetItemInformation(int possessionId)
    {
        // IDがなければ戻す
        if (possessionId == -1)
        {
            // -1 marks a slot with no item, so no popup opens.
            Debug.LogWarning("表示するアイテムがありません");
            yield break;
        }

        // データ持ってくる
        MstItemPossession mstItemPossession = scServerDataShareData.itemPossessionList.Find(key => key.item_possession_id == possessionId);
        Debug.Log("gacha specialiteminfo");
        // Set before the load, so it is false afterwards only when LoadItemDetailprite reports a
        // failure.
        sccessLoad = true;
        yield return StartCoroutine(LoadItemDetailprite(mstItemPossession.item_kind_id, mstItemPossession.item_id));
        
        // 失敗処理
        if (sccessLoad == false)
        {
            DispLoadErrorGoTitlePopup();
            yield break;
        }

        // アイテム情報を送る
        List<object> argsList = new List<object>();
        argsList.Add(mstItemPossession);
        // The popup gets the possession record and sends nothing back, since returnObject is null.
        SpecialPopupStatus settingPopup = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.ITEM_INFORMATION, argsList);

        if (settingPopup == null)
        {
            Debug.LogError("作成に失敗!");
            yield break;
        }

        settingPopup.returnObject = null;
        settingPopup.sendMessageText = string.Empty;
        CreateSpecialPopup(settingPopup);
    }

    /// <summary>
    /// CP不足ポップアップを作る
    /// </summary>
    public void MakeShortageCpPopup()
    {
        try
        {
            PopupStatus statusData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SHORTAGE_CP);

            if (statusData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            statusData.returnObject = gameObject;
            statusData.sendMessageText = "CallBackMakeShortageCpPopup";

            CreatePopup(statusData);
        }
        catch
        {
            Debug.LogError("SpecialGacha1にてエラー発生!");
        }
    }

    public void CallBackMakeShortageCpPopup(PopupDefine.POPUP_BUTTON popupButton)
    {

        try
        {
            // Every button, OK or not, ends without further action.
            if (popupButton == PopupDefine.POPUP_BUTTON.OK)
            {
                return;
            }
        }
        catch
        {
            // エラーもダメだが・・
            Debug.LogError("CallBackNomal0にてエラー発生");
        }
    }

    public IEnumerator BlackOut()
    {
        gmBlackOut.SetActive(true);
        // animationTime of 2 seconds sets how long the overlay stays up.
        yield return new WaitForSeconds(animationTime);
        gmBlackOut.SetActive(false);
        // 4 is the ten-draw value set by CallSpecialGacha and CallBackSpecialGacha10; any other
        // value shows the single result.
        if (gachaButton == 4)
        {
            ChangeGachaResult10();
        }
        else
        {
            ChangeGachaResult1();
        }
    }
}
