/*
 * Sets a large item icon. SetSprite takes the image from the kind and id and the background from
 * the rarity; a null item shows no sprite. SetSpriteFromPossessionData resolves the master item
 * from a possession's kind and id through Common/Master. Anything missing on that path falls back
 * to no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

//大きいアイコンの背景等の設定を行う

public class SetBigIcon : BaseIcon
{

	//アイコンステータス設定
	public void SetSprite(MstItem mstItem){
		if(null == mstItem){
			SetNoSprite();
			return;
		}
		SetForeSprite(mstItem.item_kind_id,mstItem.item_id);
		SetBackSprite(mstItem.item_rarity);
	}
	public void SetSpriteFromPossessionData(MstItemPossession mstItemPossession){
		if(null == mstItemPossession){
			SetNoSprite();
			return;
		}
        GameObject master = GameObject.Find ("Common/Master");
		if (null == master) {
			SetNoSprite();
            return;
        }
        MasterTable masterTable = master.GetComponent<MasterTable>();
		if (null == masterTable) {
			SetNoSprite();
			return;
		}
		int kindid = mstItemPossession.item_kind_id;
		int itemid = mstItemPossession.item_id;
		// A failed lookup gives null, which SetSprite turns into no sprite.
		MstItem mstItem = masterTable.getMstItemTable ().recs.Find(key => key.item_kind_id == kindid && key.item_id == itemid);
		SetSprite(mstItem);
	}

    public override void SetNoSprite(){
        base.SetNoSprite();
	}

	//アイコンを見えなくして、ボタン機能を使えなくする
	public void VanishIcon(){
		SetVanish();
	}
	// アイコンを透明にする
	public void ChangeAlpha(float alpha){
		SetAlpha(alpha);
	}

	//仮のアイテムIDを設定
	public void SetpossessionID(int possessionID){
	}
}
