/*
 * On Start, it finds the SpecialPopup on its own object, ServerDataShareData on the
 * Common/BlackBoard object, and two Text components by hierarchy path. If any lookup fails it
 * stops without touching the texts; otherwise it writes the player's purchased and free gold
 * counts into them as label, number and unit. The close button handler asks the SpecialPopup to
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 特定ポップアップ【購入情報ポップアップ】の挙動
*/

public class PurchaseInfoPopup : MonoBehaviour
{
    /*
     * 定数
    */
    private const string PURCHASE_TEXT = "購入分 : ";
    private const string PRESENT_TEXT = "無料配布分 : ";
    private const string GOLD_TANI = "個";
    private const string TEXT_PURCHASE_PATH = "Board/Text_Purchase";
    private const string TEXT_PRESENT_PATH = "Board/Text_Present";
    //テキスト子供
    private Text txPurchaseCount;
    private Text txPresentCount;
    //ここまで

    //スクリプト
    private ServerDataShareData scServerDataShareData;
    private SpecialPopup scSpecialPopup;
    //ここまで

    //初期化
    void Start()
    {
        //呼び出しが失敗しているときは何もしない
        if (!GetObjects())
        {
            // When a lookup fails, the texts keep whatever they showed before. If it was the
            // SpecialPopup lookup that failed, a later TapCloseBtn throws, and its catch logs the
            // error.
            return;
        }
        //テキスト初期化
        SetText();
    }
    //ここまで

    /*
     * オブジェクト取得
    */
    private bool GetObjects()
    {
        try
        {
            // Only this lookup logs its failure; every later lookup returns false silently.
            scSpecialPopup = this.gameObject.GetComponent<SpecialPopup>();
            if (null == scSpecialPopup)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
                return false;
            }

            // GameObject.Find only returns active objects, so if BlackBoard or its parent is
            // inactive, setup stops here.
            GameObject goCommonObject = GameObject.Find("Common/BlackBoard");
            if (null == goCommonObject)
            {
                return false;
            }
            scServerDataShareData = goCommonObject.GetComponent<ServerDataShareData>();
            if (null == scServerDataShareData)
            {
                return false;
            }
            
            //テキストオブジェクト
            GameObject goTxPurchase = GameObject.Find(TEXT_PURCHASE_PATH);
            if (null == goTxPurchase)
            {
                return false;
            }
            txPurchaseCount = goTxPurchase.GetComponent<Text>();
            if (null == txPurchaseCount)
            {
                return false;
            }
            GameObject goTxPresent = GameObject.Find(TEXT_PRESENT_PATH);
            if (null == goTxPresent)
            {
                return false;
            }
            txPresentCount = goTxPresent.GetComponent<Text>();
            if (null == txPresentCount)
            {
                return false;
            }
            
            return true;
        }
        catch
        {
            Debug.LogError("予期せぬエラーが発生しました!");
            return false;
        }
    }
    //ここまで

    /*
     * テキスト初期化
    */
    private void SetText()
    {
        //データがない場合は何もしない
        if (scServerDataShareData.playerData == null)
        {
            // With no player data, both texts keep their earlier values.
            return;
        }

        //コインの所持枚数取得
        int iNowPurchaseCount = scServerDataShareData.playerData.user_purchase_gold;
        int iNowPresentCount = scServerDataShareData.playerData.user_present_gold;
        
        // For 120 purchased gold, the text becomes PURCHASE_TEXT, then "120", then GOLD_TANI.
        txPurchaseCount.text = PURCHASE_TEXT + iNowPurchaseCount.ToString() + GOLD_TANI;
        txPresentCount.text = PRESENT_TEXT + iNowPresentCount.ToString() + GOLD_TANI;
    }
    //ここまで

    //ボタン押下
    public void TapCloseBtn()
    {
        try
        {
            // This relies on GetObjects having set scSpecialPopup; if it is null, the exception is
            // caught and logged.
            scSpecialPopup.SetCloseFlg(true, null);
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }
    //ここまで
}
