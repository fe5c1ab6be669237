/*
 * Drives the first-run registration scene: the player accepts the terms, enters a name and area,
 * picks a gender, confirms, registers with the server and then draws a first gacha. Each button
 * handler changes fields and starts a coroutine that fades a black panel in, hides every screen
 * with VanishAll, shows the next one and fades back out. Server requests go through
 * scCommunicateIF, and entryCommState records which request was sent so CommCallBack can route the
 * reply. The PlayerPrefs key "Entry_Stage" records progress: 1 after registration and 2 after the
 * first gacha. Start reads it, so a relaunch resumes at the right screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Kender.uGUI;
using Random = UnityEngine.Random;


public class EntryScript : BaseScene {

	//==============================================================================
	// レスポンス時に、何の処理を行ったあとのレスポンスかを判別する
	//------------------------------------------------------------------------------
	public enum ENTRY_SCENE_COMMUNICATE {

		[EnumLabel ("登録処理")] ENTRY,					// はじめから始めた時の処理

		[EnumLabel ("初期ガチャ処理")] FIRST_GACHA,		// ガチャ処理
	}
	//==============================================================================



	//==============================================================================
	// 各種変数
	//------------------------------------------------------------------------------

	// 通信の種類
	[EnumLabel("通信の種類")] public CommunicateDefine.ACTION_KIND actionKind;

	// タップ不可黒フレームオブジェクト
	[SerializeField]
	private GameObject gmBlackOut;

	// 黒フェードのアニメーションフラグ
	private bool isBlackFlag;
	// 黒フェードのアルファ
	private float alpha;

	// ユーザー名
	private string playerName;
	// プレイヤーの地域
	private string playerArea;
	// プレイヤーのid
	private string id;
	// プレイヤーの性別
	private int genderNumber;
	// プレイヤーの地域番号
	public int areaId = 0;
	// シーン切り替えフラグ
	private bool changeSceneFlg = false;
	// レスポンス時に、何の処理を行ったあとのレスポンスかを判別
	private ENTRY_SCENE_COMMUNICATE entryCommState;

	// 黒パネル
	private Transform blackPanel;
	// ユーザー登録画面
	private GameObject userEntry;
	// 性別選択画面
	private GameObject selectGender;
	// 送信確認画面
	private GameObject confirmation;
	// 利用規約
	private GameObject agreement;
	// 初期ガチャ画面
	private GameObject firstGacha;
	// ガチャ結果画面
	private GameObject gachaResult;
	// ガチャアニメーション
	private GachaAnimation scGachaAnimation;

	// ユーザー名
	private Text inputname;
	// 地域名
	private Text inputArea;
	// ユーザー名
	private Text nameText;
	// 地域名
	private Text areaText;
	// id
	private Text idText;
	// 性別
	private Text genderText;
	// 注意文
	private Text attentionNameText;
	// 招待IDの注意文
	private Text attentionIdText;
	// 入力注意文
	private Text i_Text;
	// 文字数制限
	private int CountText = 10;

	// Objectのアニメーション時間
	private float animationTime = 1.5f;

	//==============================================================================



	//==============================================================================
	// 初期化処理
	//------------------------------------------------------------------------------
	protected override void Start () {

		base.Start ();
		// GameObject.Find returns only active objects, so every screen and text looked up here and
		// in GetObjects must be active when the scene starts.
		blackPanel = GameObject.Find("BlackPanel").transform;

		// 登録処理用オブジェクトを探索する
		agreement  = GameObject.Find ("Agreement");

		// This is the displayed Text child of the input box, not the InputField. The name is read
		// from it here, while ManageAgreement clears the InputField itself.
		inputname = GameObject.Find ("InputName").transform.Find ("Text").GetComponent<Text> ();

		// The combo box label holds the area name shown on the confirmation screen. The numeric
		// areaId sent to the server arrives separately through AreaNumber.
		inputArea = GameObject.Find ("AreaBox").transform
								    .Find("Button")
								    .Find("ComboButton")
								    .Find("Text").GetComponent<Text>();

		nameText = GameObject.Find ("NameText").GetComponent<Text> ();

		areaText = GameObject.Find ("AreaText").GetComponent<Text> ();

		genderText = GameObject.Find ("GenderText").GetComponent<Text> ();

		attentionNameText = GameObject.Find ("AttentionNameText").GetComponent<Text> ();

		i_Text = GameObject.Find ("I_Text").GetComponent<Text> ();

		// 探索して見つからなかったオブジェクトがあるならログを吐いて終了する
		if (!GetObjects ()) {
			// GetObjects stops at the first missing screen, so the scene stays without BGM or any
			// visible screen.
			Debug.LogError ("オブジェクトの取得に失敗しました!");
			return;
		}

		// If music is already playing, it carries on and is not restarted.
		if(!scBGMManager.isPlayingBGM())
		{
			PlayBGM(AudioDefine.BGM_KIND.MENU);
		}

		// まずはすべてを消す
		VanishAll ();

		// GetInt returns 0 when the key is missing, so a fresh install starts at the terms screen.
		// A value of 1, set after registration, resumes at the first gacha. A value of 2, set
		// after that gacha, goes straight to Home.
		switch(PlayerPrefs.GetInt("Entry_Stage"))
		{
		case 0:
			MoveScreenObject(agreement.transform, true);
			break;
		case 1:
			MoveScreenObject(firstGacha.transform, true);
			break;
		default:
			ChangeScene(SceneDefine.SCENE_NAME.Entry, SceneDefine.SCENE_NAME.Home);
			break;
		}

		// CountText appears only in this hint text here. Nothing in this class compares the name
		// length with it.
		attentionNameText.text = CountText + "文字以内で入力してください";
	}
	//==============================================================================



	//==============================================================================
	// ボタン押下時の処理
	//------------------------------------------------------------------------------
	// 利用規約
	private void TapAgreementButton()
	{
		
		// StartCoroutine runs the coroutine synchronously only up to its first yield, so this
		// catch sees only errors thrown before the fade starts.
		try {
			StartCoroutine(ChangeAgreement());
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}
		
	}

	// 性別へボタン
	private void TapGenderButton()
	{

		try {
			// 入力した名前がnullならエラー表示する
			if(!String.IsNullOrEmpty(inputname.text) && inputname.text.Trim() != string.Empty)
			{
				playerName = inputname.text;
				// Name and area are copied only when the check passes, so the confirmation screen
				// shows these saved values.
				playerArea = inputArea.text;
				changeSceneFlg = true;
			}
			else
			{
				attentionNameText.color = new Color(1.0f,0,0,1.0f);
				attentionNameText.text = "名前を入力してください";
			}

			if(changeSceneFlg)
			{
				StartCoroutine(ChangeSelectGender ());
				// The flag is cleared right after use, so the next tap has to pass validation
				// again.
				changeSceneFlg = false;
			}
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 男ボタン
	private void TapBoyButton()
	{

		try {
			// A value of 0 shows "男の子" on the confirmation screen and is sent as
			// user_chara_gender. The girl button uses 1 in the same way.
			genderNumber = 0;
			StartCoroutine(ChangeConfirmation());
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 女ボタン
	private void TapGirlButton()
	{

		try {
			genderNumber = 1;
			StartCoroutine(ChangeConfirmation());
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 登録画面へ戻るボタン
	private void TapChangeUserEntry()
	{

		try {
			StartCoroutine(ChangeUserEntry());

			// The hint goes back to its white default text, and the server error text in i_Text is
			// cleared.
			attentionNameText.color = new Color(1.0f,1.0f,1.0f,1.0f);
			attentionNameText.text = CountText + "文字以内で入力してください";
			i_Text.text = "";
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 初期化ボタン
	private void TapResetUserEntry()
	{
	
		try {
			// These steps clear both the stored values and the visible text, and then show the
			// entry screen without the ManageUserEntry step.
			playerName = "";
			inputname.text = "";
			playerArea = "";
			// The label and areaId both go back to the first prefecture.
			inputArea.text = "北海道";
			areaId = 0;
			i_Text.text = "";

			StartCoroutine(ResetUserEntry());

			attentionNameText.color = new Color(1.0f,1.0f,1.0f,1.0f);
			attentionNameText.text = CountText + "文字以内で入力してください";
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 性別選択画面へ戻るボタン
	private void TapSelectGender()
	{

		try {
			StartCoroutine(ChangeSelectGender ());
		} catch {
			Debug.LogError ("処理が行えませんでした");
		}

	}

	// 処理を戻さずに画面を抜けるボタン
	public void TapBackbutton()
	{
		
		try
		{
			// タイトルに戻る
			ChangeScene(SceneDefine.SCENE_NAME.Entry, SceneDefine.SCENE_NAME.Title);
		}
		catch
		{
			Debug.Log("登録画面からタイトルに戻れませんでした");
		}

	}

	// OKボタンを押したなら
	public void TapOkButton()
	{
		
		// 送信データの準備
		CreateConnectData ();

		// サーバに通信開始
		entryCommState = ENTRY_SCENE_COMMUNICATE.ENTRY;
		// The reply comes back through CommCallBack. entryCommState must be set before this call,
		// or the reply would be sent to the gacha handler.
		scCommunicateIF.StartCommunicateServer (actionKind,gameObject);
	}

	// ok利用規約ページボタンを押したなら

	public void TapOkAgreement()
	{
		try
		{
			// Accepting the terms works through a popup whose YES button calls TapResetUserEntry
			// via CallBackShortageOk.
			OpenOkPopup();
		}
		catch
		{
			Debug.Log("ポップアップが作成されませんでした");
		}
	}

	// 利用規約ボタンを押したなら
	public void TapAgreement()
	{
		try
		{
			
		}
		catch
		{
			Debug.Log("利用規約が表示されませんでした");
		}
	}

	// ガチャボタンを押したなら
	public void TapGachaButton()
	{
		try
		{
			// 送信データの準備
			SDrawGachaFirstArgs sData = new SDrawGachaFirstArgs ();
			// The user id is the one CommCallBackEntry stored, so this request can only follow a
			// successful registration, including one from an earlier run.
			sData.user_id = PlayerPrefs.GetString("Setting_UserId");
			scCommunicateIF.setSDrawGachaFirstArgs (sData);
			
			// サーバに通信開始
			entryCommState = ENTRY_SCENE_COMMUNICATE.FIRST_GACHA;
			// Any state other than ENTRY is handled as the first gacha reply.
			scCommunicateIF.StartCommunicateServer (CommunicateDefine.ACTION_KIND.DRAW_GACHA_FIRST, gameObject);
		}
		catch
		{
			Debug.LogError("TapGachaButtonでエラーが発生");
		}
	}
	//==============================================================================



	//==============================================================================
	// 各種オブジェクトを探索し管理する
	//------------------------------------------------------------------------------
	private bool GetObjects() {

		// Screens are looked up in a fixed order, and the first missing one makes the method
		// return false. Fields found before it stay assigned, which is why VanishAll checks each
		// one for null.
		try {

			// 各種画面
			agreement = GameObject.Find("Agreement");
			if(null == agreement) {
				Debug.LogError ("Agreementが見つかりません!");
				return false;
			}

			userEntry = GameObject.Find("UserEntry");
			if(null == userEntry) {
				Debug.LogError ("UserEntryが見つかりません!");
				return false;
			}

			selectGender = GameObject.Find("SelectGender");
			if(null == selectGender) {
				Debug.LogError ("SelectGenderが見つかりません!");
				return false;
			}

			confirmation = GameObject.Find("Confirmation");
			if(null == confirmation) {
				Debug.LogError ("Confirmationが見つかりません!");
				return false;
			}

			firstGacha = GameObject.Find("FirstGacha");
			if(null == firstGacha) {
				Debug.LogError ("FirstGachaが見つかりません!");
				return false;
			}

			gachaResult = GameObject.Find("GachaResult");
			if(null == gachaResult) {
				Debug.LogError ("Boardが見つかりません!");
				return false;
			}

			// ガチャ演出
			GameObject obj = GameObject.Find("GachaAnimation");
			if(null == obj)
			{
				Debug.LogError ("GachaAnimationが見つかりません!");
				return false;
			}
			scGachaAnimation = obj.GetComponent<GachaAnimation>();
			if(null == scGachaAnimation)
			{
				Debug.LogError ("GachaAnimationが見つかりません!");
				return false;
			}

			return true;

		}catch{
			Debug.LogError ("GetObjectsでエラー発生!");
			return false;
		}
	}

	// Entryにあるオブジェクトを全て消す
	private void VanishAll(){
		try {
			// Each screen is hidden through MoveScreenObject rather than deactivated. The null
			// checks let this run even if GetObjects stopped partway.
			if(null != agreement) {
				MoveScreenObject(agreement.transform, false);
			}

			if(null != userEntry) {
				MoveScreenObject(userEntry.transform, false);
			}

			if(null != selectGender) {
				MoveScreenObject(selectGender.transform, false);
			}

			if(null != confirmation) {
				MoveScreenObject(confirmation.transform, false);
			}

			if(null != firstGacha) {
				MoveScreenObject(firstGacha.transform, false);
			}

			if(null != gachaResult) {
				MoveScreenObject(gachaResult.transform, false);
			}

		} catch {
			Debug.LogError("画面切り替えの際にエラーが発生しました!!");
		}
	}
	//==============================================================================



	//==============================================================================
	// 遷移演出
	//------------------------------------------------------------------------------
	private IEnumerator ChangeAgreement(){
		// Each transition uses the same order: fade to black, hide all screens, fill the next
		// screen, show it, then fade in. The fill step therefore happens while the screen is fully
		// black.
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		ManageAgreement();
		MoveScreenObject(agreement.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	private void ManageAgreement() {
		try {
			playerName = "";
			// Both the name and invitation-id input fields are cleared, so returning to the terms
			// screen starts the entry over.
			GameObject.Find ("InputName").GetComponent<InputField> ().text = "";
			playerArea = "";
			id = "";
			GameObject.Find ("InputId").GetComponent<InputField> ().text = "";
		} catch {
			Debug.LogError("ManageAgreementでエラーが発生");
		}
	}

	private IEnumerator ChangeUserEntry(){
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		ManageUserEntry();
		MoveScreenObject(userEntry.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	private void ManageUserEntry() {
		try {
			// The saved name is put back into the input text, so going back from gender selection
			// keeps what was typed.
			inputname.text = playerName;
			attentionNameText.color = new Color(1.0f,1.0f,1.0f,1.0f);
			attentionNameText.text = CountText + "文字以内で入力してください";
		} catch {
			Debug.Log("ManageUserEntryでエラーが発生");
		}
	}

	private IEnumerator ResetUserEntry(){
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		MoveScreenObject(userEntry.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	private IEnumerator ChangeSelectGender(){
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		MoveScreenObject(selectGender.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	private IEnumerator ChangeConfirmation(){
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		ManageConfirmation();
		MoveScreenObject(confirmation.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	private void ManageConfirmation() {
		try {
			nameText.text = playerName;
			areaText.text = playerArea;
			// 性別の入力が０なら男の子
			if(genderNumber == 0) {
				genderText.text = "男の子";
			}
			// そうでない場合は女の子
			else {
				genderText.text = "女の子";
			}
		} catch {
			Debug.LogError("ManageConfirmationでエラーが発生");
		}
	}

	private IEnumerator ChangeFirstGacha(){
        yield return StartCoroutine(StartBlackAnimation());
        VanishAll();
        MoveScreenObject(firstGacha.transform, true);
        // The player's character standing sprite is loaded from shared player data while the
        // screen is still black.
        yield return LoadCharaStandingSprite(scServerDataShareData.playerData.user_chara_id, scServerDataShareData.playerData.user_chara_gender);

        yield return StartCoroutine(EndBlackAnimation());
	}

    // ガチャ画面
    private IEnumerator ChangeGachaResult(){
		yield return StartCoroutine(StartBlackAnimation());
		VanishAll();
		MoveScreenObject(gachaResult.transform, true);
		yield return StartCoroutine(EndBlackAnimation());
	}

	// ホーム画面
	private void ChangeHomeScene() {
		try {
			Debug.Log("homeikuyo");
			ChangeScene(SceneDefine.SCENE_NAME.Entry, SceneDefine.SCENE_NAME.Home);
		} catch {
			Debug.LogError("ChangeHomeSceneでエラー");
		}
	}
	//==============================================================================



	//==============================================================================
	// データ準備のメソッド
	//------------------------------------------------------------------------------
	private void CreateConnectData(){

		// サーバー接続のための情報を作る
		SAddUserDataArgs sData = new SAddUserDataArgs ();
		// areaId comes from the combo box via AreaNumber, and genderNumber is 0 or 1 from the
		// gender buttons.
		sData.user_name = playerName;
		sData.user_area = areaId;
		// The invitation id is always sent as "0". A failed reply is still shown to the player as
		// a wrong invitation id.
		sData.user_invitation_id = "0";
		sData.user_chara_gender = genderNumber;
		scCommunicateIF.setSAddUserDataArgs (sData);
	}
	//==============================================================================

	//==============================================================================
	// ComboboxView
	//------------------------------------------------------------------------------
	public void AreaNumber(int number){
		// AreaComboBox calls this through SendMessage on the object named "Main Camera".
		areaId = number;
	}

	//==============================================================================



	//==============================================================================
	// サーバから応答メッセージを受信したら、その内容に対し処理を行う
	//------------------------------------------------------------------------------
	protected override void CommCallBack (bool commResult) {

		try {
			// A failed request only unlocks button taps again, and the player stays on the current
			// screen.
			if(commResult) {
				if (entryCommState == ENTRY_SCENE_COMMUNICATE.ENTRY) {
					CommCallBackEntry ();
				} else {
					CommCallBackFirstGacha ();
				}
			}
			else
			{
				scNetworkBlackBoard.cantTapButton = false;
			}
		} catch {
			scNetworkBlackBoard.cantTapButton = false;
			Debug.LogError("CommCallBackでエラー");
		}
	}
	//==============================================================================



	//==============================================================================
	// ユーザーデータ作成処理のレスポンス
	//------------------------------------------------------------------------------
	private void CommCallBackEntry () {

		SAddUserData sReceiveData = scCommunicateIF.getSAddUserData ();
		// When registration fails, the player stays on the confirmation screen and sees an error
		// message.
		if (!sReceiveData.result) {
			i_Text.text = "招待IDが間違っています";

			return;
		}

		// ガチャ用の遷移フラグを立てる。
		PlayerPrefs.SetInt("Entry_Stage", 1);

		// Entry_Stage becomes 1 before the id is saved, so a later launch opens the first gacha
		// screen, and TapGachaButton reads this id.
		PlayerPrefs.SetString("Setting_UserId", sReceiveData.retData.user_id);


		// 受け取ったデータをシェアデータに登録
		scServerDataShareData.playerData = sReceiveData.retData.user_info;
		// Every list in the reply replaces the shared copy that the rest of the game reads.
		scServerDataShareData.friendList = sReceiveData.retData.friendList;
		scServerDataShareData.requestList = sReceiveData.retData.requestFriendList;
		scServerDataShareData.approvalList = sReceiveData.retData.approvalFriendList;
		scServerDataShareData.itemPossessionList = sReceiveData.retData.itemPossessionList;
		scServerDataShareData.charaPossessionList = sReceiveData.retData.charaPossessionList;
		scServerDataShareData.materialList = sReceiveData.retData.materialList;
		scServerDataShareData.mailList = sReceiveData.retData.mailList;
		// After this, scInitGame's StartInitGame coroutine is started to initialise the game.
		scServerDataShareData.tblFishing = sReceiveData.retData.fishingList;

		// ゲームの初期化を開始
		StartCoroutine(scInitGame.StartInitGame());
	}
	//==============================================================================



	//==============================================================================
	// ガチャ画面に遷移
	//------------------------------------------------------------------------------
	private void CommCallBackFirstGacha () {
		// The work runs as a coroutine so the gacha animation can be awaited.
		StartCoroutine(CommCallbackFirstGachaMain());
	}
	//==============================================================================

	private IEnumerator CommCallbackFirstGachaMain()
	{
		//次のゲームステージ
		PlayerPrefs.SetInt("Entry_Stage", 2);

		// データを受け取る
		SDrawGachaFirstData sDrawFirstGachaData = scCommunicateIF.getSDrawGachaFirstData ();

		// シェアデータに反映
		if (null != sDrawFirstGachaData) {
			// This copies the reply's list. If no data arrived, the previous shared list is kept.
			scServerDataShareData.itemPossessionList = new List<MstItemPossession>(sDrawFirstGachaData.retData.itemPossessionList);
		}

		// ガチャ結果のアイテム情報を画像に設定
		for (int i = 0; i < 5; ++i)
		{
			// Panels Result0 to Result4 each take the item at the same index. Missing panels are
			// skipped, but the list must hold at least five entries.
			GameObject panel = GameObject.Find ("Result"+i);
			if (null == panel) {
				continue;
			}

			// Each panel receives its item data and possession id through SendMessage, by method
			// name.
			panel.SendMessage ("SetSpriteFromPossessionData", scServerDataShareData.itemPossessionList[i]);
			panel.SendMessage ("SetPossessionId", scServerDataShareData.itemPossessionList[i].item_possession_id);
		}

		// ガチャの演出を始める
		yield return StartCoroutine(scGachaAnimation.StartGachaAnimation(ConstDBValue.GACHA_NAME.LOGIN_GACHA_CP));

		// Button taps are unlocked only after the animation has finished.
		scNetworkBlackBoard.cantTapButton = false;

		// 次の画面に変更
		VanishAll ();
		MoveScreenObject(gachaResult.transform, true);
        

		yield break;
	}

	//==============================================================================
	// 黒服遷移
	//------------------------------------------------------------------------------
	private IEnumerator StartBlackAnimation(){
		// Fades alpha from its current value up to 1 over limitTime seconds. For example, at 0.5 s
		// after a start at 0, alpha is 0.5. The shared alpha field lets the next fade start where
		// this one stopped.
		isBlackFlag = true;
		float time = 0.0f;
		float limitTime = 1.0f;
		float tempAlpha = alpha;
		// Making the panel the last sibling draws it above the other UI for the whole fade.
		blackPanel.SetAsLastSibling();

		while(isBlackFlag)
		{
			time += Time.deltaTime;
			// Lerp clamps the ratio at 1, and the time check then forces exactly 1 and ends the
			// loop, so the last frame is fully black.
			alpha = Mathf.Lerp(tempAlpha, 1.0f, time / limitTime);
			if(time >= limitTime)
			{
				alpha = 1.0f;
				isBlackFlag = false;
			}

			blackPanel.GetComponent<Image>().color = new Color(0,0,0,alpha);

			yield return null;
		}

		// The panel moves behind the other UI while still opaque, so the screens swapped in next
		// are not hidden by it.
		blackPanel.SetAsFirstSibling();
	}

	/// <summary>
	/// This mirrors StartBlackAnimation, fading from the current alpha down to 0 over one second.
	/// </summary>
	private IEnumerator EndBlackAnimation(){
		isBlackFlag = true;
		float time = 0.0f;
		float limitTime = 1.0f;
		float tempAlpha = alpha;
		blackPanel.SetAsLastSibling();

		while(isBlackFlag)
		{
			time += Time.deltaTime;
			alpha = Mathf.Lerp(tempAlpha, 0.0f, time / limitTime);
			if(time >= limitTime)
			{
				alpha = 0.0f;
				isBlackFlag = false;
			}

			blackPanel.GetComponent<Image>().color = new Color(0,0,0,alpha);

			yield return null;
		}

		// At alpha 0 the panel goes back to the bottom of the draw order.
		blackPanel.SetAsFirstSibling();
	}
	//==============================================================================

	//==============================================================================
	// 特別なアイテムの詳細情報ポップアップ
	//------------------------------------------------------------------------------
	public void SpecialItemInformationPopup(int possessionId)
	{
		try
		{
			// Starting the coroutine by name allows only one argument, the possession id.
			StartCoroutine("GetItemInformation" , possessionId);
		}
		catch
		{
			Debug.LogError("SpecialItemInformationPopupにてエラー発生!");
		}	
	}

	private IEnumerator GetItemInformation(int possessionId)
	{
		// アイテの情報を受け取る
		// もし入力データがnullならエラーログ出力して終了する
		if(possessionId == -1)
		{
			Debug.LogWarning("表示するアイテムがありません");
			yield break;
		}

		// The item is looked up by possession id in the shared list, which
		// CommCallbackFirstGachaMain refreshes after the gacha.
		MstItemPossession mstItemPossession = scServerDataShareData.itemPossessionList.Find((MstItemPossession key) => key.item_possession_id == possessionId);

		// プレハブを作成してポップアップを作る
		Debug.Log("itemlist specialiteminfo");
		// The flag is set to true before loading, and the loader's result is read from it
		// afterwards.
		sccessLoad = true;

		// 詳細画像を持ってくる
		yield return StartCoroutine(LoadItemDetailprite(mstItemPossession.item_kind_id, mstItemPossession.item_id));

		// 画像の読み込みに失敗したならタイトルに戻る
		if(!sccessLoad)
		{
			// If the detail image did not load, a popup is shown that leads back to the title.
			DispLoadErrorGoTitlePopup();
			yield break;
		}

		List<object> argsList = new List<object>();
		argsList.Add(mstItemPossession);
		SpecialPopupStatus settingPopup = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.ITEM_INFORMATION , argsList);
		if(null == settingPopup)
		{
			Debug.LogError("作成に失敗!");
			yield break;
		}
		// With no return object and an empty message, this popup sends no callback.
		settingPopup.returnObject = null;
		settingPopup.sendMessageText = string.Empty;
		CreateSpecialPopup(settingPopup);
	}
	//==============================================================================

	//==============================================================================
	// ポップアップ処理
	//------------------------------------------------------------------------------
	// OK利用規約ポップアップ作成
	public void OpenOkPopup()
	{
		try
		{
			// データ作成
			PopupStatus returnData = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.CHANGE_ENTRY);
			// MakeData returns null when it cannot build the popup, and then no popup is shown.
			if(null == returnData)
			{
				Debug.LogError("作成に失敗!");
				return;
			}

			// その他の値設定
			returnData.returnObject = gameObject;
			// This method name on this gameObject is what the popup calls with the pressed button.
			returnData.sendMessageText = "CallBackShortageOk";

			// プレハブを作成して返す
			CreatePopup(returnData);
		}
		catch
		{
			Debug.LogError("OpenOkPopupにてエラー発生!");
		}
	}

	// OKポップアップを閉じた時のコールバック
	public void CallBackShortageOk(PopupDefine.POPUP_BUTTON popupButton)
	{
		try {

			// YES resets the entry fields and opens the entry screen. NO leaves the terms screen
			// as it is.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.YES:
					// Entryに遷移させる
					TapResetUserEntry();
					
					break;

				case PopupDefine.POPUP_BUTTON.NO:
					break;
			}

			Debug.Log ("ポップアップが終了しました!");
			Debug.Log("結果 : " + popupButton.ToString());

		} catch {

		}
	}
	//==============================================================================

	//==============================================================================
	// タップ不可の黒フレームを表示してからガチャ結果画面へ
	//------------------------------------------------------------------------------
	public IEnumerator BlackOut()
	{
		// For animationTime (1.5 s), gmBlackOut covers the screen and blocks taps, and then the
		// gacha result screen is shown.
		gmBlackOut.SetActive(true);
		yield return new WaitForSeconds(animationTime);
		gmBlackOut.SetActive(false);
		VanishAll ();
		MoveScreenObject(gachaResult.transform, true);
	}
	//==============================================================================
}
