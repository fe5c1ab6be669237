/*
 * Controls one ball on the board: its kind, its attribute, a five-value selection state that picks
 * which of four child sprites is shown and how it is tinted, and its removal. Selection code calls
 * SelectBall, SelectedBall and ResetBall. Neighbour marking runs in two passes: SetSelectableJudge
 * floods through same-kind balls within BALL_DISTANCE and sets judgeSelectable, then
 * DoSelectableJudge on each ball turns flagged balls SELECTABLE. Removal runs SetDestroy, then the
 * DestroyAnimation coroutine, then DestroyBall. Releasing the mouse button returns every ball that
 * is not being destroyed to the default look.
 */
using UnityEngine;
using System.Collections;

public class BallScript : MonoBehaviour
{
    [SerializeField]
    GameDefine.BALL_KIND         kind;
    [SerializeField]
    ConstDBValue.ATTRIBUTION_NAME_ID element;//敵属性

    public ParticleSystem deleteParticle;

    /// <summary>
    /// Each state pairs with a displaySpriteNum: DEFAULT 0, NOW_SELECT 1, SELECTED 2, SELECTABLE 3.
    /// DESTROYING also shows sprite 2, tinted grey.
    /// </summary>
    enum SELECT_STATE
    {
        [EnumLabel("平常")]DEFAULT,
        [EnumLabel("選択中")] NOW_SELECT,
        [EnumLabel("選択済み")] SELECTED,
        [EnumLabel("選択可能")] SELECTABLE,
        [EnumLabel("消去中")] DESTROYING,
    }

    /// <summary>
    /// Update, ResetBall, ResetSelectable and DoSelectableJudge all leave a DESTROYING ball
    /// unchanged.
    /// </summary>
    SELECT_STATE		nowState;
    static readonly Color	NORMAL_COLOR	 = new Color(1.0f, 1.0f, 1.0f, 1.00f);
    static readonly Color	DESTROYING_COLOR = new Color(0.6f, 0.6f, 0.6f, 1.0f);

    bool	isBig;

    [SerializeField]
    bool    displayDebug;

    /// <summary>
    /// Slots 0 to 3 hold the sprites for default, now-selecting, selected or destroying, and
    /// selectable. ChangeSprite indexes this array with displaySpriteNum, so all four slots must be
    /// filled through SetMyChildren before the first ChangeSprite.
    /// </summary>
    public Transform[]   childSprite =	new Transform[4];
    int			displaySpriteNum;

    /// <summary>
    /// Picks the scale from isBig, so a ChangeBigFish call made before Start keeps the big size. It
    /// then looks up the scene objects by name; SetDestroy, AddSpecialGauge, DestroyAnimation and
    /// SetSelectableJudge all depend on these lookups.
    /// </summary>
    void Start()
    {
        if (!isBig)
        {
            transform.localScale = Vector3.one * GameDefine.BALL_SIZE;
        }
        else
        {
            transform.localScale = Vector3.one * GameDefine.BALL_BIG_SIZE;
        }

        scGameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
        if (null == scGameMaster)
        {
            Debug.LogError("BallScript : GameMasterが見つかりません");
        }

        scServerDataShareData = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();
     

        scGameBlackBoard = GameObject.Find("BlackBoard").GetComponent<GameBlackBoard>();
        if (null == scGameBlackBoard)
        {
            Debug.LogError("Ball : GameBlackBoardが見つかりません");
        }


        CircleCollider2D col = GetComponent<CircleCollider2D>();

        scGameStreamMaster = GameObject.Find("GameMaster").GetComponent<GameStreamMaster>();
        if (null == scGameStreamMaster)
        {
            Debug.LogError("Ball : GameStreamMasterが見つかりません");
        }

        col.radius = GameDefine.COLLIDER_RADIUS_DEFAULT;

        gmParticleContainer = GameObject.Find("ParticleContainer");

        trBallContainer = GameObject.Find("BallContainer").transform;

        displaySpriteNum = 0;
    }

    /// <summary>
    /// ボールの情報をセットする
    /// </summary>
    /// <param name="ballKind">ボールの種類</param>
    public void SetBallInfo(GameDefine.BALL_KIND ballKind, ConstDBValue.ATTRIBUTION_NAME_ID myElement, int score)
    {
        kind = ballKind;
        element = myElement;
    }
    
