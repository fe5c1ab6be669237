/*
 * Fills one row of the guts shop list and forwards taps on it. SetStatus writes each label's text
 * into the child whose name matches, keeps the product record, then hides the sale icon unless the
 * campaign flag is set. A tap sends the stored product_id through Unity's SendMessage to a
 * TapProduct method on the object four levels up, so it uses whatever record SetStatus last
 * stored.
 */
using UnityEngine.UI;
using UnityEngine;
using MiniJSON;

public class SetShopGutsList : MonoBehaviour {

	/// <summary>
	/// Set by SetStatus. Its product_id is what a tap sends, and its product_campaign_flg decides
	/// whether the sale icon is hidden.
	/// </summary>
	public SGetGutsShopList scShopGutsList;

    #region TouchTarget

    //親の階層を取得
    //タッチしたときのコマンド通過
    //自分のオブジェクトをターゲットにして、タッチしたときに親の階層にあるタッチしたときの処理をする関数にIDを送信する。
    private GameObject targetObject;

    #endregion

    #region SaleTouchView

    //割引中のイメージをディアクティブにするパス.
    private const string SALE_GUTS_ICON_PATH = "S_icon";
    private Image S_icon;

    #endregion

    /// <summary>
    /// リストの一つ一つにステータスを入れ込む.
    /// </summary>
    /// <param name="shopGutsData">ショップガッツデータを引数に持ってくる.</param>
    public void SetStatus(ShopGutsList shopGutsData) {

        int i = 0;
        for (i = 0; i < shopGutsData.labelList.Count; i++) {
            // A label whose name matches no child is skipped without error.
            Transform tra = this.transform.Find (shopGutsData.labelList [i].labelName);
            if (null != tra) {
                tra.GetComponent<Text> ().text = shopGutsData.labelList [i].labelText;
            }
        }

        scShopGutsList = shopGutsData.gutsShopData;

        SaleGutsImage ();
    }

    /// <summary>
    /// ガッツボタンをタップしたときの処理
    /// </summary>
    public void TapGutsButton() {
        // If any parent before the fourth is missing, the chained access throws and ends in the
        // catch rather than the null check.
        try{

            //コンポーネントを格納.対象オブジェクトの.
            Transform objectTransform = this.transform.parent.parent.parent.parent.transform;

            //ターゲットオブジェクトがない場合は処理を抜ける.
            if(null == objectTransform ){
                Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");

                return;
            }

            //タッチやクリックに値を返してタップまたはクリックされたときのイベントを作成.
            objectTransform.gameObject.SendMessage("TapProduct", this.scShopGutsList.product_id);

        }
        catch {
            Debug.LogError("エラーが発生しました!!");
        }

    }

    /// <summary>
    /// 割引中のオブジェクトを非表示
    /// </summary>
    public void SaleGutsImage() {
        try{

            //コンポーネントを格納.対象オブジェクトの.
            Transform objectTransform = this.transform.Find(SALE_GUTS_ICON_PATH);

            //ターゲットオブジェクトがない場合は処理を抜ける.
            if(null == objectTransform ){
                Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");

                return;
            }

            //非表示
            if (this.scShopGutsList.product_campaign_flg == 0) {
                // Only flag 0 hides the icon; any other value leaves it as it already is.
                objectTransform.gameObject.SetActive (false);
            }

        }
        catch {
            Debug.LogError("エラーが発生しました!!");
        }

    }
}
