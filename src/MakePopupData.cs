/*
 * Builds a PopupStatus for a standard message popup. MakeData picks the size, message template and
 * buttons for the given kind, and Make assembles them into a new status. Make fills the template's
 * {0} with the caller's text and always centres it. YesNo supplies the button pair shared by the
 * confirmation kinds. An unknown kind, or any exception while building, is logged and returns
 * null, so callers must check the result before using it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 汎用ポップアップ(文言とボタン)のデータを作成する
/// 使用方法:MakeDataの結果にreturnObjectとsendMessageTextをセットしてPopupManager.StartPopupへ渡す
/// </summary>
public class MakePopupData : MonoBehaviour
{
    /// <summary>
    /// 種類に応じたポップアップのデータを作成する
    /// textは文言中の{0}に差し込む(例:"300CP")。未知の種類や作成失敗の場合はnullを返す
    /// </summary>
    public PopupStatus MakeData(PopupDefine.POPUP_KIND popupKind, string text = null)
    {
        // Any exception thrown while building, such as a FormatException from string.Format, is
        // logged and becomes a null result instead of reaching the caller.
        try
        {
            // Each case builds a fresh PopupStatus, so a caller can set fields on its result
            // without touching other popups. Size follows the message's line count throughout: one
            // line gets SMALL, two lines get MIDDIUM, and the three-line FULL_ITEM gets BIG. Keep
            // that pattern when adding a kind.
            switch (popupKind)
            {
                // はい/いいえで確認するもの
                case PopupDefine.POPUP_KIND.CHANGE_ENTRY:
                    // Text passed for a template without {0} is dropped, because string.Format
                    // ignores unused arguments. For example, CHANGE_ENTRY with "300CP" shows the
                    // message unchanged.
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "入力した内容を消して\n最初から入力し直しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.CHANGE_ITEM_BACK:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "装備の変更が保存されていません。\n変更を破棄してホームに戻りますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.CHECK_BUYING:
                    // With text "300CP" the second line reads "300CP". With null text, Make
                    // substitutes an empty string and the second line is blank.
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "購入しますか?\n{0}", text, YesNo());
                case PopupDefine.POPUP_KIND.DEBUG_DELETEID:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "【デバッグ】\nユーザーIDを削除しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.DERETE_FRIEND:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "この釣り友を削除しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.GACHA_CONFIRM:
                    // Here the text comes first: "300CP" gives "300CPを消費して\nガチャを引きますか?".
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "{0}を消費して\nガチャを引きますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.GATSU_PRESENT:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "ガッツを送りますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.ITEM_EVOLUTION:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "CPを消費して\nアイテムを進化させますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.ITEM_SOLD:
                    // The template already appends CP, so pass only the number: "500" shows
                    // "500CPで". Passing "500CP" would show "500CPCP".
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "このアイテムを{0}CPで\n売却しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.ITEM_UP:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "CPを消費して\nアイテムを強化しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.LOAD_RETRY:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "データの読み込みに失敗しました。\nもう一度読み込みますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.NO_FRIEND:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "この釣り友申請を\n取り消しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.OK_FRIEND:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "釣り友申請を承認しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.RECEIVE_ALL_MAIL:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "すべてのガッツを受け取りますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.RECEIVE_GATSU:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "ガッツを受け取りますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.RETRY:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "データの取得に失敗しました。\nもう一度試しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.REVIEW:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "ストアでレビューを書きますか?\n初回はCPをプレゼント!", text, YesNo());
                case PopupDefine.POPUP_KIND.SELECT_GENDER:
                    // The 10,000CP cost is fixed in the message and is not taken from text.
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "10,000CPを消費して\n性別を変更しますか?", text, YesNo());
                case PopupDefine.POPUP_KIND.SHOP_SHORTAGE_GOLD:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "ゴールドが足りません。\nゴールドを購入しますか?", text, YesNo());

                // OKで閉じるだけのもの
                case PopupDefine.POPUP_KIND.DEBUG_DELETEID_OK:
                    // A single button goes through the params array as a one-element list.
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "ユーザーIDを削除しました。\nアプリを終了します。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.ERROR_MAINTAINANCE:
                    // The end time comes only from text. With null text, the second line starts
                    // directly with "に終了予定です。".
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "ただいまメンテナンス中です。\n{0}に終了予定です。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.FAILED_PURCHASE_POPUP:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "購入に失敗しました。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.GO_TITLE:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "タイトル画面に戻ります。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.ITEMEXTEND_LIMIT:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "アイテム枠はこれ以上\n拡張できません。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.ITEM_LEVELMAX:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "このアイテムは\nレベルが最大です。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.LOAD_ERROR_GO_TITLE:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "データの読み込みに失敗しました。\nタイトル画面に戻ります。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.NO_PRODUCT_POPUP:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "現在購入できる商品はありません。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.SELL_POPUP:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "アイテムを売却しました。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.SET_CHARACTER:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "キャラクターをセットしました。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.SHORTAGE_CP:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "CPが足りません。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.SHORTAGE_GUTS:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "ガッツが足りません。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.SUCCESS_BUY:
                    return Make(PopupDefine.POPUP_SIZE.SMALL, "購入が完了しました。", text, PopupDefine.POPUP_BUTTON.OK);
                case PopupDefine.POPUP_KIND.UNCONSUMED_PRODUCT_POPUP:
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "前回の購入が完了していませんでした。\n購入した内容を反映します。", text, PopupDefine.POPUP_BUTTON.OK);

                // 通信失敗:リトライかキャンセル
                case PopupDefine.POPUP_KIND.ERROR_CONNECT:
                    // Buttons are stored in popupButton in the order they are passed here, RETRY
                    // before CANCEL.
                    return Make(PopupDefine.POPUP_SIZE.MIDDIUM, "通信に失敗しました。\n電波の良い所で再度お試しください。", text,
                        PopupDefine.POPUP_BUTTON.RETRY, PopupDefine.POPUP_BUTTON.CANCEL);

                // アイテム満杯:枠の購入か売却かキャンセル
                case PopupDefine.POPUP_KIND.FULL_ITEM:
                    // This is the only kind with three buttons and the only one using BIG.
                    return Make(PopupDefine.POPUP_SIZE.BIG, "アイテムがいっぱいです。\nアイテム枠を拡張するか、\nアイテムを売却してください。", text,
                        PopupDefine.POPUP_BUTTON.BUY, PopupDefine.POPUP_BUTTON.SELL, PopupDefine.POPUP_BUTTON.CANCEL);

                // Any POPUP_KIND value without a case here, including one added to the enum later,
                // ends up here and yields null.
                default:
                    Debug.LogError("POPUP_KINDが異常です!nullを返します!");
                    return null;
            }
        }
        catch
        {
            // The catch takes no exception variable, so the cause of the failure is not logged.
            Debug.LogError("MakeDataにてエラー発生!");
            return null;
        }
    }

    /// <summary>
    /// はい・いいえボタン
    /// </summary>
    private PopupDefine.POPUP_BUTTON[] YesNo()
    {
        // The order YES, NO becomes the order of popupButton.
        return new PopupDefine.POPUP_BUTTON[] { PopupDefine.POPUP_BUTTON.YES, PopupDefine.POPUP_BUTTON.NO };
    }

    /// <summary>
    /// ポップアップのステータスを作成する(文言は中央寄せ,textは{0}に差し込む)
    /// </summary>
    private PopupStatus Make(PopupDefine.POPUP_SIZE popupSize, string message, string text, params PopupDefine.POPUP_BUTTON[] buttons)
    {
        PopupStatus popupStatus = new PopupStatus();
        popupStatus.popupSize = popupSize;
        // A template containing a brace that is not a valid placeholder would throw a
        // FormatException here, and MakeData would then return null.
        popupStatus.displayText = string.Format(message, text ?? string.Empty);
        popupStatus.displayTextAligmentCenter = true;
        // Copies the params array into a new list, so each status owns its own button list.
        popupStatus.popupButton = new List<PopupDefine.POPUP_BUTTON>(buttons);
        return popupStatus;
    }
}
