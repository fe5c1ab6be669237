/*
 * Drives the home menu. On Start it builds the fish pick-up list, shows the standing character
 * sprite, starts the menu BGM if none is playing, shows a fish shadow for the stored pick, and
 * enables or disables the debug get-all button. Button handlers either change scene from Home or
 * open popups, which report back by calling the method named in sendMessageText on this object.
 * The play flow chains two special popups: the event popup answers CallBackPlay with a bool, and
 * only true opens the item popup. The debug get-all request sends the stored user id to the
 * server, and CommCallBack copies the reply into shared server data before reloading Home.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HomeScene : BaseScene {

	//画面に表示するキャラクター画像
	private Image selectChara;

	//--------------------------------------------------
	//初期化処理
	//--------------------------------------------------
	protected override void Start()
	{
		// The base Start runs first. Then the fish list is built and the character Image is looked
		// up, all before StartDisplay, which assigns that Image's sprite, so this order must hold.
		base.Start ();
		//魚配列作成
		scSelectFish.PickUpFishes();
		
		//キャラの表示用Imageを取得
		selectChara = GameObject.Find ("Canvas/Character").GetComponent<Image> ();

		//スタート時の処理
		StartDisplay ();
	}

	//スタート時の処理
	private void StartDisplay()
	{
		// All steps share one try block with an empty catch, so the first exception silently skips
		// every step after it; for example, a null selectChara skips the BGM, the shadow, the
		// debug button and CheckReceiptPrefs.
		try {
			//キャラクター画像の表示
			selectChara.sprite = scSpriteBlackBoard.character_selectChara_Standing;

			//BGM再生
			if(false == scBGMManager.isPlayingBGM())
			{
				//BGMを再生する
				PlayBGM (AudioDefine.BGM_KIND.MENU);
			}
			
//---------- n20140911 newnew 追加▽ ----------//
			//魚影としてランダム選択した魚を表示
			GameObject FishshadowObject = GameObject.Find("Canvas/UnderButtons/Play/Fishshadow");
			// Only logs and skips the shadow display; the rest of StartDisplay still runs.
			if(null == FishshadowObject)
			{
				Debug.LogError("Canvas/UnderButtons/Play/Fishshadowが見つかりません");
			}
			else
			{
				// Sends the int saved under Last_Pick_Attribution to DisplayFishShadowIDImage on
				// that object; PlayerPrefs.GetInt gives 0 when the key was never saved.
				FishshadowObject.SendMessage("DisplayFishShadowIDImage", UnityEngine.PlayerPrefs.GetInt("Last_Pick_Attribution"));
			}
//---------- n20140911 newnew 追加△ ----------//

			// デバッグボタンの表示切替
			GameObject DebugAllbuttonObject = GameObject.Find("Debug_GetAllDataButton");
			// Find gives null when no active object has this name, so the check guards
			// GetComponent; a found object without a Button also ends up null here.
			Button DebugAllbutton = (null != DebugAllbuttonObject) ? DebugAllbuttonObject.GetComponent<Button>() : null;
			// A missing button is only logged, and the setup below is skipped.
			if(null == DebugAllbutton)
			{
				Debug.LogError("Debug_GetAllDataButtonが見つかりません");
			}
			else if(0 == PlayerPrefs.GetInt("Debug_GetAllItem"))
			{
				// The button stays usable until the flag is set. TapGetAllData writes 1 when it
				// starts its request, so after the Home reload the button is disabled. An unsaved
				// key reads as 0.
				DebugAllbutton.interactable = true;
			}
			else
			{
				DebugAllbutton.interactable = false;	
			}

			// Runs last, so it is skipped whenever an earlier step throws.
			CheckReceiptPrefs();
		} catch {
		}
	}

	//--------------------------------------------------
	//ボタンの接続処理（仮）
	//--------------------------------------------------
	public void TapPlayButton(){
		Debug.Log ("Home : ポップアップを作成");
		try{
			Debug.Log ("Home : ポップアップを作成");
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_EVENT);
			if(null == popupStatus)
			{
				Debug.LogError("作成に失敗!");
				return;
			}
			Debug.Log(gameObject);
			// The popup reports back by calling the named method on returnObject, here
			// CallBackPlay on this scene object, which expects a list whose first entry is a bool.
			popupStatus.returnObject = gameObject;
			popupStatus.sendMessageText = "CallBackPlay";
			CreateSpecialPopup(popupStatus);
		} catch{
			Debug.LogError("PushButton3にてエラー発生!");
		}
	}
	
	public void CallBackPlay(List<object> returnArgs)
	{
		Debug.Log ("a");
		try{
			// The first entry must be a bool: HomeSelectEvent sends true from its normal button
			// and false from its back button. An empty list or a non-bool entry throws and lands
			// in the catch.
			bool flg = (bool)returnArgs [0];
			Debug.Log ("選択結果" + flg);
			if (true == flg) {
				SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_ITEM);
				if(null == popupStatus)
				{
					Debug.LogError("作成に失敗!");
					return;
				}
				// No return object and an empty method name, so nothing here receives the item
				// popup's result.
				popupStatus.returnObject = null;
				popupStatus.sendMessageText = string.Empty;
				CreateSpecialPopup(popupStatus);
			} else {
				return;
			}
		} catch{
			Debug.LogError("ERROR!");
		}
	}

	/// <summary>
	/// Each of these Tap handlers passes Home as the source and its own target to ChangeScene; only
	/// exceptions from that call are caught and logged.
	/// </summary>
	public void TapCommunityButton(){
		try {
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Community);
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}

	public void TapPictureBookButton(){
		try {
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.PictureBook);
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}

	public void TapGachaButton(){
		try {
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Gacha);
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}

	public void TapStatusButton(){
		try {
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.MyStatus);
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}
	
	public void TapRankingButton(){
		try {
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Ranking);
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}

	public void TapOtherButton(){
		try {
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.SETTING);
			if(null == popupStatus)
			{
				Debug.LogError("設定用ポップアップ作成に失敗!");
				return;
			}

			// The settings popup calls back CallBackOther, which only logs.
			popupStatus.returnObject = gameObject;
			popupStatus.sendMessageText = "CallBackOther";
			CreateSpecialPopup(popupStatus);
		} catch {
			Debug.LogError("設定用ポップアップ作成時にエラー発生!");
		}
	}


	public void CallBackOther()
	{
		Debug.Log("設定ポップアップからのコールバックがありました。");
	}

	public void TapGetAllData(){

		Debug.Log ("TapGetAllDataが押されました");
		Debug.Log ("userid:" + PlayerPrefs.GetString("Setting_UserId"));

		try {

			SDebugGetAllDataArgs sDebugGetAllDataArgs = new SDebugGetAllDataArgs ();
			sDebugGetAllDataArgs.user_id = PlayerPrefs.GetString ("Setting_UserId");
			CommunicateDefine.ACTION_KIND setAction = CommunicateDefine.ACTION_KIND.DEBUG_GETALLITEM;
			// The arguments are stored on the communication interface before
			// StartCommunicateServer, which gets this object as the receiver of the result.
			scCommunicateIF.setSDebugGetAllDataArgs (sDebugGetAllDataArgs);
			scCommunicateIF.StartCommunicateServer (setAction, gameObject);

			// The flag is written as soon as the request starts, not when it succeeds, so the
			// debug button is disabled on the next StartDisplay even if the server call fails.
			PlayerPrefs.SetInt ("Debug_GetAllItem", 1);

		} catch  {
			Debug.LogError ("TapGetAllの為の通信開始時にエラー発生");
		}


	}
	//--------------------------------

	protected override void CommCallBack(bool commResult)
	{
		try
		{
			Debug.Log ("通信が終了しました 結果 : " + commResult.ToString ());
			//通信が正常終了したかのチェック
			if (true == commResult) 
			{
				//通信結果成功
				SDebugGetAllData localSDebugGetAllData = scCommunicateIF.getSDebugGetAllData ();

				//サーバーからのDataが成功だった場合のみ反映する
				if (scCommunicateIF.getSDebugGetAllData ().result)
				{
					//サーバーからのDataが成功だった場合
					Debug.Log ("ゲーム終了後の通信に成功");
					// Shared data changes only when both the transport result and the reply's own
					// result flag are true; the three lists are copied into new List instances.
					scServerDataShareData.playerData = localSDebugGetAllData.retData.user_info;
					scServerDataShareData.charaPossessionList = new List<MstCharaPossesion> (localSDebugGetAllData.retData.charaPossessionList);
					scServerDataShareData.itemPossessionList = new List<MstItemPossession> (localSDebugGetAllData.retData.itemPossessionList);
					scServerDataShareData.materialList = new List<TblMaterial>(localSDebugGetAllData.retData.materialList);
				}

				// Home is reloaded whenever the transport succeeded, whether or not the reply was
				// applied, so StartDisplay runs again; a false commResult leaves the scene as it
				// is.
				ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Home);
			}
		} catch  {
			Debug.LogError ("CommCallBackでエラーが発生しました");
		}
	}

	private void CommCalBackGetAll(){
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////
	/// デバッグ
	///////////////////////////////////////////////////////////////////////////////////////////////////
	public void TapDeleteID(){
		try {
			DeleteIDPopup();
		} catch {
			Debug.LogError ("HomeScene : シーン遷移に失敗しました！");
		}
	}

	/// <summary>
	/// Opens the DEBUG_DELETEID confirmation popup; the chosen button comes back to
	/// CallBackDeleteIDPopup.
	/// </summary>
	public void DeleteIDPopup()
	{
		try
		{
			PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.DEBUG_DELETEID);
			if(null == popupData)
			{
				Debug.LogError("作成に失敗!");
				return;
			}
			popupData.returnObject = gameObject;
			popupData.sendMessageText = "CallBackDeleteIDPopup";
			CreatePopup(popupData);
		}
		catch
		{
			Debug.LogError("deleteIDPopupにてエラー発生!");
		}
	}

	public void DeleteIDOKPopup()
	{
		try
		{
			PopupStatus popupData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.DEBUG_DELETEID_OK);
			if(null == popupData)
			{
				Debug.LogError("作成に失敗!");
				return;
			}
			popupData.returnObject = gameObject;
			popupData.sendMessageText = "CallBackDeleteIDOKPopup";
			CreatePopup(popupData);
		}
		catch
		{
			Debug.LogError("deleteIDOKPopupにてエラー発生!");
		}
	}

	///////////////////////
	//コールバック
	///////////////////////
	public void CallBackDeleteIDPopup(PopupDefine.POPUP_BUTTON popupButton)
	{
		try
		{
			// Only YES goes on; DeleteAll then removes every saved key, including the user id and
			// the debug flag, before the OK popup is shown.
			if(PopupDefine.POPUP_BUTTON.YES != popupButton)
			{
				return;
			}

			//さよなら処理
			Debug.Log ("PlayerPrefsを削除します");
			PlayerPrefs.DeleteAll ();
			DeleteIDOKPopup ();

		}
		catch {
		}
	}
	
	public void CallBackDeleteIDOKPopup(PopupDefine.POPUP_BUTTON popupButton)
	{
		try
		{
			// Only OK goes on.
			if(PopupDefine.POPUP_BUTTON.OK != popupButton)
			{
				return;
			}
			//ポップアップが閉じるタイミングでアプリを終了する
			Debug.Log ("アプリを終了します");
			// Application.Quit does nothing in the Unity editor, so there the change to the Title
			// scene below is what the user sees.
			Application.Quit();

			Debug.Log ("タイトルに戻ります");
			ChangeScene (SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.Title);
		}
		catch {
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////
	/// フラグ切り替えデバッグ
	///////////////////////////////////////////////////////////////////////////////////////////////////
	public void TapSpecialOn()
	{
		// Sets the shared debugSpecialFlg on the game blackboard; TapSpecialOff clears it.
		scGameBlackBoard.debugSpecialFlg = true;
	}

	public void TapSpecialOff()
	{
		scGameBlackBoard.debugSpecialFlg = false;
	}

}
