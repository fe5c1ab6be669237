/*
 * Fills one picture-book row. SetIcon sets the fish icon from the sprite blackboard, darkens fish
 * that have not been caught, and picks the frame sprite by attribute. Each label whose name
 * matches a child gets its text. The fish id goes to this object's components through the SetId
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictureSet : MonoBehaviour {

	//対象オブジェクトから指定されたオブジェクトを取得し、各データをセットする
	public void SetStatus(PictureList PictureData){
		SetIcon (PictureData);
		for(int i = 0;i < PictureData.labelList.Count;i++){
			Transform label = this.gameObject.transform.Find(PictureData.labelList[i].labelName);
			if(null != label){

				//情報をセット
				Text fishShowText = label.GetComponent<Text>();
				fishShowText.text = PictureData.labelList[i].labelText;
			}
            // PopupPictureBookButton receives this message and stores the id its detail button
            // will use.
            this.gameObject.SendMessage("SetId", PictureData.fishData.fish_id);
        }
	}


	//アイコンをセットする
	private void SetIcon(PictureList PictureData){
        //スプライトブラックボードから取得する
        try
        {
            SpriteBlackBoard spriteBlackBoard = GameObject.Find("BlackBoard").GetComponent<SpriteBlackBoard>();
            ServerDataShareData serverDataShareData = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();
            Image image = this.gameObject.transform.Find("FishIcon").GetComponent<Image>();
            // The icon comes from table 0 of fish_sprites, whose data_id matches the fish id.
            image.sprite = spriteBlackBoard.fish_sprites[0].recs.Find(Key => Key.data_id == PictureData.fishData.fish_id).sprite_data;

            //魚を捕まえていなかったら真っ黒にする
            TblFishing tempFishing = serverDataShareData.tblFishing.Find(key => key.fish_id == PictureData.fishData.fish_id);
            if (null == tempFishing || 0 >= tempFishing.fish_count)
            {
                image.color = new Color(0.1f, 0.1f, 0.1f, 1f);
            }

            //属性
            Image fish_frame = this.gameObject.transform.Find("FishFrame").GetComponent<Image>();
            int attribution = PictureData.fishData.fish_attribution;
            // An attribute above 4 or below 0 maps to frame 5, and 0 to 4 are used as they are.
            // For example, 7 and -1 both give 5, and 3 stays 3.
            if (attribution > 4)
            {
                attribution = 5;
            }
            else if (attribution < 0)
            {
                attribution = 5;
            }
            fish_frame.sprite = spriteBlackBoard.fish_attribution[attribution];
        }
        catch
        {
            Debug.LogError("図鑑のアイコン表示処理でエラー発生!");
        }
    }
}