    GameMaster		scGameMaster;
    GameStreamMaster scGameStreamMaster;
    GameBlackBoard scGameBlackBoard;
    ServerDataShareData scServerDataShareData;

    void Update()
    {
        // Every ball polls this each frame, so one button release clears the selection look on all
        // balls that are not being destroyed in the same frame.
        if (Input.GetMouseButtonUp(0))
        {
            if (nowState != SELECT_STATE.DESTROYING)
            {
                displaySpriteNum = 0;
                ChangeSprite(NORMAL_COLOR);
                nowState = SELECT_STATE.DEFAULT;
            }
        }
    }

    /// <summary>
    /// ボールを選択された状態にする
    /// </summary>
    public void SelectedBall()
    {
        if (displayDebug)
        {
            Debug.Log("選択済みになりました");
        }
        displaySpriteNum = 2;
        nowState = SELECT_STATE.SELECTED;
        ChangeSprite(NORMAL_COLOR);
    }

    /// <summary>
    /// ボールを選択中の状態にする
    /// </summary>
    public void SelectBall()
    {
        if (displayDebug)
        {
            Debug.Log("現在選択中になりました");
        }
        displaySpriteNum = 1;
        nowState = SELECT_STATE.NOW_SELECT;
        ChangeSprite(NORMAL_COLOR);
        // Runs alongside the state change; the pulse only scales the children and leaves state and
        // colour alone.
        StartCoroutine(SelectAnimation());
    }

    /// <summary>
    /// ボールを通常状態にする
    /// </summary>
    public void ResetBall()
    {
        if (displayDebug)
        {
            Debug.Log("状態をリセットします");
        }

        // A SELECTABLE ball keeps its state and shows sprite 3 again. A DESTROYING ball is left
        // untouched. Every other state falls back to DEFAULT.
        if (nowState == SELECT_STATE.DESTROYING)
        {
            if (displayDebug)
            {
                Debug.Log("    消去するボールなので判定を終了します");
            }
        }
        else if (nowState == SELECT_STATE.SELECTABLE)
        {
            if (displayDebug)
            {
                Debug.Log("    選択可能範囲内のため、選択可能状態にします。");
            }
            displaySpriteNum = 3;
            ChangeSprite(NORMAL_COLOR);
        }
        else
        {
            if (displayDebug)
            {
                Debug.Log("    通常状態にします");
            }
            displaySpriteNum = 0;
            nowState = SELECT_STATE.DEFAULT;
            ChangeSprite(NORMAL_COLOR);
        }
    }

    /// <summary>
    /// ボールを削除する
    /// </summary>
    public void DestroyBall()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 表示させる画像を指定する
    /// </summary>
    public void SetMyChildren(Transform[] trChildren)
    {
        for (int i = 0; i < 4; ++i)
        {
            childSprite[i] = trChildren[i];
        }
    }

    /// <summary>
    /// ボールを消去中の状態にする
    /// </summary>
    public void SetDestroy()
    {
        // The state is set first, so the mouse-up handler in Update no longer repaints this ball.
        nowState = SELECT_STATE.DESTROYING;
        // 消去準備中
        displaySpriteNum = 2;
        ChangeSprite(DESTROYING_COLOR);
		
		//消したボールの属性によって撃破数を足す
        for (int i = 0; i < scServerDataShareData.fishList.Count; i++)
        {
            // The kill count goes to the first fishList entry whose fish_attribution equals this
            // ball's element, at the same index in deleteCount. If no entry matches, nothing is
            // counted.
            if ((int)element == scServerDataShareData.fishList[i].fish_attribution)
            {
                scGameBlackBoard.deleteCount[i]++;
                break;
            }
        }

        AddSpecialGauge();
    }

    /// <summary>
    /// GutsShotとRodRush用のゲージを加算する
    /// </summary>
    public void AddSpecialGauge()
    {
        // The two checks are independent, so a ball matching both the equipped attribute and the
        // character attribute feeds both gauges. ChainAnimationScript also calls this directly for
        // balls swept up by a blast.
        if (scServerDataShareData.playerData.user_equip_attribution == (int)element)
        {
            scGameMaster.AddRodRushGuage();
        }

        if (scGameBlackBoard.charaAttribution == (int)element)
        {
            scGameMaster.AddGutsShotGauge();
        }
    }


