/*
 * Fills one row of the item shop list and forwards taps on it. Labels go into the children whose
 * names match, and the imgGuts child gets the sprite chosen by the product's item id. The record
 * is then stored, and the sale icon is hidden unless the campaign flag is set. A tap sends the
 * stored product_id via SendMessage to TapProduct on the object four levels up.
 */
using UnityEngine.UI;
using UnityEngine;
using MiniJSON;

public class SetShopItemList : MonoBehaviour {

	public SGetItemShopList scShopItemList;
    //素材.
    public Sprite[] materialSprite = new Sprite[10];

    #region TouchTarget

    //親の階層を取得
    //タッチしたときのコマンド通過
    //自分のオブジェクトをターゲットにして、タッチしたときに親の階層にあるタッチしたときの処理をする関数にIDを送信する。
    private GameObject targetObject;

    #endregion

    #region SaleTouchView

    //割引中のイメージをディアクティブにするパス.
    private const string SALE_ITEM_ICON_PATH = "S_icon";
    private Image S_icon;

    #endregion

    public void SetStatus(ShopItemList shopItemData) {

        int i = 0;
        for (i = 0; i < shopItemData.labelList.Count; i++) {
            Transform tra = this.transform.Find (shopItemData.labelList [i].labelName);
            if (null != tra) {
                tra.GetComponent<Text> ().text = shopItemData.labelList [i].labelText;
            }
        }

        // product_item_id is used directly as an index, so with the default ten slots only ids 0
        // to 9 work. Any other id throws here, before the record is stored and the sale icon is
        // updated.
        this.transform.Find ("imgGuts").GetComponent<Image> ().sprite = materialSprite [shopItemData.itemShopData.product_item_id];

        scShopItemList = shopItemData.itemShopData;

        SaleItemImage ();
    }

    public void TapItemButton() {
        // If a parent before the fourth is missing, the chained access throws and the catch logs
        // it.
        try{

            //コンポーネントを格納.対象オブジェクトの.
            Transform objectTransform = this.transform.parent.parent.parent.parent.transform;

            //ターゲットオブジェクトがない場合は処理を抜ける.
            if(null == objectTransform ){
                Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");

                return;
            }

            //タッチやクリックに値を返してタップまたはクリックされたときのイベントを作成.
            objectTransform.gameObject.SendMessage("TapProduct", this.scShopItemList.product_id);

        }
        catch {
            Debug.LogError("エラーが発生しました!!");
        }

    }

    /// <summary>
    /// 割引中のオブジェクトを非表示
    /// </summary>
    public void SaleItemImage() {
        try{

            //コンポーネントを格納.対象オブジェクトの.
            Transform objectTransform = this.transform.Find(SALE_ITEM_ICON_PATH);

            //ターゲットオブジェクトがない場合は処理を抜ける.
            if(null == objectTransform ){
                Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");

                return;
            }

            //非表示
            if (this.scShopItemList.product_campaign_flg == 0) {
                // Flag 0 hides the icon; other values leave it as it is.
                objectTransform.gameObject.SetActive (false);
            } 

        }
        catch {
            Debug.LogError("エラーが発生しました!!");
        }

    }
}
