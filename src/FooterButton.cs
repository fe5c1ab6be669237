/*
 * Runs a footer navigation bar on top of BaseScene. On Start it finds five child buttons by name
 * and disables the one that matches the scene being entered, read from
 * scSceneChangeBlackBoard.nextSceneName. Each tap handler ignores the tap while
 * scNetworkBlackBoard.cantTapButton is set; otherwise it calls ChangeScene from the stored current
 * scene to its target. The play button chains special popups. Each popup reports back by calling,
 * on returnObject, the method named in sendMessageText with a List of objects. Exceptions inside
 * handlers are caught and only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using UnityEngine.UI;

public class FooterButton : BaseScene {


	//呼び出し演出用ターゲット用オブジェクト
	public GameObject targetObject;
	//現在のシーン
	private SceneDefine.SCENE_NAME nowSceneName;

	//ユーザー情報ボード
	private GameObject gmUserInfoBoard;


	//ボタン
	private Button btnCommunity;
	private Button btnPictureBook;
	private Button btnGacha;
	private Button btnMyStatus;
	private Button btnRanking;


	public bool alpha = true;

	protected override void Start () {
		try {
			// scSceneChangeBlackBoard, scNetworkBlackBoard and the popup helpers used below are
			// inherited from BaseScene and are not declared here.
			base.Start ();

			//オブジェクトの取得
			if (!GetObjects ()) {
				Debug.LogError ("オブジェクトの取得に失敗しました!");
				// On this early return nowSceneName keeps the enum's default value and no button
				// is disabled.
				return;
			}
			// This is captured once and later passed to ChangeScene as the scene being left.
			nowSceneName = scSceneChangeBlackBoard.nextSceneName;

			ChangeButtonState ();
		} catch {
			Debug.LogError ("FooterButtonにてエラー発生!");
		}
	}


	//オブジェクトの取得
	private bool GetObjects(){
		// The search stops at the first missing child or missing Button component and returns
		// false, which leaves the later button fields null.
		try {
			//コミュニティボタン
			Transform tfCommunity = transform.Find("Community");
			if(null == tfCommunity){
				Debug.LogError("Communityボタンが見つかりません!");
				return false;
			}
			btnCommunity	= tfCommunity.gameObject.GetComponent<Button>();
			if(null == btnCommunity){
				Debug.LogError("Communityボタンがボタンではありません!");
				return false;
			}

			//図鑑ボタン
			Transform tfPictureBook = transform.Find("PictureBook");
			if(null == tfPictureBook){
				Debug.LogError("PictureBookボタンが見つかりません!");
				return false;
			}
			btnPictureBook	= tfPictureBook.gameObject.GetComponent<Button>();
			if(null == btnPictureBook){
				Debug.LogError("PictureBookボタンがボタンではありません!");
				return false;
			}

			//ガチャボタン
			Transform tfGacha = transform.Find("Gacha");
			if(null == tfGacha){
				Debug.LogError("Gachaボタンが見つかりません!");
				return false;
			}
			btnGacha	= tfGacha.gameObject.GetComponent<Button>();
			if(null == btnGacha){
				Debug.LogError("Communityボタンがボタンではありません!");
				return false;
			}

			//ステータスボタン
			Transform tfStatus = transform.Find("Status");
			if(null == tfStatus){
				Debug.LogError("Statusボタンが見つかりません!");
				return false;
			}
			btnMyStatus	= tfStatus.gameObject.GetComponent<Button>();
			if(null == btnMyStatus){
				Debug.LogError("MyStatusボタンがボタンではありません!");
				return false;
			}

			//ランキングボタン
			Transform tfRanking = transform.Find("Ranking");
			if(null == tfRanking){
				Debug.LogError("Rankingボタンが見つかりません!");
				return false;
			}
			btnRanking	= tfRanking.gameObject.GetComponent<Button>();
			if(null == btnRanking){
				Debug.LogError("Rankingボタンがボタンではありません!");
				return false;
			}

			return true;
		} catch {
			return false;
		}
	}

	//現在のシーンのボタンを押せなくする
	private void ChangeButtonState(){
		try {
			// If a button field is null, the exception is swallowed by the empty catch.
			switch (scSceneChangeBlackBoard.nextSceneName) {
			case SceneDefine.SCENE_NAME.Community:
				btnCommunity.interactable = false;
				break;
			case SceneDefine.SCENE_NAME.PictureBook:
				btnPictureBook.interactable = false;
				break;
			case SceneDefine.SCENE_NAME.Gacha:
				btnGacha.interactable = false;
				break;
			case SceneDefine.SCENE_NAME.MyStatus:
				btnMyStatus.interactable = false;
				break;
			case SceneDefine.SCENE_NAME.Ranking:
				btnRanking.interactable = false;
				break;

			// ItemList has no button field of its own, so the MyStatus button is disabled instead.
			case SceneDefine.SCENE_NAME.ItemList:
				btnMyStatus.interactable = false;
				break;
			default:
				break;
			}
		} catch {
		}

	}


	//シーン遷移メソッド
	private void SendMessageChangeScene(SceneDefine.SCENE_NAME afterScene){


		// BaseScene performs the transition, using the source scene captured in Start.
		ChangeScene (nowSceneName, afterScene);


	}



	//=====ボタン押下処理=====
	//ボタン押下におけるイベント処理
	public void TapHome(){
		// There is no Home button field, so ChangeButtonState never disables Home.
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.Home);
		} catch {
			Debug.LogError ("TapHomeでエラー発生!");
		}


	}

	public void TapCommunity(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.Community);
		} catch {
			Debug.LogError ("TapCommunityでエラー発生!");
		}

	}

	public void TapStatus(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.MyStatus);


		} catch {
			Debug.LogError ("TapStatusでエラー発生!");
		}

	}

	public void TapPictureBook(){

		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.PictureBook);
		} catch {
			Debug.LogError ("TapPictureBookでエラー発生!");
		}

	}

	public void TapRanking(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.Ranking);
		} catch {
			Debug.LogError ("TapRankingでエラー発生!");
		}


	}

	public void TapGacha(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			SendMessageChangeScene (SceneDefine.SCENE_NAME.Gacha);
		} catch {
			Debug.LogError ("TapGachaでエラー発生!");
		}

	}


	public void TapOther(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			//特殊ポップアップの作成
			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData (PopupDefine.SPECIAL_POPUP_KIND.SETTING, null);
			if (null == status) {
				Debug.LogError ("設定用ポップアップ作成に失敗!");
				return;
			}
			//戻り値とコールバックテキストの設定
			status.returnObject = this.gameObject;
			// The popup invokes CallBackOther by this exact string, so renaming that method
			// requires changing this text.
			status.sendMessageText = "CallBackOther";

			CreateSpecialPopup( status );


		} catch {
			Debug.LogError ("TapStatusでエラー発生!");
		}

	}
	//コールバック
	public void CallBackOther(){
		Debug.Log ("設定ポップアップからのコールバックがありました。");
	}



	//プレイボタンを押した時の処理
	public void TapPlayButton(){

		//サーバー通信の実行中は、ボタンを押下させない。
		if (null != scNetworkBlackBoard
			&& scNetworkBlackBoard.cantTapButton) {
			Debug.LogWarning ("ボタン押下不可");
			return;
		}

		//設定確認
		if(alpha){
			// When alpha is true, the event popup is skipped by feeding CallBackPlay a list whose
			// first element is true, as if that popup had answered yes.
			List<System.Object> returnArgs = new List<object> ();
			returnArgs.Add (true);
			CallBackPlay (returnArgs);
			return;
		}

		try {

			//特殊ポップアップの作成
			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData (PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_EVENT, null);
			if (null == status) {
				Debug.LogError ("作成に失敗!");
				return;
			}
			//戻り値とコールバックテキストの設定
			Debug.Log(this.gameObject);
			status.returnObject = this.gameObject;
			// CallBackPlay takes a List of objects because that is the shape the popup sends back.
			status.sendMessageText = "CallBackPlay";
			CreateSpecialPopup( status );

		} catch {
			Debug.LogError ("PushButton3にてエラー発生!");
		}

	}


	//アイテム選択後のコールバック
	public void CallBackPlay(List<System.Object> returnArgs){
		try {


			// The first element must be a boxed bool. An empty list or a different type throws,
			// and the catch logs the error.
			bool result = (bool)returnArgs [0];

			if(result){
				//アイテム選択ポップアップの作成
				SpecialPopupStatus status = scMakeSpecialPopupData.MakeData (PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_ITEM, null);
				if (null == status) {
					Debug.LogError ("作成に失敗!");
					return;
				}
				//戻り値とコールバックテキストの設定
				status.returnObject = this.gameObject;
				// Once the item popup closes, its result arrives in CallBackCloseHomeSelectItem.
				status.sendMessageText = "CallBackCloseHomeSelectItem";
				CreateSpecialPopup( status );
			}else{
				return;
			}

		} catch {
			Debug.LogError("ERROR!");
		}
	}


	//遷移終了時のコールバック
	public void CallBackCloseHomeSelectItem(List<System.Object> returnArgs){
		try {

			// An empty list does nothing. With one element, secondResult stays 0, which is
			// ignored. A value of -1 shows DispLoadErrorGoTitlePopup, and any other value is
			// ignored.
			if (returnArgs.Count > 0) {
				bool result = (bool)returnArgs [0];
				int secondResult = 0;
				if(returnArgs.Count>1){
					// The second element must be a boxed int; any other type makes the cast throw
					// into the catch.
					secondResult = (int)returnArgs [1];
				}


				Debug.Log ("result:" + result);
				Debug.Log ("secondResult:" + secondResult);

				switch(secondResult){
				case 0:
					break;
				case -1:
					DispLoadErrorGoTitlePopup ();
					break;
				}



			}
		} catch {
			Debug.LogError("CallBackCloseHomeSelectItemでエラー発生");
		}

	}

	public void TapCloseButton(){
		try {

			//サーバー通信の実行中は、ボタンを押下させない。
			if (null != scNetworkBlackBoard
				&& scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning ("ボタン押下不可");
				return;
			}

			if (null != targetObject) {
				// The call is forwarded by name to any TapCloseButton method on targetObject;
				// UnderMenuCanvas, for example, uses it to start its closing animation.
				targetObject.SendMessage("TapCloseButton");
			}
		} catch {
			Debug.LogError ("TapGachaでエラー発生!");
		}

	}







}
