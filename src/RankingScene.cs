/*
 * Runs the ranking screen: on start it looks up its pages, buttons and countdown text, requests
 * the national monthly ranking and, once per device, shows a first-visit popup. The target and
 * term buttons change rankingKind and rankingTerm and then call CreateRanking, which maps that
 * pair to a request kind, stores it in actionKind and starts the server call. CommCallBack later
 * uses the stored actionKind to read the matching result, puts its ranking list into the shared
 * ranking data and starts DisplayList, which builds the scroll view and clears cantTapButton. A
 * coroutine shows how long is left until Sunday ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RankingScene : BaseScene {

	// ランキング画面のオブジェクトPath
	private const string RANKING_NATIONAL_PATH = "pageNational/ScrollView";
	private const string RANKING_FRIEND_PATH = "pageFriend/ScrollView";
	private const string RANKING_TARGET_FRIEND_PATH = "Canvas/pageTop/Target/btnFriend";
	private const string RANKING_TARGET_NATIONAL_PATH = "Canvas/pageTop/Target/btnNational";
	private const string RANKING_TARGET_USER_PATH = "Canvas/pageTop/Target/btnUser";
	private const string RANKING_TERM_MONTHLY_PATH = "Canvas/pageTop/Term/btnMonthly";
	private const string RANKING_TERM_WEEKLY_PATH = "Canvas/pageTop/Term/btnWeekly";
	private const string RANKING_LEFT_TIME_TEXT_PATH = "Canvas/pageTop/LeftTime/txtTime";

	private GameObject pageTop;
	private GameObject pageFriend;
	private GameObject pageNational;
	
	/// <summary>
	/// The ScrollView child of pageNational; DisplayList builds the ranking rows through its
	/// MakeListData and ListManager components.
	/// </summary>
	private GameObject gmNationalRanking;

	// ランキング用の定義
	public enum RANKING_REGION {

		[EnumLabel("上位100人")]TOP = 0,
		[EnumLabel("自分を中心に100人")]RAGION = 1,
		
	}

	// ランキングの種類定義
	public enum RANKING_KIND {

		[EnumLabel("全国")]NATIONAL = 0,
		/// <summary>
		/// RAGION has no case in JudgeCommunicateActionID, so choosing it ends in the default
		/// branch and requests the national monthly ranking.
		/// </summary>
		[EnumLabel("地域(未実装)")]RAGION = 1,
		[EnumLabel("釣り友")]FRIEND = 2,
		[EnumLabel("プレイヤー中心")]USER = 3,
	}

	// 月間が週間かを問う
	public enum RANKING_TERM {
		[EnumLabel("月間")]MONTHLY = 0,
		[EnumLabel("週間")]WEEKLY = 1,
	}

	// 初期指定はこれにしたい
	private RANKING_TERM rankingTerm = RANKING_TERM.MONTHLY;
	private RANKING_KIND rankingKind = RANKING_KIND.NATIONAL;

	private Button btnFriend;	// 釣り友ボタン
	private Button btnNational;	// 全国ボタン
	private Button btnUser;	// ユーザ中心ボタン

	private Button btnMonthly;	// 月間ボタン
	private Button btnWeekly;	// 週間ボタン

	private Text textLeftTime;

	/// <summary>
	/// Set by CreateRanking before each request and read by CommCallBack to pick the result getter,
	/// so it must describe the request whose reply is arriving.
	/// </summary>
	CommunicateDefine.ACTION_KIND actionKind;



	protected override void Start() {
		base.Start();

		GetObjects();

		MoveScreenObject(pageTop.transform, true);
		MoveScreenObject(pageNational.transform, true);
		MoveScreenObject(pageFriend.transform, false);
		// 表示指定
		btnNational.interactable = false;
		btnMonthly.interactable = false;

		// 残り時間表示のコルーチンを始める
		StartCoroutine(SetLeftTimeTimer());


		// Sends the first request with the default national monthly pair; the reply arrives later
		// in CommCallBack.
		CreateRanking();

		// ランキング用
		scSelectFish.PickUpFishes();

		// 初回かどうか
		if (PlayerPrefs.GetInt("FirstAccess_Ranking") == 0) {
			
			// PlayerPrefs.GetInt returns 0 for a key that was never saved, so the popup shows on
			// the first visit and the key set to 1 afterwards stops it from showing again.
			List<object> paramList = new List<object>();
			
			SpecialPopupStatus popData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.FIRST_RANKING, paramList);
			if (popData == null) {
				Debug.LogError("作成に失敗!");
				return;
			}
			popData.returnObject = null;
			popData.sendMessageText = string.Empty;
			
			CreateSpecialPopup(popData);
			// If MakeData returns null, the early return above skips this line, so the popup is
			// attempted again on the next visit.
			PlayerPrefs.SetInt("FirstAccess_Ranking",1);
		}
		
	}

	/// <summary>
	/// 取りたいオブジェクトを取ってくる
	/// </summary>
	/// <returns></returns>
	private bool GetObjects() {
		// Returns false at the first missing object or component, leaving every field after it
		// unassigned. GameObject.Find with a slash-separated name searches by hierarchy path, so
		// renaming a parent under Canvas/pageTop breaks the button lookups.
		try {
			// オブジェクトが既に生成されているか
			pageTop = GameObject.Find("pageTop");
			if (null == pageTop) {
				Debug.LogError("pageTopが見つかりません!");
				return false;
			}
			pageFriend = GameObject.Find("pageFriend");
			if (null == pageFriend) {
				Debug.LogError("pageFriendが見つかりません!");
				return false;
			}
			pageNational = GameObject.Find("pageNational");
			if (null == pageNational) {
				Debug.LogError("pageNationalが見つかりません!");
				return false;
			}
			// ここは出現しているオブジェクトなので見つかるはず…
			gmNationalRanking = pageNational.transform.Find("ScrollView").gameObject;
			if (null == gmNationalRanking) {
				Debug.LogError("NationalRankingが見つかりません!");
				return false;
			}

			// 釣り友ボタンを取ってくる
			GameObject friendButton = GameObject.Find(RANKING_TARGET_FRIEND_PATH);
			if (null == friendButton) {
				Debug.LogError("釣り友ボタンが見つかりません!");
				return false;
			}
			// 釣り友ボタンを取ってくる
			btnFriend = friendButton.GetComponent<Button>();
			if (null == btnFriend) {
				Debug.LogError("釣り友ボタンにButtonがアタッチされていません!");
				return false;
			}
			// 全国ボタンを取ってくる
			GameObject nationalButton = GameObject.Find(RANKING_TARGET_NATIONAL_PATH);
			if (null == nationalButton) {
				Debug.LogError("全国ボタンが見つかりません!");
				return false;
			}
			// 全国ボタンを取ってくる
			btnNational = nationalButton.GetComponent<Button>();
			if (null == btnNational) {
				Debug.LogError("全国ボタンにButtonがアタッチされていません!");
				return false;
			}
			// ユーザ中心ボタンを取ってくる
			GameObject userButton = GameObject.Find(RANKING_TARGET_USER_PATH);
			if (null == userButton) {
				Debug.LogError("全国ボタンが見つかりません!");
				return false;
			}
			// ユーザ中心ボタンにButtonコンポーネントがアタッチされているか
			btnUser = userButton.GetComponent<Button>();
			if (null == btnUser) {
				Debug.LogError("ユーザボタンにButtonがアタッチされていません!");
				return false;
			}

			// 月間ボタンを取ってくる
			GameObject monthlyButton = GameObject.Find(RANKING_TERM_MONTHLY_PATH);
			if (null == monthlyButton) {
				Debug.LogError("月間ボタンが見つかりません!");
				return false;
			}
			// 月間ボタンを取ってくる
			btnMonthly = monthlyButton.GetComponent<Button>();
			if (null == btnMonthly) {
				Debug.LogError("月間ボタンにButtonがアタッチされていません!");
				return false;
			}
			// 週間ボタンを取ってくる
			GameObject weeklyButton = GameObject.Find(RANKING_TERM_WEEKLY_PATH);
			if (null == weeklyButton) {
				Debug.LogError("週間ボタンが見つかりません!");
				return false;
			}
			// 週間ボタンにButtonコンポーネントがアタッチされているか
			btnWeekly = weeklyButton.GetComponent<Button>();
			if (null == btnWeekly) {
				Debug.LogError("週間ボタンにButtonがアタッチされていません!");
				return false;
			}
			// 残り時間テキストオブジェクトはあるか
			GameObject strLeftTime = GameObject.Find(RANKING_LEFT_TIME_TEXT_PATH);
			if (null == strLeftTime) {
				Debug.LogError("残り時間テキストが見つかりません!");
				return false;
			}
			// 残り時間テキストにTextはアタッチされているか
			textLeftTime = strLeftTime.GetComponent<Text>();
			if (null == textLeftTime) {
				Debug.LogError("残り時間テキストにTextがアタッチされていません!");
				return false;
			}

			return true;
		}
		catch {
			Debug.LogError("GetObjectsにてエラーが発生しました!");
			return false;
		}
	}

	/// <summary>
	/// 時間差を求めてテキストに時間を表示させる
	/// </summary>
	/// <returns></returns>
	private IEnumerator SetLeftTimeTimer() {

		// Uses local device time. DayOfWeek counts Sunday as 0 and Saturday as 6, so the count
		// below runs up to Sunday: Monday (1) shows 6 days and Saturday (6) shows 1 day.
		System.DateTime nowTime = System.DateTime.Now;

		System.DayOfWeek weekDay = nowTime.DayOfWeek;

		// 日曜以外は残り日数を表示する
		if (weekDay != System.DayOfWeek.Sunday) {

			int leftTime = 7 - (int)weekDay;

			textLeftTime.text = "あと" + leftTime + "日";
			yield break;	// これ終わり
		}
		// 日曜は日付が変わるまでの残り時間を表示する
		else {

			int year = System.DateTime.Now.Year;
			int month = System.DateTime.Now.Month;
			int day = System.DateTime.Now.Day;

			// Building the date from year, month and day drops the time of day, so the limit is
			// the next midnight; at Sunday 22:15:30 it is Monday 00:00:00 and the text reads
			// 01:44:30.
			System.DateTime limitTime = new System.DateTime(year, month, day).AddDays(1);

			while ( true ) {
				System.TimeSpan leftTime = limitTime - System.DateTime.Now;
				
				// 時間差を監視
				if (leftTime.TotalSeconds < 0) {
					// ほぼありえないけど一応エラーだけ流しておく
					Debug.LogWarning("時間差が負ととなったため、処理を終了します!");
					// そのため時間差はすべて0にしておく
					textLeftTime.text = "00:00:00";
					yield break;
				}

				// The span here is under one day, so Hours, Minutes and Seconds cover it, and
				// {0:00} pads each to two digits; the loop refreshes once per frame.
				string strHour = string.Format("{0:00}", leftTime.Hours);
				string strMinutes = string.Format("{0:00}", leftTime.Minutes);
				string strSeconds = string.Format("{0:00}", leftTime.Seconds);

				textLeftTime.text = strHour + ":" + strMinutes + ":" + strSeconds;

				yield return null;
			}
		}

	}

	/// <summary>
	/// 通信で処理を行う
	/// </summary>
	/// <param name="commResult">tureの場合、処理が問題なく行われた falseの場合、問題が発生</param>
	protected override void CommCallBack(bool commResult) {

		// The getter that is read matches actionKind, which CreateRanking set for the request now
		// finishing. When commResult or the result flag is false, neither the shared list nor
		// cantTapButton is changed here.
		try {

			Debug.Log("通信が終了しました 結果 : " + commResult.ToString());

			if (commResult) {
				
				SGetRankingData getSGetRankingData = new SGetRankingData();

				// Each action kind pairs with one getter, e.g. GET_WFRANKING reads the weekly
				// friend data; any other value keeps the freshly constructed SGetRankingData.
				switch (actionKind) {
				case CommunicateDefine.ACTION_KIND.GET_MNRANKING:
					getSGetRankingData = scCommunicateIF.getSGetMonthlyNationalRankingData();
					break;
				case CommunicateDefine.ACTION_KIND.GET_WNRANKING:
					getSGetRankingData = scCommunicateIF.getSGetWeeklyNationalRankingData();
					break;
				case CommunicateDefine.ACTION_KIND.GET_MFRANKING:
					getSGetRankingData = scCommunicateIF.getSGetMonthlyFriendRankingData();
					break;
				case CommunicateDefine.ACTION_KIND.GET_WFRANKING:
					getSGetRankingData = scCommunicateIF.getSGetWeeklyFriendRankingData();
					break;
				case CommunicateDefine.ACTION_KIND.GET_MURANKING:
					getSGetRankingData = scCommunicateIF.getSGetMonthlyUserRankingData();
					break;
				case CommunicateDefine.ACTION_KIND.GET_WURANKING:
					getSGetRankingData = scCommunicateIF.getSGetWeeklyUserRankingData();
					break;
				}

				// 念の為
				if (getSGetRankingData == null) {
					Debug.Log("結果が返ってきませんでした!");
				}
	
				// The shared rankingList ends up referring to the list inside the reply, since
				// assigning a List copies only the reference.
				if (getSGetRankingData.result) {

					scRankingShareData.rankingList = new List<TblRanking>();
					scRankingShareData.rankingList = getSGetRankingData.retData.rankingList;
					// 初期化が終わったころにランキングを表示する
					StartCoroutine(DisplayList());

				}


			}



		}
		// エラーの場合はタップ可の合図を出す
		catch {

			Debug.LogError("CommCallBackでエラーが発生しました");
			scNetworkBlackBoard.cantTapButton = false;
		}
	}

	/// <summary>
	/// アイテムの一覧を表示する
	/// </summary>
	/// <returns>The list.</returns>
	private IEnumerator DisplayList() {

		// The loading overlay covers the half-second wait and the list build, and cantTapButton is
		// cleared only after both are done.
		StartLoadingTransparent();
		// 多少の時間をおいて作り出す（念の為）
		yield return new WaitForSeconds(0.5f);


		// Both calls use RANKING_NATIONAL_MONTHLY as the list kind and the national ScrollView
		// object for every ranking kind and term.
		List<object> scrollViewList = gmNationalRanking.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.RANKING_NATIONAL_MONTHLY);
		gmNationalRanking.GetComponent<ListManager>().StartCreateScrollView(scrollViewList, ListDefine.LIST_KIND.RANKING_NATIONAL_MONTHLY);

		EndLoadingTransparent();
		// タップ可！
		scNetworkBlackBoard.cantTapButton = false;

	}

	/// <summary>
	/// 釣り友ランキングを押したときのメソッド
	/// </summary>
	private void TapFriendButton() {
		
		try {
			
			// Selecting friend disables both the friend and user buttons, leaving only national
			// selectable in the target row.
			rankingKind = RANKING_KIND.FRIEND;
			btnFriend.interactable = false;
			btnNational.interactable = true;
			btnUser.interactable = false;


			CreateRanking();
			
		}
		catch {
			
			Debug.LogError("エラー発生!");
		}
	}

	/// <summary>
	/// 全国ランキングボタンを押したときのメソッド
	/// </summary>
	private void TapNationalButton() {
		
		try {

			rankingKind = RANKING_KIND.NATIONAL;
			btnFriend.interactable = true;
			btnNational.interactable = false;
			btnUser.interactable = true;

			CreateRanking();
		}
		catch {

			Debug.LogError("エラー発生!");
		}
	}

	/// <summary>
	/// ユーザ中心ランキングを押したときのメソッド
	/// </summary>
	private void TapUserButton() {
		
		// Toggles rankingKind between USER and NATIONAL, so a second tap returns to the national
		// list; with FRIEND selected neither branch matches and the kind stays FRIEND. The buttons
		// are set the same way in every case.
		try {

			// ここでやりたくない動作を戻してやる…
			if (rankingKind == RANKING_KIND.USER) {
				rankingKind = RANKING_KIND.NATIONAL;
			}
			else if (rankingKind == RANKING_KIND.NATIONAL) {
				rankingKind = RANKING_KIND.USER;
			}

			btnFriend.interactable = true;
			btnNational.interactable = false;
			btnUser.interactable = true;

			CreateRanking();
		
		}
		catch {

			Debug.LogError("エラー発生!");
		}
	}

	/// <summary>
	/// 月間ボタンを押したときのメソッド
	/// </summary>
	private void TapMonthlyButton() {
		
		try {

			rankingTerm = RANKING_TERM.MONTHLY;
			btnMonthly.interactable = false;
			btnWeekly.interactable = true;
			
			CreateRanking();

		}
		catch {

			Debug.LogError("エラー発生!");
		}
	}
	
	/// <summary>
	/// 週間ボタンを押したときのメソッド
	/// </summary>
	private void TapWeeklyButton() {
		
		try {

			rankingTerm = RANKING_TERM.WEEKLY;
			btnMonthly.interactable = true;
			btnWeekly.interactable = false;

			CreateRanking();
		}
		catch {

			Debug.LogError("エラー発生!");
		}
	}

	/// <summary>
	/// テキスト側のボタンを押したときのメソッド
	/// </summary>
	private void TapTermButton() {

		// 月間なら週間へ
		if (rankingTerm == RANKING_TERM.MONTHLY) {
			// Each tap flips the term, so this text button acts like pressing whichever term
			// button is still enabled.
			rankingTerm = RANKING_TERM.WEEKLY;
			btnMonthly.interactable = true;
			btnWeekly.interactable = false;
		}
		// 週間なら月間へ
		else if (rankingTerm == RANKING_TERM.WEEKLY) {
			rankingTerm = RANKING_TERM.MONTHLY;
			btnMonthly.interactable = false;
			btnWeekly.interactable = true;
		}

		CreateRanking();
	}

	/// <summary>
	/// このシーンを抜けるメソッド
	/// </summary>
	public void TapSceneChangeButtonBack() {
		
		ChangeScene(SceneDefine.SCENE_NAME.Ranking, SceneDefine.SCENE_NAME.Home);
	}

	/// <summary>
	/// ランキングを作るメソッド
	/// </summary>
	private void CreateRanking() {
		
		// actionKind must be assigned before StartCommunicateServer, because CommCallBack reads it
		// to choose the result getter.
		try {
			
			// ランキングの種類を定める
			actionKind = JudgeCommunicateActionID();

			// ランキングを始めよう
			scCommunicateIF.StartCommunicateServer(actionKind, gameObject);
		}
		catch {

			Debug.LogError("ランキング画面で何らかのエラー発生!");
		}
	}

	/// <summary>
	/// 通信で行う要素を決めるための鍵を返す
	/// </summary>
	/// <returns>通信で行う要素を決めるための鍵CommunicateDEfine.ACTION_KIND</returns>
	private CommunicateDefine.ACTION_KIND JudgeCommunicateActionID() {

		// 引数を入れておく
		CommunicateDefine.ACTION_KIND actionKind = CommunicateDefine.ACTION_KIND.GET_MNRANKING;

		// Maps the kind and term pair to a request kind, e.g. USER with WEEKLY gives
		// GET_WURANKING. The local actionKind shadows the field and starts as GET_MNRANKING, which
		// is what RAGION returns.
		try {

			switch (rankingKind) {

			case RANKING_KIND.NATIONAL:

				switch (rankingTerm) {
					
					// 全国月間
				case RANKING_TERM.MONTHLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_MNRANKING;
					break;
					
					// 全国週間
				case RANKING_TERM.WEEKLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_WNRANKING;
					break;
				}
				break;

			case RANKING_KIND.USER:

				switch (rankingTerm) {

					// プレイヤー中心月間
				case RANKING_TERM.MONTHLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_MURANKING;
					break;
					
					// プレイヤー中心週間
				case RANKING_TERM.WEEKLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_WURANKING;
					break;
				}
				break;

			case RANKING_KIND.FRIEND:

				switch (rankingTerm) {
					
					// 釣り友月間
				case RANKING_TERM.MONTHLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_MFRANKING;
					break;
					
					// 釣り友週間
				case RANKING_TERM.WEEKLY:
					actionKind = CommunicateDefine.ACTION_KIND.GET_WFRANKING;
					break;
				}
				break;
			default:
				Debug.LogError("ランキングの種類決めに失敗しました!全国月間ランキングとします!");
				break;
			}
			return actionKind;
		}
		catch {

			Debug.LogError("ランキングの種類決めに失敗しました!全国月間ランキングとします!");
			return CommunicateDefine.ACTION_KIND.GET_MNRANKING;
		}
	}
	
	
	
	
	/// <summary>
	/// アイコンをタップされたときの処理
	/// </summary>
	public void TapCharaIcon(MstUser mstUser) {
		
		// The tapped user's MstUser is the only parameter for the FRIEND_DETAIL popup, and this
		// object with CallBackDisplayDetail is named as its return target; a null popup from
		// MakeData logs and shows nothing.
		try {
			
			// 主人公固有情報の取得
			List<object> tmpList = new List<object>();
			tmpList.Add(mstUser);

			// ポップアップの情報を取得
			SpecialPopupStatus popData = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.FRIEND_DETAIL, tmpList);
			if (popData == null) {
				Debug.LogError("作成に失敗!");
				return;
			}

			// 色々終わったらここに戻ってくる
			popData.returnObject = gameObject;
			// 戻り時の処理の名前
			popData.sendMessageText = "CallBackDisplayDetail";
			
			// ポップアップを表示させる
			CreateSpecialPopup(popData);
		}
		catch {

			Debug.LogError("DisplayGoldListにて予期せぬエラーが発生しました!");
		}
	}

	/// <summary>
	/// 詳細ダイアログを立ち上げる
	/// </summary>
	/// <param name="objList">Object list.</param>
	public void CallBackDisplayDetail(List<object> objList) {
	}
}
