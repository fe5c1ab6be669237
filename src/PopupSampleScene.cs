/*
 * Opens four sample popups. PushButton1 to PushButton3 build a PopupStatus from a popup kind
 * through scMakePopupData, point its return object at this GameObject and its message text at one
 * of the callbacks below, then open it with CreatePopup. PushButton4 builds a SpecialPopupStatus
 * for the settings popup with no return target and opens it with CreateSpecialPopup. A null status
 * is logged and no popup opens, and any exception is caught and logged with the handler's name.
 * The callbacks only log which button closed the popup.
 */
using UnityEngine;

public class PopupSampleScene : BaseScene
{
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// ボタン1を押した時の処理
    /// </summary>
    public void PushButton1()
    {
        try
        {
            //  create popup_status
            PopupStatus popupStatus
                = this.scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SHOP_SHORTAGE_GOLD);
            // A null status stops here, before any field is written or a popup is created.
            if (popupStatus == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            //  call to element
            popupStatus.returnObject = base.gameObject;
            // The string matches the callback method name below; keep the two in step when
            // renaming either.
            popupStatus.sendMessageText = "CallBackShortage";

            this.CreatePopup(popupStatus);
        }
        catch
        {
            Debug.LogError("PushButton1にてエラー発生!");
        }
    }

    /// <summary>
    /// ゴールド不足ポップアップからのコールバック
    /// </summary>
    /// <param name="popupButton"></param>
    public void CallBackShortage(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            // Callbacks receive the pressed POPUP_BUTTON and only log it; the empty catch keeps a
            // logging failure from escaping.
            Debug.Log("ダイヤ不足ポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton);
        }
        catch
        {
        }
    }

    /// <summary>
    /// ボタン2を押した時の処理
    /// </summary>
    public void PushButton2()
    {
        try
        {
            //  create popup_status
            PopupStatus popupStatus
                = this.scMakePopupData.MakeData(PopupDefine.POPUP_KIND.ERROR_MAINTAINANCE,
                "19:00");
            if (popupStatus == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            //  call to element
            popupStatus.returnObject = base.gameObject;
            // Same pattern as PushButton1, with an extra string argument passed to MakeData and
            // CallBackMaintainance as the return message.
            popupStatus.sendMessageText = "CallBackMaintainance";

            this.CreatePopup(popupStatus);
        }
        catch
        {
            Debug.LogError("PushButton2にてエラー発生!");
        }
    }

    /// <summary>
    /// エラーメンテナンスポップアップからのコールバック
    /// </summary>
    /// <param name="popupButton"></param>
    public void CallBackMaintainance(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            Debug.Log("メンテナンスポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton);
        }
        catch
        {
        }
    }

    /// <summary>
    /// ボタン3を押した時の処理
    /// </summary>
    public void PushButton3()
    {
        try
        {
            //  create popup_status
            PopupStatus popupStatus
                = this.scMakePopupData.MakeData(PopupDefine.POPUP_KIND.ITEM_SOLD,
                                                "5,000");
            if (popupStatus == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            //  call to element
            popupStatus.returnObject = base.gameObject;
            // Points the popup at CallBackSellConfirmation, with an extra string argument passed
            // to MakeData as in PushButton2.
            popupStatus.sendMessageText = "CallBackSellConfirmation";

            this.CreatePopup(popupStatus);
        }
        catch
        {
            Debug.LogError("PushButton3にてエラー発生!");
        }
    }

    /// <summary>
    /// 売却確認ポップアップからのコールバック
    /// </summary>
    /// <param name="popupButton"></param>
    public void CallBackSellConfirmation(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            Debug.Log("売却確認ポップアップが終了しました!");
            Debug.Log("結果 : " + popupButton);
        }
        catch
        {
        }
    }

    /// <summary>
    /// ボタン4を押した時の処理
    /// </summary>
    public void PushButton4()
    {
        try
        {
            //  create popup_status
            SpecialPopupStatus popupStatus
                = this.scMakeSpecialPopupData
                      .MakeData(PopupDefine.SPECIAL_POPUP_KIND.SETTING, null);
            if (popupStatus == null)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            //  call to element
            popupStatus.returnObject = null;
            // No return object or message name is set, so unlike the three handlers above, no
            // callback method is named for the settings popup.
            popupStatus.sendMessageText = string.Empty;

            this.CreateSpecialPopup(popupStatus);
        }
        catch
        {
            Debug.LogError("PushButton4にてエラー発生!");
        }
    }
}
