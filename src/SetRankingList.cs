/*
 * Fills one ranking row: SetStatus writes each label's text into the child of the same name and
 * sets the character icon sprite, and a tap on the icon forwards the row's user to the main
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetRankingList : MonoBehaviour {
	
	MstUser mstUser;

	public void SetStatus(RankingList rankingData) {

		// ステータスに合わせて表示
		for (int i = 0; i < rankingData.labelList.Count; i++) {
			
			Transform trans = transform.Find(rankingData.labelList[i].labelName);
			if (null != trans) {
				trans.GetComponent<Text>().text = rankingData.labelList[i].labelText;
			}

			mstUser = rankingData.tblRanking.userData;

			// キャラクターアイコン用
			Button charaIcon = transform.Find("CharaIcon").gameObject.GetComponent<Button>();
			SpriteBlackBoard sprBlackBoard = GameObject.Find("Common/BlackBoard").GetComponent<SpriteBlackBoard>();
			Sprite newSprite;
			// Gender 0 picks the boy sprite array and any other value the girl array, indexed by
			// user_chara_id.
			if(mstUser.user_chara_gender == 0){
				newSprite = sprBlackBoard.character_sprites_boy[mstUser.user_chara_id];
			}else{
				newSprite = sprBlackBoard.character_sprites_girl[mstUser.user_chara_id];
			}

			charaIcon.image.sprite = newSprite;
		}
	}

	public void TapCharaIcon() {
		// ★こんがらがるので要注意
		Camera.main.SendMessage("TapCharaIcon", mstUser);
	}
}
