/*
 * Shows a popup with the last score and the character's standing picture, then reports a button
 * choice. Start fetches SpecialPopup from its own object, looks up the shared blackboards and the
 * sound player, fills in the score and plays a sound. All of this is in one try, so a failed
 * lookup stops the remaining steps and is only logged. TapClose reports YES and TapNo reports NO
 * through SpecialPopup.SetCloseFlg.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameHighScorePopup : MonoBehaviour {
	private SpecialPopup scSpecialPopup;
	private Image imChara;
	private GameBlackBoard scGameBlackBoard;
	private GameObject gmStarEffectBox;
	private SEManager scSEManager;
	private ServerDataShareData scServerDataShareData;
	private Text txtNowScore;
	private List<System.Object> returnArgs;



	// Use this for initialization
	void Start () {
		try{
			//---ポップアップ共通クラスを持ってくる---//
			scSpecialPopup = this.gameObject.GetComponent<SpecialPopup> ();
			if(null == scSpecialPopup)
			{ Debug.LogError ("オブジェクトにSpecialPopupがアタッチされていません!"); }
			
			GetObjects ();
			SetLabelStatus ();
			
			scSEManager.PlaySE(AudioDefine.SE_KIND.GAME_GUTSURI_CALL);
		}catch{
			Debug.LogError ("GameHighScorePopupにてエラーが発生しました!");
		}
	}

	private void GetObjects()
	{
		// Both data components are read from the same Common/BlackBoard object, found by its
		// hierarchy path.
		scGameBlackBoard = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>();
		scServerDataShareData = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData> ();
		scSEManager = GameObject.Find ("Common/SEFish").GetComponent<SEManager> ();
		
		imChara = this.transform.Find("Board/Result/GUTSURIImage").gameObject.GetComponent<Image> ();
		imChara.sprite = scGameBlackBoard.spCharaStanding;
		
		txtNowScore = this.transform.Find ("Board/Result/ScoreText").GetComponent<Text> ();
	}

	private void SetLabelStatus()
	{
		// The score comes from lastScore rather than the current gameScore, and is shown with
		// comma grouping.
		int score = scGameBlackBoard.lastScore;

		txtNowScore.text = score.WithComma();
	}

	//--ポップアップ処理--//
	public void TapClose()
	{
		//---×ボタンを押されたら、あとのゲーム処理をする---//
		try{
			//---Invokeに格納する引数---//
			returnArgs = new List<System.Object> ();
			// The close button reports YES, the same result as agreeing, so the caller goes on
			// with the rest of the game flow.
			returnArgs.Add (PopupDefine.POPUP_BUTTON.YES);
			
			//---ポップアップ共通クラスにポップアップを消去してもらう---//
			scSpecialPopup.SetCloseFlg (true, returnArgs);
		}catch{
			Debug.LogError ("ポップアップ消去時にエラー発生");
		}

	}

	public void TapNo()
	{
		try{
			//---Invokeに格納する引数---//
			returnArgs = new List<System.Object> ();
			returnArgs.Add (PopupDefine.POPUP_BUTTON.NO);
			
			//---ポップアップ共通クラスにポップアップを消去してもらう---//
			scSpecialPopup.SetCloseFlg (true, returnArgs);
		}catch{
			Debug.LogError ("ポップアップ消去時にエラー発生");
		}
	}


}
