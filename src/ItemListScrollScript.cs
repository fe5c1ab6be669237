/*
 * Passes a chosen ItemList to the ItemListScene on the object named Main Camera as the
 * SelectSetItem message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemListScrollScript : MonoBehaviour
{
    public void SetStatusItem(ItemList itemData){
		Debug.Log("値をMainCameraのItemListSecenに返します");
		ItemListScene itemLisetCS = GameObject.Find("Main Camera").GetComponent<ItemListScene>();
        itemLisetCS.SendMessage("SelectSetItem",itemData);
    }
}
