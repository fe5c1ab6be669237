/*
 * Runs the shop screens as a BaseScene. The public Start methods open popups, and popups answer by
 * SendMessage to the callback name stored in sendMessageText, passing a List<object> whose first
 * element is a product id or a negative value for back, cancel or no. Selection callbacks compare
 * the price with purchase plus present gold and open either a confirm popup or the gold-shortage
 * popup; confirm callbacks read the id saved in a product id field, set shopKind and start a
 * server request. CommCallBack then dispatches on shopKind to a handler that copies the returned
 * balances into scServerDataShareData.playerData; the CP, Guts, Item and extension handlers also
 * reload UserInfoBoard and show a completion popup. Gold is bought through CallStartPurchase and
 * then VerifyToken, whose reply is handled by CommCallBackGold, and
 * scNetworkBlackBoard.cantTapButton is cleared either by the handlers or by the thanks callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopManager : BaseScene
{
    /// <summary>
    /// Chooses which reply handler CommCallBack runs; the value is set by the confirm callbacks,
    /// AddPayload and CommCallBackGoldList, and read when a reply arrives. The EnumLabel attributes
    /// carry display text only and do not affect dispatch.
    /// </summary>
    public enum SHOP_KIND
    {
        [EnumLabel("ゴールド")]
        GOLD,
        [EnumLabel("CP")]
        CP,
        [EnumLabel("ガッツ")]
        GUTS,
        [EnumLabel("アイテム")]
        ITEM,
        [EnumLabel("アイテム枠拡張")]
        EXTEND_ITEM,
        [EnumLabel("釣り友枠拡張")]
        EXTEND_FRIEND,
        [EnumLabel("ゴールド一覧取得")]
        GOLD_LIST,
        [EnumLabel("ペイロード保存")]
        ADD_PAYLOAD
    };

    /// <summary>
    /// Only one kind is kept, so a reply is routed by whatever shopKind holds when CommCallBack
    /// runs; setting it again, for example in AddPayload, before an earlier reply arrives sends
    /// that reply to the newer kind's handler.
    /// </summary>
    SHOP_KIND shopKind;

    /// <summary>
    /// These four ids carry the product chosen in a confirm popup over to its callback, because the
    /// confirm callbacks receive only a yes or no value in objList. Each is written in its
    /// DisplayConfirm method before the popup is made and set to -1 if popup creation fails; a
    /// product that is not found leaves the previous id in place.
    /// </summary>
    private int cpProductId;
    private int goldProductId;
    private int itemProductId;
    private int gutsProductId;

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Public entry for the gold shop. Like the other Start methods it catches every exception and
    /// only logs it, so a failure never propagates to whatever invoked it.
    /// </summary>
    public void StartGoldShop()
    {
        try
        {
            Debug.Log("TestDebug:30");
            // GetAvailableList only opens the gold list popup; no server call happens on this
            // path.
            GetAvailableList();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    public void StartCPShop()
    {
        try
        {
            DisplayCPList();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    public void StartGutsShop()
    {
        try
        {
            DisplayGutsList();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    public void StartItemShop()
    {
        try
        {
            DisplayItemList();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// DisplayConfirmExtendItem may show the limit popup instead of the confirm popup when the
    /// player's possession limit is already at or above ConstDBValue.ITEMEXTEND_LIMIT.
    /// </summary>
    public void StartExtendItemShop()
    {
        try
        {
            DisplayConfirmExtendItem();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    public void StartExtendFriendShop()
    {
        try
        {
            DisplayConfirmExtendFriend();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    void CPShopButtonEnable(bool flag)
    {
    }

    //--------------Gold--------------//

    /// <summary>
    /// GetGoldListStart
    /// </summary>
    void GetAvailableList()
    {
        Debug.Log("TestDebug:31");
        DisplayGoldList();
    }

    /// <summary>
    /// CommunicateServer後にGoldShopの一覧を取得する処理
    /// </summary>
    void CommCallBackGoldList()
    {
        // Handles the reply that carries the gold shop list. It stores goldShopList in shared
        // data; when that list is null or empty it shows the no-product popup, otherwise it
        // gathers every entry's product_name, registers them through SetProductIDs and
        // StartGetProductInfo and reopens the gold list popup. The finally block clears
        // cantTapButton on every path, including the early returns and any swallowed exception.
        try
        {
            Debug.Log("TestDebug:32");
            // Setting GOLD here means the next reply, such as the one for the BUY_GOLD request
            // sent by VerifyToken, is routed to CommCallBackGold.
            shopKind = SHOP_KIND.GOLD;
            List<string> productList = new List<string>();
            scShopShareData.shopGoldList = scCommunicateIF.getSGetGoldShopData().retData.goldShopList;

            if (scShopShareData.shopGoldList == null || scShopShareData.shopGoldList.Count == 0)
            {
                PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.NO_PRODUCT_POPUP);
                if (popupData == null)
                {
                    Debug.LogError("作成に失敗!");
                    return;
                }
                // A null returnObject and empty message text mean the no-product popup calls
                // nothing back when it closes.
                popupData.returnObject = null;
                popupData.sendMessageText = string.Empty;
                CreatePopup(popupData);
                return;
            }
            else if (scShopShareData.shopGoldList != null && scShopShareData.shopGoldList.Count > 0)
            {
                for (int idx = 0; idx < scShopShareData.shopGoldList.Count; idx++)
                {
                    // The product_name, not product_id, is collected; CallBackConfirmGold later
                    // passes the same product_name to CallStartPurchase, so the names registered
                    // here are the ones purchases are started with.
                    string idPath = scShopShareData.shopGoldList[idx].product_name;
                    productList.Add(idPath);
                }
                SetProductIDs(productList);
                StartGetProductInfo();
                DisplayGoldList();
            }
        }
        catch
        {
        }
        finally
        {
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// ゴールドのリストをポップアップで制御
    /// </summary>
    void DisplayGoldList()
    {
        try
        {
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.BUY_GOLD);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            // The popup returns its result through the method named in sendMessageText on
            // returnObject, here CallBackDisplayGoldList on this GameObject; renaming a callback
            // method without updating the string breaks the link with no compile error. The CP,
            // Guts, Item and confirm popups below are wired the same way.
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackDisplayGoldList";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            // Errors here are only logged, not rethrown, unlike DisplayShortageGold and the
            // DisplayConfirm methods, so callers such as CallBackShortageGold and the confirm
            // callbacks continue normally.
            Debug.LogError("DisplayGoldListにて予期せぬエラーが発生しました!");
        }
    }

    //--------------CP--------------//
    /// <summary>
    /// CPのリストをポップアップで制御
    /// </summary>
    void DisplayCPList()
    {
        try
        {
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.TRADE_CP);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackDisplayCPList";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("DisplayCPListにて予期せぬエラーが発生しました!");
        }
    }


    //--------------Guts--------------//
    /// <summary>
    /// ガッツのリストをポップアップで制御
    /// </summary>
    void DisplayGutsList()
    {
        try
        {
            SpecialPopupStatus popupData =
                 scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.TRADE_GUTS);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackDisplayGutsList";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("DisplayGutsListにて予期せぬエラーが発生しました!");
        }
    }

    //--------------Item--------------//
    /// <summary>
    /// アイテムのリストをポップアップで制御
    /// </summary>
    void DisplayItemList()
    {
        try
        {
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.TRADE_ITEM);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackDisplayItemList";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("DisplayGutsListにて予期せぬエラーが発生しました!");
        }
    }

    //--------------Callback--------------//
    void CallBackDisplayGoldList(List<object> objList)
    {
        try
        {
            // A null or empty list, or a negative first element, is treated as back. The Count
            // check short-circuits before objList[0] is read, and a first element that is not a
            // boxed int makes the cast throw, which the catch only logs.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("戻るを押されたため終了します");

                // GameObjectへのCache
                GameObject goGameMaster = GameObject.Find("GameMaster");
                // When the back path finds a GameMaster object, it is told to ContinuePurchase;
                // without one, closing the list does nothing further.
                if (null != goGameMaster)
                {
                    Debug.Log("GameMasterを見つけたため、そちらにSendMessageを行います.");
                    goGameMaster.SendMessage("ContinuePurchase");
                }

                return;
            }

            int productId = (int)objList[0];
            Debug.Log("選択された商品IDは" + productId + "です");

            Debug.Log("TestDebug:38");
            // A non-negative id goes straight to the confirm popup; unlike the CP, Guts and Item
            // lists there is no gold-balance check here.
            DisplayConfirmGold(productId);
        }
        catch
        {
            Debug.LogError("CallBackDisplayGoldListにてエラー発生!!");
        }
    }

    void CallBackDisplayCPList(List<object> objList)
    {
        try
        {
            // Only a null or empty list is rejected up front; negative values are decoded next.
            if (objList == null || objList.Count == 0)
            {
                Debug.Log("引数が異常なため終了します");
                return;
            }

            int productId = (int)objList[0];

            // The first element is a code: -100 or below switches to the gold list, -1 to -99 just
            // closes, and 0 or above is a product id. For example -100 or -250 opens the gold
            // list, -3 closes, and 7 looks up product 7 in shopCPList.
            if (productId <= -100)
            {   // ゴールドリストへ
                DisplayGoldList();
                return;
            }
            else if (productId < 0)
            {   // 戻るが押された場合
                Debug.Log("負の値のためポップアップを終了します!");
                return;
            }

            Debug.Log("選択された商品IDは" + productId + "です");

            // Find returns null when no entry has this id; reading product_price then throws, the
            // catch logs, and no further popup opens.
            SGetCPShopList targetData = scShopShareData.shopCPList.Find(
                (SGetCPShopList key) => { return key.product_id == productId; }
                );
            MstUser playerData = scServerDataShareData.playerData;

            int purchaseGold = targetData.product_price;
            // Spendable gold is purchased plus present gold, and a price equal to it still passes.
            // With a price of 50, purchase 30 and present 20, 50 <= 50 opens the confirm popup;
            // with present 19 the total is 49 and the shortage popup opens instead.
            int myGold = (playerData.user_purchase_gold + playerData.user_present_gold);
            if (purchaseGold <= myGold)
            {   // ゴールドが足りているなら、確認画面へ
                DisplayConfirmCP(productId);
            }
            else
            {   // ゴールド不足なら、告知画面へ
                DisplayShortageGold();
            }
        }
        catch
        {
            Debug.LogError("CallBackDisplayCPListにてエラー発生!!");
        }
    }

    void CallBackDisplayGutsList(List<object> objList)
    {
        try
        {

            if (objList == null || objList.Count == 0)
            {
                Debug.Log("戻るを押されたため終了します");
                return;
            }
            int productId = (int)objList[0];

            // Same three-way code as the CP list: -100 or below opens the gold list, -1 to -99
            // closes, and 0 or above is a Guts product id checked against purchase plus present
            // gold.
            if (productId <= -100)
            {   // ゴールドリストへ
                DisplayGoldList();
                return;
            }
            else if (productId < 0)
            {   // 戻るが押された場合
                Debug.Log("負の値のためポップアップを終了します!");
                return;
            }

            Debug.Log("選択された商品IDは" + productId + "です");

            SGetGutsShopList targetData = scShopShareData.shopGutsList.Find(
                (SGetGutsShopList key) => { return key.product_id == productId; }
                );
            MstUser playerData = scServerDataShareData.playerData;

            int purchaseGold = targetData.product_price;
            int myGold = (playerData.user_purchase_gold + playerData.user_present_gold);
            if (purchaseGold <= myGold)
            {   // ゴールドが足りているなら、確認画面へ
                DisplayConfirmGuts(productId);
            }
            else
            {   // ゴールド不足なら、告知画面へ
                DisplayShortageGold();
            }
        }
        catch
        {
            Debug.LogError("CallBackDisplayGutsListにてエラー発生!!");
        }
    }

    void CallBackDisplayItemList(List<object> objList)
    {
        try
        {

            if (objList == null || objList.Count == 0)
            {
                Debug.Log("戻るを押されたため終了します");
                return;
            }
            // Same decoding for the item list; the product must exist in shopItemList, or the
            // price read throws into the catch.
            int productId = (int)objList[0];

            if (productId <= -100)
            {   // ゴールドリストへ
                DisplayGoldList();
                return;
            }
            else if (productId < 0)
            {   // 戻るが押された場合
                Debug.Log("負の値のためポップアップを終了します!");
                return;
            }

            Debug.Log("選択された商品IDは" + productId + "です");

            SGetItemShopList targetData = scShopShareData.shopItemList.Find(
                (SGetItemShopList key) => { return key.product_id == productId; }
                );
            MstUser playerData = scServerDataShareData.playerData;

            int purchaseGold = targetData.product_price;
            int myGold = (playerData.user_purchase_gold + playerData.user_present_gold);
            if (purchaseGold <= myGold)
            {   // ゴールドが足りているなら、確認画面へ
                DisplayConfirmItem(productId);
            }
            else
            {   // ゴールド不足なら、告知画面へ
                DisplayShortageGold();
            }
        }
        catch
        {
            Debug.LogError("CallBackDisplayGutsListにてエラー発生!!");
        }
    }
    //--------------ポップアップ--------------//
    /// <summary>
    /// ゴールド不足ポップアップの作成
    /// </summary>
    public void DisplayShortageGold()
    {
        try
        {
            List<object> objList = new List<object>();
            objList.Add(1);
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.SHORTAGE_GOLD, objList);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            // Its answer goes to CallBackShortageGold, which opens the gold list unless the player
            // cancels.
            popupData.sendMessageText = "CallBackShortageGold";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("エラー発生!!");
            // Rethrows after logging, so the caller's catch also runs; the selection callbacks and
            // the extension confirm callbacks catch it and only log.
            throw;
        }
    }

    public void CallBackShortageGold(List<object> objList)
    {
        try
        {
            // Cancel uses the same null, empty or negative first-element test as the other
            // callbacks; any non-negative value opens the gold list.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("キャンセルを押されたため終了します");
                return;
            }
            DisplayGoldList();
        }
        catch
        {
            Debug.LogError("CallBackShortageGoldにてエラー発生!!");
        }
    }

    public void DispFailedPopup()
    {
        try
        {
            // This path uses scPopupManager.StartPopup rather than CreatePopup; if MakeData
            // returns null, the next assignment throws and the catch logs.
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.FAILED_PURCHASE_POPUP);
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackFailedPopup";

            scPopupManager.StartPopup(popupData);
        }
        catch
        {
            Debug.LogError("エラーが発生しました!");
        }
    }

    public void CallBackFailedPopup()
    {

    }

    public void DispFailedPurchasePopup()
    {
        try
        {

        }
        catch
        {
            Debug.LogError("エラーが発生しました!");
        }
    }

    public void DispFailedVerifyPopup()
    {
        try
        {
        }
        catch
        {
            Debug.LogError("エラーが発生しました!");
        }
    }


    /// <summary>
    /// ゴールド交換確認ポップアップの作成
    /// </summary>
    void DisplayConfirmGold(int productId)
    {
        // Builds the gold confirm popup from the shopGoldList entry with this id. The id is saved
        // in goldProductId before the popup is made because CallBackConfirmGold gets only the yes
        // or no value; a failed popup resets it to -1, and a missing product returns without
        // touching it. Exceptions are rethrown to the caller.
        try
        {
            List<object> confirmElement = new List<object>();

            SGetGoldShopList shopList = scShopShareData.shopGoldList.Find(
                (SGetGoldShopList key) => { return key.product_id == productId; }
                );

            if (shopList == null)
            {
                Debug.LogError("商品が見つかりません!");
                return;
            }

            confirmElement.Add(shopList);
            goldProductId = productId;
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_GOLD, confirmElement);

            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                goldProductId = -1;
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackConfirmGold";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("エラー発生!!");
            throw;
        }
    }

    /// <summary>
    /// CP交換確認ポップアップの作成
    /// </summary>
    void DisplayConfirmCP(int productId)
    {
        try
        {
            // Same pattern as DisplayConfirmGold over shopCPList; cpProductId is later sent as the
            // product_id of the BUY_CP request.
            List<object> confirmElement = new List<object>();

            SGetCPShopList shopList = scShopShareData.shopCPList.Find(
                (SGetCPShopList key) => { return key.product_id == productId; }
                );

            if (shopList == null)
            {
                Debug.LogError("商品が見つかりません!");
                return;
            }

            confirmElement.Add(shopList);
            cpProductId = productId;
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_CP, confirmElement);

            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                cpProductId = -1;
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackConfirmCP";
            CreateSpecialPopup(popupData);
        }
        catch
        {                                                                                                                       
            Debug.LogError("エラー発生!!");
            throw;
        }
    }

    /// <summary>
    /// ガッツ交換確認ポップアップの作成
    /// </summary>
    void DisplayConfirmGuts(int productId)
    {
        try
        {
            // Same pattern over shopGutsList; gutsProductId is later sent in the BUY_GUTS request.
            List<object> confirmElement = new List<object>();

            SGetGutsShopList shopList = scShopShareData.shopGutsList.Find(
                (SGetGutsShopList key) => { return key.product_id == productId; }
                );

            if (shopList == null)
            {
                Debug.LogError("商品が見つかりません!");
                return;
            }

            confirmElement.Add(shopList);

            gutsProductId = productId;
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_GUTS, confirmElement);

            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                gutsProductId = -1;
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackConfirmGuts";
            CreateSpecialPopup(popupData);
        }
        catch
        {                                                                                                                       
            Debug.LogError("エラー発生!!");
            throw;
        }
    }

    /// <summary>
    /// アイテム交換確認ポップアップの作成
    /// </summary>
    void DisplayConfirmItem(int productId)
    {
        try
        {
            // Same pattern over shopItemList; itemProductId is later sent in the BUY_ITEM request.
            List<object> confirmElement = new List<object>();

            SGetItemShopList shopList = scShopShareData.shopItemList.Find(
                    (SGetItemShopList key) => { return key.product_id == productId; }
                    );
            if (shopList == null)
            {
                Debug.LogError("商品が見つかりません!");
                return;
            }
            confirmElement.Add(shopList);

            itemProductId = productId;
            SpecialPopupStatus popupData =
                     scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_ITEM, confirmElement);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                itemProductId = -1;
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackConfirmItem";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("エラー発生!!");
            throw;
        }
    }

    public void DisplayConfirmExtendItem()
    {
        try
        {
            // The item-box confirm only opens while user_possession_limit is below
            // ConstDBValue.ITEMEXTEND_LIMIT; at or above it the limit popup is shown instead and
            // no purchase can start.
            if (scServerDataShareData.playerData.user_possession_limit >= ConstDBValue.ITEMEXTEND_LIMIT)
            {
                MakeItemExtendLimitPopup();
            }
            else
            {
                SpecialPopupStatus popupData =
                  scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.EXTEND_ITEM_BOX);
                if (popupData == null)
                {
                    Debug.LogError("作成に失敗!");
                    return;
                }
                popupData.returnObject = this.gameObject;
                popupData.sendMessageText = "CallBackConfirmExtendItem";
                CreateSpecialPopup(popupData);
            }
        }
        catch
        {
            Debug.LogError("DisplayConfirmExtendItemにて予期せぬエラーが発生しました!");
        }
    }

    void DisplayConfirmExtendFriend()
    {
        try
        {
            // The friend-box extension opens its confirm popup without any limit check.
            SpecialPopupStatus popupData =
                  scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.EXTEND_FRIEND_BOX);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackConfirmExtendFriend";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("DisplayConfirmExtendFriendにて予期せぬエラーが発生しました!");
        }
    }

    //--------------Callback--------------//
    /// <summary>
    /// ゴールド確認ポップアップのコールバック
    /// </summary>
    void CallBackConfirmGold(List<object> objList)
    {
        try
        {
            // The confirm popups report yes as a non-negative first element; no, null or empty
            // reopens the gold list. The product is found again through goldProductId, not through
            // objList.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                DisplayGoldList();
                return;
            }
            Debug.Log("選択された商品IDは" + goldProductId + "です");
            shopKind = SHOP_KIND.GOLD;

            SGetGoldShopList targetData = scShopShareData.shopGoldList.Find(
                (SGetGoldShopList key) => { return key.product_id == goldProductId; }
                );
            string productName = targetData.product_name;
            Debug.Log(productName + "の購入を開始します(ShopManager.c_CallBackConfirmGold(~))");
            // The purchase starts with the stored product_name through CallStartPurchase, with
            // this object as the receiver. shopKind was set to GOLD just before, so a reply to the
            // BUY_GOLD request sent by VerifyToken reaches CommCallBackGold, as long as nothing
            // changes shopKind in between.
            CallStartPurchase(productName, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayGoldListにてエラー発生!!");
        }
    }

    //Payloadの追加を行う
    protected void AddPayload(string payload)
    {
        try
        {
            // Sends the payload with the user id from the PlayerPrefs key Setting_UserId through
            // SET_PAYLOAD. Setting ADD_PAYLOAD overwrites shopKind, so the next reply goes to
            // CommCallBackPayload even if another request was started earlier.
            shopKind = SHOP_KIND.ADD_PAYLOAD;

            Debug.Log("Payloadの追加を行う通信を行います");
            SPayloadDataArgs payloadDataArgs = new SPayloadDataArgs();
            payloadDataArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            payloadDataArgs.payload_id = payload;
            // The arguments are handed to scCommunicateIF before StartCommunicateServer is called,
            // the same set-then-start order every request in this class uses.
            scCommunicateIF.setSPayloadDataArgs(payloadDataArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.SET_PAYLOAD, this.gameObject);
        }
        catch
        {
            Debug.LogError("AddPayloadでエラー発生");
        }
    }

    /// <summary>
    /// CP交換確認ポップアップのコールバック
    /// </summary>
    void CallBackConfirmCP(List<object> objList)
    {
        try
        {
            // No, null or empty reopens the CP list so the player can choose again. Otherwise a
            // BUY_CP request is sent with the user id and cpProductId; the gold check has already
            // happened in CallBackDisplayCPList.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                DisplayCPList();
                return;
            }
            Debug.Log("選択された商品IDは" + cpProductId + "です");
            shopKind = SHOP_KIND.CP;

            SGetBuyDataArgs sGetBuyDataArgs = new SGetBuyDataArgs();
            sGetBuyDataArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            sGetBuyDataArgs.product_id = cpProductId;
            scCommunicateIF.setSGetBuyCpArgs(sGetBuyDataArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_CP, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayCPListにてエラー発生!!");
        }
    }

    /// <summary>
    /// ガッツ交換確認ポップアップのコールバック
    /// </summary>
    void CallBackConfirmGuts(List<object> objList)
    {
        try
        {
            // Mirrors CallBackConfirmCP for Guts: no returns to the Guts list, while yes sends
            // BUY_GUTS with gutsProductId and sets shopKind to GUTS so CommCallBackGuts handles
            // the reply.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                DisplayGutsList();
                return;
            }
            Debug.Log("選択された商品IDは" + gutsProductId + "です");
            shopKind = SHOP_KIND.GUTS;

            SGetBuyDataArgs sGetBuyDataArgs = new SGetBuyDataArgs();
            sGetBuyDataArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            sGetBuyDataArgs.product_id = gutsProductId;
            scCommunicateIF.setSGetBuyGutsArgs(sGetBuyDataArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_GUTS, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayGutsListにてエラー発生!!");
        }
    }

    /// <summary>
    /// アイテム交換確認ポップアップのコールバック
    /// </summary>
    void CallBackConfirmItem(List<object> objList)
    {
        try
        {
            // Mirrors CallBackConfirmCP for items, sending BUY_ITEM with itemProductId; the reply
            // replaces the shared material list in CommCallBackItem.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                DisplayItemList();
                return;
            }
            Debug.Log("選択された商品IDは" + itemProductId + "です");
            shopKind = SHOP_KIND.ITEM;

            SGetBuyDataArgs sGetBuyDataArgs = new SGetBuyDataArgs();
            sGetBuyDataArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            sGetBuyDataArgs.product_id = itemProductId;
            scCommunicateIF.setSGetBuyItemArgs(sGetBuyDataArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_ITEM, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayItemListにてエラー発生!!");
        }
    }

    private void CallBackConfirmExtendItem(List<object> objList)
    {
        try
        {
            // No just closes here, since the extension has no list to return to.
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                return;
            }
            // The extension needs at least 10 gold in purchase plus present gold. For example, 6
            // purchased and 3 present gives 9 and shows the shortage popup, while 6 and 4 gives 10
            // and sends BUY_ITEM_STRAGE.
            if (scServerDataShareData.playerData.user_present_gold + scServerDataShareData.playerData.user_purchase_gold < 10)
            {
                Debug.Log("不足しています");
                DisplayShortageGold();
                return;
            }
            shopKind = SHOP_KIND.EXTEND_ITEM;

            SBuyItemStrageArgs sBuyItemStrageArgs = new SBuyItemStrageArgs();
            sBuyItemStrageArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            scCommunicateIF.setSBuyItemStrageArgs(sBuyItemStrageArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_ITEM_STRAGE, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayItemListにてエラー発生!!");
        }
    }

    private void CallBackConfirmExtendFriend(List<object> objList)
    {
        try
        {
            if (objList == null || objList.Count == 0 || 0 > (int)objList[0])
            {
                Debug.Log("いいえを押されたため終了します");
                return;
            }
            // Same threshold of 10 combined gold as the item-box extension; passing it sends
            // BUY_FRIEND_STRAGE with shopKind set to EXTEND_FRIEND.
            if (scServerDataShareData.playerData.user_present_gold + scServerDataShareData.playerData.user_purchase_gold < 10)
            {
                Debug.Log("不足しています");
                DisplayShortageGold();
                return;
            }
            shopKind = SHOP_KIND.EXTEND_FRIEND;

            SBuyItemStrageArgs sBuyItemStrageArgs = new SBuyItemStrageArgs();
            sBuyItemStrageArgs.user_id = PlayerPrefs.GetString("Setting_UserId");
            scCommunicateIF.setSBuyItemStrageArgs(sBuyItemStrageArgs);
            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_FRIEND_STRAGE, this.gameObject);
        }
        catch
        {
            Debug.LogError("CallBackDisplayItemListにてエラー発生!!");
        }
    }
    //--------------ポップアップと通信処理--------------//
    /// <summary>
    /// 購入完了ポップアップの作成&再読み込み
    /// </summary>
    void DisplayThanksPopup(string buyItemName)
    {
        // Shows the SUCCESS_BUY popup whose close calls CallBackThanks, which releases
        // cantTapButton; if building the popup throws, the lock is released here instead.
        try
        {
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SUCCESS_BUY);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackThanks";
            CreatePopup(popupData);
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("DisplayThanksPopupにてエラーが発生しました!");
        }
    }

    /// <summary>
    /// ありがとうのコールバック
    /// </summary>
    void CallBackThanks()
    {
        try
        {

        }
        catch
        {
        }
        finally
        {
            // CommCallBackCP, CommCallBackGuts and CommCallBackItem leave cantTapButton set on
            // success, and it is cleared here when the thanks popup closes.
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    //--------------共通処理--------------//
    protected override void CommCallBack(bool commResult)
    {
        try
        {
            // A failed request only logs; no handler runs, so shared player data and popups stay
            // as they were.
            if (!commResult)
            {
                Debug.LogError("通信エラーが発生しました!");
                return;
            }
            // Every SHOP_KIND value has a case, and there is no default. Any exception that
            // escapes a handler's own catch is swallowed by the empty catch below.
            switch (shopKind)
            {
                case SHOP_KIND.GOLD:
                    CommCallBackGold();
                    break;
                case SHOP_KIND.CP:
                    CommCallBackCP();
                    break;
                case SHOP_KIND.GUTS:
                    CommCallBackGuts();
                    break;
                case SHOP_KIND.ITEM:
                    CommCallBackItem();
                    break;
                case SHOP_KIND.EXTEND_ITEM:
                    CommCallBackExtendItem();
                    break;
                case SHOP_KIND.EXTEND_FRIEND:
                    CommCallBackExtendFriend();
                    break;
                case SHOP_KIND.GOLD_LIST:
                    CommCallBackGoldList();
                    break;
                case SHOP_KIND.ADD_PAYLOAD:
                    CommCallBackPayload();
                    break;
            }
        }

        catch
        {
        }
    }
    //--------------ポストコールバック--------------//
    /// <summary>
    /// ゴールドのポストコールバック
    /// </summary>
    void CommCallBackGold()
    {
        try
        {
            Debug.Log("購入検証処理成功SuceededVerifyProductを呼びます");
            // SuceededVerifyProduct is sent to this same GameObject before the reply data is read;
            // SendMessage reaches every component on the object that has a method of that name.
            gameObject.SendMessage("SuceededVerifyProduct");

            Debug.Log("本番用課金のPHP通信の結果を受け取りました");

            SBuyGoldData sBuyGoldData = scCommunicateIF.getSBuyGoldData();

            // Both gold fields are overwritten with the server's totals rather than adjusted
            // locally.
            scServerDataShareData.playerData.user_purchase_gold = sBuyGoldData.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = sBuyGoldData.retData.user_present_gold;

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            // The lock is released before the UI update, and this path shows no thanks popup. When
            // UserInfoBoard is absent, the GameMaster, if present, is told to ContinuePurchase
            // instead.
            scNetworkBlackBoard.cantTapButton = false;

            if (null != goUI)
            {
                goUI.SendMessage("ReloadPlayerData");
            }

            else
            {
                // GameObjectへのCache
                GameObject goGameMaster = GameObject.Find("GameMaster");
                if (null != goGameMaster)
                {
                    goGameMaster.SendMessage("ContinuePurchase");
                    Debug.Log("GameMasterを見つけたため、そちらにSendMessageを行います.");
                }
            }
        }
        catch
        {
            Debug.LogError("エラー発生!");
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    void CommCallBackPayload()
    {
        try
        {
            // The reply is only read and logged; on success cantTapButton is left unchanged, and
            // only the catch clears it.
            SPayloadData payloadData = scCommunicateIF.getSPayloadData();
            Debug.Log("ペイロードの保存が完了しました");
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// CPのポストコールバック
    /// </summary>
    void CommCallBackCP()
    {
        try
        {
            // Overwrites possessed CP and both gold fields with the server's values before any UI
            // work.
            SBuyCPData sBuyCPData = scCommunicateIF.getSBuyCPData();

            scServerDataShareData.playerData.user_possess_cp = sBuyCPData.retData.user_possess_cp;
            scServerDataShareData.playerData.user_purchase_gold = sBuyCPData.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = sBuyCPData.retData.user_present_gold;

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            // If UserInfoBoard is missing, only the reload is skipped. The thanks popup is still
            // shown, and its callback clears cantTapButton. The Guts, Item and extend callbacks
            // instead return before their popup in that case.
            if (null != goUI)
            {
                goUI.SendMessage("ReloadPlayerData");
            }
            DisplayThanksPopup("CP");
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// ガッツのポストコールバック
    /// </summary>
    void CommCallBackGuts()
    {
        try
        {
            SBuyGutsData sBuyGutsData = scCommunicateIF.getSBuyGutsData();

            // Shared data is updated before the UserInfoBoard lookup, so it holds the new Guts and
            // gold values even when the early return skips the reload and the thanks popup.
            scServerDataShareData.playerData.user_guts = sBuyGutsData.retData.user_guts;
            scServerDataShareData.playerData.user_purchase_gold = sBuyGutsData.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = sBuyGutsData.retData.user_present_gold;

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            if (null == goUI)
            {
                return;
            }
            goUI.SendMessage("ReloadPlayerData");
            DisplayThanksPopup("ガッツ");
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// アイテムのポストコールバック
    /// </summary>
    void CommCallBackItem()
    {
        try
        {
            SGetBuyData sBuyItemData = scCommunicateIF.getSGetBuyItemData();

            scServerDataShareData.playerData.user_purchase_gold = sBuyItemData.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = sBuyItemData.retData.user_present_gold;
            // The material list is replaced with a new list copied from possession_item_list; a
            // null list makes the List constructor throw ArgumentNullException, and the catch then
            // clears cantTapButton.
            scServerDataShareData.materialList = new List<TblMaterial>(sBuyItemData.retData.possession_item_list);

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            if (null == goUI)
            {
                return;
            }
            goUI.SendMessage("ReloadPlayerData");
            DisplayThanksPopup("素材");
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }
    /// <summary>
    /// Updates the possession limit and both gold fields, reloads UserInfoBoard and shows
    /// SUCCESS_BUY directly instead of through DisplayThanksPopup.
    /// </summary>
    void CommCallBackExtendItem()
    {
        try
        {
            SExtendItemBoxData buyExtendItemBox = scCommunicateIF.getSExtendItemBox();

            scServerDataShareData.playerData.user_possession_limit = buyExtendItemBox.retData.user_possession_limit;
            scServerDataShareData.playerData.user_purchase_gold = buyExtendItemBox.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = buyExtendItemBox.retData.user_present_gold;

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            if (null == goUI)
            {
                return;
            }
            goUI.SendMessage("ReloadPlayerData");

            // 購入完了ポップアップ表示(返却無し)
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SUCCESS_BUY);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            // Empty message text means this popup calls nothing when it closes, so cantTapButton
            // is cleared right after CreatePopup rather than in CallBackThanks.
            popupData.sendMessageText = string.Empty;
            CreatePopup(popupData);
            scNetworkBlackBoard.cantTapButton = false;
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }
    /// <summary>
    /// Same sequence as CommCallBackExtendItem, applied to user_friend_limit.
    /// </summary>
    void CommCallBackExtendFriend()
    {
        try
        {
            SExtendFriendBoxData buyExtendFriendBox = scCommunicateIF.getSExtendFriendBox();

            scServerDataShareData.playerData.user_friend_limit = buyExtendFriendBox.retData.user_friend_limit;
            scServerDataShareData.playerData.user_purchase_gold = buyExtendFriendBox.retData.user_purchase_gold;
            scServerDataShareData.playerData.user_present_gold = buyExtendFriendBox.retData.user_present_gold;

            // GameObjectへのCache
            GameObject goUI = GameObject.Find("UserInfoBoard");
            if (null == goUI)
            {
                return;
            }
            goUI.SendMessage("ReloadPlayerData");

            // 購入完了ポップアップ表示(返却無し)
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SUCCESS_BUY);
            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = string.Empty;
            CreatePopup(popupData);
            scNetworkBlackBoard.cantTapButton = false;
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// トークンの検証を行う処理
    /// </summary>
    public void VerifyToken(List<string> commArgs)
    {
        // Sends purchase data for server-side token checking as a BUY_GOLD request. commArgs must
        // hold the receipt, product name and payload at indexes 0, 1 and 2; a shorter list throws
        // ArgumentOutOfRangeException and leads to FailedPurchase. shopKind is not set here, so it
        // must already be GOLD for the reply to reach CommCallBackGold.
        try
        {
            Debug.Log("本番用課金のPHP通信の準備を行います");

            SPurchaseGoldArgs arg1 = new SPurchaseGoldArgs();
            arg1.user_id = PlayerPrefs.GetString("Setting_UserId");
            arg1.receipt = commArgs[0];
            arg1.product_name = commArgs[1];
            arg1.payload = commArgs[2];

            arg1.os_kind = 1;

            scCommunicateIF.setSPurchaseGoldArgs(arg1);
            Debug.Log("sPurchaseGoldArgs.product_name :" + arg1.product_name);
            Debug.Log("sPurchaseGoldArgs.receipt : " + arg1.receipt);
            Debug.Log("sPurchaseGoldArgs.payload : " + arg1.payload);
            Debug.Log("sPurchaseGoldArgs.os_kind : " + arg1.os_kind);

            scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.BUY_GOLD, this.gameObject);

            Debug.Log("本番用課金のPHP通信を行います");
        }
        catch
        {
            Debug.LogError("本番用課金のPHP通信準備中にエラーが発生");
            // FailedPurchase is also reached for any other exception while preparing the request,
            // such as a null commArgs.
            FailedPurchase();
        }
    }

    public void MakeItemExtendLimitPopup()
    {
        try
        {
            // Plain popup shown when the item box is already at or above
            // ConstDBValue.ITEMEXTEND_LIMIT; its answer goes to CallBackItemExtendLimitPopup.
            PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.ITEMEXTEND_LIMIT);

            if (popupData == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackItemExtendLimitPopup";

            CreatePopup(popupData);

        }
        catch
        {
            Debug.LogError("SpecialGacha1にてエラー発生!");
        }
    }

    /// <summary>
    /// The limit popup passes a POPUP_BUTTON value, not a List&lt;object&gt;, so this signature
    /// differs from the special-popup callbacks.
    /// </summary>
    public void CallBackItemExtendLimitPopup(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            if (popupButton == PopupDefine.POPUP_BUTTON.OK)
            {

                return;
            }
        }
        catch
        {
            Debug.LogError("CallBackItemExtendLimitPopupにてエラー発生");
        }
    }
}
