/*
 * Fills one icon in the ordinary item list from an ItemList row, keeps that row, and sends it to
 * the ItemListScrollScript on ListScrollView when tapped. SetStatus also marks the icon's Status
 * text when either equipment grid on the blackboard holds the same possession id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemListBaseSet : BaseIcon {
	//選択しているか一括に出したときなどは選択されているアイテムで色をかえる
	private SelectItemBlackBoard							selectItemBlackBoard;

	/// <summary>
	/// Starts as an empty row, so a tap before SetStatus still sends a non-null object.
	/// </summary>
	private ItemList itemdata = new ItemList ();
	
	//ステータスに情報を入れる
	public void SetStatus(ItemList itemListData) {
		
		//ラベルの数を回している
		for (int i = 0; i < itemListData.labelList.Count; i++) {
			Transform labelNum = transform.Find(itemListData.labelList[i].labelName);
			
			//アタッチしているオブジェクトに、子オブジェクトがあるとき判定を行う
			if (null != labelNum) {
				
				//UIのlabel情報をいんたーふぇいすなしで参照する
				labelNum.GetComponent<Text>().text = itemListData.labelList[i].labelText;
			} 
		}
		
		SetBackSprite(itemListData.mstItem.item_rarity);
		SetForeSprite(itemListData.mstItem.item_kind_id, itemListData.mstItem.item_id);

		//引っ張ってきたデータを与えなおして、ほかのクラスからも引っ張ってこれるようにする
		itemdata = itemListData;
		
		//送ったデータからアイテムで装備しているやつを表示する

		selectItemBlackBoard = GameObject.Find ("BlackBoard").GetComponent<SelectItemBlackBoard> ();

		// Scans every cell of both 5 by 5 grids by possession id. The last match in the scan sets
		// the text, and with no match the Status text is left unchanged.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {

				//送ったアイテムを装備している場合
				if (selectItemBlackBoard.afterEquipItem [j,i] != null && 
				    itemListData.mstItemPossession.item_possession_id == selectItemBlackBoard.afterEquipItem [j,i].item_possession_id) {
						//装備中に変更
						transform.Find ("Status").GetComponent<Text> ().text = "装備予定";
				}
				if (selectItemBlackBoard.nowEquipItem[j,i] != null &&
				    itemListData.mstItemPossession.item_possession_id == selectItemBlackBoard.nowEquipItem [j,i].item_possession_id) {
						//装備中に変更
						transform.Find ("Status").GetComponent<Text> ().text = "装備中";
				}
			}
		}
	}
	
	//押したらリストをスクロールストアのほうに送る
	public void TapItemIcon() {
		
		ItemListScrollScript itemListScrollScript = GameObject.Find ("ListScrollView").GetComponent<ItemListScrollScript> ();
		
		itemListScrollScript.SendMessage ("SetStatusItem", itemdata);
	}
}
