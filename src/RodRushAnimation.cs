/*
 * Runs the timed special-skill effects of a ball puzzle: area deletes, attribute changes, bomb
 * creation, fever, time stop, barrage, coin boost and ball-type limits, each as a public coroutine
 * started from elsewhere. The area skills share one sequence: darken the SkillBlackout sprite and
 * raise the blackboard's whileRodRush flag, spawn a RodRushTrigger prefab and wait while it fills
 * GameBlackBoard.deleteBallList, then pass that list to ExecuteDelete or ExecuteChange, then clear
 * the list, destroy the trigger and undo the darkening. Duration skills keep their own countdown
 * fields, and a call made while a countdown runs only adds time to it. Four background blackout
 * sprites are tinted by a skill colour id and faded in or out, and when one skill ends the tint
 * falls back to any skill still running. GetObjects, run from Start, fills every reference the
 * coroutines use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
public class RodRushAnimation : MonoBehaviour {
	
	[SerializeField]
	private GameObject gmSpecialGuage;//必殺ゲージのオブジェクト
	[SerializeField]
	private GameObject gmSpecialButton;//必殺ボタンのオブジェクト
	private Image imSpecialGuage;//必殺ゲージのイメージ
	private Button btSpecialButton;//必殺ボタンのボタン
	private int specialMax = 0;
	public int specialPoint = 0;
	private int mySpecial = 0;
	//必殺カットイン
	[SerializeField]
	private Transform trCutIn;

	[SerializeField]
	private Transform trRainbowBall;
	private GameObject gmBallContainer;//中身には何も入れず、ボールの親になるオブジェクトだけ用意
	private GameObject gmAnimationStocker;
	private AnimationStocker scAnimationStocker;
	private GameMaster scGameMaster;
	private GameBlackBoard scGameBlackBoard;
	private BallMakerManager scBallMakerManager;
	private SpriteRenderer srSkillBlackout;
	private GameStreamMaster scGameStreamMaster;
	private ServerDataShareData scServerDataShareData;

	/// <summary>
	/// Replaced by an array copy of deleteBallList before each ExecuteDelete; the initial 200-slot
	/// array is only held until the first delete skill.
	/// </summary>
	private Transform[] trDeleteBalls = new Transform[200];
	private bool guageFlag = false;//必殺ゲージが満タンになっているかどうか判定するフラグ

	public Transform tfRodRushCircle;
	public Transform tfRodRushSquare;

 	/// <summary>
 	/// Skill tint colours, chosen by colour id 0 to 4 in GraduallyChangeSpriteColor and
 	/// MomentChangeSpriteColor.
 	/// </summary>
 	public Color clrBarrageBlackout;
 	public Color clrCoinBlackout;
 	public Color clrLimitBallBlackout;
 	public Color clrPauseTimeBlackout;
 	public Color clrNONE;
 	/// <summary>
 	/// Seconds that both the colour fade and the alpha fade loops run; changeAlphaTime only scales
 	/// the alpha lerp, so with 1 and 0.5 the alpha reaches its end after 0.5 s and holds there.
 	/// </summary>
 	public float changeColorTime;
 	public float changeAlphaTime;
 	/// <summary>
 	/// Target alpha for every blackout sprite when it is faded in.
 	/// </summary>
 	private float skillBlackoutAlpha = 0.6f;

 	/// <summary>
 	/// Set to 1, 2 or 3 by ExecuteRandom according to the skill it picks; nothing in this class
 	/// resets it.
 	/// </summary>
 	public int nowAnimatingSkill = 0;

	private SpriteRenderer srBackground1_blackout;
	private SpriteRenderer srBackground2_blackout;
	private SpriteRenderer srBackground3_blackout;
	private SpriteRenderer srBackground4_blackout;

	/// <summary>
	/// True while the matching duration skill counts down; EndSkillBackGroundBlackout checks them
	/// in this order to choose a fallback tint.
	/// </summary>
	private bool onBarrageSkill = false;
	private bool onCoinSkill = false;
	private bool onLimitBallSkill = false;
	private bool onPauseTimeSkill = false;

	/// <summary>
	/// Each countdown is reduced by Time.deltaTime every frame while its skill runs; a positive
	/// value means the skill is active, so a new call adds time instead of starting a second loop.
	/// </summary>
	public float timerCpUp = 0f;
	private float barrageTimer = 0f;
	private float stopTimer = 0f;
	private float blastTimer = 0f;
	private float limitKindTimer = 0f;

	/// <summary>
	/// Counts StartSpecialFever calls; it goes back to 0 on the call that starts the fever.
	/// </summary>
	private int spFerverCount = 0;
	// Use this for initialization
	void Start () {
		// The bool result is not checked, and the next lines use the four background renderers,
		// which GetObjects assigns last.
		GetObjects();
		// Start with the background blackout invisible; the colour fades later keep whatever alpha
		// the sprite has.
		srBackground1_blackout.color  = Color.clear;
		srBackground2_blackout.color  = Color.clear;
		srBackground3_blackout.color  = Color.clear;
		srBackground4_blackout.color  = Color.clear;
	}
	//初期化処理　オブジェクトの検索
	private bool GetObjects()
	{
		// Any exception in the lookups, such as calling GetComponent on a null result of
		// GameObject.Find, lands in the catch and returns false.
		try{
			//全体で使うBlackBoardを装着する
			scServerDataShareData = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
			imSpecialGuage = gmSpecialGuage.GetComponent<Image>();
			if( null == imSpecialGuage ){
				Debug.LogError( "GameRodRush : 必殺ゲージの画像が見つかりません" );
				return false;
			}

			btSpecialButton = gmSpecialButton.GetComponent<Button>();
			if( null == btSpecialButton ){
				Debug.LogError( "GameRodRush : 必殺ボタンが見つかりません" );
				return false;
			}

			// Parent of all balls; ChangeMomentRandom, CreateBomb, LimitBallType and SetPositionZ
			// walk its children.
			gmBallContainer = GameObject.Find( "BallContainer" );
			if( null == gmBallContainer ){
				Debug.LogError( "GameRodRush : BallContainerオブジェクトが見つかりません!" );
				return false;
			}

			gmAnimationStocker = GameObject.Find( "AnimationStocker" );
			if( null == gmAnimationStocker ){
				Debug.LogError( "GameRodRush : AnimationStockerが見つかりません!" );
				return false;
			}
			scAnimationStocker = gmAnimationStocker.GetComponent<AnimationStocker>();
			if( null == scAnimationStocker ){
				Debug.LogError( "GameRodRush : AnimationStockerスクリプトが見つかりません" );
				return false;
			}
			
			// A missing GameMaster object throws and is caught below; this check only covers a
			// missing component.
			scGameMaster = GameObject.Find( "GameMaster" ).GetComponent<GameMaster>();
			if( null == scGameMaster ){
				Debug.LogError( "GameRodRush : GameMasterが見つかりません" );
				return false;
			}

			scGameStreamMaster = GameObject.Find( "GameMaster" ).GetComponent<GameStreamMaster>();
			if( null == scGameStreamMaster ){
				Debug.LogError( "GameRodRush : GameStreamMasterが見つかりません" );
				return false;
			}


			// The blackboard carries the flags and the deleteBallList shared with RodRushTrigger
			// and other game code.
			scGameBlackBoard = scGameMaster.GetGameBlackBoard();
			if( null == scGameBlackBoard ){
				Debug.LogError( "GameRodRush : GameBlackBoardが見つかりません" );
				return false;
			}

			srSkillBlackout = GameObject.Find( "SkillBlackout" ).GetComponent<SpriteRenderer>();
			if( null == srSkillBlackout ){
				Debug.LogError( "GameRodRush : SkillBlackoutが見つかりません" );
				return false;
			}

			GameObject master = GameObject.Find( "BallMakerContainer" );
			if( null == master ){
				Debug.Log( "エラー!BallMakeContainerの名前を間違えていませんか？" );
				return false;
			}
			scBallMakerManager = master.GetComponent<BallMakerManager>();
			if( null == scBallMakerManager ){
				Debug.Log( "エラー!BallMakeContainerにスクリプトがついていません!" );
				return false;
			}

			// The four background blackout renderers are always tinted and faded together.
			srBackground1_blackout = GameObject.Find( "background1_blackout" ).GetComponent<SpriteRenderer>();
			if( null == srBackground1_blackout ){
				Debug.LogError( "Rodrushanim:background1_blackoutが見つかりません" );
				return false;
			}
			srBackground2_blackout = GameObject.Find( "background2_blackout" ).GetComponent<SpriteRenderer>();
			if( null == srBackground2_blackout ){
				Debug.LogError( "Rodrushanim:background2_blackoutが見つかりません" );
				return false;
			}
			srBackground3_blackout = GameObject.Find( "background3_blackout" ).GetComponent<SpriteRenderer>();
			if( null == srBackground3_blackout ){
				Debug.LogError( "Rodrushanim:background3_blackoutが見つかりません" );
				return false;
			}
			srBackground4_blackout = GameObject.Find( "background4_blackout" ).GetComponent<SpriteRenderer>();
			if( null == srBackground4_blackout ){
				Debug.LogError( "Rodrushanim:background4_blackoutが見つかりません" );
				return false;
			}


			return true;
		}catch{
			Debug.LogError( "GetObjectsにて予期せぬエラーが発生しました!" );
			return false;
		}
	}

	//消去エフェクトをAnimationStockerの子にぶらさげる
	private IEnumerator ExecuteDelete()
	{
		// The ball array is read only after this wait, so if another delete skill assigns
		// trDeleteBalls during it, this call passes the newer array.
		yield return new WaitForSeconds( 0.3f );
		
		Transform newAnimation = Instantiate(scGameMaster.GetChainAnimation());
		
		// The chain animation gets the balls to delete with the SPECIAL delete method, then is
		// parented under AnimationStocker and registered there.
		newAnimation.GetComponent<ChainAnimationScript>().SetTransform(trDeleteBalls,0f,GameDefine.DELETE_METHOD.SPECIAL);
		
		newAnimation.SetParent( gmAnimationStocker.transform );
		scAnimationStocker.AddAnimation(newAnimation.gameObject);
	}

	public IEnumerator DeleteAnimationLine(float size,Vector3 startPos,Vector3 endPos,float limitTime)
	{
		// This variant sets the blackout alpha at once instead of fading it, and clears it the
		// same way at the end.
		srSkillBlackout.color = new Color(0,0,0,skillBlackoutAlpha);
		// whileRodRush stays true from the trigger's start until the deletion animation has been
		// handed off.
		scGameBlackBoard.whileRodRush = true;
		var rodRushCircle = Instantiate(tfRodRushCircle);
		// Waits until the trigger's own coroutine ends; by then it has filled deleteBallList with
		// the balls it touched.
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationLine(size,startPos,endPos,limitTime));
		// Copy to an array so the blackboard list can be replaced before the chain animation is
		// done with it.
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		yield return StartCoroutine(ExecuteDelete());
		// A fresh list so the next skill's trigger starts from empty.
		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);

		srSkillBlackout.color = new Color(0,0,0,0);
		scGameBlackBoard.whileRodRush = false;
	}
	
	/// <summary>
	/// Same sequence as DeleteAnimationLine, but the blackout fade is started without waiting, so
	/// it runs alongside the trigger.
	/// </summary>
	public IEnumerator DeleteAnimationX(float size )
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationX(size));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		// The fade-out is not awaited, so whileRodRush is cleared while the blackout is still
		// fading.
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	/// <summary>
	/// Same delete sequence, with a circle-shaped trigger limited by limitTime.
	/// </summary>
	public IEnumerator DeleteAnimationCircle(float size,float limitTime)
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationCircle(size,limitTime));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	
	/// <summary>
	/// Same delete sequence with the loop trigger movement.
	/// </summary>
	public IEnumerator DeleteAnimationLoop(float size)
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationLoop(size));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());
		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	/// <summary>
	/// Same delete sequence, but uses the square trigger prefab and its one-frame rectangle test at
	/// pos, size and angle deg.
	/// </summary>
	public IEnumerator DeleteMomentRectangle( Vector3 pos,Vector3 size,float deg )
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushSquare = Instantiate(tfRodRushSquare);
		yield return StartCoroutine(rodRushSquare.GetComponent<RodRushTrigger>().DeleteMomentSquare(pos,size,deg));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushSquare.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	/// <summary>
	/// Same delete sequence with an instant circle of the given size.
	/// </summary>
	public IEnumerator DeleteMomentCircle(float size)
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteMomentCircle(size));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	
	/// <summary>
	/// Same delete sequence with the U-shaped trigger movement.
	/// </summary>
	public IEnumerator DeleteAnimationU(float size)
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationU(size));
		
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	
	/// <summary>
	/// Waits for the player to tap a point on the board, then runs the aim-shot circle there.
	/// </summary>
	public IEnumerator DeleteAimShotCircle()
	{
		Vector3 baseVec = Vector3.zero;
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		// Loads the aim-shot UI prefab from Resources; it holds two hint texts, shown one after
		// the other.
		var tfPreAimShot = (Transform)Resources.Load("Scenes/Game/AimShot", typeof(Transform));
		var tfAimShot = Instantiate(tfPreAimShot);
		Transform txtText1 = tfAimShot.Find("Board/Text1_TapAnywhere");
		Transform txtText2 = tfAimShot.Find("Board/Text2_LongTap");
		// The second hint stays hidden until a tap is accepted.
		txtText2.gameObject.SetActive(false);
		// Polled once per frame until an accepted tap breaks out.
		while( true )
		{
			
			// GetMouseButtonDown is true only on the frame the press starts, so one tap is tested
			// once.
			if(Input.GetMouseButtonDown(0)){
				// Screen position converted through the main camera; z is forced to 0 to match the
				// ball plane.
				Vector3 tapPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				tapPos.z = 0;
				//もしもズボンの範囲を超えていたら
				if( Mathf.Abs(tapPos.x)>2f || Mathf.Abs(tapPos.y)>2.3f ) {
					yield return null;
					continue;
				}
				baseVec = tapPos;
				break;
			};
			yield return null;
		}

		txtText1.gameObject.SetActive(false);
		txtText2.gameObject.SetActive(true);

		var rodRushCircle = Instantiate(tfRodRushCircle);
		// Starts a 5-second PauseTime in parallel; this coroutine does not wait for it.
		StartCoroutine(PauseTime(5f));
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAimShotCircle(baseVec, 3f, 1f, 4f));

		// The aim UI is removed as soon as the trigger coroutine ends, before the deletion is
		// handed off.
		Destroy(tfAimShot.gameObject);	
		trDeleteBalls = scGameBlackBoard.deleteBallList.ToArray();
		
		yield return StartCoroutine(ExecuteDelete());

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	//指定されたボールを指定された属性に変更する
	//変更する候補ボールをリストして与える
	//与えられた属性に変更する
	public IEnumerator ExecuteChange(List<Transform> changeBallList,int attribution)
	{
		// Null or empty input returns before gravity or any ball is touched.
		if( null == changeBallList || changeBallList.Count == 0 ){
			yield break;
		}

		// Physics.gravity is set to zero and this method leaves it at zero.
		Physics.gravity = Vector3.zero;

		// Pause before replacing, so the blackout and any lifted balls are seen first.
		yield return new WaitForSeconds(0.3f);
		for( int i=0;i<changeBallList.Count;i++){
			// Entries destroyed during the wait are skipped.
			if( null == changeBallList[i] ){
				continue;
			}
			// Position and z rotation are read before Destroy so the new ball of the given
			// attribution appears in the same place and angle.
			Vector3 pos = changeBallList[i].transform.position;
			float rotz = changeBallList[i].transform.localEulerAngles.z;
			Destroy( changeBallList[i].gameObject );
			scBallMakerManager.MakeSingleBall(attribution,rotz,pos);
		}
		yield return new WaitForSeconds(0.3f);

		// Puts every ball and rainbow ball back at z 0, undoing the z -2 lift applied when balls
		// are picked.
		SetPositionZ();
	}

	/// <summary>
	/// Same as ExecuteChange but builds big balls; there is no per-entry null check, so every entry
	/// must still exist after the 0.3 s wait.
	/// </summary>
	public IEnumerator ExecuteChangeBig(List<Transform> changeBallList,int attribution)
	{
		if( null == changeBallList || changeBallList.Count == 0 ){
			yield break;
		}

		Physics.gravity = Vector3.zero;

		yield return new WaitForSeconds(0.3f);
		for( int i=0;i<changeBallList.Count;i++){
			Vector3 pos = changeBallList[i].transform.position;
			float rotz = changeBallList[i].transform.localEulerAngles.z;
			Destroy( changeBallList[i].gameObject );
			scBallMakerManager.MakeSingleBigBall(attribution,rotz,pos);
		}
		yield return new WaitForSeconds(0.3f);

		SetPositionZ();
	}
	//指定した形状のボールを属性変化させる
	public IEnumerator ChangeMomentRectangle(Vector3 pos,Vector3 size,float deg)
	{

		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		// The character's attribution is read once at the start and becomes the target for every
		// ball in the rectangle.
		int rodType = scGameBlackBoard.charaAttribution;

		var rodRushSquare = Instantiate(tfRodRushSquare);
		yield return StartCoroutine(rodRushSquare.GetComponent<RodRushTrigger>().DeleteMomentSquare(pos,size,deg));
		
		// The blackboard list itself is passed; it is replaced only after ExecuteChange has
		// finished with it.
		yield return StartCoroutine(ExecuteChange(scGameBlackBoard.deleteBallList,rodType));

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushSquare.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	//指定した形状のボールを線上に並べて属性変化させる
	public IEnumerator ChangeAnimationLine(float size,Vector3 startPos,Vector3 endPos,int attribution,float limitTime)
	{
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		var rodRushCircle = Instantiate(tfRodRushCircle);
		yield return StartCoroutine(rodRushCircle.GetComponent<RodRushTrigger>().DeleteAnimationLine(size,startPos,endPos,limitTime));
		
		yield return StartCoroutine(ExecuteChange(scGameBlackBoard.deleteBallList,attribution));

		scGameBlackBoard.deleteBallList = new List<Transform>();
		Destroy(rodRushCircle.gameObject);
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	//対象指定で、ランダムなボールを変更する
	public IEnumerator ChangeMomentRandom( int randomNum,int attribution)
	{

		// Picks random points and collects balls whose centre lies within their collider radius of
		// the point, until randomNum balls are found.
		List<Transform> changeBalls = new List<Transform>();
		int changeResult = randomNum;
		
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		
		// At most 50 sampling rounds, so fewer balls can be found; a request for 8 on a sparse
		// board ends after round 50 with whatever was collected.
		int passBreaker = 0;
		while( changeResult > 0 ){;
			passBreaker++;
			if( passBreaker > 50 ){
				break;
			}
			//ランダムの円の位置を決定する
			float randomX = UnityEngine.Random.Range(-2.4f,2.4f);
			float randomY = UnityEngine.Random.Range(-2f,3f);
			Vector3 clickPos = new Vector3(randomX,randomY,0);
			
			//ボールリストから距離が一定以内のボールを検索する
			int breaker = 0;
			foreach( Transform ball in gmBallContainer.transform ){
				breaker++;
				if( breaker > 200 ){
					break;
				}
				var script = ball.GetComponent<BallScript>();
				if( null == script ){
					Debug.Log("ボールスクリプトが付いていないので無視します");
					continue;
				}
				// A ball already picked by an earlier point is not counted twice.
				if( changeBalls.Contains(ball) ) {
					Debug.Log("すでに追加されているので無視します");
					continue;
				}
				// Balls that already have the target kind would not change, so they are not
				// counted.
				if( (int)script.GetKind() == attribution ){
					Debug.Log("同属性なので無視します");
					continue;
				}
				// Vector2.Distance drops z; the radius is the collider's own radius property,
				// without scaling.
				if( Vector2.Distance( ball.position,clickPos ) <= ball.GetComponent<CircleCollider2D>().radius ) {
					Vector3 tmpPos = ball.position;
					// Picked balls move to z -2 until SetPositionZ resets them after the change.
					tmpPos.z = -2;
					ball.position = tmpPos;
					changeBalls.Add(ball);
					// The scan goes on after the count reaches zero, so two overlapping balls hit
					// by the last point are both added and the count goes negative.
					changeResult -- ;
					continue;
				}
			}
		}
		
		yield return StartCoroutine(ExecuteChange(changeBalls,attribution));
		
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}
	//対象指定で、ランダムなボールを変更する
	public IEnumerator ChangeMomentRandomBig( int randomNum,int attribution)
	{
		
		// Like ChangeMomentRandom, but balls that are already big are skipped and the change uses
		// ExecuteChangeBig.
		List<Transform> changeBalls = new List<Transform>();
		int changeResult = randomNum;
		
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;			
		int passBreaker = 0;
		while( changeResult > 0 ){;
			passBreaker++;
			if( passBreaker > 50 ){
				break;
			}
			//ランダムの円の位置を決定する
			float randomX = UnityEngine.Random.Range(-2.4f,2.4f);
			float randomY = UnityEngine.Random.Range(-2f,3f);
			Vector3 clickPos = new Vector3(randomX,randomY,0);
			
			//ボールリストから距離が一定以内のボールを検索する
			int breaker = 0;
			foreach( Transform ball in gmBallContainer.transform ){
				breaker++;
				if( breaker > 200 ){
					break;
				}
				var script = ball.GetComponent<BallScript>();
				if( null == script ){
					Debug.Log("ボールスクリプトが付いていないので無視します");
					continue;
				}
				if( changeBalls.Contains(ball) ) {
					Debug.Log("すでに追加されているので無視します");
					continue;
				}
				if( (int)script.GetKind() == attribution ){
					Debug.Log("同属性なので無視します");
					continue;
				}
				if( script.getBig() ){
					Debug.Log("すでに大きいので無視します");
					continue;
				}
				if( Vector2.Distance( ball.position,clickPos ) <= ball.GetComponent<CircleCollider2D>().radius ) {
					Vector3 tmpPos = ball.position;
					tmpPos.z = -2;
					ball.position = tmpPos;
					changeBalls.Add(ball);
					changeResult -- ;
					continue;
				}
			}
		}
		
		yield return StartCoroutine(ExecuteChangeBig(changeBalls,attribution));
		
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		scGameBlackBoard.whileRodRush = false;
	}

	//連打チャンス
	public IEnumerator StartBarrage( float limitTime){
		// The flag is raised on every call, including calls that only extend a running barrage.
		scGameBlackBoard.barrageFlg = true;
		// Extending: with 3 s left, a call with 5 adds to make 8 s, and the running loop keeps
		// counting.
		if(barrageTimer > 0)
		{
			barrageTimer += limitTime;
			yield break;
		}
		barrageTimer = limitTime;
		// Colour id 0 is the barrage tint.
		StartSkillBackGroundBlackout(0);
		onBarrageSkill = true;

		while(0 < barrageTimer)
		{
			barrageTimer -= Time.deltaTime;
			yield return null;
		}
		scGameBlackBoard.barrageFlg = false;
		onBarrageSkill = false;
		// Runs after onBarrageSkill is cleared, so the tint falls back to another running skill or
		// fades out.
		EndSkillBackGroundBlackout();
		yield break;
	}
	public IEnumerator PauseAndBarrage( float pauseTime){

		// Both run in parallel with the same length; this coroutine returns at once.
		StartCoroutine(StartBarrage(pauseTime));
		StartCoroutine(PauseTime(pauseTime));

		yield break;
	}

	public IEnumerator StartNormalFever(){
		// Hands off straight to GameStreamMaster and ends in the same frame.
		scGameStreamMaster.upFeverTimeFromRodRush(15,2);
		yield break;
	}
	public IEnumerator StartSpecialFever(){
		// Only every third call starts the fever: calls 1 and 2 return, call 3 resets the count
		// and raises spFeverFlg.
		spFerverCount ++;
		if( spFerverCount < 3 ){
			//contimueの代わりにyield breakでreturnしています
			yield break;
		}
		spFerverCount = 0;
		scGameBlackBoard.spFeverFlg = true;
		scGameStreamMaster.upFeverTimeFromRodRush(15,2);
		yield break;
	}

	/// <summary>
	/// Keeps blastFlg raised while blastTimer is positive; a call during a running blast only adds
	/// time.
	/// </summary>
	public IEnumerator BlastDelete(float limitTime){
		if(blastTimer > 0)
		{
			blastTimer += limitTime;
			yield break;
		}

		float time = 0;
		blastTimer += limitTime;
		scGameBlackBoard.blastFlg = true;
		while( blastTimer>0 ){
			blastTimer -= Time.deltaTime;
			yield return null;
		}
		// The countdown ends slightly below zero, for example at -0.01, so it is set back to 0 for
		// the next check.
		blastTimer = 0;
		scGameBlackBoard.blastFlg = false;
		
		yield break;
	}
	/// <summary>
	/// Places makeNum rainbow balls at random points with x in -2.4 to 2.4 and y in -2 to 3, all in
	/// one frame.
	/// </summary>
	public IEnumerator BombBase( int makeNum ){
		for( int i=0;i<makeNum;i++ ){
			float randomX = UnityEngine.Random.Range(-2.4f,2.4f);
			float randomY = UnityEngine.Random.Range(-2f,3f);
			Vector3 setPosition = new Vector3(randomX,randomY,0);
			var newRainbowBall = Instantiate(trRainbowBall);
			newRainbowBall.position = setPosition;
			// BallContainer is looked up by name for every ball.
			newRainbowBall.parent = GameObject.Find("BallContainer").transform;
		}
		yield return null;
	}

	public IEnumerator StartAnimationBomb(List<GameObject> changeBall,GameDefine.BOMB_KIND bombKind){
        // Gravity is saved and restored at the end, so the replacement bombs do not fall during
        // the animation.
        Vector3 savedGravity = Physics.gravity;
		Physics.gravity = Vector3.zero;
		StartCoroutine(ChangeAlphaSprite(true,srSkillBlackout));
		scGameBlackBoard.whileRodRush = true;
		// Chosen balls are lifted to z -2 for the 0.4 s pause.
		for( int i=0;i<changeBall.Count;i++){
			if( null != changeBall[i] ){
				Vector3 tmpPos = changeBall[i].transform.position;
				tmpPos.z = -2;
				changeBall[i].transform.position = tmpPos;
			}
		}
		yield return new WaitForSeconds(0.4f);
		
		// Like the loop above, this loop skips balls destroyed during the 0.4 s wait.
		for( int i=0;i<changeBall.Count;i++){
			if( null == changeBall[i] ){
				continue;
			}
			Vector3 pos = changeBall[i].transform.position;
			float rotz = changeBall[i].transform.localEulerAngles.z;
			Destroy( changeBall[i] );
			var newRainbowBall = Instantiate(trRainbowBall);
			RainbowBall scRainbowBall = newRainbowBall.GetComponent<RainbowBall>();
			// bombKind is set before setBombSprite so the sprite matches the kind.
			scRainbowBall.bombKind = bombKind;
			scRainbowBall.setBombSprite();
			Transform tmptransform = newRainbowBall.GetComponent<Transform>();
			tmptransform.position = pos;
			// The bomb takes over the old ball's world position and z rotation.
			tmptransform.localEulerAngles = new Vector3(0,0,rotz);
			tmptransform.parent = GameObject.Find("BallContainer").transform;
			
		}
		yield return new WaitForSeconds(0.4f);
		SetPositionZ();
		StartCoroutine(ChangeAlphaSprite(false,srSkillBlackout));
		// The blackout fade-out is started but not awaited; whileRodRush and gravity return at
		// once.
		scGameBlackBoard.whileRodRush = false;
		Physics.gravity = savedGravity;
		yield break;
	}
	/// <summary>
	/// Picks balls the same way as ChangeMomentRandom but with no kind, size or per-round limit, so
	/// any ball with a BallScript qualifies, for up to 50 rounds.
	/// </summary>
	public IEnumerator CreateBomb( GameDefine.BOMB_KIND  bombKind, int makeNum ){
		List<GameObject> changeBall = new List<GameObject>();
		int changeResult = makeNum;
		int breaker = 0;
		while( changeResult > 0 ){
			breaker ++;
			if( breaker > 50 ){
				break;
			}
			//ランダムの円の位置を決定する
			float randomX = UnityEngine.Random.Range(-2.4f,2.4f);
			float randomY = UnityEngine.Random.Range(-2f,3f);
			Vector3 clickPos = new Vector3(randomX,randomY,0);

			//ボールリストから距離が一定以内のボールを検索する
			foreach( Transform ball in gmBallContainer.transform ){
				var script = ball.GetComponent<BallScript>();
				if( null == script ){
					continue;
				}
				if( changeBall.Contains(ball.gameObject) ) {
					continue;
				}
				if( Vector2.Distance( ball.position,clickPos ) <= ball.GetComponent<CircleCollider2D>().radius ) {
					changeBall.Add(ball.gameObject);
					changeResult -- ;
					continue;
				}
			}
		}
		
		// Started without waiting; CreateBomb returns while the bomb animation is still running.
		StartCoroutine( StartAnimationBomb(changeBall,bombKind) );
		yield break;
	}
	//ボールたちを止める
	public IEnumerator PauseTime(float pauseTime){
		// Both flags are raised on every call, including calls that only extend a running pause.
		scGameBlackBoard.timerFlag = true;
		scGameBlackBoard.usePauseTimeFlag = true;
		if( stopTimer > 0 ){
			stopTimer += pauseTime;
			yield break;
		}

		stopTimer = pauseTime;
		onPauseTimeSkill = true;
		// Colour id 3 is the pause tint.
		StartSkillBackGroundBlackout(3);
		while(0 < stopTimer ){

			// The countdown stops during fever; a 5 s pause with 3 s of fever in the middle lasts
			// 8 s.
			if( scGameBlackBoard.feverTime ){
				yield return null;
				continue;
			}
			stopTimer -= Time.deltaTime;
			yield return null;
		}
		onPauseTimeSkill = false;

		EndSkillBackGroundBlackout();
		// Flags are cleared only when the first loop ends, after all extensions.
		scGameBlackBoard.timerFlag = false;
		scGameBlackBoard.usePauseTimeFlag = false;

		yield break;
	}
	//時間を増やす
	public IEnumerator UpTime( int extendTime ){
		// Hands off straight to GameStreamMaster.
		scGameStreamMaster.ExtendGameTime(extendTime);
		yield break;
	}
	//コインをゲットしやすくする
	public IEnumerator UpGetCoin(int weight,float upTime){
		// While a coin boost runs, time is added and the weight only goes up: a running weight of
		// 2 becomes 3 with weight 3, but stays 2 with weight 1.
		if(timerCpUp>0)
		{
			timerCpUp += upTime;
			if(weight > scGameBlackBoard.cpWeight)
			{
				scGameBlackBoard.cpWeight = weight;
			}
			yield break;
		}

		scGameBlackBoard.cpWeight = weight;
		timerCpUp = upTime;
		onCoinSkill = true;
		StartSkillBackGroundBlackout(1);
		while(0 < timerCpUp)
		{
			timerCpUp -= Time.deltaTime;
			yield return null;
		}
		onCoinSkill = false;
		EndSkillBackGroundBlackout();
		timerCpUp = 0;
		// Weight returns to 1 when the boost ends.
		scGameBlackBoard.cpWeight = 1;
		yield return null;
	}

	//種類指定
	public IEnumerator LimitBallType( float limitTime, int limitNum ){
		//種類指定
		List<int> limitList = new List<int>();
		List<int> limitAttributionList = new List<int>();
		// A call during a running limit only extends it.
		if(limitKindTimer > 0)
		{
			limitKindTimer += limitTime;
			yield break;
		}
		
		//自属性と杖属性を追加
		for( int i=0;i<5;i++)
		{
			if((scServerDataShareData.fishList[i].fish_attribution == scGameBlackBoard.rodElement)
			   ||(scServerDataShareData.fishList[i].fish_attribution == scGameBlackBoard.charaAttribution))
			{
				limitList.Add(i);
				limitAttributionList.Add(scServerDataShareData.fishList[i].fish_attribution);
			}
		}
		
		//残りの属性はランダム
		while(limitList.Count < limitNum)
		{
			int randomNum = UnityEngine.Random.Range(0,scServerDataShareData.fishList.Count);
			if(limitList.Contains(randomNum) == false)
			{
				limitList.Add(randomNum);
				limitAttributionList.Add(scServerDataShareData.fishList[randomNum].fish_attribution);
			}
		}
		// The blackboard receives fishList indices, not attributions.
		scGameBlackBoard.limitedList = limitList;

		//既存のボールの属性をすべて変更
		List<Transform> change1 = new List<Transform>();
		List<Transform> change2 = new List<Transform>();
		List<Transform> change3 = new List<Transform>();
		
		foreach( Transform ball in gmBallContainer.transform ){
			BallScript tmpScript = ball.GetComponent<BallScript>();
			if( null == tmpScript){
				continue;
			}
			// The integer Range excludes limitNum, giving 0 to limitNum-1; only 0, 1 and 2 form
			// groups, so with limitNum 4 a ball that draws 3 keeps its kind.
			int randomNumber = UnityEngine.Random.Range(0,limitNum);
			switch(randomNumber)
			{
			case 0:
				change1.Add(ball);
				break;
			case 1:
				change2.Add(ball);
				break;
			case 2:
				change3.Add(ball);
				break;
			}
		}
		
		// The groups are changed in parallel; this coroutine does not wait for them.
		if(change1 != null && 0 < change1.Count)
		{
			StartCoroutine(ExecuteChange(change1,limitAttributionList[0]));
		}
		if(change2 != null && 0 < change2.Count)
		{
			StartCoroutine(ExecuteChange(change2,limitAttributionList[1]));
		}
		if(change3 != null && 0 < change3.Count)
		{
			StartCoroutine(ExecuteChange(change3,limitAttributionList[2]));
		}
		//以下効果時間の処理
		scGameBlackBoard.typeLimitedFlag = true;
		// The countdown starts only after the existing balls have been handed to ExecuteChange.
		limitKindTimer += limitTime;
		onLimitBallSkill = true;
		StartSkillBackGroundBlackout(2);

		while(0<limitKindTimer)
		{
			limitKindTimer -= Time.deltaTime;
			yield return null;
		}
		onLimitBallSkill = false;
		EndSkillBackGroundBlackout();
		// The limit flag is cleared before the balls are spread back over other kinds.
		scGameBlackBoard.typeLimitedFlag = false;
		
		//いろんな属性に変更する
		List<Transform> revert1 = new List<Transform>();
		List<Transform> revert2 = new List<Transform>();
		List<Transform> revert3 = new List<Transform>();
		List<Transform> revert4 = new List<Transform>();
		List<Transform> revert5 = new List<Transform>();
		
		foreach( Transform ball in gmBallContainer.transform ){
			//ボールスクリプトがついていなかったら何もしない
			BallScript tmpScript = ball.GetComponent<BallScript>();
			if( null == tmpScript){
				continue;
			}
			//破壊中だったら何もしない
			if(tmpScript.IsDestroying()){
				continue;
			}
			if(tmpScript.IsSelected()){
				continue;
			}
			// For the revert, each index from 0 to 4 goes to its own group.
			int randomNumber = UnityEngine.Random.Range(0,scServerDataShareData.fishList.Count);
			switch(randomNumber)
			{
			case 0:
				revert1.Add(ball);
				break;
			case 1:
				revert2.Add(ball);
				break;
			case 2:
				revert3.Add(ball);
				break;
			case 3:
				revert4.Add(ball);
				break;
			case 4:
				revert5.Add(ball);
				break;
			}
		}
		
		if(revert1 != null && 0 < revert1.Count)
		{
			// The revert uses the values 0 to 4 directly as attributions.
			StartCoroutine(ExecuteChange(revert1,0));
		}
		if(revert2 != null && 0 < revert2.Count)
		{
			StartCoroutine(ExecuteChange(revert2,1));
		}
		if(revert3 != null && 0 < revert3.Count)
		{
			StartCoroutine(ExecuteChange(revert3,2));
		}
		if(revert4 != null && 0 < revert4.Count)
		{
			StartCoroutine(ExecuteChange(revert4,3));
		}
		if(revert5 != null && 0 < revert5.Count)
		{
			StartCoroutine(ExecuteChange(revert5,4));
		}
		yield break;
	}

	//強化印だけ圧縮したやつ
	public IEnumerator ExecuteRandom(int attribution){
		
		// The integer Range gives 0, 1 or 2, each equally likely.
		int skillKind = UnityEngine.Random.Range(0,3);
		switch(skillKind)
		{
			//消去エフェクト軽め
		case 0: nowAnimatingSkill = 1;
			// The integer Range gives -2 to 1, so the line runs across at one of four heights from
			// x -4 to 4.
			float randomHeight1 = (float)UnityEngine.Random.Range(-2,2);
			Vector3 setPos1 = new Vector3(-4f,randomHeight1,0);
			Vector3 movedPos1 = new Vector3(4f,randomHeight1,0);
			StartCoroutine(DeleteAnimationLine(1.0f,setPos1,movedPos1,0.3f));
			break;
			//ボムを召喚する
		case 1: nowAnimatingSkill = 2;
			// Three to five bombs.
			int createNum = UnityEngine.Random.Range(3,6);
			StartCoroutine(CreateBomb(GameDefine.BOMB_KIND.NORMAL_BOMB,createNum));
			break;
			//指定したボールを同属性にする
		case 2: nowAnimatingSkill = 3;
			// Six to ten balls.
			int changeNum = UnityEngine.Random.Range(6,11);
			StartCoroutine(ChangeMomentRandom(changeNum,attribution));
			break;
		}
		// The chosen skill runs on its own; this coroutine does not wait for it.
		yield return null;
	}

/***************** 便利メソッド ******************/	
	//フィーバー開始時生成系のボールをすべてZが0になるように
	private void SetPositionZ()
	{
		// Only children with a BallScript or a RainbowBall are moved; other children keep their z.
		foreach( Transform tmpball in gmBallContainer.transform ){
			BallScript tmpScript = tmpball.GetComponent<BallScript>();
			RainbowBall tmpScript2 = tmpball.GetComponent<RainbowBall>();
			if( null == tmpScript && null == tmpScript2){
				continue;
			}
			Vector3 tmpPos = tmpball.position;
			tmpPos.z = 0;
			tmpball.position = tmpPos;
		}
	}


	/***************ここから背景黒塗り用の処理です。**********/
	//1色の時は黒色からそのスキル色にだんだん変える
	//効果時間終了時は黒色にだんだん変えて非表示

	//どの色にするのかと、何のスプライトを変更するのかを引数に渡す

	///////////////これはスキル起動した時に頼んでおくだけ//////////////////
	//スキルが起動したときに呼び出す
	private void StartSkillBackGroundBlackout(int colorid){
		// Colour and alpha fades start together on all four sprites; each fade keeps the channels
		// the other writes.
		ChangeColorBackGroundBlackout(colorid);
		ChangeAlphaBackGroundBlackout(true);
	}

	//これはスキル終了検知したときに呼びだし
	//現状だと透明度変化は、スキル使用不能になったときにしか呼び出さないので、スキル起動していなくても呼び出すことがある
	private void EndSkillBackGroundBlackout(){
		//どれかのスキルが起動済みだったら、そのスキルの背景で再度始める。
		//そうでなければ、透明度を0にして何もなかったことにする。

		//1どれかスキル起動フラグが立っているサインを見つけて起動
		if(onBarrageSkill)
		{
			Debug.Log("連打継続中");
			ChangeColorBackGroundBlackout(0);
			return;
		}
		if(onCoinSkill)
		{
			Debug.Log("コイン継続中");
			ChangeColorBackGroundBlackout(1);
			return;
		}
		if(onLimitBallSkill)
		{
			Debug.Log("種類制限継続中");
			ChangeColorBackGroundBlackout(2);
			return;
		}
		if(onPauseTimeSkill)
		{
			Debug.Log("時間停止継続中");
			ChangeColorBackGroundBlackout(3);
			return;
		}
		//2-1なかったら透明度を0にする
		ChangeAlphaBackGroundBlackout(false);
		Debug.Log("背景暗転終了");
	}

	//1色の時は黒色からそのスキル色にだんだん変える
	private void GraduallyChangeSpriteColor(int colorid,SpriteRenderer sprite){
		// Ids 0 to 4 map to the inspector colours and 99 to black; any other id only logs an
		// error.
		switch(colorid){
		case 0: StartCoroutine( SmoothChangeSkillBlackoutColor(clrBarrageBlackout,sprite));
			break;
		case 1: StartCoroutine( SmoothChangeSkillBlackoutColor(clrCoinBlackout,sprite) );
			break;
		case 2: StartCoroutine( SmoothChangeSkillBlackoutColor(clrLimitBallBlackout,sprite) );
			break;
		case 3: StartCoroutine( SmoothChangeSkillBlackoutColor(clrPauseTimeBlackout,sprite) );
			break;
		case 4: StartCoroutine( SmoothChangeSkillBlackoutColor(clrNONE,sprite) );
			break;
		case 99: StartCoroutine( SmoothChangeSkillBlackoutColor(new Color(0,0,0),sprite) );
			break;
		
		default: Debug.LogError("SkillBlackoutカラーIDが正しくありません");
			break;
		}
	}
	//指定した色に即座に変える
	private void MomentChangeSpriteColor(int colorid,SpriteRenderer sprite){
		// The current alpha is kept, except for id 99, where the three-argument Color sets alpha
		// to 1.
		float alpha = sprite.color.a;
		switch(colorid){
		case 0: sprite.color = new Color( clrBarrageBlackout.r,clrBarrageBlackout.g,clrBarrageBlackout.b,alpha );
			break;
		case 1: sprite.color = new Color( clrCoinBlackout.r,clrCoinBlackout.g,clrCoinBlackout.b,alpha );
			break;
		case 2: sprite.color = new Color( clrLimitBallBlackout.r,clrLimitBallBlackout.g,clrLimitBallBlackout.b,alpha );
			break;
		case 3: sprite.color = new Color( clrPauseTimeBlackout.r,clrPauseTimeBlackout.g,clrPauseTimeBlackout.b,alpha );
			break;
		case 4: sprite.color = new Color( clrNONE.r,clrNONE.g,clrNONE.b,alpha );
			break;
		case 99: sprite.color = new Color( 0,0,0 );
			break;
		
		default: Debug.LogError("SkillBlackoutカラーIDが正しくありません");
			break;
		}
	}

	//指定した色に徐々に変えるコルーチン
	private IEnumerator SmoothChangeSkillBlackoutColor(Color clr,SpriteRenderer sprite){
		// The start colour is captured once, so the lerp always runs from this colour to the
		// target.
		Color nowClr = sprite.color;//現在のプロパティの取得
		float timer = 0;
		while( timer < changeColorTime ){
			//遷移用のタイマー
			timer += Time.deltaTime;
			Color tmpclr = Color.Lerp(nowClr,clr,timer/changeColorTime);
			//スプライトの色をコルーチンで与えられたプロパティに、ちょっとずつ変更
			//スプライトのAlpha値を保存させないといけない
			float tmpAlpha = sprite.color.a;

			sprite.color = new Color(tmpclr.r,tmpclr.g,tmpclr.b,tmpAlpha);

			yield return null;
		}
		//最終的に代入する
		float tmpAlpha2 = sprite.color.a;
		// The last step sets the exact target colour, since the loop's last lerp may end short of
		// it.
		sprite.color = new Color(clr.r,clr.g,clr.b,tmpAlpha2);
		yield return null;
	}

	//背景用の指定した透明度へ変化するコルーチン
	private IEnumerator ChangeAlphaSprite(bool appear,SpriteRenderer sprite){
		// Appear fades from 0 to skillBlackoutAlpha; disappear fades from skillBlackoutAlpha to 0.
		float startAlpha = 0,endAlpha = 0;

		//スプライトを表示するか否かで始めの透明度と終わりの透明度を変更
		if(appear)
		{
			startAlpha = 0;
			endAlpha = skillBlackoutAlpha;
		}
		else
		{
			startAlpha = skillBlackoutAlpha;
			endAlpha = 0;
		}
		float timer = 0;

		while( timer < changeColorTime )
		{
			//まずタイマーを増やす
			timer += Time.deltaTime;
			//指定したスプライトを透明度を指定した速度で変化させる
			float tmpAlpha = Mathf.Lerp(startAlpha,endAlpha,timer/changeAlphaTime);
			//スプライトの色をコルーチンで与えられたプロパティに、ちょっとずつ変更
			//スプライトのAlpha値を保存させないといけない
			Color tmpClr = sprite.color;
			sprite.color = new Color(tmpClr.r,tmpClr.g,tmpClr.b,tmpAlpha);
			yield return null;
		}
		Color tmpClr2 = sprite.color;
		// The last step sets the exact end alpha.
		sprite.color = new Color(tmpClr2.r,tmpClr2.g,tmpClr2.b,endAlpha);
		yield return null;
	}

	//////////////////以下/の便利メソッド/////////////////////////////////////////////////////////

	//背景をのスプライトオブジェクトを指定した色に変更
	private void ChangeColorBackGroundBlackout(int colorid){
		GraduallyChangeSpriteColor( colorid,srBackground1_blackout );
		GraduallyChangeSpriteColor( colorid,srBackground2_blackout );
		GraduallyChangeSpriteColor( colorid,srBackground3_blackout );
		GraduallyChangeSpriteColor( colorid,srBackground4_blackout );
	}
	//背景のスプライトオブジェクトを指定した透明度にだんだん変化
	private void ChangeAlphaBackGroundBlackout(bool appear){
		StartCoroutine(ChangeAlphaSprite( appear,srBackground1_blackout ));
		StartCoroutine(ChangeAlphaSprite( appear,srBackground2_blackout ));
		StartCoroutine(ChangeAlphaSprite( appear,srBackground3_blackout ));
		StartCoroutine(ChangeAlphaSprite( appear,srBackground4_blackout ));
	}

}
