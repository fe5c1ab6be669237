/*
 * Opens one popup at a time and hands the pressed button back to a caller. StartPopup refuses
 * while a popup is showing or when the status is null, then starts DisplayPopup, which loads a
 * frame prefab by size, instantiates it under this object, hides the mail button and waits for
 * Popup.ManagePopup. Popup reports the choice through GetPopupResult into a shared field;
 * DisplayPopup then restores the mail button, destroys the popup, clears the busy flag and sends
 * the field to returnObject, using sendMessageText as the method name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ポップアップの機能を提供します
/// 使用方法:PopupStatus型クラスをセットしてStartPopupを呼ぶ
/// </summary>
public class PopupManager : MonoBehaviour {

    /// <summary>
    /// Set by GetPopupResult while ManagePopup runs and read by DisplayPopup once it returns.
    /// </summary>
    private PopupDefine.POPUP_BUTTON popupButton;

    private GameObject gmUserInfoBoard;

    private bool displayPopupFlg;

    /// <summary>
    /// 外部からポップアップを表示させるメソッド
    /// </summary>
    /// <param name="popupStatus">ポップアップのステータスを格納したクラス</param>
    public void StartPopup(PopupStatus popupStatus)
    {
        try
        {
            if (this.displayPopupFlg == true)
            {
                Debug.Log("既にポップアップを表示中のため、何もせず終了します");
                return;
            }

            if (null == popupStatus)
            {
                Debug.LogError("popupClassがnullです!処理を終了します!");
                return;
            }

            // DisplayPopup runs synchronously until its first yield, which comes after
            // displayPopupFlg is set, so a second call in the same frame is already refused.
            StartCoroutine(this.DisplayPopup(popupStatus));
        }
        catch
        {
            Debug.LogError("StartPopupにてエラー発生!");
        }
    }

    /// <summary>
    /// ポップアップを表示する処理
    /// </summary>
    /// <param name="popupStatus"></param>
    /// <returns></returns>
    private IEnumerator DisplayPopup(PopupStatus popupStatus)
    {
        RectTransform tfPopup = null;

        if (null == popupStatus)
        {
            Debug.LogError("popupClassがnullです!処理を終了します!");
            yield break;
        }

        //ポップアップのベースを取得
        RectTransform tfPopupResource = this.LoadPopupBase(popupStatus.popupSize);
        if (null == tfPopupResource)
        {
            Debug.LogError("ポップアップのベース読み込みに失敗!終了します!");
            yield break;
        }

        //読み込んだリソースを格納
        tfPopup = Instantiate(tfPopupResource);
        // worldPositionStays false keeps the prefab's local layout under this transform.
        tfPopup.SetParent(this.transform, false);

        //ポップアップクラスへの参照を取得する
        Popup scPopup = tfPopup.GetComponent<Popup>();
        if (null == scPopup)
        {
            Debug.LogError("tfPopupにPopupがアタッチされていません!");
            yield break;
        }
        
        this.displayPopupFlg = true;

        //ユーザ情報ボタンを非表示にする
        this.gmUserInfoBoard = GameObject.Find("UserInfoBoard");
        if (null != this.gmUserInfoBoard)
        {
	        // The board is kept in a field so that AppearMailButton later goes to the same object
	        // that was hidden.
	        this.gmUserInfoBoard.SendMessage("VanishMailButton");
        }

        //ポップアップ制御処理を実行
        yield return StartCoroutine(scPopup.ManagePopup(popupStatus, this.gameObject));

        //ユーザ情報ボタンを再表示する
        if (null != this.gmUserInfoBoard)
        {
	        this.gmUserInfoBoard.SendMessage("AppearMailButton");
        }

        //開いたポップアップを閉じる
    	if(tfPopup != null)
    	{
	    	// Destroy takes effect at the end of the frame; the flag is cleared right after, so
	    	// the receiver of the callback below can open another popup at once.
	    	Destroy(tfPopup.gameObject);
	    }

        this.displayPopupFlg = false;

        //タップ後にコールバック先へ値を渡す
        popupStatus.returnObject.SendMessage(popupStatus.sendMessageText, this.popupButton);

        yield break;
    }

    /// <summary>
    /// ポップアップのベースになるリソースを読み込む
    /// </summary>
    /// <returns>読み込み後の参照</returns>
    private RectTransform LoadPopupBase(PopupDefine.POPUP_SIZE popupSize)
    {
        RectTransform tfPopup = null;

        try
        {
            //ポップアップの大きさを参照し,表示するポップアップの大きさを変更する
            switch (popupSize)
            {
                // Resources.Load returns null for a missing path, and DisplayPopup treats that as
                // a failed load.
                case PopupDefine.POPUP_SIZE.SMALL:
                    tfPopup = (RectTransform)Resources.Load
                        ("Common/Popup/Frame/Popup_Small", 
                        typeof(RectTransform));
                    break;

                case PopupDefine.POPUP_SIZE.MIDDIUM:
                    tfPopup = (RectTransform)Resources.Load
                        ("Common/Popup/Frame/Popup_Middle", 
                        typeof(RectTransform));
                    break;

                case PopupDefine.POPUP_SIZE.BIG:
                    tfPopup = (RectTransform)Resources.Load
                        ("Common/Popup/Frame/Popup_Big", 
                        typeof(RectTransform));
                    break;

                default:
                    Debug.LogError("LoadPopupBaseの引数の値が異常です!nullを返します!");
                    tfPopup = null;
                    break;
            }
        }
        catch
        {
            Debug.LogError("LoadPopupBaseにてエラー発生!");
            return null;
        }

        //読み込んだリソースを返します
        return tfPopup;
    }

    /// <summary>
    /// ポップアップボタンのタップ結果の取得
    /// </summary>
    /// <param name="popupResult"></param>
    public void GetPopupResult(PopupDefine.POPUP_BUTTON popupResult)
    {
        // Reached by SendMessage from ManagePopup after the closing animation.
        try
        {
            //ポップアップボタンのタップ結果
            this.popupButton = popupResult;
        }
        catch
        {
            Debug.LogError("GetPopupResultにてエラー発生!");

            //ここでキャッチした例外は握り潰す

            //念のために未選択扱いにしておく
            this.popupButton = PopupDefine.POPUP_BUTTON.NONE;
        }

    }
}
