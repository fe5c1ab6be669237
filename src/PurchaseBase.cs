/*
 * Runs Android in-app purchases through a native Java object and reports outcomes with SendMessage
 * on its own gameObject. StartGetProductInfo asks the native side for unconsumed purchases, and
 * public callback methods continue from there: with none, ConsumedCompleteCheckProduct requests
 * product info and stores a payload; with one, its token goes straight to verification. A purchase
 * saves the product ID in PlayerPrefs, then the token is consumed and token, product ID and
 * payload go to VerifyPurchaseToken. isConnecting is the shared busy flag, and the protected
 * virtual methods are message receivers for subclasses to override.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 課金処理の基底クラス
/// </summary>
public class PurchaseBase : IOSNotificationHandler
{
    /// <summary>
    /// Unity Editor用警告メッセージ
    /// </summary>
    private const string EDITOR_WARNING = "エディターのため処理を行いません!";

    /// <summary>
    /// 重複接続警告メッセージ
    /// </summary>
    private const string OVERLAP_CONNECTING_WARNING = "現在他の接続を行っているため,処理を行うことができません!";

    /// <summary>
    /// androidでのサーバURL
    /// </summary>
    private const string SERVER_URL_ANDROID = "http://203.0.113.33/php/API/Facade.php";

    /// <summary>
    /// iOSでのサーバURL
    /// </summary>
    private const string SERVER_URL_IOS = "http://203.0.113.33/php/API/Facade.php";

    /// <summary>
    /// StartGetProductInfo, StartPurchaseProduct and StartPurchaseProductAndroid return early while
    /// this is true; most callbacks set it back to false.
    /// </summary>
    private bool isConnecting;

    private const string developerPayload = "";

    private bool isAlreadyGetProductInfo;

    /// <summary>
    /// Androidのネイティブプラグイン
    /// </summary>
    protected AndroidJavaObject androidNativePlugin;

    /// <summary>
    /// 接続中の場合,trueへ
    /// </summary>
    /// <returns></returns>
    public bool getIsConnecting()
    {
        return this.isConnecting;
    }

    public void setIsConnecting(bool value)
    {
        this.isConnecting = value;
    }

    /// <summary>
    /// 子クラスでOverrideして使用すること!
    /// </summary>
    protected virtual void Start()
    {
        // Every native call needs this lookup; while androidNativePlugin is null those calls
        // throw, and most of them catch that and send FailedPurchase. An override that skips
        // base.Start skips the lookup.
        InitAndroid();
    }

    /// <summary>
    /// 有効/無効判定をしたいアイテムのIDリスト
    /// </summary>
    private List<string> checkProductIdList = new List<string>();

    /// <summary>
    /// 有効な商品のIDリスト
    /// </summary>
    private List<string> productIdList = new List<string>();

    /// <summary>
    /// 購入中の商品ID
    /// </summary>
    private string productId = string.Empty;

    /// <summary>
    /// 購入時に受け取ったトークン
    /// </summary>
    private string purchaseToken = string.Empty;

    /// <summary>
    /// チェックしたいアイテムのIDリストをセット
    /// </summary>
    /// <param name="productIds">チェックしたいアイテムのIDリスト</param>
    public void SetProductIDs(List<string> productIds)
    {
        // The caller's list is stored by reference, so later edits to it change the IDs that
        // ConsumedCompleteCheckProduct sends.
        try
        {
            this.checkProductIdList = productIds;
        }
        catch
        {
            Debug.LogError("SetProductIdsにてエラーが発生しました!");

            this.productIdList = null;
        }
    }

    /// <summary>
    /// 引き数に指定されたIDの商品が有効な商品か判定する
    /// </summary>
    /// <param name="purchaseProductId">判定したい商品ID</param>
    /// <returns>有効な商品:true 無効な商品:false</returns>
    private bool CheckProductAvailable(string purchaseProductId)
    {
        try
        {
            if (null == this.productIdList)
            {
                Debug.LogError("有効な商品が存在していません!");

                //処理を終了する
                return false;
            }

            // Exact, case-sensitive match against the IDs from the last GetProductInfoAllOS; a
            // result of "a, b" stores " b" with its space, which does not match "b". Before any
            // result the list is empty, so every ID fails.
            if (this.productIdList.Contains(purchaseProductId))
            {
                //処理続行
                return true;
            }
            else
            {
                return false;
            }
        }
        catch
        {
            Debug.LogError("CheckProductAvailableにてエラーが発生しました!");

            return false;
        }
    }

    /// <summary>
    /// 有効な商品情報を取得する
    /// </summary>
    public void StartGetProductInfo()
    {
        try
        {
            Debug.Log("商品情報の取得を開始します!");
            //チェックしたいアイテムのリストが登録されていない場合
            if (null == this.checkProductIdList || this.checkProductIdList.Count == 0)
            {
                Debug.LogError("チェックしたいアイテムのリストが作成されていません!処理を終了します!");
                //処理を終了する
                return;
            }

            Debug.Log(this.checkProductIdList.Count + "件のアイテムの有効無効判定を行います!");

            //すでに他の接続処理を行っている場合
            if (this.getIsConnecting())
            {
                Debug.LogWarning("現在他の接続を行っているため,接続を開始することができません!");

                //処理を終了する
                return;
            }

            //接続中であることを知らせるフラグを立てる
            this.setIsConnecting(true);
            // The flag now stays raised until GetProductInfo or another callback lowers it.
            Debug.Log("TestDebug:5");

            //Android,iOSの処理を始める
            StartGetProductInfoAndroid();
            Debug.Log("TestDebug:4");
        }
        catch
        {
            Debug.LogError("StartGetProductInfoにてエラーが発生しました!");

            //接続中であることを知らせるフラグを下げる
            this.setIsConnecting(false);
        }
    }

    /// <summary>
    /// 有効な商品情報を取得後の処理
    /// 取得が完了してからUIを出すなど
    /// </summary>
    public void GetProductInfo(string result)
    {
        // The flag is lowered before parsing; the empty catch means a failed parse or send stops
        // without a log.
        try
        {
            Debug.Log("商品情報を取得しました!");

            //接続中であることを知らせるフラグを下げる
            this.setIsConnecting(false);

            this.GetProductInfoAllOS(result);
        }
        catch
        {
        }
    }

    /// <summary>
    /// 実際の課金処理
    /// </summary>
    public void StartPurchaseProduct(string productId)
    {
        //すでに他の接続処理を行っている場合
        if (this.getIsConnecting())
        {
            Debug.LogWarning("現在他の接続を行っているため,接続を開始することができません!");
            //処理を終了する
            return;
        }

        // The ID must be saved first because StartPurchaseProductAndroid reads it back from
        // PlayerPrefs for the native call.
        Debug.Log("商品購入処理を開始します!");

        //アイテムIDを復帰用にPlayerPrefsにsave
        PlayerPrefs.SetString("TEMP_PRODUCTID_SAVE",productId);

        //接続中であることを知らせるフラグを下げる
        this.setIsConnecting(false);

        //Android,iOSの処理を始める
        StartPurchaseProductAndroid(productId);

    }

    /// <summary>
    /// Lowers the flag and turns the attempt into a FailedPurchase message; exceptions are
    /// swallowed.
    /// </summary>
    public void BuyUnavaliableProduct(string productId)
    {
        try
        {
            Debug.Log("無効な商品購入処理時の処理を開始します!");
            //接続中であることを知らせるフラグを下げる
            this.setIsConnecting(false);

            BuyUnavaliableProductAllOS(productId);
        }
        catch
        {
        }
    }

    /// <summary>
    /// FailedPurchaseProductAllOS sends FailedPurchase to this object's components.
    /// </summary>
    public void FailedPurchaseProduct()
    {
        Debug.Log("購入失敗時処理を開始します!");
        //接続中であることを知らせるフラグを下げる
        this.setIsConnecting(false);

        FailedPurchaseProductAllOS();
    }

    /// <summary>
    /// 商品の購入の成功を通知する
    /// </summary>
    public void SucceededPurchaseProduct(string result)
    {
        // The flag raised here is lowered again almost at once by StartVerifyProduct, reached
        // through SucceededPurchaseProductAndroid.
        Debug.Log("購入成功時処理を開始します!");

        //接続中であることを知らせるフラグを立てる
        this.setIsConnecting(true);

        //購入成功後の検証処理へ進む
        SucceededPurchaseProductAndroid(result);
    }

    /// <summary>
    /// (デバイスによる)課金検証を開始する
    /// </summary>
    /// <param name="receipt">androidではpurchaseToken iOSではレシートデータ</param>
    public void StartVerifyProduct(string receipt)
    {
        // Reached after a fresh purchase and from UnconsumedCompleteCheckProduct; the receipt
        // stays in PlayerPrefs until SuceededVerifyProduct deletes it.
        Debug.Log("検証開始処理を開始します!");

        //接続中であることを知らせるフラグを下げる
        this.setIsConnecting(false);

        //androidトークン検証用にPlayerPrefsに保存
        PlayerPrefs.SetString("TEMP_RECEIPT_SAVE", receipt);

        StartVerifyProductAndroid(receipt);
    }

    /// <summary>
    /// デバイスによる課金検証に失敗
    /// ユーザにポップアップで報告して,終了する
    /// </summary>
    public void FailedVerifyProduct()
    {
        // Besides lowering the flag, its only effect is a FailedPurchase message.
        Debug.Log("検証失敗時処理を開始します!");
        //接続中であることを知らせるフラグを下げる
        this.setIsConnecting(false);

        //失敗を通知する
        FailedVerifyProductAndroid();
    }

    /// <summary>
    /// 購入処理全体が成功したときの処理
    /// </summary>
    public void SuceededVerifyProduct()
    {
        Debug.Log("検証成功時(課金処理全体完了)処理を開始します!");
        //接続中であることを知らせるフラグを下げる
        this.setIsConnecting(false);

        //PlayerPrefsの退避した情報を削除する
        PlayerPrefs.DeleteKey("TEMP_RECEIPT_SAVE");
        // These saved values persist in PlayerPrefs until this point, so clearing them marks the
        // purchase finished.
        PlayerPrefs.DeleteKey("TEMP_PRODUCTID_SAVE");
        PlayerPrefs.DeleteKey("TEMP_PAYLOAD_SAVE");

        // SucceededVerifyProductAndroid only logs, so no message reaches the SucceededVerify hook
        // from here.
        SucceededVerifyProductAndroid();
    }

    /// <summary>
    /// 全OSの,有効商品情報取得後処理
    /// </summary>
    /// <param name="result">有効な商品ID一覧</param>
    private void GetProductInfoAllOS(string result)
    {
        try
        {
            // The list is replaced, never merged; a null or empty result leaves it empty.
            if (string.IsNullOrEmpty(result))
            {
                //有効なアイテムがない場合は空のリストにする
                this.productIdList = new List<string>();
            }
            else
            {
                //productIdRawのList化
                string[] productIdRaw = result.Split(',');
                // SendMessage passes this same list object, so a GetAvailableProductInfo override
                // receives productIdList itself.
                this.productIdList = new List<string>();
                // Split keeps empty and untrimmed entries: "p1,,p2" gives "p1", "" and "p2".
                this.productIdList.AddRange(productIdRaw);
            }

            //UnityのBaseシーンにproductIdListを渡す
            base.gameObject.SendMessage("GetAvailableProductInfo", this.productIdList);
        }
        catch
        {
        }
    }

    /// <summary>
    /// 無効な商品を購入しようとした際の処理
    /// </summary>
    private void BuyUnavaliableProductAllOS(string productId)
    {
        try
        {
            //ログを出して,処理を終了させる
            Debug.LogWarning("無効なアイテムを購入しようとしました! : " + productId);

            //ゲームの購入要求失敗時処理に失敗情報を渡す
            base.gameObject.SendMessage("FailedPurchase");
        }
        catch
        {
        }
    }

    /// <summary>
    /// 全OSの,商品購入失敗時処理
    /// </summary>
    private void FailedPurchaseProductAllOS()
    {
        // SendMessage reaches methods whatever their access level, so this lands in the protected
        // virtual FailedPurchase or its override; with default options a missing receiver is
        // logged as an error.
        base.gameObject.SendMessage("FailedPurchase");
    }

    /// <summary>
    /// Unity Android用初期化処理
    /// </summary>
    private void InitAndroid()
    {
        // Cleared first so a throwing lookup leaves null instead of an earlier object.
        this.androidNativePlugin = null;

        Debug.Log("JAVAクラスを取得します!");
        //Android:JAVAのプロジェクト名を取得する
        AndroidJavaClass jclass = new AndroidJavaClass("jp.co.sysator.purchasetestunity.UnityPurchase");

        Debug.Log("JAVAクラスのインスタンスを取得します!");
        //Android:JAVAのプロジェクト名(ここで重要なのはコンテキスト)のインスタンスを取得する
        this.androidNativePlugin = jclass.GetStatic<AndroidJavaObject>("mContext");

        Debug.Log("androidNativePluginsの取得に成功");

        Debug.Log("Unity側の初期化処理が完了しました!");
    }

    /// <summary>
    /// Android用 有効な商品情報を取得する
    /// </summary>
    private void StartGetProductInfoAndroid()
    {
        try
        {
            Debug.Log("未消化のアイテムをチェックします");

            // Only checks for unconsumed purchases; the product list request is sent later from
            // ConsumedCompleteCheckProduct, and a failure here becomes FailedPurchase.
            this.androidNativePlugin.Call("CheckAlreadyPurchasedItemAPI");
        }
        catch
        {
            Debug.LogError("StartGetProductInfoAndroidでErrorが発生");

            FailedPurchaseProductAllOS();
        }
    }

    /// <summary>
    /// google側で未消化のアイテムが存在しなかった場合の処理
    /// </summary>
    public void ConsumedCompleteCheckProduct()
    {
        Debug.Log("google側で未消化のアイテムが存在しなかった場合の処理を開始");

        //商品情報を取得する
        //商品IDを ,でつなぐ
        string tempProductList = string.Empty;
        // Joins with commas and no trailing one: ["a","b","c"] gives "a,b,c". An empty leading ID
        // gets no comma, so ["","b"] gives "b".
        for (int i = 0; i < this.checkProductIdList.Count; i++)
        {
            if (!string.IsNullOrEmpty(tempProductList))
            {
                tempProductList += ",";
            }
            tempProductList += this.checkProductIdList[i];
        }
        Debug.Log("ItemList" + tempProductList);
        this.androidNativePlugin.Call("GetProductInfoAPI", tempProductList);

        //payloadを製造し,バンドルからの引継ぎ用に保存する
        DateTime now = DateTime.Now;
        // Each date and time part is appended as a plain number with no padding or separator, so
        // minute 5 adds "5", not "05".
        String strPayLoad = string.Empty + PlayerPrefs.GetString("Setting_UserId") + now.Year + now.Month +
                            now.Day + now.Hour + now.Minute + now.Second + now.Millisecond;
        
        //payloadをnativeへ渡す
        Debug.Log("ペイロードを保存します、payload:" + strPayLoad);
        // The same payload goes to the native side, to TEMP_PAYLOAD_SAVE for
        // SucceededConsumeProduct to read back, and to AddPayload on this object.
        this.androidNativePlugin.Call("SetPayloadAPI", strPayLoad);

        //PlayerPrefsにも保存
        PlayerPrefs.SetString("TEMP_PAYLOAD_SAVE", strPayLoad);
        
        //payloadをPurchaseManageに渡す
        base.gameObject.SendMessage("AddPayload", strPayLoad);
    }

    /// <summary>
    /// google側で未消化のアイテムが存在した場合の処理
    /// </summary>
    /// <param name="token">google側で未消化のアイテムのpurchasetoken</param>
    public void UnconsumedCompleteCheckProduct(string token)
    {
        // Verification runs before the popup message; StartVerifyProduct lowers the flag that
        // StartGetProductInfo raised, and no product info request is sent on this path.
        Debug.Log("google側で未消化のアイテムが存在した場合の処理を開始");

        //未検証の(課金ボタンを押しても課金処理が呼び出されない)場合を取るための
        //トークン検証を行う
        this.StartVerifyProduct(token);

        //未検証の課金があったら,それを伝える
        base.gameObject.SendMessage("CreateUnconsumedProductPopup");

    }

    /// <summary>
    /// 指定IDの決済情報をandroid内で取得し,処理を行う
    /// (アイテムが有効かどうか,など)
    /// </summary>
    /// <param name="productID">購入を行いたいアイテムの商品ID</param>
    private void StartPurchaseProductAndroid(string productID)
    {
        try
        {
            //すでに他の接続処理を行っている場合
            if (this.getIsConnecting())
            {
                Debug.LogWarning(OVERLAP_CONNECTING_WARNING);

                //処理を終了する
                return;
            }

            //productIdをPlayerPrefsから読み込む
            this.productId = PlayerPrefs.GetString("TEMP_PRODUCTID_SAVE");

            Debug.Log("StartPurchase gameobject:" + this.gameObject);
            // The argument productID is only logged; the native call uses the field productId just
            // read from PlayerPrefs.
            Debug.Log("productid:" + productID);

            //購入要求
            this.androidNativePlugin.Call("PurchaseProductAPI", productId);
        }
        catch
        {
            Debug.LogError("StartPurchaseProductAndroidでErrorが発生");

            FailedPurchaseProductAllOS();
        }

    }

    /// <summary>
    /// android側で商品取得が成功したときの処理
    /// </summary>
    private void SucceededPurchaseProductAndroid(string result)
    {
        //購入成功したら,トークンの送信要求を行う
        this.StartVerifyProduct(result);
    }

    /// <summary>
    /// 課金処理時の検証を開始
    /// </summary>
    /// <param name="token">アイテム購入時にnativeAndroidから受け取ったトークン</param>
    public void StartVerifyProductAndroid(string  token)
    {
        try
        {
            // Kept in a field because ConsumeProduct takes no argument and reads it from there.
            this.purchaseToken = token;

            Debug.Log("検証を行います");

            ConsumeProduct();
        }
        catch
        {
            Debug.LogError("VerifyPurchaseにてエラーが発生しました!");

            FailedPurchaseProductAllOS();
        }

    }
    
    /// <summary>
    /// 商品の消費(Native側で検証処理開始)
    /// </summary>
    public void ConsumeProduct()
    {
        try
        {
            // An empty token only logs; no failure message is sent and the flow stops.
            if (string.IsNullOrEmpty(this.purchaseToken))
            {
                Debug.Log("purchaseTokenが正しく設定されていません");

            }
            else
            {
                this.androidNativePlugin.Call("ConsumeProductAPI", this.purchaseToken);

                Debug.Log("purchaseTokenをNativeへ渡し、消費を行います");
            }

        }
        catch
        {
            Debug.LogError("ConsumeProductにてエラーが発生しました!");

            FailedPurchaseProductAllOS();
        }
    }

    /// <summary>
    /// 商品の消費に成功した場合のcallback処理
    /// </summary>
    /// <param name="purchaseToken">消費が成功したアイテムのトークン
    /// (検証(Verify)処理に渡す)</param>
    public void SucceededConsumeProduct(string purchaseToken)
    {
        try
        {
            Debug.Log("StartConsume gameobject:" + this.gameObject);
            Debug.Log("productid:" + this.productId);

            //BaseSceneのメソッドへ検証に必要な情報を渡す
            string rcStr = purchaseToken;
            // Product ID and payload come from PlayerPrefs, so values saved before a restart are
            // still used.
            string pdStr = PlayerPrefs.GetString("TEMP_PRODUCTID_SAVE");
            string plStr = PlayerPrefs.GetString("TEMP_PAYLOAD_SAVE");

            // VerifyPurchaseToken gets three strings in fixed order: token, product ID, payload; a
            // missing key gives an empty string in its slot.
            List<string> purchaseInfo = new List<string>();
            purchaseInfo.Add(rcStr);
            purchaseInfo.Add(pdStr);
            purchaseInfo.Add(plStr);

            Debug.Log("BaseSceneのVerifyPurchaseTokenを呼び出します");
            this.gameObject.SendMessage("VerifyPurchaseToken", purchaseInfo);
        }

        catch
        {
            Debug.LogError("SucceededConsumeProductでエラーが発生");

            FailedPurchaseProductAllOS();
        }
    }

    /// <summary>
    /// 商品の消費に失敗した場合のcallback処理
    /// </summary>
    public void FailedConsumeProduct()
    {
        Debug.LogWarning("アイテムの消費に失敗しました");

        FailedPurchaseProductAllOS();
    }

    /// <summary>
    /// 検証に失敗した場合の処理
    /// </summary>
    private void FailedVerifyProductAndroid()
    {
        Debug.LogWarning("検証に失敗しました!");

        //BaseSceneのメソッドへ処理失敗を伝える
        FailedPurchaseProductAllOS();
    }

    /// <summary>
    /// 検証に成功した場合の処理
    /// </summary>
    private void SucceededVerifyProductAndroid()
    {
        Debug.Log("検証に成功しました!");
    }

    /// <summary>
    /// 有効な商品情報を取得後の処理
    /// 取得が完了してからUIを出すなど
    /// Overrideして使う
    /// </summary>
    protected virtual void GetAvailableProductInfo(List<string> productIds)
    {
        // Reached by name from GetProductInfoAllOS, with the class's own productIdList as the
        // argument.
        Debug.LogWarning("*** 子クラスでGetAvailableProductInfoがOverrideされていません! ***");
    }

    /// <summary>
    /// 購入を制限した時に呼ぶ
    /// OverRideして使う
    /// </summary>
    protected virtual void RestrictPurchase()
    {
        // No message in this class targets this name.
        Debug.LogWarning("*** 子クラスでRestrictPurchaseがOverrideされていません ***");
    }

    /// <summary>
    /// 購入に失敗したときの処理
    /// OverRideして使う
    /// </summary>
    protected virtual void FailedPurchase()
    {
        // Receives the FailedPurchase message from FailedPurchaseProductAllOS and
        // BuyUnavaliableProductAllOS.
        Debug.LogWarning("*** 子クラスでFailedPurchaseがOverrideされていません ***");
    }

    /// <summary>
    /// 審査(検証)に失敗したときの処理
    /// OverRideして使う
    /// </summary>
    protected virtual void FailedVerify()
    {
        Debug.LogWarning("*** 子クラスでFailedVerifyがOverrideされていません ***");
    }

    /// <summary>
    /// 審査(検証)に成功したときの処理
    /// OverRideして使う
    /// </summary>
    protected virtual void SucceededVerify()
    {
        Debug.LogWarning("*** 子クラスでSucceededVerifyがOverrideされていません ***");
    }

    //Nativeから呼び出すメソッド
    public void DisplayLog(string dispText)
    {
        // Each call writes two log entries: a fixed notice, then the text unchanged.
        Debug.Log("Nativeからメッセージを受け取りました!");
        Debug.Log(dispText);
    }


}
