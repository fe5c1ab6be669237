/*
 * Maps a popup kind to a SpecialPopupStatus that pairs a fixed path string with an optional
 * argument list. MakeData is the only public entry point: it switches on the kind and hands the
 * caller's list to exactly one private builder per kind. Each builder creates a fresh status, sets
 * argsList and popupPath, and returns it. Builders come in two shapes: some always store null for
 * argsList and so drop whatever the caller passed, while others store the caller's list reference
 * as it is. An unknown kind, or an exception anywhere along the way, ends in a logged error and a
 * null result, so callers must null-check the return. No state is kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeSpecialPopupData : MonoBehaviour
{
    /// <summary>
    /// The constructor body is empty and sets no fields.
    /// </summary>
    public MakeSpecialPopupData()
    {
    }

    /// <summary>
    /// argsList defaults to null, so kinds that need no data can be requested with the kind alone.
    /// The result is null for an unlisted kind, for a builder that caught an error, or when this
    /// method's own catch fires.
    /// </summary>
    public SpecialPopupStatus MakeData(PopupDefine.SPECIAL_POPUP_KIND popupKind, List<object> argsList = null)
    {
        // This starts as null so that any path that never assigns a builder result still returns
        // null.
        SpecialPopupStatus popupStatus = null;
        try
        {
            // Every case passes argsList through untouched; whether the list reaches the status is
            // decided inside the builder. For example, PURCHASE_INFO keeps the caller's list,
            // while SETTING replaces it with null.
            switch (popupKind)
            {
                case PopupDefine.SPECIAL_POPUP_KIND.SETTING:
                    popupStatus = MakeSettingPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_ITEM:
                    popupStatus = MakeHomeItemSelectPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_EVENT:
                    popupStatus = MakeHomeEventSelectPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_RESULT01:
                    popupStatus = MakeGameResult1Popup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_RESULT02:
                    popupStatus = MakeGameResult2Popup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_HIGH_SCORE:
                    popupStatus = MakeGameHighScorePopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_STOP:
                    popupStatus = MakeGameStopPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_EXTEND:
                    popupStatus = MakeGameExtendPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.SELF_POPUP:
                    popupStatus = MakeSelfPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.ITEM_LIST:
                    popupStatus = MakeItemListPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.CHECK_AGE:
                    popupStatus = MakeCheckAge(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.ASK_EXCUSE:
                    popupStatus = MakeAskExcuse(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.ASK_EXCUSE_U16:
                    popupStatus = MakeAskExcuseForU16(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.BUY_GOLD:
                    popupStatus = MakeBuyGold(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.COMPLETE_BUYING:
                    popupStatus = MakeCompleteBuying(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.TRADE_CP:
                    popupStatus = MakeTradeCP(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.TRADE_GUTS:
                    popupStatus = MakeTradeGuts(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.TRADE_ITEM:
                    popupStatus = MakeTradeItem(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.EXTEND_ITEM_BOX:
                    popupStatus = MakeExtendItemBox(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.EXTEND_FRIEND_BOX:
                    popupStatus = MakeExtendFriendBox(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_GOLD:
                    popupStatus = MakeConfirmGold(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_CP:
                    popupStatus = MakeConfirmCP(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_GUTS:
                    popupStatus = MakeConfirmGuts(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.CONFIRM_TRADE_ITEM:
                    popupStatus = MakeConfirmItem(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.SHORTAGE_GOLD:
                    popupStatus = MakeShortageGold(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.STATUS_POPUP:
                    popupStatus = MakeStatusPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.STATUS_NO_POPUP:
                    popupStatus = MakeStatusNoPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.PURCHASE_INFO:
                    popupStatus = MakePurchaseInfoPopup(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.DETAILED_PICTURE_BOOK:
                    popupStatus = MakeDetailedPictureBook(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.SPECIAL_GACHA:
                    popupStatus = MakeSpecialGacha(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.LOGIN_GACHA:
                    popupStatus = MakeLoginGacha(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.NORMAL_GACHA:
                    popupStatus = MakeNormalGacha(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.ITEM_INFORMATION:
                    popupStatus = MakeSpecialItemInformation(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.FRIEND_DETAIL:
                    popupStatus = MakeSpecialFriendDetail(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.FRIEND_SEARCH:
                    popupStatus = MakeSpecialFriendSearch(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.FRIEND_SEARCH_RESULT:
                    popupStatus = MakeSpecialFriendSearchResult(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.GAME_REWARD:
                    popupStatus = MakeSpecialGameReward(argsList);
                    break;
                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_COMMUNITY:
                    popupStatus = MakeSpecialFirstCommunity(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_PICTURE_BOOK:
                    popupStatus = MakeSpecialFirstPictureBook(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_GACHA:
                    popupStatus = MakeSpecialFirstGacha(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_MY_STATUS:
                    popupStatus = MakeSpecialFirstMyStatus(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_ITEM_LIST:
                    popupStatus = MakeSpecialFirstItemList(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_RANKING:
                    popupStatus = MakeSpecialFirstRanking(argsList);
                    break;

                case PopupDefine.SPECIAL_POPUP_KIND.FIRST_PLAY:
                   popupStatus = MakeSpecialFirstPlay(argsList);
                    break;

                // Any kind value not matched above lands here, such as an integer cast to
                // SPECIAL_POPUP_KIND that is not one of the listed members.
                default:
                    Debug.LogError("SPECIAL_POPUP_KINDが異常です!nullを返します!"); 
                    popupStatus = null;
                    break;
            }
        }
        catch
        {
            // Each builder creates its status before entering its own try block, so an exception
            // from the SpecialPopupStatus constructor propagates up to this catch rather than the
            // builder's.
            Debug.LogError("MakeDataにてエラー発生!");
            return null;
        }
        // This holds the builder's status, a null that a builder returned after catching an error,
        // or null from the default case.
        return popupStatus;
    }


    /*
     * setting
     */
    private SpecialPopupStatus MakeSettingPopup(List<object> argsList)
    {
        // The status is created outside the try block, so a failure in its constructor is caught
        // by MakeData instead of here.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The incoming argsList is ignored and null is stored, so arguments a caller sends
            // with SETTING never reach the status.
            popupStatus.argsList = null;
            // popupPath is the only field that tells one kind's status apart from another's; this
            // builder uses the SpecialFrame folder under Common.
            popupStatus.popupPath = "Common/Popup/SpecialFrame/SpecialPopup_Setting";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            // On failure, null is returned rather than the partly filled status, and MakeData
            // passes that null straight back to its caller.
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     * home_select_item
    */
    private SpecialPopupStatus MakeHomeItemSelectPopup(List<object> argsList)
    {
        // Same shape as the setting builder; only the path differs.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is discarded here as well, so HOME_SELECT_ITEM always yields a
            // status with a null argsList.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Home/HomeSelectItemPopup";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     * home_select_event
    */
    private SpecialPopupStatus MakeHomeEventSelectPopup(List<object> argsList)
    {
        // The structure matches the home item builder; only the path string changes.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments are dropped, so the status for HOME_SELECT_EVENT carries no data.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Home/HomeSelectEventPopup";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  game_result_1
    */
    private SpecialPopupStatus MakeGameResult1Popup(List<object> argsList)
    {
        // The status is created before the try block, so a constructor failure is handled by
        // MakeData's catch.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // argsList is forced to null whatever the caller passes for GAME_RESULT01.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Game/GameResult1";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  game_result_2
    */
    private SpecialPopupStatus MakeGameResult2Popup(List<object> argsList)
    {
        // This follows the same pattern as the first game result builder and differs only in path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for GAME_RESULT02 are discarded and null is stored.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Game/GameResult2";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  game_high_score
    */
    private SpecialPopupStatus MakeGameHighScorePopup(List<object> argsList)
    {
        // A new status is built on every call, so two requests for GAME_HIGH_SCORE never share one
        // object.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is not kept; argsList is null on the returned status.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Game/GameHighScore";
        }
        catch
        {
            Debug.LogError("MakeGameHighScorePopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  game_stop
    */
    private SpecialPopupStatus MakeGameStopPopup(List<object> argsList)
    {
        // Same construction order as the other builders: create first, then fill inside the try
        // block.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for GAME_STOP are discarded.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Game/StopPopup";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  game_extend
    */
    private SpecialPopupStatus MakeGameExtendPopup(List<object> argsList)
    {
        // This builder differs from the game stop builder only in the path string.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // argsList is set to null, so GAME_EXTEND carries no caller data.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Game/Extend";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  self_popup
    */
    private SpecialPopupStatus MakeSelfPopup(List<object> argsList)
    {
        // The status is built fresh here and filled with a Mystatus-folder path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Any list passed with SELF_POPUP is dropped and null is stored instead.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Mystatus/SelfPopup";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  item_list
    */
    private SpecialPopupStatus MakeItemListPopup(List<object> argsList)
    {
        // Same shape as the self popup builder, with a different path under the same folder.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is discarded for ITEM_LIST.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Mystatus/ItemListPopup";
        }
        catch
        {
            Debug.LogError("MakeSettingPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  status_popup
   */
    private SpecialPopupStatus MakeStatusPopup(List<object> argsList)
    {
        // Unlike the builders above, this one keeps the caller's data.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // This stores the caller's list reference, not a copy, so later changes the caller
            // makes to the list are visible through the status. A null input stays null.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Mystatus/StatusPopup";
        }
        catch
        {
            Debug.LogError("MakeStatusPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

     /*
    *  status_no_popup
   */
    private SpecialPopupStatus MakeStatusNoPopup(List<object> argsList)
    {
        // The status is built the same way as in the status popup builder, with a sibling path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list reference is passed through unchanged, and null stays null.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Mystatus/StatusNoPopup";
        }
        catch
        {
            Debug.LogError("MakeExtendItemBoxにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
   *  購入情報ポップアップ
  */
    private SpecialPopupStatus MakePurchaseInfoPopup(List<object> argsList)
    {
        // This is the builder MakeData uses for PURCHASE_INFO; its path points into the
        // SpecialFrame folder under Common.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept on the status, although the PurchaseInfoPopup script reads
            // its counts from ServerDataShareData rather than from this list.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/SpecialPopup_PurchaseInfo";
        }
        catch
        {
            Debug.LogError("MakePurchaseInfoPopupにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで




    /*
    *  CheckAge
   */
    private SpecialPopupStatus MakeCheckAge(List<object> argsList)
    {
        // The status is created first and then filled with a Shop-folder path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for CHECK_AGE are dropped.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/CheckAge";
        }
        catch
        {
            Debug.LogError("MakeCheckAgeにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで


    /*
    *  AskExcuse
   */
    private SpecialPopupStatus MakeAskExcuse(List<object> argsList)
    {
        // Same structure as the age check builder, with its own path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // argsList is null on the result, whatever the caller sends.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/AskExcuse";
        }
        catch
        {
            Debug.LogError("MakeAskExcuseにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  AskExcuseForU16
    */
    private SpecialPopupStatus MakeAskExcuseForU16(List<object> argsList)
    {
        // This mirrors the ask excuse builder, differing only in the path string.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is discarded for ASK_EXCUSE_U16.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/AskExcuseForU16";
        }
        catch
        {
            Debug.LogError("MakeAskExcuseにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  BuyGold
   */
    private SpecialPopupStatus MakeBuyGold(List<object> argsList)
    {
        // The path for this builder sits in the Shop/Popup subfolder, unlike the age and excuse
        // builders, which sit directly under Shop.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for BUY_GOLD are not carried over.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/BuyGold";
        }
        catch
        {
            Debug.LogError("MakeBuyGoldにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  CompleteBuying
   */
    private SpecialPopupStatus MakeCompleteBuying(List<object> argsList)
    {
        // The status is built fresh on each call, with a path directly under Shop.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is dropped and null is stored.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/CompleteBuying";
        }
        catch
        {
            Debug.LogError("MakeCompleteBuyingにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  TradeCP
   */
    private SpecialPopupStatus MakeTradeCP(List<object> argsList)
    {
        // This builder has the same shape as the gold purchase builder, with a Shop/Popup path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for TRADE_CP are discarded.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/TradeCP";
        }
        catch
        {
            Debug.LogError("MakeTradeCPにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeTradeGuts
   */
    private SpecialPopupStatus MakeTradeGuts(List<object> argsList)
    {
        // The status is created outside the try block, like every builder here.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // argsList is null on the result whatever the caller passes.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/TradeGuts";
        }
        catch
        {
            Debug.LogError("MakeTradeGasにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeTradeItem
   */
    private SpecialPopupStatus MakeTradeItem(List<object> argsList)
    {
        // Same shape as the other trade builders; only the path differs.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for TRADE_ITEM are dropped.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/TradeItem";
        }
        catch
        {
            Debug.LogError("MakeTradeItemにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeExtendItemBox
   */
    private SpecialPopupStatus MakeExtendItemBox(List<object> argsList)
    {
        // The status is built fresh and filled with a Shop/Popup path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is not kept for EXTEND_ITEM_BOX.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/ExtendItemBox";
        }
        catch
        {
            Debug.LogError("MakeExtendItemBoxにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

     /*
    *  MakeExtendFriendBox
   */
    private SpecialPopupStatus MakeExtendFriendBox(List<object> argsList)
    {
        // This mirrors the item box builder with a different path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // Arguments for EXTEND_FRIEND_BOX are discarded.
            popupStatus.argsList = null;
            popupStatus.popupPath = "Scenes/Shop/Popup/ExtendFriendBox";
        }
        catch
        {
            Debug.LogError("MakeExtendFriendBoxにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeConfirmGold
   */
    private SpecialPopupStatus MakeConfirmGold(List<object> argsList)
    {
        // The confirm builders, starting here, are the shop builders that keep caller data.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // This stores the caller's list reference itself, so whatever the caller placed in it
            // is what the ConfirmGold popup's status carries.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Shop/Popup/ConfirmGold";
        }
        catch
        {
            Debug.LogError("MakeConfirmGoldにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeConfirmCP
   */
    private SpecialPopupStatus MakeConfirmCP(List<object> argsList)
    {
        // Same pattern as the gold confirmation builder, with a different path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is passed through by reference.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Shop/Popup/ConfirmCP";
        }
        catch
        {
            Debug.LogError("MakeConfirmCPにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  MakeConfirmGuts
   */
    private SpecialPopupStatus MakeConfirmGuts(List<object> argsList)
    {
        // This builder differs from the other confirm builders only by its path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list reference is stored unchanged, and a null input stays null.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Shop/Popup/ConfirmGuts";
        }
        catch
        {
            Debug.LogError("MakeConfirmGutsにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
   *  MakeConfirmItem
  */
    private SpecialPopupStatus MakeConfirmItem(List<object> argsList)
    {
        // This is the last of the four confirm builders and follows the same pattern.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept on the status, not copied.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Shop/Popup/ConfirmItem";
        }
        catch
        {
            Debug.LogError("MakeConfirmITEMにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  GoldShortageNormal
   */
    private SpecialPopupStatus MakeShortageGold(List<object> argsList)
    {
        // Unlike the other Shop/Popup builders outside the confirm group, this one keeps the
        // caller's list.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is passed through unchanged.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Shop/Popup/GoldShortage";
        }
        catch
        {
            Debug.LogError("MakeShortageGoldにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで 

    /*
     * DetailedPictureBook
    */
    private SpecialPopupStatus MakeDetailedPictureBook(List<object> argsList)
    {
        // Its path sits under a ListBook folder rather than Common or Shop.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list reference is stored as it is.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/ListBook/SpecialPopup_Picture";
        }
        catch
        {
            Debug.LogError("MakeDetailedPictureBookにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで



    /*
    *  SpecialGacha
   */
    private SpecialPopupStatus MakeSpecialGacha(List<object> argsList)
    {
        // Each gacha builder, starting here, keeps the caller's data and points into a Gacha
        // folder.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is stored, so the status shares it with the caller.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Gacha/SpecialGachaPopup";
        }
        catch
        {
            Debug.LogError("MakeSpecialGachaにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで


    /*
    *  LoginGacha
   */
    private SpecialPopupStatus MakeLoginGacha(List<object> argsList)
    {
        // Same shape as the special gacha builder; only the path differs.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is passed through unchanged.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Gacha/LoginGachaPopup";
        }
        catch
        {
            Debug.LogError("MakeSpecialGachaにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで



    /*
    *  NormalGacha
   */
    private SpecialPopupStatus MakeNormalGacha(List<object> argsList)
    {
        // This is the third gacha builder, with an identical structure.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is stored, and null input stays null.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Gacha/NormalGachaPopup";
        }
        catch
        {
            Debug.LogError("MakeSpecialGachaにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで



    /*
    *  SpecialItemInformation
   */
    private SpecialPopupStatus MakeSpecialItemInformation(List<object> argsList)
    {
        // Its path points into the SpecialFrame folder under Common.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept on the status.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/ItemInformation";
        }
        catch
        {
            Debug.LogError("MakeSpecialGachaにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
    *  SpecialFriendDetail
   */
    private SpecialPopupStatus MakeSpecialFriendDetail(List<object> argsList)
    {
        // Its path sits under Common/Other, separate from the SpecialFrame popups.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is passed through as is.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Other/FriendDetail";
        }
        catch
        {
            Debug.LogError("MakeSpecialFriendDetailにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  SpecialFriendSearch
    */
    private SpecialPopupStatus MakeSpecialFriendSearch(List<object> argsList)
    {
        // The first of two friend-search builders, both pointing into Community/Friend.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept by reference.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Community/Friend/SpecialPopup_SearchFriend";
        }
        catch
        {
            Debug.LogError("MakeSpecialFriendDetailにてエラー発生!");
            return null;
        }
        return popupStatus;
    }
    //ここまで

    /*
     *  SpecialFriendSearchResult
    */
    private SpecialPopupStatus MakeSpecialFriendSearchResult(List<object> argsList)
    {
        // Same shape as the friend search builder, with its own path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is stored unchanged.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Community/Friend/SpecialPopup_SearchResult";
        }
        catch
        {
            Debug.LogError("MakeSpecialFriendDetailにてエラー発生!");
            return null;
        }
        return popupStatus;
    }

    /*
    *  SpecialGameReward
   */
    private SpecialPopupStatus MakeSpecialGameReward(List<object> argsList)
    {
        // Unlike the other Game-folder builders, this one keeps the caller's list.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list reference is stored as it is.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Scenes/Game/GameResultReward";
        }
        catch
        {
            Debug.LogError("MakeSpecialFriendDetailにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstCommunity
   */
    private SpecialPopupStatus MakeSpecialFirstCommunity(List<object> argsList)
    {
        // The First-prefixed builders, starting here, share one shape: they keep the caller's list
        // and use a SpecialFrame path under Common.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is passed through unchanged.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstCommunity";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstCommunityにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstPictureBook
   */
    private SpecialPopupStatus MakeSpecialFirstPictureBook(List<object> argsList)
    {
        // Same pattern as the FirstCommunity builder; only the path differs.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept by reference.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstPictureBook";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstPictureBookにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstGacha
   */
    private SpecialPopupStatus MakeSpecialFirstGacha(List<object> argsList)
    {
        // This follows the same shape as the other First-prefixed builders.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is stored, and null stays null.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstGacha";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstGachaにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstMyStatus
   */
    private SpecialPopupStatus MakeSpecialFirstMyStatus(List<object> argsList)
    {
        // Identical structure to its neighbours, with its own path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list reference is kept on the status.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstMyStatus";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstMyStatusにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstItemList
   */
    private SpecialPopupStatus MakeSpecialFirstItemList(List<object> argsList)
    {
        // Same pattern again; only the path string changes.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is passed through unchanged.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstItemList";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstItemListにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstRanking
   */
    private SpecialPopupStatus MakeSpecialFirstRanking(List<object> argsList)
    {
        // This builder differs from the other First-prefixed builders only in its path.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The list reference is stored as it is.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstRanking";
        }
        catch
        {
            Debug.LogError("MakeSpecialFirstRankingにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで

    /*
    *  SpecialFirstPlay
   */
    private SpecialPopupStatus MakeSpecialFirstPlay(List<object> argsList)
    {
        // This is the last builder MakeData dispatches to, for FIRST_PLAY.
        SpecialPopupStatus popupStatus = new SpecialPopupStatus();
        try
        {
            // The caller's list is kept by reference.
            popupStatus.argsList = argsList;
            popupStatus.popupPath = "Common/Popup/SpecialFrame/FirstPlay";
        }
        catch
        {
            // Like every builder, it logs the error and returns null, and MakeData forwards that
            // null to its caller.
            Debug.LogError("MakeSpecialFirstPlayにてエラー発生!");
            return null;
        }
        return popupStatus;
    }//ここまで
}
