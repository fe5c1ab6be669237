using UnityEngine;

//以下のクラスはiOSで購入する際に必要なファイル
public class IOSNotificationHandler : MonoBehaviour {

    /**
     * 取得した商品IDの確認
     * 利用可能な商品はGetProductInfo
     * 利用不可の商品はHandleGetNotAvailableProductsを起動
     * @param msagge 商品ID
     */
    void HandleGetAvailableProductIDs(string message){
        // SendMessage throws if no component on this GameObject has GetProductInfo, since the
        // default option requires a receiver.
        gameObject.SendMessage("GetProductInfo",message);
    }

    /**
     * 利用不能な商品の確認
     * @param message 商品ID
     */
    void HandleGetNotAvailableProductIDs(string message){
        Debug.Log("無効な商品 : " + message);
    }

    /**
	 * 利用できない商品の購入を試行した際の通信処理
	 * @message 商品のID
	 */
    void HandleNotAvailableProduct(string message){
		// Needs a BuyUnavaliableProduct receiver on this GameObject, spelled exactly as written.
		gameObject.SendMessage("BuyUnavaliableProduct",message);
    }

    /**
	 * 商品購入時の通信処理
	 * 全てIOS側で動くため、Unity側では任意の処理は書かない可能性があります
	 * @message 商品のID
	 */
    void HandleBuyProduct(string message){
		Debug.LogWarning(message);
    }
    
    /**
	 * 商品の購入処理が走り始めた際の通信処理
	 * @ message 商品のID
	 */
    void HandleProcessingTransaction(string message){
        Debug.Log("開始しました");
    }
    
    /**
	 * 商品の購入処理が失敗した際の通信処理
	 * @ message 商品のID
	 */
    void HandleFailedTransaction(string message){
		// The product ID in message is not passed on to the receiver.
		gameObject.SendMessage("FailedPurchaseProduct");
    }

    /**
	 * 商品の購入処理が成功した際の通信処理
	 * @ message 商品のID
	 */
    void HandleSucceededTransaction(string message){
		// Needs a SucceededPurchaseProduct receiver on this GameObject, or SendMessage throws.
		gameObject.SendMessage("SucceededPurchaseProduct", message);
    }

    /// <summary>
    /// Empty body, so a failed restore is neither logged nor passed on.
    /// </summary>
    void HandleRestoreCompletedTransactionsFailedWithError(string message){
    }
}
