/*
 * Runs the special-move gauge and button during play. GetSpecialPoint adds points toward
 * specialMax, animates the gauge and unlocks the button when it is full. A valid tap shows a
 * cut-in and then starts one RodRushAnimation effect chosen by the selected special id.
 * GameBlackBoard flags carry the shared state: cantSelectBall locks ball selection and other
 * specials while a move starts, and timerFlag or feverTimerFlag pause the matching timer during
 * the cut-in. With itemFlg[4] set, the gauge starts full and the next tap runs the fixed move 999
 * once, then clears the flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using BallDefine = GameDefine.BALL_KIND;
using BombDefine = GameDefine.BOMB_KIND;

public class GameGutsShot : MonoBehaviour {

	[SerializeField]
	private GameObject gmSpecialGuage;
	[SerializeField]
	private GameObject gmSpecialButton;
	private Image imSpecialGuage;
	private Button btSpecialButton;
	private Image imSpecialButtonChara;
	/// <summary>
	/// This is the gauge capacity. SetSpecialMax must set it before points arrive, because the
	/// gauge fraction and the unlock test both use it.
	/// </summary>
	private int specialMax;
	public int specialPoint;
	[SerializeField]
	private Transform trCutIn;
	[SerializeField]
	private Transform trRainbowBall;
	private GameObject gmBallContainer;
	private Transform[] trDeleteBalls = new Transform[200];
	private GameObject gmAnimationStocker;
	private AnimationStocker scAnimationStocker;
	private GameMaster scGameMaster;
	private GameBlackBoard scGameBlackBoard;
	private BallMakerManager scBallMakerManager;
	private SpriteBlackBoard scSpriteBlackBoard;
	private GameObject gmSkillBlackout;
	private float skillBlackoutAlpha = 0.6f;
	private RodRushAnimation scRodRushAnimation;
	private ServerDataShareData scServerDataShareData;

	private int ballCounter;
	/// <summary>
	/// A new gauge animation sets this to false so that an older animation still in its loop stops
	/// on its next check.
	/// </summary>
	private bool guageFlag;

	void Start () {
		// If any lookup fails, GetObjects logs it and Start returns before the gauge and button
		// are set up.
		try{
			//---オブジェクトが持っているものを取得する---//
			if(!GetObjects()){ return;}

			//---スペシャルポイントが必要な場合は、0にしておく---//
			if(!scGameBlackBoard.itemFlg[4])
			{
				// Without the item flag the gauge starts empty and the button is locked and
				// dimmed. With it, the gauge is full and specialPoint is 99, which passes the tap
				// check only while specialMax is 99 or less.
				imSpecialGuage.fillAmount = 0;
				specialPoint = 0;
				btSpecialButton.interactable = false;
				imSpecialButtonChara.color = new Color(0.2f,0.2f,0.2f);
				imSpecialButtonChara.sprite = scGameBlackBoard.spCharaStanding;
			}
			//---スペシャルポイントが必要ない場合は、1にしておく---//
			else
			{ 
				imSpecialGuage.fillAmount = 1f;
				specialPoint = 99; 
				btSpecialButton.interactable = true;
				imSpecialButtonChara.color = Color.white;
				imSpecialButtonChara.sprite = scSpriteBlackBoard.ginji_sprites[0];
			}

			//---大技を選択していない時は、色を暗く変える---//
			if(scGameBlackBoard.useSpecial < 0)
			{
				// A negative useSpecial gets a darker disabled tint (0.2 grey) than a chosen move
				// (0.6). The tint shows whenever the button is not interactable.
				ColorBlock buttonColors = btSpecialButton.colors;
				buttonColors.disabledColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
				btSpecialButton.colors = buttonColors;
			}
			else
			{
				ColorBlock buttonColors = btSpecialButton.colors;
				buttonColors.disabledColor = new Color(0.6f, 0.6f, 0.6f, 1.0f);
				btSpecialButton.colors = buttonColors;
			}
		}catch{
			Debug.LogError ("GameGutsShot : 初期設定中にエラー発生");
		}
	}

	//---各種オブジェクトを取得する---//
	private bool GetObjects()
	{
		// Each dependency is checked in turn, and the method returns false at the first one
		// missing. A Find that returns null makes the chained GetComponent throw, which the catch
		// also turns into false.
		try{
			//---必殺技ゲージ---//
			imSpecialGuage = gmSpecialGuage.GetComponent<Image>();
			if(null == imSpecialGuage)
			{ Debug.LogError ("GameGutsShot : 必殺ゲージの画像が見つかりません"); return false;}
			
			//---必殺技ボタン---//
			btSpecialButton = gmSpecialButton.GetComponent<Button>();
			if(null == btSpecialButton)
			{ Debug.LogError ("GameGutsShot : 必殺ボタンが見つかりません"); return false;}

			//---必殺技ボタン内のキャラ---//
			imSpecialButtonChara = gmSpecialButton.transform.Find("ButtonChara").GetComponent<Image> ();
			if(null == imSpecialButtonChara)
			{ Debug.LogError ("SpecialButtonChara : 必殺ボタン内のキャライメージが見つかりません"); return false;}
			
			//---BallContainer---//
			gmBallContainer = GameObject.Find ("BallContainer");
			if(gmBallContainer == null){  Debug.LogError ("GameGutsShot : BallContainerオブジェクトが見つかりません!"); return false; }

			
			//---AnimationStocker---//
			gmAnimationStocker = GameObject.Find ("AnimationStocker");
			if(null == gmAnimationStocker)
			{ Debug.LogError ("GameGutsShot : AnimationStockerが見つかりません!"); return false; }

			else
			{
				scAnimationStocker = gmAnimationStocker.GetComponent<AnimationStocker> ();		
				if(null == scAnimationStocker)
				{ Debug.LogError ("GameGutsShot : AnimationStockerスクリプトが見つかりません"); return false; }
			}
			
			//---GameMaster---//
			scGameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster>();
			if(null == scGameMaster)
			{ Debug.LogError ("GameGutsShot : GameMasterが見つかりません"); return false;}
			
			//---RodRushAnimatioon---//
			scRodRushAnimation = GameObject.Find ("GameMaster").GetComponent<RodRushAnimation>();
			if(null == scRodRushAnimation)
			{ Debug.LogError ("GameGutsShot : RodRushAnimationが見つかりません"); return false;}
			
			//---GameBlackBoard---//
			scGameBlackBoard = scGameMaster.GetGameBlackBoard();
			if(null == scGameBlackBoard)
			{ Debug.LogError ("GameGutsShot : GameBlackBoardが見つかりません"); return false;}

			//---SpriteBlackBoard---//
			scSpriteBlackBoard = GameObject.Find ("Common/BlackBoard").GetComponent<SpriteBlackBoard>();
			if(null == scSpriteBlackBoard)
			{ Debug.LogError ("GameGutsShot : SpriteBlackBoardが見つかりません"); return false;}
			
			//---SkillBlackout---//
			gmSkillBlackout = GameObject.Find ("SkillBlackout");
			if(null == gmSkillBlackout)
			{ Debug.LogError ("GameGutsShot : SkillBlackoutが見つかりません"); return false;}
			
			GameObject objBallMakerManager = GameObject.Find ("BallMakerContainer");
			if(objBallMakerManager == null)
			{
				Debug.Log ("エラー!BallMakeContainerの名前を間違えていませんか？");
				return false;
			}
			
			scBallMakerManager = objBallMakerManager.GetComponent<BallMakerManager>();
			if(scBallMakerManager == null)
			{
				Debug.Log ("エラー!BallMakeContainerにスクリプトがついていません!");
				return false;
			}

			return true;
		}catch{
			Debug.LogError ("GetObjectsにて予期せぬエラーが発生しました!");
			return false;
		}
	}

	//---最大必殺ゲージの設定---//
	public void SetSpecialMax(int value)
	{ specialMax = value; }

	//---ゲージ加算処理---//
	public void GetSpecialPoint(int point)
	{
		// Points are added and then capped at specialMax. For example, with a maximum of 50,
		// adding 10 at 45 gives 50 and unlocks the button; FunctionCaller locks it again.
		specialPoint += point;

		//---MAX値を越えそうだったらボタン処理・キャライメージ解禁---//
		if(specialMax <= specialPoint)
		{ 
			specialPoint = specialMax;
			btSpecialButton.interactable = true;
			imSpecialButtonChara.color = Color.white;
		}

		// Every call starts another gauge coroutine. The guageFlag handshake inside it keeps only
		// the newest one animating.
		StartCoroutine (ChangeSpecialGuageFillamount());
	}

	//---必殺ゲージ操作用コルーチン---//
	private IEnumerator ChangeSpecialGuageFillamount()
	{
		guageFlag = false;

		float startValue = imSpecialGuage.fillAmount;
		// The gauge fraction is points over capacity, so 30 of 50 gives 0.6.
		float endValue = (float)specialPoint / (float)specialMax; 
		float time = 0.0f;
		float limitTime = 1.0f;

		//ピーク計算用に、カレントアンドマックス値を代入しておく
		scGameBlackBoard.specialPercent = ((int) (endValue*100f)).ToString() + "%" + specialPoint + "/" + specialMax;
		yield return null;

		//ゲージが前にあったポイントでの増減を止め、あとから割り込んできた増減だけ反映させたいため、旋回を途中で止める
		guageFlag = true;

		// The first frame's guageFlag false lets older loops exit. This coroutine then turns it
		// true and lerps from the captured start over one second, or stops early once the fill
		// reaches 1.
		while(time < limitTime && guageFlag && imSpecialGuage.fillAmount < 1)
		{
			imSpecialGuage.fillAmount = Mathf.Lerp (startValue, endValue, time/limitTime); 
			time += Time.deltaTime;
			yield return null;
		}

		// Whatever ended the loop, the gauge finishes on this call's exact fraction.
		imSpecialGuage.fillAmount = endValue;
		yield return null;
	}

	//---必殺ボタンを押下した際に実行する処理---//
	public void TapSpecialButton()
	{
		Debug.Log ("今のポイントは" + specialPoint);
		Debug.Log ("今のポイントは");
		// Three checks in order: the gauge must be full, no rod rush may be running, and ball
		// selection must not be locked. Failing any of them only logs a warning.
		if(specialMax > specialPoint)
		{
			Debug.LogWarning ("ポイントがたまっていないため、何も行いません!");
			return;
		}

		if( scGameBlackBoard.whileRodRush )
		{
			Debug.LogWarning ("他のスペシャル技中のため,使用できません");
			return;
		}

		if( scGameBlackBoard.cantSelectBall )
		{
			Debug.LogWarning ("ボール選択不可状態のため,使用できません");
			return;
		}

		StartCoroutine (FunctionCaller());
	}

	//---タップ時実行する大技全般ファンクション---//
	private IEnumerator FunctionCaller()
	{
		//---誰かが大技中なら、何もせず End---//
		if(scGameBlackBoard.cantSelectBall){ yield break; }

		// The reset and the cantSelectBall lock happen before the first yield, so another tap in
		// the same frame is turned away by the checks.
		specialPoint = 0;
		imSpecialGuage.fillAmount = 0;
		scGameBlackBoard.cantSelectBall = true;
		btSpecialButton.interactable = false;
		imSpecialButtonChara.color = new Color(0.2f,0.2f,0.2f);
		
		yield return null;

		//---フィーバータイムじゃない時だけ、タイマーをとめる。---//
		if(! scGameBlackBoard.feverTime) {
			// Which timer flag is raised depends on feverTime now. The same test after the cut-in
			// picks which flag is lowered.
			scGameBlackBoard.timerFlag = true; }
		else {
			scGameBlackBoard.feverTimerFlag = true; }
		
		// The cut-in takes roughly 20 waits of 0.03 s, about 0.6 s in total, even though its
		// limitTime is 2.0; each step adds 0.1 to its counter.
		yield return StartCoroutine (MakeCutIn());

		if(!scGameBlackBoard.feverTime){
			//---大技終了後、タイマーを開放する---//
			scGameBlackBoard.timerFlag = false; }
		else{
			scGameBlackBoard.feverTimerFlag = false; }

		//---スペシャルポイントの必要がないアイテムを使った場合は、
		//　　専用の番号(999)を送り、大技を実行させる。---//
		if(!scGameBlackBoard.itemFlg[4])
		{
			// CallGutsShot only starts an effect coroutine and ends at once. So the lines after
			// this run right after the effect starts, not when it finishes.
			yield return StartCoroutine ("CallGutsShot",scGameBlackBoard.useSpecial);
		}
		else
		{	
			yield return StartCoroutine ("CallGutsShot",999);
			// The item flag is cleared only after the item move, so the next gauge cycle goes back
			// to the chosen special.
			scGameBlackBoard.itemFlg[4] = false;
		}
		//---選択禁止を解除する---//
		scGameBlackBoard.cantSelectBall = false;
		yield return null;
	}

	//---カットインを表示させるコルーチン---//
	private IEnumerator MakeCutIn()
	{
		//---カットイン演出をゲームオブジェクトに入れる---//
		GameObject gmCutIn = Instantiate (trCutIn).gameObject;
		
		//---rotationをいじるため、あらかじめトランスフォームをRecTransformに入れておく---//
		RectTransform trCutInEffect;
		// These lookups by name come after Instantiate so that they find the objects belonging to
		// the new cut-in.
		trCutInEffect = GameObject.Find ("CutInEffect").GetComponent<RectTransform>();
		
		try{
			//---カットイン演出画像の取得---//
			Text txtCutInTitle = GameObject.Find("CutInText").GetComponent<Text>();
			txtCutInTitle.text = "ガッツショット！";

			Image imCutInRod  = GameObject.Find ("CutInRodImage").GetComponent<Image>();
			Image imCutInChara = GameObject.Find ("CutInCharaImage").GetComponent<Image>();
			// The rod image starts fully transparent.
			imCutInRod.color = new Color(1,1,1,0);

			//---技名の表示---//
			Text txtCutInName = GameObject.Find ("CutInName").GetComponent<Text>();
			if(!scGameBlackBoard.itemFlg[4])
			{
				imCutInChara.sprite = scGameBlackBoard.spCharaStanding;
				txtCutInName.text = scGameBlackBoard.gutsShotData.special_name;
			}
			else
			{ 
				imCutInChara.sprite = scSpriteBlackBoard.ginji_sprites[1];
				txtCutInName.text = "エメラルド・ギャフ";

				//---アイテムを使用した場合は、必殺ボタンを通常ギャフの立ち絵に戻す---//
				imSpecialButtonChara.sprite = scGameBlackBoard.spCharaStanding;
			}

		}catch{
			Debug.LogError ("大技のカットイン演出中にエラー発生");
		}
		
		//---回して待機---//
		float time = 0.0f;
		float limitTime = 2.0f;
		while(limitTime > time)
		{
			// Each step spins the effect by a random 0 to 179 degrees, because the upper bound of
			// the int Range is exclusive.
			trCutInEffect.Rotate (new Vector3 (0,0,Random.Range(0, 180)));
			time += 0.1f;
			yield return new WaitForSeconds(0.03f);
		}

		//---演出オブジェクトを削除---//
		Destroy (gmCutIn);
	}

	//---大技ごとに分けた処理---//
	private IEnumerator CallGutsShot(int specialKindId)
	{
		// Ids 1 to 15 each start one RodRushAnimation coroutine with fixed settings, and 999 is
		// the item move. Any other id only logs an error. Cases 1, 2, 9 and 999 draw a deletion
		// line between the given world points, and cases 10 to 12 differ only in bomb count (3, 4,
		// 6).
		switch(specialKindId)
		{
			//---大技1：ラインを消去--//
			case 1:
			{
				Vector3 roadStartPos = new Vector3( -3.5f,  2.0f, 0);
				Vector3 roadEndPos	 = new Vector3(  3.5f,  2.0f, 0);
				StartCoroutine(scRodRushAnimation.DeleteAnimationLine(2.2f, roadStartPos, roadEndPos, 0.6f));
				break;
			}

			//---大技2：X軸ラインを消去---//
			case 2:
			{
				Vector3 roadStartPos = new Vector3( -3.5f,  2.0f, 0);
				Vector3 roadEndPos	 = new Vector3(  3.5f, -2.0f, 0);
				StartCoroutine(scRodRushAnimation.DeleteAnimationLine(3.0f, roadStartPos, roadEndPos, 0.3f));
				
				break;
			}

			//---大技3：照準を消去---//
			case 3:
			{
				StartCoroutine (scRodRushAnimation.DeleteAimShotCircle());
				break;
			}

			//---大技4：コインゲット---//
			case 4:
			{
				StartCoroutine (scRodRushAnimation.UpGetCoin(2, 5f));
				break;
			}

			//---大技5：ボール変化10体：中型---//
			case 5:
			{
				StartCoroutine (scRodRushAnimation.ChangeMomentRandom(10,1));
				break;
			}

			//---大技6：ボール変化　５体：大型---//
			case 6:
			{
				StartCoroutine (scRodRushAnimation.ChangeMomentRandomBig(3,1));
				break;
			}

			//---大技7：全体の数字をランダムに　送る数値－行へ---//
			case 7:
			{
				StartCoroutine (scRodRushAnimation.ExecuteRandom(2));
				break;
			}

			//---大技8：移動砲台召喚---//
			case 8:
			{
				StartCoroutine (scRodRushAnimation.StartBarrage(4));
				break;
			}

			//---大技9：大きなラインを消去---//
			case 9:
			{
				Vector3 roadStartPos = new Vector3( -3.5f,  2.0f, 0);
				Vector3 roadEndPos	 = new Vector3(  3.5f, -2.5f, 0);
				StartCoroutine(scRodRushAnimation.DeleteAnimationLine(3.4f, roadStartPos, roadEndPos, 0.5f));
				break;
			}

			//---大技10：ボム変化、ＸにどかーんボムX3---//
			case 10:
			{
				StartCoroutine (scRodRushAnimation.CreateBomb(BombDefine.NORMAL_BOMB, 3));
				break;
			}
			
			//---大技11：ボム変化、ＸにどかーんボムX4---//
			case 11:
			{
				StartCoroutine (scRodRushAnimation.CreateBomb(BombDefine.NORMAL_BOMB, 4));
				break;
			}

			//---大技12：ボム変化、ＸにどかーんボムX６---//
			case 12:
			{
				StartCoroutine (scRodRushAnimation.CreateBomb(BombDefine.NORMAL_BOMB, 6));
				break;
			}

			//---大技13: 特定の領域のボールを虹に変える---//
			case 13:
			{
				StartCoroutine (scRodRushAnimation.ChangeMomentRectangle(new Vector3(0f, -2.5f, 0f), new Vector3(10f, 0.7f, 1f), 0f));
				break;
			}

			//---大技14: 時間を止める---//
			case 14:
			{
				StartCoroutine (scRodRushAnimation.PauseTime(5f));
				break;
			}

			//---大技15: ボールを陰陽玉にする---//
			case 15:
			{
				StartCoroutine (scRodRushAnimation.LimitBallType(5f, 2));
				break;
			}

			//---アイテム使用時の大技：ラインを消去---//
			case 999:
			{
				Vector3 roadStartPos = new Vector3(-5.0f, -0.5f, 0);
				Vector3 roadEndPos	 = new Vector3( 5.0f, -0.5f, 0);
				StartCoroutine(scRodRushAnimation.DeleteAnimationLine(1.5f, roadStartPos, roadEndPos, 0.5f));
				break;
			}
			default:
			{
				Debug.LogError ("大技の種類が登録されていません！\nGameGutsShotスクリプトに処理を追加してください");
				break;
			}
		}
		// The effect coroutines started above run on their own; this method does not wait for
		// them.
		yield break;
	}
	

	//---ゲーム開始前、画面外にいるボールたちに適切なz軸を持たせる---//
	private void SetPositionZ()
	{
		//---ボールを全て探し出し、z軸を０以上に変更---//
		foreach(Transform ball in gmBallContainer.transform)
		{
			BallScript scBallScript = ball.GetComponent<BallScript>();
			RainbowBall scRainbowBall = ball.GetComponent<RainbowBall>();
			
			if( null == scBallScript && null == scRainbowBall){ Debug.Log ("ボールでもボムでもないため、無視します"); continue; }
			
			Vector3 localPos = ball.position;
			localPos.z = 0;
			ball.position = localPos;
		}
	}
}
