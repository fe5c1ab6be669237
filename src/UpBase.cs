/*
 * Icon for one item in the enhancement material list. SetStatus copies label texts and sprites
 * from an ItemList and keeps its possession record. TapOkButton toggles selection through count
 * and passes the add or remove to UpItemScrollView, which relays it to ItemListScene. ResetState
 * and SendevolutionItem rebuild the button state from SelectItemBlackBoard. Only items in state 1
 * that are not the enhancement target stay tappable. Items planned for equipping, items currently
 * equipped and the target itself are disabled and labelled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpBase : BaseIcon
{
    /// <summary>
    /// Set in SetStatus from the possession record and compared with the possession ids held on the
    /// blackboard.
    /// </summary>
    public int item_possession_id;
    public int itemLevel;
    public int item_Id;

	/// <summary>
	/// 0 means not selected and 1 means selected. TapOkButton toggles it, ResetCount and ResetState
	/// clear it, and SendevolutionItem sets it to 1 for items listed in selectUpItem.
	/// </summary>
	private int count = 0;

    private MstItemPossession mstItemPossession;

    /// <summary>
    /// Found in TapOkButton and SendevolutionItem; ResetState reads it without its own lookup, so
    /// one of those must have run first.
    /// </summary>
    private SelectItemBlackBoard selectItemBlackBoard;

    //強化アイテムを受け入れるためにボックスを作る
    //ボックス内には、アイテムのステータスを格納する場所を作っておく
    //渡されたアイテムをボックスにセットする
    //現在パネルに表示されていないアイコンを選択されたときに呼び出される
    //引数にアイコンに含まれる情報を受け取る
    public void SetStatus(ItemList itemListData) {

        // A label with no matching child is skipped.
        for (int i = 0; i < itemListData.labelList.Count; i++) {
            Transform label = transform.Find(itemListData.labelList[i].labelName);
            if (null != label) {

                //情報をセット
                label.GetComponent<Text>().text = itemListData.labelList[i].labelText;
			}
		}

        MstItem itemData = itemListData.mstItem;

        SetBackSprite(itemData.item_rarity);
        SetForeSprite(itemData.item_kind_id, itemData.item_id);

		//ステータスを保持する
        item_possession_id = itemListData.mstItemPossession.item_possession_id;
        item_Id = itemListData.mstItemPossession.item_id;

        this.mstItemPossession = itemListData.mstItemPossession;

    }

    //UpItemScrollViewに送信する
    public void TapOkButton()
    {
        try
        {
            UpItemScrollView itemListCS = GameObject.Find("UpItemScrollView").GetComponent<UpItemScrollView>();
            selectItemBlackBoard = GameObject.Find("BlackBoard").GetComponent<SelectItemBlackBoard>();

            //ロックされている時を除く
            if (mstItemPossession.item_state != 1)
            {
                return;
            }

            //選択時
            if (count == 0 && ItemListScene.itemCount < 10)
            {
                ChangeColor(ICON_STATE.SELECTED);
                itemListCS.SendMessage("SetStatusItem", this.mstItemPossession);
                count++;
            }
            //解除時
            else if (count == 1)
            {
                ChangeColor(ICON_STATE.NORMAL);
                count = 0;
                itemListCS.SendMessage("DeleteStatusItem", this.mstItemPossession);
            }

            Debug.Log("UpItemScrollViewのUpItemScrollViewに送る");
        }
        catch
        {
            UnityEngine.Debug.Log("TapOkButtonでエラーが発生しました");
        }
    }

    //カウントゼロに初期化
	public void ResetCount(){
		count = 0;
	}
		

    public void ResetState()
    {
        try
        {
            int itemState = this.mstItemPossession.item_state;
            // The enhancement target is disabled and labelled 強化対象 (enhancement target); every
            // other item that is not in state 1 is disabled without a label.
            if (itemState == 1 && item_possession_id != selectItemBlackBoard.itemPossessionId)
            {
                gameObject.GetComponent<Button>().interactable = true;
                ChangeColor(ICON_STATE.NORMAL);
            }
            else if (item_possession_id == selectItemBlackBoard.itemPossessionId)
            {
                gameObject.GetComponent<Button>().interactable = false;
                ChangeColor(ICON_STATE.DISABLE);
                transform.Find("Status").GetComponent<Text>().text = "強化対象";
            }
            else
            {
                gameObject.GetComponent<Button>().interactable = false;
                ChangeColor(ICON_STATE.DISABLE);
            }

            // Both indices run 0 to 4 and scan all 25 slots of afterEquipItem and nowEquipItem.
            // These checks come after the branch above, so a match disables an icon it had
            // enabled. When several checks match, the text written last wins: 装備予定 (planned), 装備中
            // (equipped) or 強化対象.
            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (selectItemBlackBoard.afterEquipItem[i, j] != null && item_possession_id == selectItemBlackBoard.afterEquipItem[i, j].item_possession_id)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "装備予定";
                    }
                    if (selectItemBlackBoard.nowEquipItem[i, j] != null && item_possession_id == selectItemBlackBoard.nowEquipItem[i, j].item_possession_id)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "装備中";
                    }
                    //強化合成できなくする
                    if (item_possession_id == selectItemBlackBoard.itemPossessionId)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "強化対象";
                    }
                }
            }
            // The count is cleared, but the colour set above stays as decided and a selected look
            // is not restored.
            count = 0;
        }
        catch
        {
            Debug.LogError("リセット時にエラー発生");
        }
    }

    /// <summary>
    /// Follows the same rules as ResetState but finds the blackboard itself. Afterwards it gives
    /// the selected colour and count 1 back to items listed in selectUpItem, so selections survive
    /// a refresh.
    /// </summary>
    private void SendevolutionItem(System.Collections.Generic.List<ItemList> itemListData)
    {
        try
        {
            selectItemBlackBoard = GameObject.Find("BlackBoard").GetComponent<SelectItemBlackBoard>();
            int itemState = this.mstItemPossession.item_state;

            // No target label is written in this branch; the loop below adds it.
            if (itemState == 1 && item_possession_id != selectItemBlackBoard.itemPossessionId)
            {
                //選択できるようにする
                gameObject.GetComponent<Button>().interactable = true;
                ChangeColor(ICON_STATE.NORMAL);
            }
            //選択できなくする
            else
            {
                gameObject.GetComponent<Button>().interactable = false;
                ChangeColor(ICON_STATE.DISABLE);
            }

            for (int j = 0; j < 5; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    //次回装備品
                    if (selectItemBlackBoard.afterEquipItem[i, j] != null && item_possession_id == selectItemBlackBoard.afterEquipItem[i, j].item_possession_id)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "装備予定";
                    }
                    //現在装備品
                    if (selectItemBlackBoard.nowEquipItem[i, j] != null && item_possession_id == selectItemBlackBoard.nowEquipItem[i, j].item_possession_id)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "装備中";
                    }
                    //強化合成できなくする
                    if (item_possession_id == selectItemBlackBoard.itemPossessionId)
                    {
                        gameObject.GetComponent<Button>().interactable = false;
                        ChangeColor(ICON_STATE.DISABLE);
                        transform.Find("Status").GetComponent<Text>().text = "強化対象";
                    }
                }
            }
            //選択されているアイテムの色を決定
            for (int i = 0; i < selectItemBlackBoard.selectUpItem.Count; i++)
            {
                if (selectItemBlackBoard.selectUpItem[i] == item_possession_id)
                {
                    ChangeColor(ICON_STATE.SELECTED);
                    count = 1;
                    break;
                }
            }
        }
        catch
        {
            Debug.Log("SendevolutionItemでエラーが発生しました");
        }
    }
}