    GameObject	gmParticleContainer;
    /// <summary>
    /// 削除状態時のアニメーションを実行する
    /// </summary>
    public IEnumerator DestroyAnimation(float animationTime)
    {
        float	alpha	= 1.0f;
        float	time	= 0.0f;

        // パーティクル生成
        ParticleSystem newParticle = Instantiate(deleteParticle);
        newParticle.transform.parent = gmParticleContainer.transform;
        newParticle.transform.position = new Vector3(transform.position.x, transform.position.y, -0.5f);

        scGameStreamMaster.FeverCount();

        while (time < animationTime && !isInBomb)
        {
            alpha = Mathf.Lerp(1.0f, 0.0f, time / animationTime);

            ChangeSprite(new Color(0.6f, 0.6f, 0.6f, alpha));

            // フレーム時間の加算
            time += Time.deltaTime;
            yield return null;
        }

        alpha = 0.0f;
        ChangeSprite(new Color(0.6f, 0.6f, 0.6f, 0.0f));

        yield return null;
    }



    // 隣接性チェック中かどうか
    public bool judgeSelectable = false;

    /// <summary>
    /// 選択可能状態を一時リセットする
    /// </summary>
    public void ResetSelectableJudge()
    {
        judgeSelectable = false;
    }

    /// <summary>
    /// 選択時に、他選択可能なボールを探す
    /// </summary>
    /// <param name="ballKind">種類</param>
    public void SetSelectableJudge(GameDefine.BALL_KIND ballKind)
    {
        // Recursive flood fill. The ball flags itself first, then scans every child of
        // BallContainer within BALL_DISTANCE and recurses into each unflagged neighbour of the
        // given kind that is neither SELECTED nor DESTROYING. For example, with A–B and B–C in
        // range but A–C out of range, a call on A still reaches C through B. Recursion depth grows
        // with the length of the connected group.
        judgeSelectable = true;

        foreach (Transform target in trBallContainer)
        {
            // 有効距離をチェックする
            if (Vector2.Distance(target.position, transform.position) > GameDefine.BALL_DISTANCE)
            {
                continue;
            }
            else
            {
                BallScript sc = target.GetComponent<BallScript>();

                if (null == sc)
                {
                    continue;
                }

                if (sc.kind == ballKind)
                {
                    if( sc.judgeSelectable == false
                        && sc.nowState != SELECT_STATE.SELECTED
                        && sc.nowState != SELECT_STATE.DESTROYING)
                    {
                        sc.SetSelectableJudge(ballKind);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 選択可能ボールのチェック処理
    /// </summary>
    public void DoSelectableJudge()
    {
        // The second pass also skips NOW_SELECT, so the ball being selected keeps sprite 1.
        if (judgeSelectable)
        {
            if (  nowState != SELECT_STATE.SELECTED
                && nowState != SELECT_STATE.DESTROYING
                && nowState != SELECT_STATE.NOW_SELECT)
            {
                displaySpriteNum = 3;
                ChangeSprite(NORMAL_COLOR);
                nowState = SELECT_STATE.SELECTABLE;
            }
        }
    }

    /// <summary>
    /// 選択可能ボールのリセット
    /// </summary>
    public void ResetSelectable()
    {
        if (displayDebug)
        {
            Debug.Log("選択可能状態をリセットします");
        }

        // The early return also leaves childNum unchanged for destroying balls.
        if (nowState == SELECT_STATE.DESTROYING)
        {
            return;
        }
        else
        {
            if (displayDebug)
            {
                Debug.Log("    リセットしました");
            }
            displaySpriteNum = 0;
            ChangeSprite(NORMAL_COLOR);
            nowState = SELECT_STATE.DEFAULT;
        }

        childNum = 0;
    }

    /// <summary>
    /// ボールサイズを大きくし、大ボールに変更する
    /// </summary>
    public void ChangeBigFish()
    {
        // ChainAnimationScript reads this flag through getBig and counts each big ball as 4 extra
        // toward the chain total.
        transform.localScale = Vector3.one * GameDefine.BALL_BIG_SIZE;
        isBig = true;
    }

    public bool getBig()
    {
        return isBig;
    }

    Transform trBallContainer;

    public int childNum;

    /// <summary>
    /// 表示中の画像を別の色にする
    /// </summary>
    /// <param name="col">掛け合わせる色</param>
    public void ChangeSprite(Color col)
    {
        if (null == this.gameObject)
        {
            return;
        }

        // Hides every child except the one named CollideJudge, so only one sprite is visible
        // afterwards.
        foreach (Transform child in transform)
        {
            if( child.name != "CollideJudge")
            {
                child.gameObject.SetActive(false);
            }
        }

        // Throws if displaySpriteNum points at an empty childSprite slot. The chosen sprite is
        // reparented to this ball, and its local transform is reset before it is shown.
        Transform chTarget = childSprite[displaySpriteNum];

        chTarget.gameObject.SetActive(true);
        chTarget.parent                 = transform;
        chTarget.localPosition          = Vector3.zero;
        if (displaySpriteNum == 1)
        {
            // Sprite 1 is offset to z -0.1.
            chTarget.localPosition      = new Vector3(0, 0, -0.1f);
        }
        chTarget.localScale             = Vector3.one * GameDefine.BALL_SPRITE_SIZE;
        chTarget.localEulerAngles       = Vector3.zero;
        // Sets the colour on this renderer's own material instance.
        chTarget.GetComponent<Renderer>().material.color = col;
    }

    /// <summary>
    /// 選択中アニメーション
    /// </summary>
    /// <returns></returns>
    IEnumerator SelectAnimation()
    {
        float baseSize	= GameDefine.BALL_SPRITE_SIZE;
        float tempSize	= 0.0f;
        float time		= 0.0f;
        float limitTime	= 0.5f;
        float rad		= 0.0f;

        while (time < limitTime)
        {
            // The angle goes from 0 to 540 degrees over 0.5 s, giving one and a half sine cycles
            // of ±20% scale. For example, at 0.125 s the angle is 135°, so the scale is about 1.14
            // × base.
            rad = Mathf.Lerp(0, 540.0f, time / limitTime);
            tempSize = baseSize + baseSize * 0.2f * Mathf.Sin(rad * Mathf.Deg2Rad);

            // Scales all children, including CollideJudge.
            foreach (Transform child in transform)
            {
                child.localScale = Vector3.one * tempSize;
            }

            time += Time.deltaTime;
            yield return null;
        }

        // Restores every child to the base size so the pulse leaves no leftover scale.
        foreach (Transform child in transform)
        {
            child.localScale = Vector3.one * baseSize;
        }
    }

    /// <summary>
    /// ボールの種類を返す
    /// </summary>
    /// <returns>種類</returns>
    public GameDefine.BALL_KIND GetKind()
    {
        return kind;
    }

    public int GetKindInd()
    {
        return (int)kind;
    }
    /// <summary>
    /// ボールの属性を返す
    /// </summary>
    /// <returns>属性</returns>
    public ConstDBValue.ATTRIBUTION_NAME_ID GetElement()
    {
        return element;
    }

    /// <summary>
    /// 消去中の状態かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsDestroying()
    {
        if (nowState == SELECT_STATE.DESTROYING)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 選択済みの状態かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsSelected()
    {
        // Both the ball under the cursor and balls already in the chain count as selected.
        if (nowState == SELECT_STATE.SELECTED
            || nowState == SELECT_STATE.NOW_SELECT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 子要素に画像を割当てる
    /// </summary>
    /// <param name="index">割当てる子供のインデックス</param>
    /// <param name="image">割当てる子供の画像</param>
    public void SetChildSprites(int index, Sprite image)
    {
        try
        {
            // Any exception, such as an index outside 0 to 3 or an empty slot, is caught and
            // logged.
            SpriteRenderer spriteRenderer = childSprite[index].GetComponent<SpriteRenderer>();

            if (null != spriteRenderer)
            {
                spriteRenderer.sprite = image;
                // Alpha falls by 0.25 per index: index 0 gives 1.0, index 3 gives 0.25.
                spriteRenderer.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f - (0.25f * index));
            }
        }
        catch
        {
            Debug.LogError("画像設定中にエラー発生");
        }
    }

    /// <summary>
    /// Checked every frame by DestroyAnimation; setting it to true cuts the fade short.
    /// </summary>
    public bool isInBomb;
}
