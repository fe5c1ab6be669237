/*
 * Fills in a shop purchase confirmation popup and reports the player's answer. Start reads the
 * parameter list from the SpecialPopup on the same object, finds the left and right Text fields,
 * then writes a quantity, price or item name into them according to shopKind. The OK and cancel
 * taps close the popup through SetCloseFlg with a one-item result list, 1 for OK and -1 for
 * cancel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShopConfirmPopup : MonoBehaviour {

	/// <summary>
	/// Not assigned in this class; it decides which Edit method runs and which type the first popup
	/// parameter is cast to.
	/// </summary>
	public SHOP_POPUP_KIND shopKind;

	private const string LEFT_TEXT_PATH = "Board/LeftText";
	private const string RIGHT_TEXT_PATH = "Board/RightText";
	private const string ITEM_SPRITE_PATH = "Board/MaterialIcon";	// アイテム画像

	public enum SHOP_POPUP_KIND {
	[EnumLabel("ゴールド")]GOLD = 0,	// ゴールド
	[EnumLabel("CP")]CP = 1,	// CP
	[EnumLabel("ガッツ")]GUTS = 2,	// ガッツ
	[EnumLabel("アイテム")]ITEM = 3,	// アイテム
	[EnumLabel("アイテム枠拡張")]EXTEND_ITEM = 4,	// 所持できるアイテム増加
	[EnumLabel("釣り友枠拡張")]EXTEND_FRIEND = 5,	// 釣り友の増加
	[EnumLabel("不足")]SHORTAGE = 6,	// 不足しております！
	}

	private ShopShareData scShopShareData;
	
	private Text leftText;
	private Text rightText;

	private SpecialPopup scSpecialPopup;
	/// <summary>
	/// Starts as an empty list and is replaced in Start by the SpecialPopup's status; the Edit
	/// methods read its first item as the selected product.
	/// </summary>
	private List<object> specialPopupStatus = new List<object>();

	// Use this for initialization
	void Start() {

		// スペシャル侍条
		scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
		// The status and GetObjects both have to come before EditText, because the Edit methods
		// read this list and write into leftText and rightText.
		specialPopupStatus = scSpecialPopup.GetPopupStatus();

		// とりあえずオブジェクト取る
		GetObjects();

		// テキストを変更する
		EditText();
	}

	/// <summary>
	/// 必要なテキストを編集する
	/// </summary>
	/// <returns></returns>
	private bool EditText() {
		
		// An exception rethrown by an Edit method, such as a failed cast of the first parameter,
		// ends here as false. EXTEND_ITEM, EXTEND_FRIEND and SHORTAGE leave both texts untouched.
		try {
			
			// 種類によって変更するテキストが違う
			switch (shopKind) {
				
			case SHOP_POPUP_KIND.GOLD:
				EditGoldText();
				break;
			case SHOP_POPUP_KIND.CP:
				EditCPText();
				break;
			case SHOP_POPUP_KIND.GUTS:
				EditGutsText();
				break;
			case SHOP_POPUP_KIND.ITEM:
				EditItemText();
				break;
			case SHOP_POPUP_KIND.EXTEND_ITEM:
				// ITEMではしない
				break;
			case SHOP_POPUP_KIND.EXTEND_FRIEND:
				// ITEMではしない
				break;
			case SHOP_POPUP_KIND.SHORTAGE:
				// ITEMではしない
				break;
			}
			
			return true;
		}
		catch {
			
			return false;
		}
	}

	/// <summary>
	/// 必要なオブジェクトを所得する
	/// </summary>
	/// <returns></returns>
	private bool GetObjects() {
		
		// Returns false at the first missing object or component, so a missing BlackBoard also
		// leaves leftText and rightText unassigned.
		try {
			
			GameObject blackBoardObj = GameObject.Find("BlackBoard");
			if (null == blackBoardObj) {
				Debug.LogError("BlackBoardオブジェクトが見つかりません!");
				return false;
			}
			scShopShareData = blackBoardObj.GetComponent<ShopShareData>();
			if (null == scShopShareData) {
				Debug.LogError("ShopShareDataがアタッチされていません!");
				return false;
			}

			// 左テキストのターゲットを出しておく
			Transform leftTextTarget = transform.Find(LEFT_TEXT_PATH);
			if (null == leftTextTarget) {
				Debug.LogError("エラー発生!");
				return false;
			}

			leftText = leftTextTarget.gameObject.GetComponent<Text>();
			if (null == leftText) {
				Debug.LogError("エラー発生!");
				return false;
			}

			// 右テキストのターゲットを出しておく
			Transform rightTextTarget = transform.Find(RIGHT_TEXT_PATH);
			if (null == rightTextTarget) {
				Debug.LogError("エラー発生!");
				return false;
			}
			
			rightText = rightTextTarget.gameObject.GetComponent<Text>();
			if (null == rightText) {
				Debug.LogError("エラー発生!");
				return false;
			}

			return true;
		}
		catch {
			
			Debug.LogError("GetObjectsでエラー発生!");
			return false;
		}
	}

	/// <summary>
	/// ゴールドのテキスト変更部分
	/// </summary>
	private void EditGoldText() {
		
		try {
			
			// 配置がなければ帰る
			if (specialPopupStatus == null || specialPopupStatus.Count == 0) {
				Debug.LogError("引数が異常です!");
				return;
			}
			
			// 選択された商品情報を初め
			SGetGoldShopList selectProduct = (SGetGoldShopList)specialPopupStatus[0];
			// 商品の個数
			int productQuantity = selectProduct.product_quantity;
			// 商品の値段
			int productPrice = selectProduct.product_price;
			
			// The quantity gets an x prefix and the price stays a bare number; 500 gold at a price
			// of 120 reads x500 and 120.
			leftText.text = "x" + productQuantity;
			rightText.text = productPrice.ToString();
			
		}
		catch {
			
			Debug.LogError("EditCPTextでエラー発生!");
			throw;
		}
	}

	/// <summary>
	/// CPのテキスト変更部分
	/// </summary>
	private void EditCPText() {
		
		try {
			
			// 配置がなければ帰る
			if (specialPopupStatus == null || specialPopupStatus.Count == 0) {
				Debug.LogError("引数が異常です!");
				return;
			}
			
			// 選択された商品情報を初め
			SGetCPShopList selectProduct = (SGetCPShopList)specialPopupStatus[0];
			// 商品の個数
			int productQuantity = selectProduct.product_quantity;
			// 商品の値段
			int productPrice = selectProduct.product_price;
			
			leftText.text = "x" + productQuantity;
			// Unlike gold, the CP price also gets the x prefix, e.g. x10 and x300.
			rightText.text = "x" + productPrice;

		}
		catch {
			
			Debug.LogError("EditCPTextでエラー発生!");
			throw;
		}
	}

	/// <summary>
	/// ガッツのテキスト変更部分
	/// </summary>
	private void EditGutsText() {
		
		try {
			
			// 配置がなければ帰る
			if (specialPopupStatus == null || specialPopupStatus.Count == 0) {
				Debug.LogError("引数が異常です!");
				return;
			}

			// 選択された商品情報を初め
			SGetGutsShopList selectProduct = (SGetGutsShopList)specialPopupStatus[0];
			// 商品の個数
			int productQuantity = selectProduct.product_quantity;
			// 商品の値段
			int productPrice = selectProduct.product_price;

			leftText.text = "x" + productQuantity;
			rightText.text = "x" + productPrice;
			
		}
		catch {
			
			Debug.LogError("EditGutsTextでエラー発生!");
			throw;
		}
	}

	/// <summary>
	/// アイテムのテキスト変更部分
	/// </summary>
	private void EditItemText() {
		
		try {
			
			// 配置がなければ帰る
			if (specialPopupStatus == null || specialPopupStatus.Count == 0) {
				Debug.LogError("引数が異常です!");
				return;
			}
			
			// 選択された商品情報を初め
			SGetItemShopList selectProduct = (SGetItemShopList)specialPopupStatus[0];
			// 商品の値段
			int productPrice = selectProduct.product_price;

			// 商品情報
			MstMaterial targetMstMaterial = GameObject.Find("Master").GetComponent<MasterTable>().getMstMaterialTable().recs.Find(key => key.material_id == selectProduct.product_item_id);

			// The left text shows the material's name in place of a quantity, and its
			// material_attribution is sent to the icon child as SetMaterialSprite.
			leftText.text = targetMstMaterial.material_name;
			rightText.text = "x" + productPrice;

			Transform itemSpriteTarget = transform.Find( ITEM_SPRITE_PATH );
			// アイテムの画像を保持させる
			itemSpriteTarget.SendMessage("SetMaterialSprite", targetMstMaterial.material_attribution);

		}
		catch {
			
			Debug.LogError("EditItemTextでエラー発生!");
			throw;
		}
	}

	/// <summary>
	/// ポップアップ終了のボタンが押されたときの処理
	/// </summary>
	public void TapCancelButton() {
		
		try {
			
			List<object> specialPopupStatusRet = new List<object>();
			// キャンセルなので何も保持するものがない
			specialPopupStatusRet.Add(-1);
			
			// The result value, -1 here against 1 in TapOKButton, is the only difference between
			// the two close calls.
			scSpecialPopup.SetCloseFlg(true, specialPopupStatusRet);
		}
		catch {
			
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}

	/// <summary>
	/// OKボタンが押されたときの処理
	/// </summary>
	public void TapOKButton() {
		
		try {
			
			List<object> specialPopupStatusRet = new List<object>();
			// OKなので1を保持する
			specialPopupStatusRet.Add(1);
			
			scSpecialPopup.SetCloseFlg(true, specialPopupStatusRet);

		}
		catch {
			
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}
}
