/*
 * Drives one icon in the evolution material list. SetStatus fills labels and sprites from an
 * ItemList row and keeps its possession record and the shared SelectItemBlackBoard. TapOkButton
 * then toggles selection and forwards the record to EvolutionScrollView. SendevolutionItem, sent
 * after the list is drawn, enables or disables the button through JudgeSameItem. The count field
 * records whether this icon is selected, so SetStatus must run before the other two.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EvolutionBase : BaseIcon {

	//アイテム持ち物ID
	public int item_possession_id = 0;
	//アイテムレベル
	public int itemLevel = 0;
	//アイテムID
	public int item_Id;
	//カウント
	private int count = 0;
	//item_possessionのマスタ持ってくる
	private MstItemPossession								mstItemPossession;
	//Blackboardを持ってくるために使う
	private SelectItemBlackBoard							selectItemBlackBoard;
	private Image imBack;
	private Image imFore;

	//ステータスのデータを出力
	public void SetStatus(ItemList itemListData) {
		
		for (int i = 0; i < itemListData.labelList.Count; i++) {
			Transform labelNum = transform.Find(itemListData.labelList[i].labelName);
			
			//アタッチしているオブジェクトに、子オブジェクトがあるとき判定を行う
			if (null != labelNum) {
				
				//UIのlabel情報をいんたーふぇいすなしで参照する
				labelNum.GetComponent<Text>().text = itemListData.labelList[i].labelText;
			}
		}
		
		//ブラックボードの情報を引っ張ってくる
		selectItemBlackBoard = GameObject.Find ("BlackBoard").GetComponent<SelectItemBlackBoard> ();

		//リストデータからマスター情報を引っ張ってくる
		MstItem mstItem = itemListData.mstItem;

		//引っ張ってきたアイテムをもとにスプライトをかえている
		SetBackSprite(mstItem.item_rarity);
		SetForeSprite(mstItem.item_kind_id, mstItem.item_id);
		
		//マスターテーブルからだしたアイテム持ち物IDの値を持ってくる
		item_possession_id = itemListData.mstItemPossession.item_possession_id;
		
		//マスターテーブルからだし浚ったアイテムレベルの情報を変数に持ってくる
		itemLevel = itemListData.mstItemPossession.item_level;
		
		item_Id = itemListData.mstItemPossession.item_id;
		
		
		//データの内容がかわらにようにアイテムの情報を変数に持ってくる
		mstItemPossession = itemListData.mstItemPossession;
			
			//素材として使用しているものならば色を変える
			if (mstItemPossession.item_state == (int)ConstDBValue.ITEM_STATE.EXCLUDE) {
				ChangeColor (ICON_STATE.DISABLE);
			} else {
				ChangeColor (ICON_STATE.NORMAL);
			}
	}

	//押したらブラックボードに値を送って色を変えるメソッド
	public void TapOkButton() {

		try{
			EvolutionScrollView scEvolutionScrollView = GameObject.Find ("EvolutionScrollView").GetComponent<EvolutionScrollView> ();

			// While the blackboard holds a temporary pick that is a different record, taps on this
			// icon do nothing; a null pick or the same record lets the tap through.
			if(selectItemBlackBoard.tempSelectEvolutionItem != null && selectItemBlackBoard.tempSelectEvolutionItem != mstItemPossession){
				return;
			}

			//カウントが0なら色を変えてItemListSceneに写す
			if (count == 0) {
				
				ChangeColor(ICON_STATE.SELECTED);
				
				scEvolutionScrollView.SendMessage ("SetStatusItem", mstItemPossession);
				
				count ++;
				
			} else {
				
				ChangeColor(ICON_STATE.NORMAL);
				
				//カウントをもとに戻す
				count = 0;
				
				//アイテムの情報を初期化する
				scEvolutionScrollView.SendMessage ("DeleteStatusItem");
			}
			
			//ブラックボードにセレクトアイテムイメージをおくる
			selectItemBlackBoard.selectItemImage = gameObject.GetComponent<Image> ();
			
			Debug.Log ("EvolutionScrollViewのEvolutionScrollViewに送る");
		}catch{
			Debug.Log("TapOkButtonでエラーが発生しました");
		}
	}
	
	public void ResetCount(){
		count = 0;
	}
	
	//アイテムのインスタンスからデータを引っ張っているのでここでブラックボードの情報をいじることはダメだった
	//ボタンをクリックしていないとき
	private void SendevolutionItem(List<ItemList> itemListData) {
		try{
			//適用できるかどうか判断して値を戻す
			this.gameObject.GetComponent<Button> ().interactable = JudgeSameItem();
		}catch{
			Debug.LogError("SendevolutionItemでエラーが発生しました");
		}
	}
	
	/// <summary>
	/// Decides whether this icon may be chosen as material for the item selected on the blackboard,
	/// and colours it as it goes. For example, if the selected record has kind 2, id 10 and
	/// possession 5, an icon in the NORMAL state with kind 2, id 10 and possession 7 passes every
	/// check. An icon with possession 5 is the same item and is disabled.
	/// </summary>
	bool JudgeSameItem() {
		
		//一旦返し値をFalseで置いていた
		bool judgeItem = false;
		
		Debug.Log(selectItemBlackBoard);
		Debug.Log(selectItemBlackBoard.selectItemList);
		Debug.Log(selectItemBlackBoard.selectItemList.mstItemPossession);
		
		//ブラックボードから値を引っ張ってきてそれぞれのデータを判断して返す
		MstItemPossession selectedPossession = selectItemBlackBoard.selectItemList.mstItemPossession;
		//	使用中はおけない
		if (mstItemPossession.item_state != (int)ConstDBValue.ITEM_STATE.NORMAL) {
			ChangeColor(ICON_STATE.DISABLE);
			return false;
		}

		if (selectedPossession.item_kind_id != mstItemPossession.item_kind_id
		    || selectedPossession.item_id != mstItemPossession.item_id){
			ChangeColor(ICON_STATE.DISABLE);
			return false;
		}
		
		if (mstItemPossession.item_possession_id == selectedPossession.item_possession_id){
			ChangeColor(ICON_STATE.DISABLE);
			return false;
		}
		
		// This is a reference comparison. The icon holding the stored evolution pick is drawn as
		// selected and gets count 1, so its next tap deselects it.
		if ((object)selectItemBlackBoard.selectEvolutionItem == (object)mstItemPossession) {
			ChangeColor (ICON_STATE.SELECTED);
			count = 1;
			return true;
		}
		ChangeColor (ICON_STATE.NORMAL);
		return true;
	}
}
