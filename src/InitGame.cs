/*
 * Runs the game's startup sequence as one coroutine, StartInitGame. It shows the loading overlay
 * and loads saved user data, then checks for downloads, master data and sprites in turn, stopping
 * at the first failure. It then picks the next scene from the stored entry stage. Each failure
 * opens a popup that names a callback method on this object through sendMessageText, and an OK or
 * YES answer starts the whole sequence again. Sprite loading starts many coroutines at once, and
 * they report back through the shared count and succeededLoadSpriteFlg fields.
 */
using UnityEngine;
using System.Collections;

public class InitGame : BaseScene
{
	/// <summary>
	/// スプライトの読み込み状況
	/// </summary>
	private int count = 0;

	/// <summary>
	/// ダウンロードしたデータが存在するかのフラグ
	/// </summary>
	private bool existDownloadData = false;

	/// <summary>
	/// スプライトを読み込む際、タイムアウトをする時間
	/// </summary>
	private float spriteLoadTime = 0.0f;

	/// <summary>
	/// スプライトが読み込めたかのフラグ
	/// </summary>
	private bool succeededLoadSpriteFlg = false;

	/// <summary>
	/// ダウンロードリストチェックスクリプト
	/// </summary>
	private CheckDownloadList scCheckDownloadList;

	/// <summary>
	/// ダウンロードが必要なデータがあるかチェックします
	/// </summary>
	/// <returns>The download data.</returns>
	private IEnumerator CheckExistDownloadData()
	{
		//データがあるかチェック処理
		yield return StartCoroutine(scCheckDownloadList.CheckDownloadMain());
	}

	/// <summary>
	/// ダウンロードのチェックが終了したとき
	/// </summary>
	/// <param name="existData">Exist data.</param>
	public void FinishedCheckDownload(bool existData)
	{
		//データが存在しているか
		existDownloadData = existData;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <returns>The games.</returns>
	public IEnumerator StartInitGame()
	{
		//ロードタイムを初期化
		spriteLoadTime = 0.0f;

		//成功フラグを初期化
		succeededLoadSpriteFlg = false;

		//コンポーネント取得
		scCheckDownloadList = gameObject.GetComponent<CheckDownloadList>();

		//初期状態でアニメーション開始
		StartLoadingTransparent();

		//ユーザーの保存情報読み込み
		scLoadUserData.StartLoadUserData();

		//ダウンロードされたパックを調べる!
		yield return StartCoroutine(CheckExistDownloadData());

		//リトライ!
		if(!scDownloadShareData.succeededDownload) {

			// The shared download step failed, so the player is offered a retry through
			// CallBackShortage instead of continuing.
			Debug.LogWarning("!scDownloadShareData.succeededDownload");

			//リトライポップアップ生成
			OpenRetryPopup();

			//終了
			yield break;
		}

		//ダウンロードがあるとき
		if(existDownloadData) {

			// When downloadable data exists, the overlay is closed and the scene goes to MENU_HOME
			// from the current scene, with no master or sprite loading.
			Debug.Log("本来はダウンロード画面にとぶ");

			//ロード画面終了
			EndLoadingTransparent();

			//ゲームを再起動するだけなので、モード選択へ戻ります
			ChangeScene(scSceneChangeBlackBoard.nextSceneName, SceneDefine.SCENE_NAME.MENU_HOME);

			//終了
			yield break;
		}

		//マスターロード
		yield return StartCoroutine(scInitMaster.LoadMaster());

		//マスター取得失敗
		if(!scInitMaster.succeededFlg) {

			Debug.LogWarning("!scInitMaster.succeededFlg");

			// A master load failure offers a retry through CallbackFailedLoadPopup.
			FailedLoad();

			//終了
			yield break;
		}

		//スプライトロード
		yield return StartCoroutine(LoadSprites());

		//スプライト取得失敗
		if(!succeededLoadSpriteFlg || !sccessLoad) {

			Debug.LogWarning("!succeededLoadSpriteFlg");

			// This is reached if any single item or fish sprite was missing, or if sccessLoad was
			// cleared. Running out of wait time alone does not lead here.
			FailedLoad();

			//終了
			yield break;
		}

		//BGM破棄
		scBGMManager.StopBGM();

		//ロード画面終了
		EndLoadingTransparent();

		//登録段階を取得
		int entryStage = PlayerPrefs.GetInt("Entry_Stage");

		//登録段階で遷移先を変更
		switch(entryStage) {

        // A missing Entry_Stage key reads as 0, so a fresh install goes to Entry. A value other
        // than 0, 1 or 2 leaves the scene unchanged and the coroutine just ends.
        case 0:
        case 1:
			ChangeScene(SceneDefine.SCENE_NAME.Title, SceneDefine.SCENE_NAME.Entry);
			break;

		case 2:
			ChangeScene(SceneDefine.SCENE_NAME.Title, SceneDefine.SCENE_NAME.Home);
			break;
		}
	}

	/// <summary>
	/// ロードに失敗したとき
	/// </summary>
	private void FailedLoad()
	{
		// The popup reports the pressed button by calling the method named in sendMessageText on
		// returnObject, which is this object.
		PopupStatus popupStatus = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.LOAD_RETRY);

		//生成失敗
		if(popupStatus == null) {

			Debug.LogError("作成に失敗!");

			return;
		}

		//インスタンスした場合の親オブジェクトを代入
		popupStatus.returnObject = this.gameObject;

		//子からよばれる関数名
		popupStatus.sendMessageText = "CallbackFailedLoadPopup";

		//ポップアップ生成
		CreatePopup(popupStatus);
	}

