/*
 * Fills one CP shop row from its data, hides the sale icon for products not on campaign, and on
 * tap sends the row's product_id upward as a TapProduct message. SetStatus has to run first, since
 * both the tap and the sale check read scShopCPList.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetShopCPList : MonoBehaviour {

	public SGetCPShopList scShopCPList;

	private GameObject targetObject;

	private const string SALE_CP_ICON_PATH = "S_icon";

	private Image S_icon;

	public void SetStatus(ShopCPList shopCPData) {
		
		// ステータスに合わせて表示
		for (int i = 0; i < shopCPData.labelList.Count; i++) {
			
			Transform trans = transform.Find(shopCPData.labelList[i].labelName);
			if (null != trans) {
				trans.GetComponent<Text>().text = shopCPData.labelList[i].labelText;
			}
		}

		scShopCPList = shopCPData.CPShopData;

		// セール中のアイテムならセール中の文字を表示させる
		SaleCpImage();

	}
	
	public void TapCPButton() {

		try {

			// The receiver is four levels up the hierarchy, so changing this row's nesting sends
			// the message elsewhere or throws into the catch.
			Transform target = transform.parent.parent.parent.parent;
			if (null == target) {
				Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");
				return;
			}

			target.gameObject.SendMessage("TapProduct", scShopCPList.product_id);

		}
		catch {

			Debug.LogError("エラーが発生しました!!");
		}
	}

	/// <summary>
	/// セール用
	/// </summary>
	public void SaleCpImage() {

		try {

			Transform target = transform.Find(SALE_CP_ICON_PATH);
			if (null == target) {
				Debug.LogError("ターゲットが見つかりません!階層を変えましたか?");
				return;
			}

			// 1でセール中
			if (scShopCPList.product_campaign_flg == 0) {
				target.gameObject.SetActive(false);
			}
		}
		catch {

			Debug.LogError("エラーが発生しました!!");
		}
	}
}
