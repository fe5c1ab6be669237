/*
 * Relays the evolution icon's choice to the ItemListScene on the Main Camera object. SetStatusItem
 * passes the chosen possession record on, and DeleteStatusItem asks it to clear the choice.
 */
using UnityEngine;

public class EvolutionScrollView : MonoBehaviour {

	//MainCameraに返す
	public void SetStatusItem(MstItemPossession itemData){
		Debug.Log ("値をMainCameraのSendSelectItemDataに返します");
		ItemListScene scItemListScene = GameObject.Find ("Main Camera").GetComponent<ItemListScene>();
		scItemListScene.SendMessage ("SendSelectItemData", itemData);
	}
	
	public void DeleteStatusItem(){
		Debug.Log ("値をMainCameraのSendSelectItemDataに返します");
		ItemListScene scItemListScene = GameObject.Find ("Main Camera").GetComponent<ItemListScene>();
		scItemListScene.SendMessage ("DeleteSelectItemData");
	}
}
