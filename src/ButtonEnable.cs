/*
 * Keeps a UI Button's clickability in step with the shared senceManager.systemTouchEnable flag
 * every frame. For hint buttons, OnEnable checks whether a hint prefab exists for the current
 * stage and hides or disables the button when it does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEnable : MonoBehaviour {
	//	button宣言
	private Button btn;
	[SerializeField]
	[Header("-----ヒントボタンの設定-----")]
	// true =	Prefabがなかったら削除
	//			Prefabがあったら表示
	public bool hintButton;

	//	attachObjectが削除しようしているオブジェクトだったら削除する
	public bool delete = false;

	//	attachObjectが非活性状態にしたいオブジェクトだったらオン
	public bool interactable = false;

	void  OnEnable(){
		//	button参照
		btn = this.gameObject.GetComponent<Button>();
		if(hintButton == true){
			// attachObjectが削除しようしているオブジェクトだったら削除する

			//	FadeSceneManager（シーン数取得用）
			GameObject prefabin = GameObject.Find ("FadeManager");
			// The stage number builds the resource path, e.g. stage 3 gives StageHint/stage3_1;
			// Resources.Load returns null when nothing is there, and delete is checked before
			// interactable.
			fadeScript manager = prefabin.GetComponent<fadeScript>();
			
			//	指定パスにPrefabがあるか確認
			GameObject obj = Resources.Load<GameObject>("StageHint/stage" + manager.stageNumber + "_1"); 
			
			//	Prefab は null
			if(obj == null){
                //	attachObjectが削除しようしているオブジェクトだったら削除する
                if (delete) {
                    //	オブジェクト非表示
                    this.gameObject.SetActive(false);
                //	attachObjectが非活性状態にしたいオブジェクトだったらオン
                }else if (interactable) {
                    //	クリックを解除する
                    btn.interactable = false;
                }
            }else{
				//	Prefab がNull以外
				//	ボタンクリック可能
				btn.interactable = true;
			}
		}
	}

	//	共通で使用している値にあわせる
	void  Update ()
	{
		//	システム値とボタンの値に差異があったら、従う
		if (senceManager.systemTouchEnable != btn.interactable && !interactable) {
			//	システムの値にあわせる
			btn.interactable = senceManager.systemTouchEnable;
		}

	}
}
