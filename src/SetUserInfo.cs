/*
 * Fills the home header from the shared player data: name, level, an experience gauge, CP, gold,
 * guts icons and a guts countdown. It also shows or hides the mail button and its exclamation
 * mark. On Start, GetObjects must cache the shared components and header elements before
 * SetUserData can use them. SetGuts works out recovered guts from the time since they were last
 * used and starts a per-frame countdown. When the countdown reaches zero it calls
 * ReloadPlayerData, which runs SetUserData again and so restarts the timer. The tap handlers pass
 * control to ShopManager or move to the Community scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユーザー情報をセットする処理
/// </summary>
public class SetUserInfo : BaseScene
{
	/// <summary>
	/// ヘッダー内の階級パス
	/// </summary>
	private const string HEADER_PATH_LEVEL_TEXT = "Level/Lv_Value";

	/// <summary>
	/// ヘッダー内の階級ゲージパス
	/// </summary>
	private const string HEADER_PATH_LEVELGAUGE_IMAGE = "Level/Gauge_Value";

	/// <summary>
	/// ヘッダー内のCPパス
	/// </summary>
	private const string HEADER_PATH_CP_TEXT = "CP/CP_Value";

	/// <summary>
	/// ヘッダー内のゴールドテキストのパス
	/// </summary>
	private const string HEADER_PATH_GOLD_TEXT = "Gold/Gold_Value";

	/// <summary>
	/// ヘッダー内のユーザー名テキストのパス
	/// </summary>
	private const string HEADER_PATH_USER_NAME = "UserName/UserName_Value";

	/// <summary>
	/// ヘッダー内のガッツテキストのパス
	/// </summary>
	private const string HEADER_PATH_GUTS = "Guts/GutsTime_Value";

	/// <summary>
	/// ヘッダー内のガッツアイコンのパス
	/// </summary>
	private const string HEADER_PATH_GUTS_ICON = "Guts/Guts_Icons/Guts_Icon_";

	/// <summary>
	/// ヘッダー内のメールオブジェクトのパス
	/// </summary>
	private const string HEADER_PATH_MAIL = "News";

	/// <summary>
	/// ヘッダー内のメール内！マーク
	/// </summary>
	private const string HEADER_PATH_EXCLAMATION = "News/News_Exclamation";

	/// <summary>
	/// ユーザー名表示オブジェクト
	/// </summary>
	private Transform tfUserName;

	/// <summary>
	/// メールオブジェクト
	/// </summary>
	private Transform tfMail;

	/// <summary>
	/// プレイヤーデータ
	/// </summary>
	private MstUser playerData;

	//------------ここから取得したオブジェクト---------
	private Text textLevel;
	private Text textCP;
	private Text textGold;
	private Text textUserName;
	private Text textGuts;
	private Image imageExp;
	private GameObject gmExclamation;
	private GameObject[] gmGutsIcons = new GameObject[5];
	//-----------------------------------------------

	/// <summary>
	/// ガッツのタイマー
	/// </summary>
	private IEnumerator timerCoroutine;

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override void Start ()
	{
		// The base start runs first, before any header lookup.
		base.Start();

		//処理を分かりやすくするために分割し、関数にしています
		if(!GetObjects()) {

			Debug.LogError("エラーが発生しました!");

			return;
		}

		if(!SetUserData()) {

			Debug.LogError("エラーが発生しました!");

			return;
		}

		// The exclamation mark is only ever hidden here; with one or more mails it keeps whatever
		// state the scene gave it.
		if(scServerDataShareData.mailList == null || scServerDataShareData.mailList.Count == 0) {

			gmExclamation.SetActive(false);
		}

		//アイテムリストから装備画面に来たら、ポップアップ
		if(scSceneChangeBlackBoard.prepareEquipment) {

			// While prepareEquipment is set, any scene other than ItemList opens the item-select
			// special popup. The ItemList scene hides the mail button instead.
			if(scSceneChangeBlackBoard.nextSceneName != SceneDefine.SCENE_NAME.ItemList) {

				SpecialPopupStatus specialPopup = scMakeSpecialPopupData.MakeData(
					PopupDefine.SPECIAL_POPUP_KIND.HOME_SELECT_ITEM, null);

				if(specialPopup == null) {

					Debug.LogError("作成に失敗!");

					return;
				}

				// With no return object and an empty method name, the special popup has nothing to
				// call back here.
				specialPopup.returnObject = null;
				specialPopup.sendMessageText = System.String.Empty;
				CreateSpecialPopup(specialPopup);
			} else {

				VanishMailButton();
			}
		}
	}

	/// <summary>
	/// オブジェクトを取得
	/// </summary>
	/// <returns>The objects.</returns>
	private bool GetObjects()
	{
		// Each lookup is checked in order and the method returns false at the first one missing,
		// leaving the later fields unset. The shared server data and shop manager fields are
		// replaced by the components found here.
		try {

			//サーバーデータを取得
			GameObject gmBlackBoard = GameObject.Find("BlackBoard");

			if(null == gmBlackBoard) {

				Debug.LogError("BlackBoardオブジェクトが見つかりません!");

				return false;
			}

			scServerDataShareData = gmBlackBoard.GetComponent<ServerDataShareData>();

			if(null == scServerDataShareData) {

				Debug.LogError("ServerShareDataが見つかりません!");

				return false;
			}

			//ショップを取得
			GameObject gmShopManager = GameObject.Find("Common/Shop");

			if(null == gmShopManager) {

				Debug.LogError("Shopオブジェクトが見つかりません!");

				return false;
			}

			scShopManager = gmShopManager.GetComponent<ShopManager>();

			if(null == scShopManager) {

				Debug.LogError("ShopManagerが見つかりません!");

				return false;
			}

			//ユーザー名テキスト取得
			Transform tfUserNameText = transform.Find(HEADER_PATH_USER_NAME);

			if(null == tfUserNameText) {

				Debug.LogError("UserNameのテキストオブジェクトが見つかりません!");

				return false;
			}

			textUserName = tfUserNameText.GetComponent<Text>();

			if(null == textUserName) {

				Debug.LogError("UserName_TextにTextがアタッチされていません!");

				return false;
			}

			//階級テキスト取得
			Transform tfLeveltext = transform.Find(HEADER_PATH_LEVEL_TEXT);

			if(null == tfLeveltext) {

				Debug.LogError("LevelValueのテキストオブジェクトが見つかりません!");

				return false;
			}

			textLevel = tfLeveltext.GetComponent<Text>();

			if(null == textLevel) {

				Debug.LogError("Level_TextにTextがアタッチされていません!");

				return false;
			}

			//階級ゲージ取得
			Transform tfLevelGauge = transform.Find(HEADER_PATH_LEVELGAUGE_IMAGE);

			if(null == tfLevelGauge) {

				Debug.Log("LevelGaugeのオブジェクトが見つかりません");

				return false;
			}

			imageExp = tfLevelGauge.GetComponent<Image>();

			if(null == imageExp) {

				Debug.LogError("LevelGaugeにImageがアタッチされていません!");

				return false;
			}

			//CPテキスト取得
			Transform tfCPText = transform.Find(HEADER_PATH_CP_TEXT);

			if(null == tfCPText) {

				Debug.LogError("CPValueのテキストオブジェクトが見つかりません!");

				return false;
			}

			textCP = tfCPText.GetComponent<Text>();

			if(null == textCP) {

				Debug.LogError("CP_TextにTextがアタッチされていません!");

				return false;
			}

			//ゴールドテキスト取得
			Transform tfGoldText = transform.Find(HEADER_PATH_GOLD_TEXT);

			if(null == tfGoldText) {

				Debug.LogError("GoldValueのテキストオブジェクトが見つかりません!");

				return false;
			}

			textGold = tfGoldText.GetComponent<Text>();

			if(null == textGold) {

				Debug.LogError("Gold_TextにTextがアタッチされていません!");

				return false;
			}

			//ガッツテキスト取得
			Transform tfGutsText = transform.Find(HEADER_PATH_GUTS);

			if(null == tfGutsText) {

				Debug.LogError("GutsValueのテキストオブジェクトが見つかりません!");

				return false;
			}

			textGuts = tfGutsText.GetComponent<Text>();

			if(null == textGuts) {

				Debug.LogError("Guts_TextにTextがアタッチされていません!");

				return false;
			}

			//ガッツアイコン取得
			int arrayNum = 0;

			// Children Guts_Icon_1 to Guts_Icon_5 are stored at indexes 0 to 4.
			for(int num = 1; num <= 5; num++) {

				arrayNum = num - 1;

				Transform tfGutsIcon = transform.Find(HEADER_PATH_GUTS_ICON + num);

				if(null == tfGutsIcon) {

					Debug.LogError("GutsIconのオブジェクトが見つかりません!");

					return false;
				}

				//配列に登録
				gmGutsIcons[arrayNum] = tfGutsIcon.gameObject;
			}

			//一応先に取っておく
			tfMail = transform.Find(HEADER_PATH_MAIL);

			if(null == tfMail) {

				Debug.LogError("Mailオブジェクトが見つかりません!");

				return false;
			}

			//メール上の!マークを取得
			Transform tfExclamation = transform.Find(HEADER_PATH_EXCLAMATION);

			if(null == tfExclamation) {

				Debug.LogError("Mail上の!マークオブジェクトが見つかりません!");

				return false;
			}

			gmExclamation = tfExclamation.gameObject;

			return true;
		} catch {

			Debug.LogError("予期せぬエラーが発生しました!");

			return false;
		}
	}

	/// <summary>
	/// ユーザー情報をセット
	/// </summary>
	/// <returns><c>true</c> if this instance set user data; otherwise, <c>false</c>.</returns>
	private bool SetUserData()
	{
		// Any exception in the steps below, including one from SetCharaExp, is caught and turned
		// into false.
		try {

			//ユーザー名テキスト
			textUserName.text = scServerDataShareData.playerData.user_name;

			//階級テキストを変更
			textLevel.text = scServerDataShareData.playerData.user_level.ToString();

			//階級ゲージを設定
			SetCharaExp();

			//CPテキストを変更
			int allCP = scServerDataShareData.playerData.user_possess_cp;

			// CP is capped for display only; for example, 12345678 is shown as 9999999 before
			// WithComma formats it.
			if(scServerDataShareData.playerData.user_possess_cp > 9999999) {

				allCP = 9999999;
			}

			textCP.text = allCP.WithComma();

			//ゴールドテキストを変更
			int allGold = scServerDataShareData.playerData.user_purchase_gold + scServerDataShareData.playerData.user_present_gold;

			// Gold is purchased plus present gold, capped for display. For example, 8000 + 3000 =
			// 11000 is shown as 9999.
			if(allGold > 9999) {

				allGold = 9999;
			}

			textGold.text = allGold.WithComma();

			//ガッツの設定
			SetGuts();

			return true;
		} catch {

			Debug.LogError("エラー発生!!");

			return false;
		}
	}

	/// <summary>
	/// キャラクターの経験値ゲージをセット
	/// </summary>
	private void SetCharaExp()
	{
		//選択中のキャラを取得
		int selectCharaId = scServerDataShareData.playerData.user_chara_id;

		//キャラ情報よりキャラの成長タイプ取得
		int growth = scMasterTable.getMstCharacterTable().recs.Find(key => {

			// The selected character's chara_stage is used as the growth type for the experience
			// table.
			return key.chara_id == selectCharaId;
		}).chara_stage;

		int level = scServerDataShareData.playerData.user_level;

		//その選択されているキャラの経験値を取得
		int charaExp = scServerDataShareData.charaPossessionList.Find(key => {

			return key.chara_id == selectCharaId;
		}).chara_exp;

		//キャラの現在のユーザーレベルに応じた最大経験値を取得
		int maxExp = scMasterTable.getMstCharaExpTable().recs.Find(key => {

			// The row is matched by growth type and the player's user_level, not by a character
			// level.
			return key.growth_id == growth && key.level_id == level;
		}).exp_rate;

		// For example, 150 experience against an exp_rate of 300 fills the gauge halfway at 0.5.
		float rate = (float)charaExp / (float)maxExp;

		//レベル最大のときに100%にする
		if(maxExp < 0) {

			// A negative exp_rate marks the top level, and the gauge is shown full.
			rate = 1f;
		}

		//ゲージを表示
		imageExp.fillAmount = rate;
	}

	/// <summary>
	/// ガッツの設定
	/// </summary>
	/// <returns><c>true</c>, if guts was set, <c>false</c> otherwise.</returns>
	private bool SetGuts()
	{
		try {

			//使用時間取得
			System.DateTime useGutsTime = scServerDataShareData.playerData.user_last_use_guts;

			// One guts point recovers every 10 minutes since last use. For example, 1530 seconds
			// gives 2 points and 600 - (1530 - 1200) = 270 seconds until the next one.
			System.TimeSpan sp = System.DateTime.Now - useGutsTime;

			int healTime = 10;

			int healGutsNum = (int)(sp.TotalMinutes / healTime);

			//次回付与時間
			float leftHealTime = (60 * healTime) - ((float)sp.TotalSeconds - (healGutsNum * healTime * 60));

			//ガッツの総計を取得
			int allGutsNum = scServerDataShareData.playerData.user_guts;

			//ガッツの最大は1004
			if(allGutsNum > 1004) {

				// The stored total is capped at 1004 before any recovery is added.
				allGutsNum = 1004;
			}

			if(allGutsNum >= 5) {
				//何もしない
			} else if(allGutsNum < 5) {

				// Recovery only tops the count up to 5; a total already at 5 or more gets nothing
				// added.
				allGutsNum += healGutsNum;

				//回復での最大は5
				if(allGutsNum > 5) {

					allGutsNum = 5;
				}
			}

			//実行中のタイマーを止める
			if(timerCoroutine != null) {

				// Any running countdown is stopped first, so repeated calls keep a single timer. A
				// new one starts only while the count is below 5.
				StopCoroutine(timerCoroutine);
			}
			timerCoroutine = StartGutsTimer(leftHealTime);

			//ガッツのアイコンを更新する
			DisplayGutsIcon(allGutsNum);

			//5未満のみ回復
			if(allGutsNum < 5) {

				StartCoroutine(timerCoroutine);
			}

			//最大値判定用
			scGameBlackBoard.userLocalGuts = allGutsNum;

			return true;
		} catch {

			return false;
		}
	}

	/// <summary>
	/// ガッツを表示
	/// </summary>
	/// <returns><c>true</c>, if guts was displayed, <c>false</c> otherwise.</returns>
	/// <param name="gutsNum">Guts number.</param>
	private bool DisplayGutsIcon(int gutsNum)
	{
		try {

			// Below 5, the first gutsNum icons are shown and the rest hidden; for example, 3 shows
			// indexes 0 to 2 and hides 3 and 4. At 5 or more, all icons show and the text gives
			// the surplus, such as "+2" for 7. Below 5 the text is left to the countdown.
			if(gutsNum < 5) {

				for(int activeNum = 0; activeNum < gutsNum; activeNum++) {

					gmGutsIcons[activeNum].SetActive(true);
				}

				for(int deactiveNum = gutsNum; deactiveNum < 5; deactiveNum++) {

					gmGutsIcons[deactiveNum].SetActive(false);
				}
			} else {

				for(int activeNum = 0; activeNum < 5; activeNum++) {

					gmGutsIcons[activeNum].SetActive(true);
				}

				textGuts.text = "+" + (gutsNum - 5);
			}

			return true;
		} catch {

			return false;
		}
	}

	/// <summary>
	/// メールボタンを消す
	/// </summary>
	public void VanishMailButton()
	{
		// The mail transform is only set once GetObjects gets that far, so a missing one makes
		// this a no-op.
		if(null == tfMail) {

			return;
		}

		tfMail.gameObject.SetActive(false);
	}

	/// <summary>
	/// メールボタンを表示
	/// </summary>
	public void AppearMailButton()
	{
		if(null == tfMail) {

			return;
		}

		//アイテムリストから発生しているのであれば、表示しない
		if(scSceneChangeBlackBoard.prepareEquipment) {

			return;
		}

		tfMail.gameObject.SetActive(true);
	}

	/// <summary>
	/// ガッツの回復タイマー
	/// </summary>
	/// <returns>コルーチン</returns>
	/// <param name="leftHealTime">残りの回復時間</param>
	private IEnumerator StartGutsTimer(float leftHealTime)
	{
		//残りの時間を代入
		float timer = leftHealTime;

		//分
		int minute = 0;

		//秒
		int second = 0;

		// The countdown runs on frame time and shows whole minutes and seconds; for example, 270
		// seconds shows "04:30".
		while(timer > 0) {

			//時間計測！
			timer -= Time.deltaTime;

			minute = (int)(timer / 60);

			second = (int)(timer - (minute * 60));

			textGuts.text = minute.ToString("00") + ":" + second.ToString("00");

			// At zero, the reload runs SetGuts again from the same last-use time. That stops this
			// coroutine's reference and starts a fresh countdown if guts are still below 5.
			yield return null;
		}

		//値が変わってるときは、再読み込みを行う。
		ReloadPlayerData();

		//処理終了
		yield break;
	}

	/// <summary>
	/// 魔法石ボタンが押されたら、魔法石のショップが起動する
	/// </summary>
	public void TapCPButton()
	{
		// Any exception from the shop call, such as when no shop manager was found, is only
		// logged.
		try {

			scShopManager.StartCPShop();
		} catch {

			Debug.LogError("予期せぬエラーが発生しました!");
		}
	}

	/// <summary>
	/// ゴールドボタンが押されたら、ゴールドのショップが起動する
	/// </summary>
	public void TapGoldButton()
	{
		try {

			scShopManager.StartGoldShop();
		} catch {

			Debug.LogError("予期せぬエラーが発生しました!");
		}
	}

	/// <summary>
	/// ガッツボタンが押されたら、ガッツのショップが起動する
	/// </summary>
	public void TapTradeGuts()
	{
		try {

			scShopManager.StartGutsShop();
		} catch {

			Debug.LogError("TapTradeGasにてエラー発生!");
		}
	}

	/// <summary>
	/// メールボタンタップ時
	/// </summary>
	public void TapMailButton()
	{
		//コミュニティ画面にいるときは、メールのアニメーションを開始
		if(scSceneChangeBlackBoard.nextSceneName == SceneDefine.SCENE_NAME.Community) {

			// In the Community scene the main camera is told to play the mail animation. In any
			// other scene, prepareMail is set before moving to Community.
			Camera.main.SendMessage("StartChangeMailAnimation");
		} else {

			//メールを開く準備をしてコミュニティ画面へ
			scSceneChangeBlackBoard.prepareMail = true;

			ChangeScene(scSceneChangeBlackBoard.nextSceneName, SceneDefine.SCENE_NAME.Community);
		}
	}

	/// <summary>
	/// プレイヤーデータの再読み込み
	/// </summary>
	public void ReloadPlayerData()
	{
		// The header is refreshed before the fish are picked up, and an exception in either step
		// is only logged.
		try {

			//ユーザーデータを設定しなおし
			SetUserData();

			//さかなをローカルで拾う
			scSelectFish.PickUpFishes();
		} catch {

			Debug.LogError("何かしらのエラー発生!");
		}
	}
}
