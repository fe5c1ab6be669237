/*
 * Shows the current score, weekly high score, total gold and player name on a popup board, then
 * reports which button the player tapped. Start runs the base setup, fetches the SpecialPopup on
 * the same object, finds the board's child widgets, fills them in and plays a sound. Each tap
 * handler builds a one-item list holding its button kind and passes it, with a close flag, to
 * SpecialPopup.SetCloseFlg.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameExtend : BaseScene {
	private SpecialPopup scSpecialPopup;
	private Image imChara;
	private Text txtPossessionGold;
	private Text txtWeeklyHighScore;
	private Text txtNowScore;
	private Text txtPlayerName;
	private List<System.Object> returnArgs;

	// Use this for initialization
	void Start () {
		// This runs first because scSEManager, scGameBlackBoard and scServerDataShareData are used
		// below but are inherited fields that this class never assigns.
		base.Start ();

		//---ポップアップ共通クラスを持ってくる---//
		scSpecialPopup = this.gameObject.GetComponent<SpecialPopup> ();
		// A missing SpecialPopup is only logged. The tap handlers then throw when they call it,
		// and their catch blocks log that error instead.
		if(null == scSpecialPopup)
		{ Debug.LogError ("オブジェクトにSpecialPopupがアタッチされていません!"); }
		
		GetObjects ();
		SetLabelStatus ();

		scSEManager.PlaySE(AudioDefine.SE_KIND.GAME_GUTS_CALL);
	}

	private void GetObjects()
	{
		//立ち絵を取得して性別に合った立ち絵にする//
		imChara = this.transform.Find ("Board/CharaImage").gameObject.GetComponent<Image> ();
		// The sprite comes from the game blackboard, so the standing picture matches the one
		// chosen for the current play.
		imChara.sprite = scGameBlackBoard.spCharaStanding;


		//各種テキストを取得する//
		txtNowScore = this.transform.Find ("Board/N_ScoreText").GetComponent<Text> ();
		txtWeeklyHighScore = this.transform.Find ("Board/W_ScoreText").GetComponent<Text> ();
		txtPossessionGold = this.transform.Find ("Board/GoldPossession").GetComponent<Text> ();
		txtPlayerName = this.transform.Find ("Board/PlayerName").GetComponent<Text> ();
	}

	private void SetLabelStatus()
	{
		//テキストにDBから取ってきた情報を埋め込む//
		int nowScore = scGameBlackBoard.gameScore;
		int weeklyHighScore = scServerDataShareData.playerData.user_weekly_high_score;
		// The gold shown is the sum of present and purchased gold, so 300 + 200 shows 500. It uses
		// plain ToString, with no comma grouping like the two scores.
		int possessionGold = scServerDataShareData.playerData.user_present_gold + scServerDataShareData.playerData.user_purchase_gold;
		string playerName = scServerDataShareData.playerData.user_name;

		txtNowScore.text = nowScore.WithComma();
		txtWeeklyHighScore.text = weeklyHighScore.WithComma();
		txtPossessionGold.text = possessionGold.ToString ();
		txtPlayerName.text = playerName;
	}





	//--ポップアップ処理--//
	public void TapYes()
	{
		//---OKボタンを押されたら、あとのゲーム処理をする---//
		try{
			//---Invokeに格納する引数---//
			returnArgs = new List<System.Object>();
			returnArgs.Add (PopupDefine.POPUP_BUTTON.YES);
			
			//---ポップアップ共通クラスにポップアップを消去してもらう---//
			scSpecialPopup.SetCloseFlg(true, returnArgs);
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

	/// <summary>
	/// Works like TapYes and TapNo but reports BUY, so the caller can tell a gold-purchase request
	/// apart from a plain answer.
	/// </summary>
	public void TapBuyGold()
	{
		try{
			//---Invokeに格納する引数---//
			returnArgs = new List<System.Object>();
			returnArgs.Add (PopupDefine.POPUP_BUTTON.BUY);
			
			//---ポップアップ共通クラスにポップアップを消去してもらう---//
			scSpecialPopup.SetCloseFlg(true, returnArgs);
		}catch{
			Debug.LogError ("予期せぬエラーが発生しました!");
		}
	}
}
