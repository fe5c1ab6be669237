/*
 * Shows the item upgrade list on demand, following the same build, draw and notify path as the
 * evolution list. MakeListData creates the rows, ListManager draws them, and each child of Content
 * then gets the row list through SendevolutionItem. Here the scroll view is assigned in the
 * Inspector rather than found in the scene, so Start only checks that it is set.
 */
using UnityEngine;
using System.Collections.Generic;

// アイテム強化リスト表示
public class CreateUpItemList : BaseScene {

	//	スクロールビューのオブジェクト
	[SerializeField] private GameObject	gmScrollView;

	//	リストの種類
	[EnumLabel("リストの種類")]public ListDefine.LIST_KIND listKind = ListDefine.LIST_KIND.UP_ITEM_LIST;

	protected override void Start(){
		base.Start();
		
		//	外部オブジェクトを参照しておく
		if(null == gmScrollView){
			Debug.LogError("ScrollViewオブジェクトが見つかりません!");
			return;
		}
	}
	
	//	ボタンが押されたらデータ送る
	public void DisplayList(){

		Debug.Log ("##### " + this.listKind.ToString() + "のリストデータを作成します!! #####");
		
		//	リストデータ作成
		List<object> list = gmScrollView.GetComponent<MakeListData> ().MakeList (this.listKind);

		Debug.Log ("##### " + this.listKind.ToString() + "のリストデータ作成が完了しました!! #####");

		
		//	リスト表示
		Debug.Log ("##### " + this.listKind.ToString() + "のリストを表示します!! #####");
		gmScrollView.GetComponent<ListManager> ().StartCreateScrollView (list, this.listKind);
		Debug.Log ("##### " + this.listKind.ToString() + "のリストの表示が完了しました!! #####");

		//検査
		GameObject gmContent = gmScrollView.transform.Find ("Content").gameObject;
		List<ItemList> itemList = new List<ItemList> ();
		for (int i = 0; i < list.Count; i++) {
			// Each row is cast to ItemList, so MakeList must return ItemList objects for this
			// kind.
			itemList.Add ((ItemList)list [i]);
		}
		
		foreach (Transform child in gmContent.transform) {
			child.SendMessage("SendevolutionItem",itemList);
		}
	}

	// 通信コールバック
	protected override void CommCallBack(bool commResult) {}
}
