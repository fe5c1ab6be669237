/*
 * Fills in a gacha selection popup from the MstGachaEvent passed through the attached
 * SpecialPopup, then reports the player's choice back to it. Start reads the event and closes at
 * once with -1 if it is null. Otherwise it prepares the display for login (kind 0), normal (1) or
 * special (2) gachas. The login case compares the last draw time saved in PlayerPrefs with fixed
 * time windows and disables the button while the current window is used up. Each Tap method closes
 * the popup through SetCloseFlg with a one-item list naming the chosen gacha.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;

public class SpecialGachaPopup : BaseScene {

	private SpecialPopup scSpecialPopup;

	//消費CP
	private Text special1CP;
	private Text special10CP;

	private List<object> returnObject;

	//スタートメソッド
    protected override void Start()
    {
        base.Start();
		//SpecialPopupスクリプトを取得する
		scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
		if(null == scSpecialPopup){
			Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
		}

		//パラメタ取得
		//SpecialPopupから渡された値を各値に格納する
		//MstGachaEvent
		MstGachaEvent mstGachaEvent = (MstGachaEvent)scSpecialPopup.GetPopupStatus()[0];
		if(null == mstGachaEvent){
			//nullの場合、ポップアップを閉じる
			List<object> returnObject;
			// A local list, separate from the returnObject field, carries -1 as the close result.
			returnObject = new List<object>();
			//返却値
			returnObject.Add(-1);
			scSpecialPopup.SetCloseFlg(true, returnObject);
			return;
		}

		//種別ID　0：Login
		//		 1：Normal
		//		2：Special
		switch(mstGachaEvent.gacha_kind_id){
		case 0:
			DispLoginGacha(mstGachaEvent);
			break;
		case 1:
			DispNormalGacha(mstGachaEvent);
			break;
		case 2:
			DispSpecialGacha(mstGachaEvent);
			break;
		}
	}

	/// <summary>
	/// ログインガチャ表示
	/// </summary>
	/// <param name="mstGachaEvent">Mst gacha event.</param>
	private void DispLoginGacha(MstGachaEvent mstGachaEvent){
		// An absent or empty saved value is replaced with a fixed past timestamp, which lies
		// outside every current window, so the button stays usable.
		string lastDrawDateString = PlayerPrefs.GetString("Draw_Login_Gacha");
		if(string.IsNullOrEmpty(lastDrawDateString)){
			//初期化されていない場合は引ける状態にする
			lastDrawDateString = "2000-12-31 11:11:11";
		}

		//ガチャボタン
        Button gachaExe = transform.Find("Board/Special1").gameObject.GetComponent<Button>();
		//次の抽選可能時間
		Text nextTime = transform.Find("Board/NextTime").gameObject.GetComponent<Text>();

		DateTime lastDrawGachaDate = new DateTime();
		//Login_DateをDatetime型に変換する
		if (DateTime.TryParseExact(lastDrawDateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
			DateTimeStyles.None, out lastDrawGachaDate)){
			string availableTime = CheckLoginGachaDate(lastDrawGachaDate);
			if(!string.IsNullOrEmpty(availableTime)){
				//抽選不可能
				gachaExe.interactable = false;
				// availableTime holds only an hour number, so the message shows it followed by
				// ":00", for example 15:00.
				nextTime.text = "※次にガチャができるのは " + availableTime + ":00 からです";
			}else{
				//抽選可能
				nextTime.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// ログインガチャ可能かの判定
	/// </summary>
	/// <returns>抽選不可能な場合は次に抽選可能な時刻、抽選可能な場合は空文字</returns>
	/// <param name="lastDrawGachaDate">Last draw gacha date.</param>
	private string CheckLoginGachaDate(DateTime lastDrawGachaDate){

		//本日の日時
		DateTime nowDate = System.DateTime.Now;
		//抽選可能時間の１つ目
		DateTime availableTime1 = System.DateTime.Now;
		//抽選可能時間の２つ目
		DateTime availableTime2 = System.DateTime.Now;

		//前回の抽選が未来だったら引けない
		if(lastDrawGachaDate > nowDate){
			// A saved time later than now also blocks drawing, returning a placeholder instead of
			// an hour.
			return "-----";
		}

		//深夜の場合
		if(0 <= nowDate.Hour && nowDate.Hour < 6){
			// The day splits into windows 18:00 to 6:00, 6:00 to 15:00 and 15:00 to 18:00; before
			// 6:00 the current window began at 18:00 yesterday.
			DateTime yesterDatDate = System.DateTime.Now.AddDays(-1);
			availableTime1 = new DateTime(yesterDatDate.Year, yesterDatDate.Month, yesterDatDate.Day, 18, 0, 0);
			availableTime2 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 6, 0, 0);
		}else if(6 <= nowDate.Hour && nowDate.Hour < 15){
			//６から15時の場合
			availableTime1 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 6, 0, 0);
			availableTime2 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 15, 0, 0);
		}else if(15 <= nowDate.Hour && nowDate.Hour < 18){
			//15から18時の場合
			availableTime1 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 15, 0, 0);
			availableTime2 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 18, 0, 0);
		}else{
			//18時以降の場合
			DateTime tomorrowDate = System.DateTime.Now.AddDays(1);
			// After 18:00 the window runs to 6:00 tomorrow, taken from a day-shifted Now so that
			// month and year rollovers come out right.
			availableTime1 = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 18, 0, 0);
			availableTime2 = new DateTime(tomorrowDate.Year, tomorrowDate.Month, tomorrowDate.Day, 6, 0, 0);
		}
		// A draw inside the current window blocks until the window's end: with now at 10:20 and
		// the last draw at 7:05, both fall in 6 to 15, so "15" is returned; a draw at 5:50 the
		// same day is before 6:00 and allows a new draw.
		if(availableTime1 <= lastDrawGachaDate && lastDrawGachaDate < availableTime2){
			return availableTime2.Hour.ToString();
		}

		return string.Empty;
	}


	/// <summary>
	/// ノーマルガチャ表示
	/// </summary>
	/// <param name="mstGachaEvent">Mst gacha event.</param>
	private void DispNormalGacha(MstGachaEvent mstGachaEvent){
		//特になし

	}

	/// <summary>
	/// スペシャルガチャ表示
	/// </summary>
	/// <param name="mstGachaEvent">Mst gacha event.</param>
	private void DispSpecialGacha(MstGachaEvent mstGachaEvent){
		//消費CP表示
		special1CP = GameObject.Find("Special1CP").GetComponent<Text>();
		special10CP = GameObject.Find("Special10CP").GetComponent<Text>();
		// The ten-draw cost shown is eight times the single cost; for example, 300 CP per draw
		// gives 2400 for ten.
		special1CP.text = "消費CP:" + mstGachaEvent.gacha_spent_cp.WithComma();
		special10CP.text = "消費CP:" + (mstGachaEvent.gacha_spent_cp * 8).WithComma();
	}


	/// <summary>
	/// 戻るボタンタップ時の処理
	/// </summary>
	public void TapBackButton(){
		//パラメタ設定
		try{
			//返却値
			returnObject = new List<object>();
			// Each Tap method replaces the returnObject field with a new one-item list; any
			// exception from SetCloseFlg is caught and logged.
			returnObject.Add(ConstDBValue.GACHA_NAME.NO_SELECT_GACHA);
			scSpecialPopup.SetCloseFlg(true, returnObject);
		}catch{
			Debug.LogError("TapBackButtonにてエラー発生");
		}
	}

	/// <summary>
	/// ログインボタンタップ時の処理
	/// </summary>
	public void TapLogin(){
		//パラメタ設定
		try{
			//返却値
			returnObject = new List<object>();
			returnObject.Add(ConstDBValue.GACHA_NAME.LOGIN_GACHA_CP);
			scSpecialPopup.SetCloseFlg(true, returnObject);
		}catch{
			Debug.LogError("TapLoginにてエラー発生");
		}
	}

	/// <summary>
	/// ノーマルボタンタップ時の処理
	/// </summary>
	public void TapNormal(){
		//パラメタ設定
		try{
			//返却値
			returnObject = new List<object>();
			returnObject.Add(ConstDBValue.GACHA_NAME.NOMAL_GACHA_CP);
			scSpecialPopup.SetCloseFlg(true, returnObject);
		}catch{
			Debug.LogError("TapNormalにてエラー発生");
		}
	}

	/// <summary>
	/// スペシャル1回ボタンタップ時の処理
	/// </summary>
	public void TapSpecial1(){
		//パラメタ設定
		try{
			//返却値
			returnObject = new List<object>();
			returnObject.Add(ConstDBValue.GACHA_NAME.SPECIAL1_GACHA);
			scSpecialPopup.SetCloseFlg(true, returnObject);
		}catch{
			Debug.LogError("TapSpecial1にてエラー発生");
		}
	}

	/// <summary>
	/// スペシャル10回ボタンタップ時の処理
	/// </summary>
	public void TapSpecial10(){
		//パラメタ設定
		try{
			//返却値
			returnObject = new List<object>();
			returnObject.Add(ConstDBValue.GACHA_NAME.SPECIAL10_GACHA);
			scSpecialPopup.SetCloseFlg(true, returnObject);
		}catch{
			Debug.LogError("TapSpecial10にてエラー発生");
		}
	}


	/// <summary>
	/// ログインガチャ引いた後の通信処理
	/// </summary>
	private void LoginGachaCommunicate(){

	}

}
