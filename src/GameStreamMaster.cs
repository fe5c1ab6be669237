/*
 * Runs one round of the ball game scene. StartGameMain looks up the scene objects and UI
 * components, then chains into GameMain, which builds the balls, plays a three-second countdown
 * and ticks a whole-second timer to the limit; TimeUp then marks the stage cleared or failed
 * through systemManager. During play, FeverCount fills a gauge, and a full gauge starts Fever,
 * which holds the main timer through the shared scGameBlackBoard flags and adds the fever score
 * when it ends. The extension, pause and result steps are popups: each popup status is given this
 * object and the name of the method that handles its buttons, and the extension's server reply
 * arrives in CommCallBack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;		// UI関係の処理に必要

/// <summary>
/// ゲームシーンのメインシステムです.
/// </summary>
public class GameStreamMaster : BaseScene
{
	// テキスト表示用
	[SerializeField] Transform trGameResult;			// ゲームリザルトのプレハブを受け取る用
	/// <summary>
	/// Prefab instantiated once per countdown by CountDown; its child "Icon" Text shows the
	/// numbers.
	/// </summary>
	[SerializeField] Transform trCountDown;
	[SerializeField] Transform trTimer;
	[SerializeField] Transform trFever;

	/// <summary>
	/// Text on trTimer showing the remaining seconds, wrapped in a red color tag while a fever
	/// runs.
	/// </summary>
	Text txTimer;

	// フィーバー用
	[SerializeField] Transform trFeverText;  
	[SerializeField] Transform trFeverHedder;
	/// <summary>
	/// Fever gauge: fillAmount is feverGuageNum / FEVER_NUM while filling, and the fraction of
	/// fever time left while a fever runs.
	/// </summary>
	Image imFever;
	Text txFever;
	[SerializeField] Transform trFerverTimerEffect;
	/// <summary>
	/// Kept spinning by RollTimerEffect from start-up; its alpha is 0 normally and 0.6 during a
	/// fever.
	/// </summary>
	Image imTimerEffect;

	//［ショートFever］用
	[SerializeField] Transform trScoreText;			//得点表示用Transform (ショート)
	Text txScore;

	// ゲーム終了用
	[SerializeField] Transform trTimeUp;
	Text txtTimeUp;

	// ロジック
	bool endGame;					// ゲームが終了する際にtrueにするフラグ
	GameBlackoutCurtain scGameBlackoutCurtain;
	[SerializeField] FeverBlackout scFeverBlackout;
	BallMakerManager scBallMakerManager;
	ResultScript scResultScript;		// リザルトスクリプト受け取る用
	GameObject gmBallContainer;

	// プレミアムステージ
	[SerializeField] Transform trPremium;

	// タイムアップ背景
	GameObject timeUpPanel;

	systemManager systemManager;				// ステージをクリアしたり、失敗したりする際に必要

	// SE再生用
	GameObject soundManager;

	/// <summary>
	/// The four background sprites recolored together by StartChangeColorBackground, which indexes
	/// 0 to 3, so all four slots must be assigned.
	/// </summary>
	public Transform[] tfBackground = new Transform[4];
	/// <summary>
	/// Color of tfBackground[0] saved when a fever darkens the background, and used to restore all
	/// four sprites afterwards.
	/// </summary>
	float backColorR = 1;
	float backColorG = 1;
	float backColorB = 1;

	/// <summary>
	/// GameMain waits while this is true, between making the ball makers and loading the ball data.
	/// </summary>
	bool nowLoading = false;
	bool guageFlag = false;
	/// <summary>
	/// True only while a timed round or extension is counting; ChangeFeverGuage and Fever do
	/// nothing without it, and Fever resumes normal BGM only if it is still set.
	/// </summary>
	bool nowPlaying = false;
	/// <summary>
	/// Whole seconds elapsed in the main round; ExtendGameTime subtracts from it to give seconds
	/// back.
	/// </summary>
	int timerCount = 0;
	/// <summary>
	/// Length in seconds of the running fever, so upFeverTimeFromRodRush can lengthen a running
	/// fever instead of starting another; reset to 0 when a fever ends.
	/// </summary>
	int feverTimeCount = 0;
	

	int goldProductId;
	/// <summary>
	/// Seconds granted by the server reply in CommCallBack, counted by ExtendTime.
	/// </summary>
	int extendTime;

	/// <summary>
	/// Set from outside through setIsStop; holds GameMain before setup and freezes both the main
	/// timer and the fever timer.
	/// </summary>
	bool isStop = false;

	hanakoFaceSystem hanakoFace;
	/// <summary>
	/// 各オブジェクトの参照を取得と初期化を行います.
	/// </summary>
	protected override void Start()
	{
        Debug.Log("--- システム開始 ---");

		// Fixes the render target at 60 fps to match the 1/60 physics step GameMain sets.
		Application.targetFrameRate = 60;

		base.Start();

		// Setup runs as a coroutine so that, after one frame's yield, GameMain can be chained from
		// the same routine.
		StartCoroutine(StartGameMain());

	}

	/// <summary>
	/// Looks up references and hides or resets UI, then starts GameMain after one frame; a yield
	/// cannot sit inside a try with a catch, so all lookups come first.
	/// </summary>
	IEnumerator StartGameMain()
	{
		// One try covers every lookup: the first exception logs a single error and skips the
		// remaining lookups, but GameMain still starts after the catch.
		try
		{
			// オブジェクトの参照を得やすいように、
			// scGameBlackoutCurtainにGameBlackoutCurtain.csを加える。
			GameObject gmBlack = GameObject.Find("GameBlackoutCurtain");
			if( gmBlack == null )
			{
				Debug.Log("エラー!GameBlackoutCurtainの名前を間違えていませんか？");
			}
			else
			{
				scGameBlackoutCurtain = gmBlack.GetComponent<GameBlackoutCurtain>();
				if( scGameBlackoutCurtain == null )
				{
					Debug.Log( "エラー!GameBlackoutCurtainにスクリプトがついていません!" );
				}
			}
			// オブジェクトの参照を得やすいように、
			// scBallMakerManagerにBallMakerManager.csを加える。
			GameObject gmBallMake = GameObject.Find( "BallMakerContainer" );
			if( gmBallMake == null )
			{
				Debug.Log("エラー!BallMakeContainerの名前を間違えていませんか？");
			}
			else
			{
				scBallMakerManager = gmBallMake.GetComponent<BallMakerManager>();
				if( scBallMakerManager == null )
				{
					Debug.Log( "エラー!BallMakeContainerにスクリプトがついていません!" );
				}
			}

			// オブジェクトの参照を得やすいように、 
			gmBallContainer = GameObject.Find( "BallContainer" );
			if( gmBallContainer == null )
			{
				Debug.LogError( "GameStreamMaster : BallContainerオブジェクトが見つかりません!" );
			}

			// タイマー表示用のオブジェクトが無い場合
			//        , CPオブジェクトにTextがアタッチされていない場合
			if( null == trTimer )
			{
				Debug.LogError("GameStreamMaster : CP表示用オブジェクトが設定されていません");
			}
			else 
			{
				txTimer = trTimer.GetComponent<Text>();
				if( null == txTimer )
				{
					Debug.LogError("GameStreamMaster : CPオブジェクトにTextがアタッチされていません");
				}
			}

			// フィーバーゲージの取得
			imFever = trFever.GetComponent< Image >();
			if( null == imFever )
			{
				Debug.LogError("GameStreamMaster : フィーバーゲージが見つかりません");
			}
			// Starts the gauge empty. If no Image was found, this line throws and the catch takes
			// over.
			imFever.fillAmount = 0;

			// スコア表示用のオブジェクトが無い場合
			//        , ScoreオブジェクトにTextがアタッチされていない場合
			if( null == trScoreText )
			{
				Debug.LogError("GameMaster : スコア表示用オブジェクトが設定されていません");
			}
			else 
			{
				txScore = trScoreText.GetComponent<Text>();
				if( null == txScore )
				{
					Debug.LogError("GameMaster : ScoreオブジェクトにTextがアタッチされていません");
				}
			}

			// フィーバー表示用のオブジェクトが無い場合
			//        , CPオブジェクトにTextがアタッチされていない場合
			if( null == trFeverText )
			{
				Debug.LogError("GameMaster : Fever表示用オブジェクトが設定されていません");
			}
			else 
			{
				txFever = trFeverText.GetComponent<Text>();
				if( null == txFever )
				{
					Debug.LogError("GameMaster : FeverオブジェクトにTextがアタッチされていません");
				}
			}

			// フィーバーTimerエフェクト
			if(null == trFerverTimerEffect)
			{
				Debug.LogError("GameStreamMaster : FeverTimerEffectが設定されていません");
			}
			else
			{
				imTimerEffect = trFerverTimerEffect.GetComponent<Image>();
				if(null == imTimerEffect)
				{
					Debug.LogError("GameStreamMaster : FerverTimerEffectにImageがアタッチされていません");
				}
				else
				{
					// 透明にしておき、回転させる。
					imTimerEffect.color = new Color(0f, 0f, 0f, 0f);
					// Started only when the Image exists; RollTimerEffect loops until the object
					// is destroyed.
					StartCoroutine(RollTimerEffect());
				}
			}

			// フィーバー時に増加する表示を透明にする。
			txTimer.text = string.Empty;

			// フェードマネージャーを取得
			GameObject gmFadeManager = GameObject.Find( "FadeManager" );

			//クリア条件表示
			GameObject targetScorePanel = GameObject.Find("targetScoreText");
			// N0 adds group separators and no decimals, for example 12345 becomes "12,345" under
			// an English culture.
			targetScorePanel.GetComponent<Text>().text = string.Format("{0:N0}", GameDefine.TARGET_SCORE);

			//タイムアップ背景取得
			GameObject gmCanvas = GameObject.Find ("Canvas");

			// Transform.Find is used here because it also finds inactive children, which
			// GameObject.Find does not.
			timeUpPanel = gmCanvas.transform.Find ("TimeUpPanel").gameObject;

			systemManager = GameObject.Find ("SystemManager").GetComponent<systemManager> ();
			soundManager  = GameObject.Find("SoundManager");

			// 花子の表情用
			hanakoFace = GameObject.Find("face").GetComponent<hanakoFaceSystem>();

			// 広告を非表示にし、開始待ちポップアップを表示
			if(PlayerPrefs.GetInt("adDelete")==0){
				// Runs only while the "adDelete" preference is 0, which is also what GetInt
				// returns when the key was never set.
				GameObject gmAdBanner = GameObject.Find("AdBanner");
				gmAdBanner.GetComponent<AdxBanner>().SetVisibility(false);
				GameObject gmPopUp = GameObject.Find("popUp");

				GameObject gmStartWait = gmPopUp.transform.Find ("StartWait").gameObject;
				if (gmStartWait != null ) {
					gmStartWait.SetActive (true);
				}
			}
		}
		catch
		{
			Debug.LogError("GameStreamMaster : 初期設定中にエラー発生");
		}
		yield return null;

		// ゲームをメインを始める。
		yield return StartCoroutine(GameMain());
	}


	/// <summary>
	/// Spins the fever frame one full turn every 6 seconds. The angle goes from 360 down to 0; for
	/// example time 1.5 gives 360 × (1 − 0.25) = 270.
	/// </summary>
	IEnumerator RollTimerEffect()
	{
		float rollTime = 6;
		float time = 0 ;
		float deg = 0;
		while(true)
		{
			time += Time.deltaTime;
			if(time > rollTime)
			{
				// Subtracts instead of resetting so the overshoot carries into the next turn and
				// the rotation stays smooth.
				time -= rollTime;
			}
			deg = Mathf.Lerp(360, 0, time / rollTime);
			trFerverTimerEffect.localEulerAngles = new Vector3(0, 0, deg);
			yield return null;
		}
	}

	/// <summary>
	/// Fades the fever frame's alpha over 1 second, from 0 to 0.6 when appearing and from 0.6 to 0
	/// when hiding, keeping the same yellow tint.
	/// </summary>
	IEnumerator ChangeTimerEffectAlpha(bool isAppear)
	{
		float changeTime = 1.0f;
		float time = 0;

		float startAlpha = 0;
		float endAlpha = 0;
		float alpha = 0;

		if(isAppear)
		{
			startAlpha = 0;
			endAlpha = 0.6f;
		}
		else
		{
			startAlpha = 0.6f;
			endAlpha = 0;
		}

		while(time < changeTime)
		{
			time += Time.deltaTime;
			alpha = Mathf.Lerp(startAlpha, endAlpha, time / changeTime);
			imTimerEffect.color = new Color(1, 234f/255f, 66f/255f, alpha);
			yield return null;
		}
		// Sets the exact end alpha after the loop, whatever the last frame's time ratio was.
		imTimerEffect.color = new Color(1, 234f/255f, 66f/255f, endAlpha);
		yield break;
	}

	// メインゲーム内のシステム処理
	IEnumerator GameMain()
	{
		// FixedDeltaTimeを60分の１に変更
		float ft = Time.fixedDeltaTime;
		// Physics steps at 1/60 s during the round; the previous value is kept in ft and restored
		// after TimeUp.
		Time.fixedDeltaTime = 1.0f / 60f;

		SoundManager sm = soundManager.GetComponent<SoundManager> ();
		sm.stopBGM ();

		// Holds the whole setup while paused from outside.
		while (isStop) {
			yield return null;
		}

		// コマを選択できないように
		scGameBlackBoard.cantSelectBall = true;

		// 画面を暗転する
		scGameBlackoutCurtain.SuddenBlack( 0.5f );

		// BallMakerContainer直下にBallMakerを生成する。
		yield return StartCoroutine( scBallMakerManager.MakeBallMaker() ) ;

		// 読み込み中は待つ
		while (nowLoading) {
			yield return null;
		}

		// ゲームを行う間の待ち時間を作りたくないので、
		// データ取得が終わったらすぐ次の処理を行う。
		yield return StartCoroutine( scBallMakerManager.SetBallsData() ) ;
		// 複数球瞬間生成 (異種球)
		scBallMakerManager.MakePluralBalls();

		// Pause after the balls appear so the board is visible before the countdown.
		yield return new WaitForSeconds( 1.5f );

		QualitySettings.vSyncCount = 0;

		// ゲームBGMの再生 1
		PlayBGM( AudioDefine.BGM_KIND.GAME_0 );


		// カウントダウン
		yield return StartCoroutine( CountDown() );


		// ゲームをプレイ可能にする。
		soundManager.GetComponent<SoundManager>().playBGM();

		// Board reveal is awaited before input is enabled, so nothing can be selected while the
		// screen is dark.
		yield return StartCoroutine(scGameBlackoutCurtain.EndBlackout());

		// プレミアムステージのとき
		if(scGameBlackBoard.premiumGame)
		{
			yield return StartCoroutine(PremiumStage());
		}


		// コマを選択できるように
		scGameBlackBoard.cantSelectBall = false;
		nowPlaying = true;

		// CP用クロック
		float t=0;

		// timelimit は１ゲーム制限時間
		int timelimit = GameDefine.LIMIT_TIME;

		// タイマー(停止センサー)のカウント
		timerCount = 0;

		// itemFlg[1] adds PLUS_LIMIT_TIME seconds to this round's limit.
		if (scGameBlackBoard.itemFlg [1]) {
			timelimit += GameDefine.PLUS_LIMIT_TIME;
		}

		// Branch order matters. A fever comes first and leaves the text to Fever, which writes its
		// own red countdown; timer stops, rod rush and pause only redraw the frozen value. The
		// clock t grows only in the last branch, so a partial second is kept across any hold.
		while ( timerCount < timelimit )
		{
			if(scGameBlackBoard.feverTime)
			{
				yield return null;
			}

			else if( scGameBlackBoard.timerFlag || scGameBlackBoard.whileRodRush || scGameBlackBoard.usePauseTimeFlag ) {

				// 停止センサーやロッドラッシュの効果をうける時は、タイマーを止める。
				txTimer.text = (timelimit-timerCount).ToString();

				yield return null;
			}
				
			else if(isStop){
				// タイマーを止めたままにする。
				txTimer.text = (timelimit-timerCount).ToString();
				yield return null;
			}
			else
			{
				// 1フレームあたりの時間を足す。
				t += Time.deltaTime;

				// 1秒経ったらカウントを進める。
				if ( 1 < t )
				{
					// t is reset rather than reduced, so the overshoot is dropped and each counted
					// second lasts slightly more than one second.
					timerCount += 1;
					t = 0;
				}

				// Shows the seconds left, for example a 60-second limit with 15 counted shows
				// "45".
				txTimer.text = (timelimit-timerCount).ToString();
				yield return null;
			}

		}

		scBGMManager.StopBGM();

		// コマを選択できないように
		scGameBlackBoard.cantSelectBall = true;

		nowPlaying = false;

		// クリア条件表示
		timeUpPanel.transform.Find ("target/targetScoreText").gameObject.GetComponent<Text> ().text = string.Format("{0:N0}", GameDefine.TARGET_SCORE);
		// The time-up panel is shown before TimeUp, which waits on it and then swaps its cat
		// images.
		timeUpPanel.SetActive(true);

		yield return StartCoroutine(TimeUp());

		// FixedDeltaTimeを元に戻す。
		QualitySettings.vSyncCount = 0;
		Time.fixedDeltaTime = ft;

	}

	public void setIsStop(bool isStop){
		this.isStop = isStop;
	}

	// カウントダウン
	IEnumerator CountDown()
	{
		// A single instance shows 3, 2 and 1, one second each, with a voice per number, then the
		// GO sound; it takes about three seconds and is destroyed afterwards.
		Transform newNum = Instantiate( trCountDown );
		newNum.position = new Vector3( 0f, -200f, -5f );

		// 1秒ごとに３カウント
		for( int i = 3; 0 < i; --i )
		{
			// カウントダウンSE
			CountDownSE( i );

			newNum.Find("Icon").GetComponent<Text>().text = "" + i;
			yield return new WaitForSeconds( 1.0f );
		}

		// ゲームスタートSE
		PlaySE( AudioDefine.SE_KIND.GAME_START_CALL_GO );

		Destroy( newNum.gameObject );


	}

	// カウントダウンのSE

	void CountDownSE(int countdown_num)
	{
		// Only 1, 2 and 3 have a sound; any other number plays nothing.
		switch (countdown_num) 
		{
		case 1:
			PlaySE( AudioDefine.SE_KIND.GAME_START_CALL_ITI );
			break;
		case 2:
			PlaySE( AudioDefine.SE_KIND.GAME_START_CALL_NI );
			break;
		case 3:
			PlaySE( AudioDefine.SE_KIND.GAME_START_CALL_SAN );
			break;
		default:
			break;
		}
	}

	// タイムアップ

	IEnumerator TimeUpEffect()
	{
		// Pops the time-up text over 0.8 s, waits 0.5 s, then destroys it; without the
		// "Board/Text" child it destroys the instance and stops at once.
		PlaySE( AudioDefine.SE_KIND.GAME_TIMEUP );

		GameObject gmTimeUp = Instantiate( trTimeUp ).gameObject;

		// エフェクト用のオブジェクトを取得
		Transform tfTimeUp = gmTimeUp.transform.Find( "Board/Text" );
		if( null == tfTimeUp )
		{
			Debug.LogError( "TimeUpのテキストが見つからないため、TimeUp表示を省略します." );
			Destroy( gmTimeUp );
			yield break;
		}

		// 開始時のスケールと位置を覚えておく。
		Vector3 nowScale = tfTimeUp.transform.localScale;
		Vector3 nowPos   = tfTimeUp.transform.localPosition;

		// 0 - 180 の間、可変させる
		float t   = 0.0f;
		float limit = 0.8f;
		float rad = 0.0f;
		float tempSize = 0.0f;
		// x and z are zero, so the text only moves along y, by up to half its starting y.
		Vector3 tempPos = new Vector3( 0, nowPos.y, 0 );

		while( t < limit )
		{
			t += Time.deltaTime;	// 一回に増える時間を元に、t(sinのカウント)を増やす。
			// rad goes from 0 to 180 degrees, so tempSize = 0.5·sin rises to 0.5 at 0.4 s and
			// falls back to 0: the scale peaks at 1.5 times the start size.
			rad      = Mathf.Lerp( 0, 180, t / limit );
			tempSize = (0.5f) * Mathf.Sin( rad * Mathf.Deg2Rad );

			// 開始時サイズ(nowScale) + 開始時サイズ(nowScale) * tempSize
			tfTimeUp.transform.localScale = nowScale + nowScale * tempSize;
			// 開始時位置(nowPos) + ベクトルの掛け算(tempPos * tempSize)
			tfTimeUp.transform.localPosition = nowPos + tempPos * tempSize;

			yield return null;
		}
		// Only the scale is restored exactly after the pop.
		tfTimeUp.transform.localScale = nowScale;

		// 表示が終わったら少し待つ
		yield return new WaitForSeconds( 0.5f );

		Destroy( gmTimeUp );
		yield break;
	}


	/// <summary>
	/// タイムアップ表示後、ステージの成功・失敗を判定する処理.
	/// </summary>
	IEnumerator TimeUp()
	{
		// Waits 3.7 s with the time-up panel showing before judging.
		yield return new WaitForSeconds(3.7f);
		timeUpPanel.transform.Find("cat").gameObject.SetActive(false);
		// Without a systemManager, the extension offer is shown instead of a judgement.
		if (systemManager == null) { ContinuePurchase(); yield break; }
		// A score below the target fails: with a target of 10000, a score of 9999 shows catOver
		// and calls endStage after 1 s, while 10000 clears.
		if (GameDefine.TARGET_SCORE > scGameBlackBoard.gameScore)
		{
			timeUpPanel.transform.Find("catOver").gameObject.SetActive(true);
			yield return new WaitForSeconds(1.0f);
			systemManager.endStage(); //clearStage()のままだとゲームが成功に終わるフラグが立つ、endStage()で失敗に終わるフラグを立てる
		}
		else
		{
			timeUpPanel.transform.Find("catClear").gameObject.SetActive(true);
			systemManager.clearStage();
		}
	}

	//ゲーム延長機能
	public void ContinuePurchase(){

		MakeExtendPopup ();

	}
		
	// ゲーム延長のポップアップを作る
	private void MakeExtendPopup(){

		try{

			// The status names GameExtend as the method for the pressed button; a null status is
			// logged and no popup is made.
			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.GAME_EXTEND, null );
			if( null == status ){

				Debug.LogError( "作成に失敗!" ) ;
				return ;

			}


			status.returnObject     = base.gameObject ;
			status.sendMessageText  = "GameExtend";


			CreateSpecialPopup( status );

		}catch{
			Debug.LogError("PushButton3にてエラー発生!");
		}
	}

	public void GameExtend(List<object> argsList){
		// Expects the pressed POPUP_BUTTON as the first element; this method has no try, so an
		// empty list throws.
		PopupDefine.POPUP_BUTTON ret = (PopupDefine.POPUP_BUTTON)argsList[0] ;

		if( ret == PopupDefine.POPUP_BUTTON.YES ) {

			// Free gold and bought gold are added together, for example 3 + 2 = 5, and the sum is
			// compared with EXTEND_GOLD.
			int haveGold = scServerDataShareData.playerData.user_present_gold + scServerDataShareData.playerData.user_purchase_gold;

			if( haveGold >= GameDefine.EXTEND_GOLD ){

				// 保持しているゴールドが5枚以上の場合
				// ゲーム延長用の通信
				StartExtendCommunicate();

			}else{

				// 保持しているゴールドが5枚未満の場合
				List<object> objList = new List<object>();
				objList.Add(1);
				SpecialPopupStatus status = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.SHORTAGE_GOLD, objList);
				if (null == status) {

					Debug.LogError ("作成に失敗!");
					return;

				}

				status.returnObject = base.gameObject;
				status.sendMessageText = "CallBackShortageGold";

				CreateSpecialPopup (status);
			}
		}else if( ret == PopupDefine.POPUP_BUTTON.BUY ){
			// BUY opens the gold shop; any other button ends the game through the result popups.
			scShopManager.StartGoldShop();
		}else {
			GameEnd();
		}
	}

	/// <summary>
	/// ゲーム延長の通信を開始するメソッド.
	/// </summary>
	private void StartExtendCommunicate(){
		try{
			// The request arguments must be set on scCommunicateIF before the call starts; the
			// reply comes back through CommCallBack.
			SGetAddGameTimeDataArgs sendData = new SGetAddGameTimeDataArgs();
			sendData.user_id = PlayerPrefs.GetString("Setting_UserId");

			scCommunicateIF.setSGetAddGameTimeDataArgs(sendData);

			scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GAME_EXTENSION, this.gameObject);
		}catch{
			Debug.LogError("通信準備でエラー発生");
		}
	}

	/// <summary>
	/// 通信の結果受け取り.
	/// </summary>
	protected override void CommCallBack(bool commResult){
		try{

			Debug.Log("通信が終了しました 結果 : " + commResult);
			// A reply with result true updates both gold amounts and starts the extension. A false
			// result does nothing more here, while a failed request re-enables buttons and offers
			// the title screen.
			if (commResult)
			{
				SGetAddGameTimeData recvdata = scCommunicateIF.getSGetAddGameTimeData();
				if(recvdata.result){
					Debug.Log("ゲーム終了後の通信に成功");

					scServerDataShareData.playerData.user_present_gold = recvdata.retData.user_present_gold;
					scServerDataShareData.playerData.user_purchase_gold = recvdata.retData.user_purchase_gold;
					extendTime = recvdata.retData.extension_time;

					StartCoroutine(ExtendTime());

				}

			}
			else
			{
				scNetworkBlackBoard.cantTapButton = false;
				CreateGoTitlePopup();
			}
		}catch{
			scNetworkBlackBoard.cantTapButton = false;
			Debug.LogError("CommCallBackでエラーが発生しました");
		}

	}



	// ゴールド不足ポップアップからのコールバック
	public void CallBackShortageGold(List<object> objList){
		try{
			// A negative first value reopens the extension offer, zero or more opens the gold
			// shop, and a null or empty list also reopens the offer.
			if( objList != null && 0 < objList.Count ){
				if( 0 > ( int )objList[0] ){
					// ゲーム延長ポップアップの生成
					ContinuePurchase();
				}else{
					// ストア(→ ゴールド)を開く。
					scShopManager.StartGoldShop();
				}
			}else{

				// ゲーム延長ポップアップの生成
				ContinuePurchase();
			}
		}catch{
			Debug.LogError("CallBackShortageGoldにてエラー発生!!");
		}
	}



	// ゲーム延長
	IEnumerator ExtendTime()
	{
		Debug.Log("延長処理開始");
		// Repeats the start sequence of GameMain (dark screen, BGM, countdown, reveal) without
		// rebuilding the balls, then clears the fever and timer flags before counting.
		scGameBlackoutCurtain.SuddenBlack( 0.5f );

		PlayBGM( AudioDefine.BGM_KIND.GAME_0 );
		// ボタンを押せるように
		scNetworkBlackBoard.cantTapButton = false;

		scGameBlackBoard.feverTime = false;

		// ゲーム開始時の演出
		yield return StartCoroutine(CountDown());
		yield return StartCoroutine(scGameBlackoutCurtain.EndBlackout());

		// コマを選択できるように
		scGameBlackBoard.cantSelectBall = false;
		scGameBlackBoard.feverTime = false;
		scGameBlackBoard.feverTimerFlag = false;
		scGameBlackBoard.timerFlag = false;
		nowPlaying = true;

		// 処理ここから

		yield return null;

		// CP用クロック
		float t=0;

		// 延長時間のカウント
		int timerCount = 0;

		while (timerCount < extendTime)
		{
			// The extension count stops while timerFlag is set, for example during a fever.
			while (scGameBlackBoard.timerFlag) {
				yield return null;
			}
			// 1フレームあたりの時間を足す。
			t += Time.deltaTime;
			// 1秒経ったらカウントを進める。
			if ( 1 < t )
			{
				timerCount += 1;
				t = 0;
			}
			// Shown as 10 minus the elapsed seconds, for example "7" after 3 seconds.
			txTimer.text = (10 - timerCount).ToString();
			yield return null;
		}

		// コマを選択できないように
		scGameBlackBoard.cantSelectBall = true;

		nowPlaying = false;

		scBGMManager.StopBGM();
		yield return StartCoroutine(TimeUpEffect());
		// After the time-up pop, the result popups start directly, with no clear-or-fail check.
		GameEnd();
	}

	// ゲーム延長
	public void ExtendGameTime(int extendTime)
	{
		// Lowering the elapsed count adds time to the main round: with a count of 50, a limit of
		// 60 and 5 added, the count becomes 45 and 15 seconds show.
		timerCount -= extendTime;
	}



	// ゲーム終了
	public void GameEnd()
	{
		try{
			// リザルト表示前にゲーム終了SE
			PlaySE( AudioDefine.SE_KIND.GAME_RESULTSCORE );
			// First popup of the result chain; its buttons go to JudgeNextPopup.
			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.GAME_RESULT01, null );
			if( null == status ){
				Debug.LogError( "作成に失敗!" ) ;
				return ;
			}

			status.returnObject     = base.gameObject ;
			status.sendMessageText  = "JudgeNextPopup";

			CreateSpecialPopup( status );

		}catch{
			Debug.LogError("PushButton3にてエラー発生!");
		}
	}

	// ゲーム終了ポップアップから、最初に呼ばれるメソッド(スコアランキングにのるか)
	public void JudgeNextPopup( List<object> resultList ){
		try{
			// Only an explicit false as the first element leads to the title popup; a null list,
			// an empty list or true goes on to the score check.
			if( resultList != null && 0 < resultList.Count ){
				if( ! (bool)resultList[0] ){
					CreateGoTitlePopup();
					return ;
				}	
			}

			Debug.Log( "lastScore : " + scGameBlackBoard.lastScore );
			Debug.Log( "weeklyScore : " + scServerDataShareData.playerData.user_weekly_high_score );
			// The high-score popup appears when lastScore ties or beats the weekly best and the
			// score is above zero, for example 500 against 500; otherwise result 2 shows directly.
			if( scGameBlackBoard.lastScore >= scServerDataShareData.playerData.user_weekly_high_score && scGameBlackBoard.gameScore > 0 ){

				SpecialPopupStatus status = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.GAME_HIGH_SCORE, null );
				if( null == status ){
					Debug.LogError( "作成に失敗!" ) ;
					return ;

				}

				status.returnObject     = base.gameObject ;
				status.sendMessageText  = "MakeResult2";


				CreateSpecialPopup( status );
			}else{

				// ハイスコア獲得ポップアップを生成せずに、リザルト2へ。
				MakeResult2();
			}

		}catch{
		}
	}

	// ゲーム終了ポップアップ２
	public void MakeResult2(){

		try{


			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.GAME_RESULT02, null );
			if( null == status ){

				Debug.LogError( "作成に失敗!" ) ;
				return ;

			}

			// Last popup of the chain, so it has no callback object or method.
			status.returnObject     = null ;
			status.sendMessageText  = string.Empty;


			CreateSpecialPopup( status );

		}catch{
			Debug.LogError ("ERROR!");
		}
	}

	//タイトルへ戻るポップアップ
	public void CreateGoTitlePopup(){

		try{
			// The buttons report to CallbackGoTitle. If building throws, the catch changes to the
			// Title scene straight away.
			PopupStatus status = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.GO_TITLE );
			if( null == status ){

				Debug.LogError( "作成に失敗!" ) ;
				return ;

			}


			status.returnObject     = base.gameObject ;
			status.sendMessageText  = "CallbackGoTitle";


			CreatePopup( status );

		}catch{
			ChangeScene(SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Title);

		}
	}

	public void CallbackGoTitle(PopupDefine.POPUP_BUTTON button){
		try{
			// The pressed button is ignored; every answer leads to the Title scene.
			ChangeScene(SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Title);
		}catch{
			ChangeScene(SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Title);
		}
	}

	// 一時停止
	public void TapStop()
	{
		
		// A time scale of 0 freezes every deltaTime- and WaitForSeconds-driven coroutine here
		// (timers, fever, fades) while the pause popup is open.
		try{
			// 時間を止める。
			Time.timeScale = 0f;

			//ゲーム盤面に触れないように
			scGameBlackBoard.cantSelectBall = true;

			SpecialPopupStatus status = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.GAME_STOP, null );
			if( null == status ){
				Debug.LogError( "作成に失敗!" ) ;
				return ;

			}

			status.returnObject     = base.gameObject ;
			status.sendMessageText  = "CallBackStopPopup";


			CreateSpecialPopup( status );


		}catch{
			Debug.LogError ("ERROR!");
		}
	}

	public void CallBackStopPopup( List<object> args ){
		
		try{
			// True restores time, stops BGM and loads the Home scene; false resumes play and
			// re-enables selection.
			bool ret = (bool)args[0] ;
			if( ret ){

				// タイトルに戻るを押したら、時間を戻し、BGMを止め、シーン遷移しタイトルへ戻る
				Time.timeScale = 1f;
				scBGMManager.StopBGM() ; // ゲームに入る前のＢＧＭも止める...
				ChangeScene( SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Home );
			}else{

				// ゲームをやめない
				Time.timeScale = 1f;
				scGameBlackBoard.cantSelectBall = false;

			}

		}catch{
			Debug.LogError ("一時停止解除時にエラーが発生しました");
		}
	}

	public void CallBackExit( PopupDefine.POPUP_BUTTON button )
	{
		// Time and input are restored before the button is checked, so they come back on every
		// answer.
		try{
			// 時間を戻す。
			Time.timeScale = 1f;


			//ゲーム盤面に触れるように
			scGameBlackBoard.cantSelectBall = false;


			// ゲームをやめるを押したら、ホームに戻る。
			if ( button == PopupDefine.POPUP_BUTTON.YES )
			{
				ChangeScene( SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Home );
			}
		}catch{
			Debug.LogError ("ゲームを諦める時にエラーが発生しました");
		}

		// ゲームをやめないのを押したら、なにもしない。
	}




	// ゲームを最初からやり直す
	// 子供を消して、点数を０に戻して、一からゲームを作る。
	public void ResetGame()
	{
		// Clears the board and score, then runs GameMain again from the start; the scene objects
		// are found by name each time.
		GameObject gmBallContainerObj = GameObject.Find( "BallContainer" );
		GameObject gmBallMakerContainer = GameObject.Find( "BallMakerContainer" );

		scGameBlackBoard.gameScore = 0;

		// 自分より下にいる子供をすべて消す
		foreach( Transform n in gmBallContainerObj.transform ){
			Destroy( n.gameObject ) ;
		}
		foreach( Transform n in gmBallMakerContainer.transform ){
			Destroy( n.gameObject ) ;
		}

		// コマを新規につくる
		StartCoroutine( GameMain() );


	}


	// コマが当たったらCOUNTERを＋＋
	public void FeverCount(){
		// Each call starts a separate gauge step, so several can run at once, each adding one
		// point.
		StartCoroutine( ChangeFeverGuage() );
	}

	IEnumerator ChangeFeverGuage() {
		// フィーバー中は溜まらない
		if( scGameBlackBoard.feverTime ) {
			yield break;
		}
		// ゲーム中でないと溜まらない
		if( !nowPlaying ) {
			yield break;
		}

		// １最初から設定してある規定値までしかいかない
		if( GameDefine.FEVER_NUM < scGameBlackBoard.feverGuageNum ) {
			// The check allows feverGuageNum to reach FEVER_NUM, then one more point is added.
			yield break;
		}

		scGameBlackBoard.feverGuageNum++;

		int count = 0;
		// フィーバーゲージの長さを変更

		float nowGuage = imFever.fillAmount;
		// The target fill is points over FEVER_NUM; for example, 5 of 20 gives 0.25, animated over
		// 0.25 s.
		float newGuage = (float) scGameBlackBoard.feverGuageNum / ( float )GameDefine.FEVER_NUM;
		float time = 0;
		float limitTime = 0.25f;

		yield return null;

		while( time < limitTime ) {
			// The fill animation is held while feverTimerFlag is set.
			while( scGameBlackBoard.feverTimerFlag ) {
				yield return null;
			}

			imFever.fillAmount = Mathf.Lerp( nowGuage, newGuage, ( time / limitTime ) );
			time += Time.deltaTime;
			yield return null;
		}
		// Sets the exact fraction after the animation.
		imFever.fillAmount = (float) scGameBlackBoard.feverGuageNum / ( float )GameDefine.FEVER_NUM;
		yield return null;

		// フィーバー開始
		if( GameDefine.FEVER_NUM <= scGameBlackBoard.feverGuageNum ) {
			Debug.Log("###################");
			for( int i = 0; i < scGameBlackBoard.ballVariety; i++ ) {
				Debug.Log ("フィーバー後" + i + " : " + scGameBlackBoard.afterFeverDeleteCount [i] + "匹");
				Debug.Log ("現在" + i + " : " + scGameBlackBoard.deleteCount [i] + "匹");
				if (scGameBlackBoard.afterFeverDeleteCount [i] < scGameBlackBoard.deleteCount [i]) {
					count++;
				}
			}
			Debug.Log("###################");
			StartCoroutine(Fever(count));
		} else {
			yield break;
		}
	}

	//---------- 以下フィーバー ----------

	// フィーバータイム
	public IEnumerator Fever(int count)
	{
		float t=0;
		int timerCount = 0;
		// 0 or 1 kinds give 30 seconds, 2 give 15, 3 or more give 10, then one is taken off, so
		// for example 2 kinds count 14 seconds.
		switch (count) {
		case 0:
		case 1:
			feverTimeCount = 30;
			break;
		case 2:
			feverTimeCount = 15;
			break;
		default:
			feverTimeCount = 10;
			break;
		}

		feverTimeCount--;
		// フィーバー中はフィーバーしない
		if( scGameBlackBoard.feverTime || !nowPlaying ) {
			yield break;
		}

		// タイマー(停止センサー)進行を止める。
		scGameBlackBoard.timerFlag = true;
		scGameBlackBoard.feverTime = true;
		scBGMManager.StopSuddenBGM();
		scBGMManager.PlayBGM( AudioDefine.BGM_KIND.GAME_1 );
		scSEManager.PlaySE( AudioDefine.SE_KIND.GACHA_DRUMROLL );
		soundManager.GetComponent<SoundManager>().ChangePitch( 1.4f );

		// 背景の色を変える
		StartCoroutine(StartChangeColorBackground(true));

		//フィーバーエフェクト開始
		GameObject effect = GameObject.Find("FeverEffect");
		effect.SendMessage("StartShining");

		// 回しているフレームの色を変える
		StartCoroutine(ChangeTimerEffectAlpha(true));

		// 表示
		txFever.enabled = true;
		txFever.text = "+0pt";
		trFeverHedder.GetComponent<Text>().enabled = true;
		while( timerCount < feverTimeCount )
		{
			// 止めて欲しい処理(タイマーカウント)は
			// COUNTER以外になさそうだから、
			// trueの間はyield return null;で止めてしまって、
			// いいと思う。
			while( scGameBlackBoard.feverTimerFlag || isStop ){
				yield return null;
			}

			// CP用クロック
			t += Time.deltaTime;
			// 1秒経ったらカウントを進める。
			if ( 1 < t )
			{
				timerCount += 1;
				t = 0;
			}

			// 表示
			txTimer.text = "<color=red>"+ (feverTimeCount - timerCount) + "</color>";
			// Fills by the share of fever time left, counting the partial second: 14 total, 7
			// counted and t of 0.5 give 6.5 / 14 ≈ 0.46.
			imFever.fillAmount =  (feverTimeCount - (timerCount + t)) / feverTimeCount;
            //フィーバー中の花子の表情変更
            hanakoFace.faceChange(1);

			yield return null;
		}

		// fever( スコアに加算
		txFever.enabled = false;
		trFeverHedder.GetComponent<Text>().enabled = false;
		// The fever's collected score is added to the game score and the fever counter is cleared.
		scGameBlackBoard.gameScore  += scGameBlackBoard.feverScore;
		scGameBlackBoard.feverScore  = 0;
		txScore.text = string.Format("{0:N0}", scGameBlackBoard.gameScore);
		txFever.text = "+0pt";
		for( int i = 0; i < scGameBlackBoard.ballVariety; i++ ) {
			// Snapshot of delete counts, used by the next full gauge to count kinds cleared since
			// this fever.
			scGameBlackBoard.afterFeverDeleteCount [i] = scGameBlackBoard.deleteCount [i];
		}

		scGameBlackBoard.spFeverFlg = false;

		scGameBlackBoard.timerFlag 		= false;
		scGameBlackBoard.feverGuageNum 	= 0;
		imFever.fillAmount = 0;

		feverTimeCount = 0;

		yield return new WaitForSeconds(0.1f);
		yield return null;


		// 背景の色を元に戻す
		StartCoroutine(StartChangeColorBackground(false));

		// 光っていたリングを止める
		effect.SendMessage("EndShining");

		// 回しているフレームの色を変える
		StartCoroutine(ChangeTimerEffectAlpha(false));


		// feverTime is cleared only after the 0.1 s wait and the visual resets, so GameMain's
		// timer resumes from this point.
		scGameBlackBoard.feverTime 		= false;
		scGameBlackBoard.feverTimerFlag = false;
		scGameBlackBoard.feverGuageNum 	= 0;

		// BGMを通常に戻す
		scBGMManager.StopBGM() ;
		soundManager.GetComponent<SoundManager>().ChangePitch( 1f );
		yield return new WaitForSeconds(0.2f);
		// Normal BGM comes back only if the round is still running after the 0.2 s pause.
		if( nowPlaying ) {
			scBGMManager.PlayBGM( AudioDefine.BGM_KIND.GAME_0 );
		}

		yield break;
	}

	public void upFeverTimeFromRodRush( int upTime, int kind ) {
		// During a fever, upTime seconds are added to it; otherwise a fever starts with kind used
		// as the kind count, so 0 or 1 gives the longest fever.
		if( 0 < feverTimeCount ) {
			feverTimeCount += upTime;
		}else{
			StartCoroutine( Fever( kind ) );
		}
	}

	// 背景も↑と同期して色を変化させる。
	IEnumerator StartChangeColorBackground(bool isToBlack)
	{
		// Darkening saves the current color of tfBackground[0] and fades all four sprites to 0.2
		// gray in 0.5 s; restoring fades back to that saved color, so all four end with the color
		// of the first.
		Color startColor = new Color (1, 1, 1, 1);
		Color endColor = new Color(0.2f, 0.2f, 0.2f, 1);
		Color nowColor = startColor;
		float time = 0;
		float limitTime = 0.5f;

		if (isToBlack) {
			backColorR = tfBackground [0].gameObject.GetComponent<SpriteRenderer> ().color.r;
			backColorG = tfBackground [0].gameObject.GetComponent<SpriteRenderer> ().color.g;
			backColorB = tfBackground [0].gameObject.GetComponent<SpriteRenderer> ().color.b;

			startColor = new Color (backColorR, backColorG, backColorB, 1);
			endColor = new Color(0.2f, 0.2f, 0.2f, 1);
		} else {
			startColor = new Color(0.2f, 0.2f, 0.2f, 1);
			endColor = new Color (backColorR, backColorG, backColorB, 1);
		}
		nowColor = startColor;

		while (time < limitTime) {
			time += Time.deltaTime;
			nowColor = Color.Lerp (startColor, endColor, (time / limitTime));
			for (int i = 0; i < 4; i++) {
				tfBackground [i].gameObject.GetComponent<SpriteRenderer> ().color = nowColor;
			}
			yield return null;
		}

		for (int i = 0; i < 4; i++) {
			tfBackground [i].gameObject.GetComponent<SpriteRenderer> ().color = endColor;
		}
		yield break;
	}

	//---------- ここからプレミアムステージ ----------
	IEnumerator PremiumStage()
	{
		// プレミアムステージの文字生成
		GameObject gmPremium = Instantiate( trPremium ).gameObject;
		// The banner moves 0.2 per frame from x = 7 until x reaches 0 or less, about 35 frames, so
		// its speed depends on the frame rate.
		gmPremium.transform.position = new Vector3( 7, -1.2f, -5 );
		while( 0 < gmPremium.transform.position.x)
		{
			gmPremium.transform.position += new Vector3( -0.2f, 0, 0 );
			yield return null;
		}

		// ボールの作成
		Vector3 nowGravitiy = Physics.gravity;
		// Gravity is zero while balls are replaced and restored afterwards.
		Physics.gravity = new Vector3(0,0,0);

		float y = 0;

		// 現存しているゲームの中で下のほうにいた球を取ってくる
		List<Transform> changeList = new List<Transform>();
		Debug.Log(scGameBlackBoard.ballVariety);
		foreach (Transform child in gmBallContainer.transform) {
			// Every ball at or below world y 0 is collected first, then destroyed and replaced in
			// place by kind ballVariety + 1; collecting first avoids changing the container while
			// it is being iterated.
			if( y >= child.position.y){
				changeList.Add(child);
			}
		}

		foreach( Transform child in changeList )
		{
			Vector3 pos = child.position;
			Destroy(child.gameObject);	// コマを壊して、新しいコマを作る。
			scBallMakerManager.MakeSingleBall( scGameBlackBoard.ballVariety+1,  pos);
		}

		Physics.gravity = nowGravitiy;

		// Cleared so the premium effect runs once per game.
		scGameBlackBoard.premiumGame = false;

		yield return new WaitForSeconds( 0.5f );

		// The banner slides out to x = −7 at the same per-frame speed and is then destroyed.
		while( -7 < gmPremium.transform.position.x)
		{
			gmPremium.transform.position += new Vector3( -0.2f, 0, 0 );
			yield return null;
		}

		// プレミアムステージの文字削除
		Destroy( gmPremium );

		yield return null;
	}
}
