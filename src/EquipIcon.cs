/*
 * Shows the equipment planned for one item kind in the icon, using the attribute passed to
 * SetSprite. The first call looks up the shared blackboard and master table, and later calls reuse
 * them. The slot's possession record is matched to its master record, which supplies the icon
 * image and the rarity background.
 */
using UnityEngine;
using UnityEngine.UI;

//終盤戦で装備品アイコンをセットする
//既に装備されているアイテムをセットする

public class EquipIcon : BaseIcon {

    [EnumLabelAttribute("アイテム種類")]
	public ConstDBValue.ITEM_KIND_ID kindId;

	//保有しているアイテムの情報を取る
    private SelectItemBlackBoard scSelectItemBlackBoard;
    private MasterTable scMasterTable;

    /// <summary>
    /// Set only once both the blackboard object and its SelectItemBlackBoard are found; a failed
    /// lookup leaves it false, so the next SetSprite tries again.
    /// </summary>
    private bool alreadyGot = false;

    private void GetObjectOnce()
    {
        //ブラックボード取得
        GameObject blackBoard = GameObject.Find("Common/BlackBoard");
        if (null == blackBoard)
        {
            Debug.LogError("BlackBoardが見つかりません!");
            alreadyGot = false;
            return;
        }
        scSelectItemBlackBoard = blackBoard.GetComponent<SelectItemBlackBoard>();
        if (null == scSelectItemBlackBoard)
        {
            Debug.LogError("SelectItemBlackBoardがアタッチされていません!");
            alreadyGot = false;
            return;
        }

        scMasterTable = GameObject.Find("Common/Master").GetComponent<MasterTable>();

        alreadyGot = true;
    }

	//セットスプライト 属性を指定して画像をセットする
	public void SetSprite(int itemAttribution){
        if (!alreadyGot)
        {
            GetObjectOnce();
        }

		MstItem mstItem = null;

		// Planned equipment is indexed by attribute first and item kind second; a null slot means
		// nothing is planned for that pair.
		MstItemPossession mstItemPossession = scSelectItemBlackBoard.afterEquipItem[itemAttribution,(int)this.kindId];
		if(mstItemPossession != null){
			mstItem = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == (int)this.kindId && key.item_id == mstItemPossession.item_id);
		}
		// An empty slot and a slot with no master record both end in SetNoSprite.
		if (mstItem != null) {
			SetForeSprite ((int)kindId ,mstItemPossession.item_id);
			SetBackSprite (mstItem.item_rarity);
		} else {
			SetNoSprite ();
		}

	}
}