	/// <summary>
	/// ロード途中で失敗したときのポップアップのコールバック関数
	/// </summary>
	/// <param name="popupButton">Popup button.</param>
	public void CallbackFailedLoadPopup(PopupDefine.POPUP_BUTTON popupButton)
	{
		// A thrown exception, and any button outside the four handled ones, ends in the title
		// question or nothing, never in a restart.
		try {

			//結果によって、どこかへ飛ばす
			switch(popupButton) {

			case PopupDefine.POPUP_BUTTON.OK:
			case PopupDefine.POPUP_BUTTON.YES:

				// A restart resets the load timer and the success flag at the top of
				// StartInitGame, and LoadSprites resets count.
				StartCoroutine(scInitGame.StartInitGame());

				break;

			case PopupDefine.POPUP_BUTTON.CANCEL:
			case PopupDefine.POPUP_BUTTON.NO:

				DispGoTitlePopup();

				break;
			}

			Debug.Log("リトライポップアップが終了しました!");
			Debug.Log("結果 : " + popupButton.ToString());
		} catch {

			DispGoTitlePopup();
		}
	}

	/// <summary>
	/// タイトル画面戻る?
	/// </summary>
	private void DispGoTitlePopup()
	{
		//ポップアップのステータス構造体を生成!
		PopupStatus popupStatus = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.GO_TITLE);

		//生成失敗
		if(popupStatus == null) {

			Debug.LogError("作成に失敗!");

			return;
		}

		//インスタンスした場合の親オブジェクトを代入
		popupStatus.returnObject = this.gameObject;

		//子からよばれる関数名
		popupStatus.sendMessageText = "CallbackGoTitlePopup";

