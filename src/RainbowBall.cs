/*
 * A bomb piece. setBombSprite picks its image from bombKind. A tap collects the tagged balls
 * inside the kind's blast radius, hands them to a chain animation queued on the AnimationStocker
 * and destroys the bomb. A MOVE_BOMB can be dragged once: OnMouseDown starts the drag, Update
 * makes it follow the clamped mouse, and release fixes it in place, with alreadyMoveFlg blocking a
 * second drag.
 */
using UnityEngine;
using System.Collections;

public class RainbowBall : MonoBehaviour
{
    /// <summary>
    /// ボムの種類
    /// </summary>
    [HideInInspector]
    public GameDefine.BOMB_KIND bombKind;
    
    // ボムの画像
    public Sprite normalSprite;
    public Sprite specialSprite;
    public Sprite podSprite;

    // 動けるフラグ
    protected bool moveFlg = false;

    // 動けない専用フラグ
    protected bool alreadyMoveFlg = false;

    // 移動範囲
    Vector2 maxPos = new Vector2(2.8f, 5f);
    Vector2 minPos = new Vector2(-2.8f, -3.4f);

    // オブジェクトとか
    GameObject gmBallContainer;			// 玉のコンテナ
    GameObject gmAnimationStocker;
    GameBlackBoard scGameBlackBoard;		// ゲームで使われる共用変数・配列
    /// <summary>
    /// Fixed capacity of 200; slots past ballCounter stay null and are passed along as they are.
    /// </summary>
    Transform[] trDeleteBalls = new Transform[200];

    GameMaster scGameMaster;	// ゲームマスターのスクリプト
    /// <summary>
    /// Not reset, but the bomb is destroyed after one explosion.
    /// </summary>
    int ballCounter = 0;

	/// <summary>
	/// オブジェクトを取得
	/// </summary>
	void Start() {
        scGameBlackBoard = GameObject.Find("GameMaster").GetComponent<GameMaster>().GetGameBlackBoard();
        if (null == scGameBlackBoard)
        {
            Debug.LogError("RainbowBall : GameBlakBoardが見つかりません!");
        }

		gmBallContainer = GameObject.Find("BallContainer");
		if (gmBallContainer == null) {
			Debug.LogError("RainbowBall : BallContainerオブジェクトが見つかりません!");
		}

        gmAnimationStocker = GameObject.Find("AnimationStocker");
        if (gmAnimationStocker == null)
        {
            Debug.LogError("RainbowBall : AnimationStockerが見つかりません!");
        }

        scGameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
        if (null == scGameMaster) {
            Debug.LogError("RainbowBall : GameMaster.csが見つかりません!");
        }
	
	}

    /// <summary>
    /// 移動型爆弾が動ける
    /// </summary>
    private void Update()
    {
        if (moveFlg)
        {
            var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The world point is clamped to the range and flattened to z 0.
            mousePosition = new Vector3(
                                Mathf.Clamp(mousePosition.x, minPos.x, maxPos.x),
                                Mathf.Clamp(mousePosition.y, minPos.y, maxPos.y), 0);

            transform.position = mousePosition;

            // 押して離したら固定
            if (Input.GetMouseButtonUp(0))
            {
                moveFlg = false;
                alreadyMoveFlg = true;
                // 固定した時に、trueになってるとIsTriggerになるので
                GetComponent<Collider2D>().isTrigger = false;
            }
        }
    }

    /// <summary>
    /// レインボーボールの画像を変える
    /// </summary>
    public void setBombSprite()
    {
        // Must be called after bombKind is set. MOVE_BOMB and unknown kinds both use normalSprite.
        SpriteRenderer tmpSprite = gameObject.GetComponent<SpriteRenderer>();

        switch (bombKind)
        {
            case GameDefine.BOMB_KIND.NORMAL_BOMB:
                tmpSprite.sprite = normalSprite;
                break;

            case GameDefine.BOMB_KIND.SPECIAL_BOMB:
                tmpSprite.sprite = specialSprite;
                break;

            case GameDefine.BOMB_KIND.POD_BOMB:
                tmpSprite.sprite = podSprite;
                break;

            case GameDefine.BOMB_KIND.MOVE_BOMB:
                tmpSprite.sprite = normalSprite;
                break;

            default:
                Debug.Log("未設定のボムの種類です");
                tmpSprite.sprite = normalSprite;
                break;
        }
    }

    /// <summary>
    /// 普通にタップした時に爆発する(玉を探して壊す)
    /// </summary>
    /// <returns></returns>
    private IEnumerator OnMouseUpAsButton()
    {
        
		// ゲームが動けないフラグとか
		if(moveFlg || scGameBlackBoard.cantSelectBall || scGameBlackBoard.whileRodRush) {
			// Blocked while dragging, while ball selection is disabled, or during a rod rush; the
			// bomb then stays.
			yield break;
		}
            
        // 爆発の判定
        foreach (Transform tmpTransform in gmBallContainer.transform)
        {
            BallScript tmpScBall = tmpTransform.gameObject.GetComponent<BallScript>();

            // 取れなかったらnull
            if (null == tmpScBall) {
                continue;
            }
            
            // 爆発範囲外の玉は消さない
            if (GameDefine.RAINBOWBALL_DISTANCE[(int)bombKind] <= Vector2.Distance(tmpTransform.position, transform.position)) {
                continue;
            }
           
            // ボールの消滅処理に入る玉は消さない
            if (tmpScBall.IsDestroying()) {
                continue;
            }
            
            // Only objects tagged "Ball" are added, and each one is flagged as caught in a bomb.
            if (tmpTransform.CompareTag("Ball")) {
				tmpTransform.GetComponent<BallScript>().isInBomb = true;
                trDeleteBalls[ballCounter] = tmpTransform;
                ++ballCounter;
            }
        }

        // 消せる玉を連鎖で消す
        if (ballCounter > 0)
        {
			Transform trNewConnectLine = Instantiate(scGameMaster.GetChainAnimation());
			// The whole 200-slot array goes to the chain animation, with the bomb delete method.
			trNewConnectLine.GetComponent<ChainAnimationScript>().SetTransform(trDeleteBalls, 0f, GameDefine.DELETE_METHOD.BOMB);
			trNewConnectLine.parent = gmAnimationStocker.transform;
            gmAnimationStocker.GetComponent<AnimationStocker>().AddAnimation(trNewConnectLine.gameObject);
        }

        // The bomb is removed even when no ball was in range.
        Destroy(gameObject);
    }

    /// <summary>
    /// 動かせる爆弾だった時だけホールドして動ける
    /// </summary>
    private void OnMouseDown()
    {
        if (bombKind == GameDefine.BOMB_KIND.MOVE_BOMB
            && alreadyMoveFlg == false)
        {
            moveFlg = true;
            transform.GetComponent<Collider2D>().isTrigger = true;
        }
    }
}
