/*
 * Fills one gold shop row: each label's text goes into the child named by that label, goldShopData
 * is kept for the tap handler, and the S_icon child is switched off when product_campaign_flg is
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetShopGoldList : MonoBehaviour {

	public SGetGoldShopList scShopGoldList;

	private GameObject targetObject;

	private const string SALE_GOLD_ICON_PATH = "S_icon";

	private Image S_icon;

	public void SetStatus(ShopGoldList shopGoldData) {
		
		// ステータスに合わせて表示
		for (int i = 0; i < shopGoldData.labelList.Count; i++) {
			
			Transform trans = transform.Find(shopGoldData.labelList[i].labelName);
			if (null != trans) {
				trans.GetComponent<Text>().text = shopGoldData.labelList[i].labelText;
			}
		}

		scShopGoldList = shopGoldData.goldShopData;


		// セール中のアイテムならセール中の文字を表示させる
		SaleGoldImage();
	}

	public void TapGoldButton() {
		
		try {

			// TapProduct goes to the fourth ancestor, so the row's depth under the shop screen
			// must stay the same; a missing ancestor throws and ends in the catch.
			Transform target = transform.parent.parent.parent.parent;
			if (null == target) {
				Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");
				return;
			}
			
			target.gameObject.SendMessage("TapProduct", scShopGoldList.product_id);
			
		}
		catch {
			
			Debug.LogError("エラーが発生しました!!");
		}
	}

	/// <summary>
	/// セール用
	/// </summary>
	public void SaleGoldImage() {

		try {

			Transform target = transform.Find(SALE_GOLD_ICON_PATH);
			if (null == target) {
				Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");
				return;
			}

			// 1でセール中
			if (scShopGoldList.product_campaign_flg == 0) {
				target.gameObject.SetActive(false);
			}

		}
		catch {

			Debug.LogError("エラーが発生しました!!");
		}
	}
}
