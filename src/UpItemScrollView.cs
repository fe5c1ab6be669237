/*
 * Relays the adding and removing of a selected material's possession record to the ItemListScene
 * on Main Camera. The messages are SetBlackBoardStatus and DeleteBlackBoardStatus.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpItemScrollView : MonoBehaviour {
	public void SetStatusItem(MstItemPossession itemData){
		Debug.Log ("値をMainCameraのSetBlackBoardStatusに返します");
		ItemListScene itemLisetCS = GameObject.Find ("Main Camera").GetComponent<ItemListScene> ();
		itemLisetCS.SendMessage ("SetBlackBoardStatus",itemData);
	}

	public void DeleteStatusItem(MstItemPossession itemData){
		Debug.Log ("値をMainCameraのSendSelectItemDataに返します");
		ItemListScene itemLisetCS = GameObject.Find ("Main Camera").GetComponent<ItemListScene> ();
		itemLisetCS.SendMessage ("DeleteBlackBoardStatus",itemData);
	}
}