		//ポップアップ生成
		CreatePopup(popupStatus);
	}

	/// <summary>
	/// タイトル画面に戻るポップアップが終了したときのコールバック
	/// </summary>
	/// <param name="popupButton">Popup button.</param>
	public void CallbackGoTitlePopup(PopupDefine.POPUP_BUTTON popupButton)
	{
		//先頭画面へ戻る
		ChangeScene(SceneDefine.SCENE_NAME.MENU_HOME, SceneDefine.SCENE_NAME.Title);
	}

	/// <summary>
	/// ダウンロードの読み込みがすべて終わるまでタイムアウトを許容しながら実行
	/// </summary>
	/// <returns></returns>
	private IEnumerator LoadSprites()
	{
		// Starts one load per master item and fish record, pausing a frame after every 20 started.
		// It then waits until every load has reported or 60 seconds of frame time pass.
		Debug.Log("-------開始---------");

		//アイテムの最大数のみ回る
		int itemNum = scMasterTable.getMstItemTable().recs.Count;

		//魚の最大数のみ回る
		int fishNum = scMasterTable.getMstFishTable().recs.Count;

		// Count is reset here so that only loads from this run count toward the finish test.
		count = 0;

		sccessLoad = true;

		//ユーザーのキャラクターの読み込み
		yield return StartCoroutine(LoadCharaStandingSprite(
			scServerDataShareData.playerData.user_chara_id,
			scServerDataShareData.playerData.user_chara_gender));

		// The flag is cleared here so the item and fish checks below start from a cleared value
		// after the character load.
		scLoadAssets.dontFindFlg = false;

		//必ずtrue
		succeededLoadSpriteFlg = true;

		// vSync stays off for the whole bulk load. It is set back to 1 at the end, whether the
		// loads finished or the wait ran out.
		QualitySettings.vSyncCount = 0;

		//コルーチンの実行回数数える
		int coroutineCount = 0;

		//アイテムセット
		foreach(MstItem item in scMasterTable.getMstItemTable().recs) {

			// The loads are started without waiting on them, so they run side by side. For
			// example, 45 items pause one frame after the 20th and again after the 40th start.
			StartCoroutine(LoadCount(0, item.item_kind_id, item.item_id));

			coroutineCount++;

			if(20 <= coroutineCount) {

				//初期化し、1フレーム停止
				coroutineCount = 0;

				yield return null;
			}
		}

		//コルーチンの実行回数数える
		coroutineCount = 0;

		//魚のセット
		foreach(MstFish fish in scMasterTable.getMstFishTable().recs) {

			// Kind 1 loads a fish sprite; op2 is not read for fish.
			StartCoroutine(LoadCount(1, fish.fish_id, 0));

			coroutineCount++;

			if(20 <= coroutineCount) {

				//初期化し、1フレーム停止
				coroutineCount = 0;

				yield return null;
			}
		}

		//ロード中にロード画面を表示
		while(spriteLoadTime < 60f) {

			// Finishes once count reaches itemNum + fishNum. For example, 30 items and 12 fish
			// need count 42. A timeout leaves spriteLoadTime at 60 or more until the next
			// StartInitGame resets it.
			spriteLoadTime += Time.deltaTime;
			
			//読み込みがすべて終了したとき
			if(count >= itemNum + fishNum) {

				//ロード時間をリセットする
				spriteLoadTime = 0f;

				break;
			}

			yield return null;
		}

		QualitySettings.vSyncCount = 1;
	}

	/// <summary>
	/// スプライトを読み込む
	/// </summary>
	/// <returns>The load.</returns>
	/// <param name="count">Count.</param>
	private IEnumerator StartLoad(int count)
	{
		for(int num = 0; num < count / 20; num++) {
			
			for(int coroutineNum = 0; coroutineNum < 20; coroutineNum++) {
				
				StartCoroutine(LoadCount(0, 0, 1));
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// スプライトを読み込む処理
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="loadKind">Load kind.</param>
	/// <param name="op1">Option 1.</param>
	/// <param name="op2">Option 2.</param>
	private IEnumerator LoadCount(int loadKind, int op1, int op2)
	{
		//loadKindによってスプライトの読み込み先を変更
		switch(loadKind) {

		//アイテムスプライトロード
		case 0:

			yield return StartCoroutine(scLoadAssets.LoadItemSpriteData(op1, op2));

			//1つでもファイルが見つからなかったとき
			if(scLoadAssets.dontFindFlg) {

				// Any one miss clears the shared flag, and only LoadSprites sets it true again.
				succeededLoadSpriteFlg = false;
			}

			break;

			//魚スプライトロード
		case 1:

			yield return StartCoroutine(scLoadAssets.LoadFishSpriteData(op1));

			//1つでもファイルが見つからなかったとき
			if(scLoadAssets.dontFindFlg) {

				succeededLoadSpriteFlg = false;
			}

			break;

		}

		// Count is raised for every call, whether the sprite was found or not, so the wait in
		// LoadSprites ends on completion, not on success.
		count ++;
	}


#region ポップアップ関係

	/// <summary>
	/// リトライポップアップを起動
	/// </summary>
	public void OpenRetryPopup()
	{
		// This is the retry popup for a failed download check; its answer comes back through
		// CallBackShortage.
		try {
			
			//ポップアップのステータス構造体を生成!
			PopupStatus popupStatus = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.RETRY);
			
			//生成失敗
			if(popupStatus == null) {
				
				Debug.LogError("作成に失敗!");
				
				return;
			}

			//インスタンスした場合の親オブジェクトを代入
			popupStatus.returnObject = this.gameObject;

			//子からよばれる関数名
			popupStatus.sendMessageText = "CallBackShortage";

			//ポップアップ生成
			CreatePopup(popupStatus);
		} catch {
			
			Debug.LogError("OpenRetryPopupにてエラー発生!");
		}
	}

	/// <summary>
	/// リトライポップアップが終了したときのコールバック
	/// </summary>
	/// <param name="popupButton">Popup button.</param>
	public void CallBackShortage(PopupDefine.POPUP_BUTTON popupButton)
	{
		try {
			
			//結果によって、どこかへ飛ばす
			switch(popupButton) {
				
			case PopupDefine.POPUP_BUTTON.OK:
			case PopupDefine.POPUP_BUTTON.YES:

				StartCoroutine(scInitGame.StartInitGame());
				
				break;
				
			case PopupDefine.POPUP_BUTTON.CANCEL:
			case PopupDefine.POPUP_BUTTON.NO:
				
				// Unlike the other failure popup, CANCEL or NO here goes straight to Title without
				// asking first.
				ChangeScene(SceneDefine.SCENE_NAME.MENU_HOME, SceneDefine.SCENE_NAME.Title);

				break;
			}
			
			Debug.Log("リトライポップアップが終了しました!");
			Debug.Log("結果 : " + popupButton.ToString());
		} catch {
			
		}
	}
#endregion
}
