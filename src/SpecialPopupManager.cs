/*
 * Shows special popups. StartPopup checks the status and starts DisplayPopup, which loads the
 * popup prefab from Resources by popupPath and places it under this object. DisplayPopup then runs
 * the popup's SpecialPopup.ManagePopup to completion and removes the popup. While a popup is open,
 * the mail button on UserInfoBoard is hidden. The popup reports back through
 * GetSpecialPopupResult, and the stored list is sent with sendMessageText to the status's
 * returnObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 各特殊ポップアップを管理する処理
/// </summary>
public class SpecialPopupManager : MonoBehaviour
{
    /// <summary>
    /// One field is shared by every popup this manager shows, so the list sent back is whichever
    /// one was stored last.
    /// </summary>
    private List<object> popupResult;           // 特殊ポップアップの返却値
    private GameObject gmUserInfoBoard;         // メール通知制御用オブジェクト
    //------ 宣言 ------


    //------ 関数 ------

    /// <summary>
    /// 特殊ポップアップ開始
    /// </summary>
    /// <param name="popupStatus">特殊ポップアップ情報</param>
    public void StartPopup(SpecialPopupStatus popupStatus)
    {
        try
        {
            if(null == popupStatus)
            {
                Debug.LogError("SpecialPopupClassがnullです!処理を終了します!");
                return;
            }

            StartCoroutine(DisplayPopup(popupStatus));
        }
        catch
        {
            Debug.LogError("StartPopupにてエラー発生!");
        }
    }

    /// <summary>
    /// 特殊ポップアップ表示
    /// </summary>
    /// <param name="popupStatus">特殊ポップアップ情報</param>
    /// <returns>コルーチン</returns>
    private IEnumerator DisplayPopup(SpecialPopupStatus popupStatus)
    {
        RectTransform tfPopup = null;

        if(null == popupStatus)
        {
            Debug.LogError("SpecialPopupClassがnullです!処理を終了します!");
            yield break;
        }

        RectTransform tfPopupResource = (RectTransform)Resources.Load(popupStatus.popupPath, typeof(RectTransform));
        if (null == tfPopupResource)
        {
            Debug.LogError("ポップアップのベース読み込みに失敗!終了します!");
            yield break;
        }

        tfPopup = Instantiate(tfPopupResource);
        // Passing false keeps the prefab's own local layout under this transform.
        tfPopup.SetParent(this.transform, false);
        
        SpecialPopup scSpecialPopup = tfPopup.GetComponent<SpecialPopup>();
        if (null == scSpecialPopup)
        {
            Debug.LogError("tfPopupにSpecialPopupがアタッチされていません!");
            yield break;
        }

        //ポップアップ表示中はメールボタンを消す
        gmUserInfoBoard = GameObject.Find("UserInfoBoard");
        if (null != gmUserInfoBoard)
        {
            gmUserInfoBoard.SendMessage("VanishMailButton");
        }

        yield return StartCoroutine(scSpecialPopup.ManagePopup(popupStatus, this.gameObject));

        if (null != gmUserInfoBoard)
        {
            gmUserInfoBoard.SendMessage("AppearMailButton");
        }

        if (null != tfPopup)
        {
            Destroy(tfPopup.gameObject);
        }

        // A null returnObject, as the purchase-info button sets, means the result is dropped.
        if (null != popupStatus.returnObject)
        {
            popupStatus.returnObject.SendMessage(popupStatus.sendMessageText, popupResult);
        }

        yield break;
    }

    public void GetSpecialPopupResult(List<object> returnArgs)
    {
        try
        {
            popupResult = returnArgs;
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }
    //------ 関数 ------
}
