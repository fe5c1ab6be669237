/*
 * Fills the ordinary item list as soon as the scene starts. Start finds the scroll view object,
 * then DisplayList asks its MakeListData for rows and hands them to its ListManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateItemList : BaseScene {
	
	//	スクロールビューのオブジェクト
	private GameObject	gmScrollView;

	//	リストの種類
	[EnumLabel("リストの種類")]public ListDefine.LIST_KIND listKind = ListDefine.LIST_KIND.ITEMLIST;

	protected override void Start(){
		base.Start();
		
		//	外部オブジェクトを参照しておく
		gmScrollView = GameObject.Find("ListScrollView");
		if(null == gmScrollView){
			Debug.LogError("ScrollViewオブジェクトが見つかりません!");
			return;
		}
		// This is reached only when the lookup succeeded, so DisplayList never sees a null view
		// from here.
		DisplayList();
	}
	
	//	リストを表示
	public void DisplayList(){
		//	リストデータ作成
		List<object> list = gmScrollView.GetComponent<MakeListData> ().MakeList (this.listKind);

		//	リスト表示
		gmScrollView.GetComponent<ListManager> ().StartCreateScrollView (list, this.listKind);
	}

	// 通信コールバック
	protected override void CommCallBack(bool commResult) {}
}
