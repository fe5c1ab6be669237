/*
 * On Start, sets this object's Image to one of five material sprites, chosen by
 * SelectItemBlackBoard.ItemAttribution. A failed lookup only logs and leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetEvolutionMaterial : MonoBehaviour {

	//吹出しオブジェクト
	Image imMaterial;

	//5属性に対応する素材系画像
	public Sprite[] materialImage = new Sprite[5];

    //各種オブジェクト
    private SelectItemBlackBoard scSelectItemBlackBoard;

	// Use this for initialization
	void Start () {
        //ブラックボード取得
        GameObject blackBoard = GameObject.Find("Common/BlackBoard");
        if (null == blackBoard)
        {
            Debug.LogError("BlackBoardが見つかりません!");
            return;
        }
        scSelectItemBlackBoard = blackBoard.GetComponent<SelectItemBlackBoard>();
        if (null == scSelectItemBlackBoard) {
            Debug.LogError("SelectItemBlackBoardが見つかりません!");
            return;
        }

		//アタッチされているオブジェクトを探す
		imMaterial = gameObject.GetComponent<Image>();
		if (null == imMaterial) {
			Debug.LogError ("Imageが見つかりません!");
			return;
		}

		//ブラックボードからアイテムを取得
		int itemAttribution = scSelectItemBlackBoard.ItemAttribution;

		//スプライトを変更
		imMaterial.sprite = materialImage [itemAttribution];

	}
	
}
