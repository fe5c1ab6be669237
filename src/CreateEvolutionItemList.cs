/*
 * Builds the evolution item list when DisplayList is called. The MakeListData on the scroll view
 * object produces the rows, ListManager draws them, and then each child under the view's Content
 * receives the whole row list through SendMessage so each icon can recheck whether it may be
 * chosen. Start must run first, because it looks up the scroll view object that DisplayList uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateEvolutionItemList : BaseScene {

	//	スクロールビューのオブジェクト
	private GameObject	gmScrollView;
	
	//	リストの種類
	[EnumLabel("リストの種類")]public ListDefine.LIST_KIND listKind = ListDefine.LIST_KIND.EVOLUTION_ITEM_LIST;

	protected override void Start(){
		base.Start();
		
		//	外部オブジェクトを参照しておく
		gmScrollView = GameObject.Find("EvolutionScrollView");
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
			// Each row is cast to ItemList, so MakeList must return only ItemList objects for this
			// list kind.
			itemList.Add ((ItemList)list [i]);
		}

		foreach (Transform child in gmContent.transform) {
			child.SendMessage("SendevolutionItem",itemList);
		}

	}
}
