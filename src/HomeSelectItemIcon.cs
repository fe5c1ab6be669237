/*
 * Draws one home-screen item slot. SetSprite looks up the master item matching the slot's kind and
 * the possession's item id, then sets the fore sprite and a back sprite for its rarity. The master
 * table reference is fetched the first time SetSprite runs.
 */
using UnityEngine;

public class HomeSelectItemIcon : BaseIcon {

	//アイテム種類
	[EnumLabel("アイテム種類")]	public ConstDBValue.ITEM_KIND_ID kindId = 0;
	
	private SelectItemBlackBoard	scSelectItemBlackBoard = null;
	private MasterTable				scMasterTable = null;
	
	//	1.一度だけ外部オブジェクトを取得することで、二度目以降の処理を最小限にして軽量化
	private	bool	alreadyGotObjects = false;
	
	//	外部オブジェクトを一度だけ取得
	void	GetObjectOnce(){
		
		//	共通のブラックボードを取得
		GameObject	goBlackBoard = GameObject.Find("Common/BlackBoard");
		if(null == goBlackBoard){
			Debug.LogError("BlackBoardが見つかりません!");
		        alreadyGotObjects = false;
			return;
		}

		//MasterTable取得		-------- 
		scMasterTable = GameObject.Find("Common/Master").GetComponent<MasterTable>(); 

		// フラグ
		alreadyGotObjects = true;
	}

	
	public void SetSprite(MstItemPossession mstItemPossession) {
		// 参照オブジェクトまだだったら
		if (!alreadyGotObjects) {
			GetObjectOnce();
		}
		
		MstItem mstItem = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == (int)kindId && key.item_id == mstItemPossession.item_id);
		
		SetForeSprite((int)kindId, mstItemPossession.item_id);
		// When no master row matches, the back uses the COMMON rarity instead of a looked-up one.
		if (mstItem != null) { 
			SetBackSprite(mstItem.item_rarity);
		} else {
			SetBackSprite((int)ConstDBValue.ITEM_RARITY_ID.COMMON);
		}

	}

	// スプライトなし
	public override void SetNoSprite()
	{
		base.SetNoSprite ();
	}
}
