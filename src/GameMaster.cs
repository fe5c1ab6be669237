/*
 * Runs the ball-chaining play of a stage. Start resolves scene objects, applies stage settings for
 * stage numbers 46 to 48 and zeroes the shared blackboard state. Update then turns each frame's
 * pointer input into a chain of same-kind balls: a press picks a first ball, and dragging adds
 * nearby matching balls or steps back from the last one. Release, or a blocking special move,
 * hands the chain to DeleteJudge, which either plays a chain animation or destroys the balls and
 * then clears the selection. trSelectedBallList and selectedBallsNum hold the chain between frames
 * and are kept in step, while other scripts refresh the labels through ChangeScores and feed skill
 * gauges through the public Add methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Score, flags and counters are kept in the inherited scGameBlackBoard rather than in fields here,
/// so scripts reaching it through GetGameBlackBoard see the same values this class reads and
/// resets.
/// </summary>
public class GameMaster : BaseScene
{
    //ChainAnimationPrefab
    [SerializeField]
    private Transform
        trLineEffect = null,
        trChainAnimation = null;

    //各Textオブジェクトの格納
    [SerializeField]
    private Transform
        trScore = null,
        trCP = null,
        trFever =null,
        trFeverHedder =null,
        trChain =null,
        trChainHedder =null;

    /// <summary>
    /// Text components taken from the matching Transforms in Start; each stays null if its
    /// Transform is unset or has no Text.
    /// </summary>
    private Text
        txScore = null,
        txCP = null,
        txFever = null;

    //エフェクト用オブジェクトの格納（仮）
    [SerializeField]
    Transform
        trParticlSystem = null;

    //エフェクト格納用
    private Transform trBallContainer;

    //エフェクト格納用
    private GameObject gmAnimationStocker;

    //ボールオブジェクト制御スクリプトの格納
    AnimationStocker scAnimationStocker;
    
    //操作用

    //選ばれたボールをまとめておく
    List<Transform> trSelectedBallList = new List<Transform>();
    //選ばれたボールの数
    private int selectedBallsNum;
    //選ばれたボールの種類を保存
    GameDefine.BALL_KIND selectedBallKind;

    /// <summary>
    /// World-space pointer position from GetTouchPosition; it is also the fallback when no usable
    /// touch exists, so it keeps the last known position between frames.
    /// </summary>
    private Vector3 tapPosition;

    //選ばれたボールの保存用
    private Transform nowSelected;

    //タポンを押してもボールが選択されないようにするフラグ
    private bool canTouch = true;

    //床のオブジェクト格納用
    Transform trFloor;

    //ロッドラッシュ関連
    GameRodRush scGameRodRush;

    //覚悟のシュート関連
    GameGutsShot scGameGutsShot;

    //表情を管理するスクリプト
    hanakoFaceSystem hanakoFace;

    /// <summary>
    /// Provides stageNumber, which Start reads to pick the stage settings.
    /// </summary>
    fadeScript fadeScript;

    //操作に使うタッチのFingerId
    private int TouchId;

    /// <summary>
    /// Runs the lookups first, because the stage switch needs fadeScript and ChangeScores needs the
    /// Text components resolved.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        gmAnimationStocker = GameObject.Find("AnimationStocker");
        if (null == gmAnimationStocker)
        {
            Debug.LogError("GameMaster: AnimationStockerオブジェクトが見つかりません");
        }
        scAnimationStocker = gmAnimationStocker.GetComponent<AnimationStocker>();
        if (null==scAnimationStocker)
        {
            Debug.LogError("GameMaster: AnimationStocker.csが見つかりません");
        }
        trBallContainer = GameObject.Find("BallContainer").transform;
        if(null==trBallContainer)
        {
            Debug.LogError("GameMaster: BallContainerオブジェクトが見つかりません");
        }
        trFloor = GameObject.Find("floorB").transform;
        if(null==trFloor)
        {
            Debug.LogError("GameMaster ; floorBオブジェクトが見つかりません");
        }

        // GetComponent searches only this GameObject, so GameRodRush and GameGutsShot must sit on
        // the same object as this component.
        scGameRodRush = GetComponent<GameRodRush>();
        if(null==scGameRodRush)
        {
            Debug.LogError("GameMaster : GameRodRushスクリプトが見つかりません");
        }

        scGameGutsShot = GetComponent<GameGutsShot>();
        if (null == scGameGutsShot)
        {
            Debug.LogError("GameMaster : GameGutsShotスクリプトが見つかりません");
        };

        //スコアオブジェクトの格納
        if(null==trScore)
        {
            Debug.LogError("GameMaster : スコア表示用オブジェクトが設定されていません");
        }
        else
        {
            txScore = trScore.GetComponent<Text>();
            if(null==txScore)
            {
                Debug.LogError("GameMaster : ScoreオブジェクトにTextがアタッチされていません");
            }
        }

        //CPオブジェクトの格納
        if(null==trCP)
        {
            Debug.LogError("GameMaster : CP表示用オブジェクトが設定されていません");
        }
        else
        {
            txCP = trCP.GetComponent<Text>();
            if(null==txCP)
            {
                Debug.LogError("GameMaster : CPオブジェクトにTextがアタッチされていません");
            }
        }
        //FEVERスコアオブジェクトの格納
        if (null == trFever)
        {
            Debug.LogError("GameMaster : Fever表示用オブジェクトが設定されていません");
        }
        else
        {
            txFever = trFever.GetComponent<Text>();
            if (null == txFever)
            {
                Debug.LogError("GameMaster : FeverオブジェクトにTextがアタッチされていません");
            }
        }
        //FEVERスコアのヘッダーオブジェクトの格納
        if (null == trFeverHedder)
        {
            Debug.LogError("GameMaster : FeverHedder表示用オブジェクトが設定されていません");
        }
        // Face changes use plain numbers: 3 whenever a ball joins the chain and 7 after the gale
        // catch.
        hanakoFace = GameObject.Find("face").GetComponent<hanakoFaceSystem>();
        fadeScript = GameObject.Find("FadeManager").GetComponent<fadeScript>();


        selectedBallsNum = 0;

        // The fever label starts at +0pt; ChangeScores writes it only while feverTime is true,
        // which is false for the call below.
        txFever.text = "+0pt";

        // Higher stages use more ball kinds, a larger target score and a smaller FEVER_NUM. Any
        // other stage number falls through and leaves those GameDefine values as they already are.
        switch (fadeScript.stageNumber)
        {
            case 46: GameDefine.BALL_VARIETY = 3;
                     GameDefine.TARGET_SCORE = 100000;
                     GameDefine.FEVER_NUM = 100;
                break;
            case 47: GameDefine.BALL_VARIETY = 4;
                     GameDefine.TARGET_SCORE = 150000;
                     GameDefine.FEVER_NUM = 65;
                break;
            case 48: GameDefine.BALL_VARIETY = 5;
                     GameDefine.TARGET_SCORE = 175000;
                     GameDefine.FEVER_NUM = 40;
                break;
        }

        // When item slot 3 is set, the board uses one ball kind fewer than the stage defines. For
        // example, stage 47 then plays with 3 kinds instead of 4.
        if (scGameBlackBoard.itemFlg[3] == true)
        {
            scGameBlackBoard.ballVariety = GameDefine.BALL_VARIETY - 1;
        }
        else
        {
            scGameBlackBoard.ballVariety = GameDefine.BALL_VARIETY;
        }

        //初期化
        scGameBlackBoard.gameScore = 0;
        scGameBlackBoard.cpBonus = 0;
        scGameBlackBoard.chainNum = 0;
        scGameBlackBoard.comboCount = 0;
        scGameBlackBoard.beforeComboCount = 0;
        for(int i = 0; i < scGameBlackBoard.deleteCount.Length; i++) { scGameBlackBoard.deleteCount[i] = 0; }
        scGameBlackBoard.cpBonus = 0;
        scGameBlackBoard.deleteBallsNum = 0;
        scGameBlackBoard.gameScore = 0;
        // Fever, timer, rod rush and special-mode flags all start off, so no mode carries over
        // from earlier play.
        scGameBlackBoard.feverGuageNum = 0;
        scGameBlackBoard.feverTime = false;
        scGameBlackBoard.feverTimerFlag = false;
        scGameBlackBoard.timerFlag = false;
        scGameBlackBoard.whileRodRush = false;
        scGameBlackBoard.typeLimitedFlag = false;
        scGameBlackBoard.spFeverFlg = false;
        scGameBlackBoard.barrageFlg = false;
        scGameBlackBoard.blastFlg = false;
        scGameBlackBoard.cpWeight = 1;
        scGameBlackBoard.usePauseTimeFlag = false;

        // These arrays replace the ones zeroed by the loop above, so the counters used from here
        // on are fresh seven-slot arrays, all zero.
        scGameBlackBoard.deleteCount = new int[7];
        scGameBlackBoard.afterFeverDeleteCount = new int[7];

        // feverTime was just reset, so this writes only the zeroed main score and CP.
        ChangeScores();

        // The fever and chain labels stay hidden until other code turns them on. trFeverHedder,
        // trChain and trChainHedder must be assigned and carry Text for these calls to work.
        txFever.enabled=false;
        trFeverHedder.GetComponent<Text>().enabled = false;
        trChain.GetComponent<Text>().enabled = false;
        trChainHedder.GetComponent<Text>().enabled = false;

        //各技でマスターデーターを読み込み
        SetMasterData();
    }
	
	// Update is called once per frame
	void Update ()
    {
        //ボール選択禁止状態のときは後処理だけする
        if ((true == scGameBlackBoard.cantSelectBall)|| (true == scGameBlackBoard.whileRodRush))
        {
            // While selection is blocked, a chain left over from before the block is finalized
            // once rather than kept pending. With nothing selected, the frame does nothing.
            if(0<selectedBallsNum)
            {
                DeleteJudge();
            }
        }
        else
        {
            //ボールのタップ処理判定
            if(Input.GetMouseButton(0)&&canTouch)
            {
                //ボールに少しかぶっている場合も操作させたいので、CollideJudgeのコライダーを流用
                tapPosition = GetTouchPosition();
                Collider2D hit = Physics2D.OverlapPoint((Vector2)tapPosition);
                if (null != hit)
                {
                    nowSelected = hit.transform;
                }
                else
                {
                    nowSelected = null;
                }
                if (null != nowSelected)
                {
                    //コライダーに当たった場合は親のボールを対象にする
                    if (nowSelected.CompareTag("BallCollider"))
                    {
                        nowSelected = hit.transform.parent;
                    }
                    BallScript ballScr = nowSelected.GetComponent<BallScript>();
                    // Any early return in this branch also skips the release check further down
                    // for this frame.
                    if (!nowSelected.CompareTag("Ball")  || null == ballScr || true == ballScr.IsDestroying())
                    {
                        //Ballじゃない場合は、暫定ボールすら選択しない
                        return;
                    }
                    else
                    {
                        //何もボール選択されていなかったら選ばれたボール格納

                        if (0 == selectedBallsNum)
                        {
                            // The first ball touched in a gesture starts the chain, whatever its
                            // kind.
                            RegisterBallInfo(nowSelected);
                        }
                        //Try~Catchの中はこんな形にならざるを得ない
                        else
                        {
                            try
                            {
                                // The index is the touched ball's place in the chain, or -1 if it
                                // is absent. Below, -1 means a new link, the last index means no
                                // change, and the second-to-last index means stepping back.
                                int sameBallNum = trSelectedBallList.FindIndex(x => x == nowSelected);
                                //タッチされたボールのボールの種類が違う場合、既に登録されている場合は何もしない
                                if (ballScr.GetKind() != selectedBallKind || sameBallNum == selectedBallsNum - 1)
                                {
                                    return;
                                }
                                else if (0 > sameBallNum)
                                {
                                    //指の位置(tapPosition)と各ボールまでの角度を計算し
                                    //一番小さい角度のものを採用する
                                    if (0 < selectedBallsNum)
                                    {
                                        // This may replace nowSelected with the nearest same-kind
                                        // ball in the finger's direction, so a drag passing
                                        // between balls still links the intended one. The two
                                        // checks after it apply to whichever ball ends up chosen.
                                        FindConnectableBall2();
                                    }
                                    // A link is allowed only when the new ball lies within
                                    // BALL_DISTANCE of the last chained ball, measured centre to
                                    // centre.
                                    if (GameDefine.BALL_DISTANCE < Vector2.Distance(nowSelected.position, trSelectedBallList[selectedBallsNum - 1].position))
                                    {
                                        return;
                                    }
                                    // The kind check at the top applied to the touched ball only,
                                    // so the possibly substituted ball is compared again here.
                                    if (trSelectedBallList[selectedBallsNum - 1].GetComponent<BallScript>().GetKind() != nowSelected.GetComponent<BallScript>().GetKind())
                                    {
                                        return;
                                    }
                                    AddBallInfo(nowSelected);
                                }
                                else if (sameBallNum == selectedBallsNum - 2)
                                {
                                    // This repeats the index check against the list count, which
                                    // equals selectedBallsNum while the two stay in step.
                                    if (trSelectedBallList.Count - 2 == trSelectedBallList.FindIndex(x => x == nowSelected))
                                    {
                                        //入れ違い処理
                                        ResetSelectedBalls(trSelectedBallList.FindIndex(x => x == nowSelected));
                                        // With chain [A, B, C] and a touch on B,
                                        // ResetSelectedBalls(1) releases C and B and sets the
                                        // count to 1. B is then re-added and reselected, leaving
                                        // [A, B] with a count of 2.
                                        trSelectedBallList.Add(nowSelected);
                                        PlaySE(AudioDefine.SE_KIND.GAME_BALLTAP);
                                        hanakoFace.faceChange(3);
                                        ApplySelect(nowSelected);
                                        selectedBallsNum++;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // Touching a ball further back in the chain does nothing; only
                                    // one step back is allowed per touch.
                                    return;
                                }
                            }
                            catch
                            {
                                // Any exception while extending the chain ends the gesture. A
                                // non-empty chain is finalized through DeleteJudge as if the
                                // finger had been lifted.
                                if (0 < selectedBallsNum)
                                {
                                    DeleteJudge();
                                }
                                return;
                            }
                        }
                    }
                }
                else
                {
                    //タップされていないときは何もしない
                }
            }

            //ボタンを放した時の判定
            if (Input.GetMouseButtonUp(0))
            {
                // Release runs DeleteJudge even without a chain, and it decides whether anything
                // is removed or only reset.
                DeleteJudge();
            }
        }
    }

    //タップを離した時の判定に使われる関数
    private void DeleteJudge()
    {
        // 弾幕モードの場合1つ以上で消滅
        if (false == scGameBlackBoard.barrageFlg && GameDefine.LEAST_DELETE_BALL > selectedBallsNum)
        {
            // A chain that is too short is released ball by ball instead of deleted. Outside
            // barrage mode, the minimum is GameDefine.LEAST_DELETE_BALL.
            ResetSelectedBalls(0);
        }
        else if (true == scGameBlackBoard.barrageFlg && 0 >= selectedBallsNum)
        {
            // In barrage mode a chain of one or more balls counts, so only an empty chain is
            // reset.
            ResetSelectedBalls(0);
        }
        else
        {
            //アニメーション開始
            if (null != trChainAnimation)
            {
                 // The chain goes to a new animation instance together with CHAIN_WAIT and a
                 // delete method: BLAST when blastFlg is set, COMMON otherwise. This branch does
                 // not destroy the balls itself.
                 Transform chainAnimation = Instantiate(trChainAnimation);

                if (false == scGameBlackBoard.blastFlg)
                {
                    chainAnimation.GetComponent<ChainAnimationScript>().SetTransform(trSelectedBallList, GameDefine.CHAIN_WAIT, GameDefine.DELETE_METHOD.COMMON);
                }
                else
                {
                    chainAnimation.GetComponent<ChainAnimationScript>().SetTransform(trSelectedBallList, GameDefine.CHAIN_WAIT, GameDefine.DELETE_METHOD.BLAST);
                }

                    // The instance is parented under AnimationStocker and queued there.
                    // PlayDestroyAnimation runs as a coroutine owned by this component, so it
                    // stops if this object is deactivated or destroyed.
                    chainAnimation.parent = gmAnimationStocker.transform;
                    scAnimationStocker.AddAnimation(chainAnimation.gameObject);
                    StartCoroutine(scAnimationStocker.PlayDestroyAnimation());
            }
            else
            {
                // Without a chain animation prefab, the chained balls are destroyed at once.
                foreach (Transform trBall in trSelectedBallList)
                {
                    Destroy(trBall.gameObject);
                }
            }


            //きちっと初期化する
            trSelectedBallList.Clear();
        }
        // The count goes to zero on every path, so the next press starts a new chain.
        selectedBallsNum = 0;
    }

    //全選択解除
    private void ResetSelectedBalls(int num)
    {
        // The loop walks from the end down to index num, so RemoveAt never shifts an entry still
        // to be visited. Entries at num and above are sent ResetBall and dropped; num 0 clears the
        // whole chain. Null entries are skipped and stay in the list.
        for(int i=trSelectedBallList.Count-1;i>=num;i--)
        {
            if(null!=trSelectedBallList[i])
            {
                trSelectedBallList[i].SendMessage("ResetBall");
                trSelectedBallList.RemoveAt(i);
            }
        }
        // The count becomes num, the number of entries kept below that index.
        selectedBallsNum=num;
    }

    /// <summary>
    /// This is the raycast form of the link search. It looks along the line from the last chained
    /// ball toward the finger and takes the first BallCollider it meets as nowSelected.
    /// </summary>
    private void FindConnectableBall()
    {
        Transform lastSelected = trSelectedBallList[selectedBallsNum - 1];
        float dis = Vector2.Distance(lastSelected.position, tapPosition);
        // A tap inside the last ball's own collider radius leaves nowSelected unchanged.
        if (dis <= lastSelected.GetComponent<CircleCollider2D>().radius)
        {
            //ballのコライダー範囲内にあるのでタッチしたボール = 接続可能なボールとして除外
            return;
        }

        //前のボールからタッチポイントへの位置ベクトルの作成と正規化
        Vector3 dirVec = tapPosition - lastSelected.position;
        // z is zeroed before normalizing, so the depth part of the world tap point does not
        // shorten the in-plane direction.
        dirVec.z = 0.0f;
        dirVec = dirVec.normalized;

        //レイ始点の作成
        float r = lastSelected.Find("CollideJudge").GetComponent<CircleCollider2D>().radius;
        // The ray starts 1.5 radii out from the last ball's centre, beyond its own CollideJudge
        // collider, and runs 2 radii further, covering 1.5r to 3.5r.
        Vector3 rayOrg = lastSelected.position + dirVec * r * 1.5f;

        //レイキャスト
        int layerMask = (1 << LayerMask.NameToLayer("BallCollider"));
        RaycastHit2D hit = Physics2D.Raycast(rayOrg, dirVec, r * 2.0f , layerMask);
        if (null != hit.transform)
        {
            // nowSelected becomes the hit collider's Transform itself, not its parent ball.
            nowSelected = hit.transform;
        }
        return;
    }

    /// <summary>
    /// Starts a new chain from one ball. The kind is stored before ApplySelect because ApplySelect
    /// passes selectedBallKind to every ball.
    /// </summary>
    private void RegisterBallInfo(Transform ballInfo)//選択した瞬間の処理
    {
        if (!ballInfo.CompareTag("Ball"))
        {
            Debug.LogError("ボール以外に対してボール用の処理が行われています.");
            return;
        }
        BallScript ballScr = ballInfo.GetComponent<BallScript>();

        PlaySE(AudioDefine.SE_KIND.GAME_BALLTAP);
        hanakoFace.faceChange(3);
        selectedBallKind = ballScr.GetKind();
        // Clear drops any leftover entries, so both the list and selectedBallsNum start at one.
        trSelectedBallList.Clear() ;
        trSelectedBallList.Add(ballInfo);

        ApplySelect(ballInfo);

        selectedBallsNum = 1;
        //選択したボールから線エフェクトを伸ばす(自分に対してもやってるけどどうせ1フレームで複製されて消されます)
        Transform lineEffect = Instantiate(trLineEffect);
        lineEffect.GetComponent<LineEffectScript>().SetTransform(trSelectedBallList[selectedBallsNum - 1], trSelectedBallList[selectedBallsNum - 1]);
    }

    /// <summary>
    /// Appends a ball that Update has already checked for kind and distance.
    /// </summary>
    private void AddBallInfo(Transform ballInfo)//追加で選択した時の処理
    {
        if (!ballInfo.CompareTag("Ball"))
        {
            Debug.LogError("ボール以外に対してボール用の処理が行われています.");
            return;
        }

        PlaySE(AudioDefine.SE_KIND.GAME_BALLTAP);
        hanakoFace.faceChange(3);
        trSelectedBallList.Add(ballInfo);
        // The count is raised only after ApplySelect, so index selectedBallsNum - 1 still points
        // at the previous last ball here, and that ball receives SelectedBall.
        trSelectedBallList[selectedBallsNum - 1].SendMessage("SelectedBall");

        ApplySelect(ballInfo);
        //選択済みのボールを対象にしつつボールの数を増やす

        selectedBallsNum++;

        //前のボールから選んだボールまでの線エフェクトを伸ばす
        Transform lineEffect = Instantiate(trLineEffect);
        // After the increment, the last two list slots hold the new ball and the one before it, so
        // the line runs between them.
        lineEffect.GetComponent<LineEffectScript>().SetTransform(trSelectedBallList[selectedBallsNum - 1] , trSelectedBallList[selectedBallsNum - 2]);
    }

    /// <summary>
    /// Refreshes which balls may join the chain in three steps. Every ball resets its selectable
    /// state, the chosen ball sets its own, then every ball runs its check. Each message carries
    /// selectedBallKind, so the kind must be set before this is called.
    /// </summary>
    private void ApplySelect(Transform ballInfo)
    {
        if (!ballInfo.CompareTag("Ball"))
        {
            Debug.LogError("ボール以外に対してボール用の処理が行われています.");
            return;
        }
        //選択ボール内で必要な処理
        ballInfo.SendMessage("SelectBall");
        //全ボールの色情報をグレーアウト
        foreach (Transform ball in trBallContainer)
        {
            //ボールには違いないが実体化前に触ると死にます対策
            if (null != ball && null != ball.GetComponent<BallScript>())
            {
                ball.SendMessage("ResetSelectableJudge", selectedBallKind);
            }
        }
        //選択ボールに対しての処理
        ballInfo.SendMessage("SetSelectableJudge", selectedBallKind);
        //他のボールへの判定を適用させる
        //色情報を戻せるように消滅寸前ボールは除外との判定を同一処理にできない
        foreach (Transform ball in trBallContainer)
        {
            //ボールには違いないが実体化前に触ると死にます対策
            if (null != ball && null != ball.GetComponent<BallScript>())
            {
                ball.SendMessage("DoSelectableJudge", selectedBallKind);
            }
        }
    }

    //マスターデーターの読み込み
    private void SetMasterData()
    {
        //覚悟
        scGameGutsShot.SetSpecialMax(scGameBlackBoard.fishCountGutsShot);

        //ロッド
        scGameRodRush.SetSkillMax(scGameBlackBoard.fishCountRodRush);
    }

    //スコアのどちらかを加算して表示する
    public void ChangeScores()
    {
        // Each call rewrites one score label: the fever score while feverTime is true, the main
        // score otherwise. CP is always rewritten. N0 groups thousands with no decimals; under an
        // English culture, 123456 shows as 123,456.
        if(true==scGameBlackBoard.feverTime)
        {
            txFever.text = string.Format("+{0:N0}pt", scGameBlackBoard.feverScore);
        }
        else
        {
            txScore.text = string.Format("{0:N0}", scGameBlackBoard.gameScore);
        }
        txCP.text = string.Format("{0:N0}", scGameBlackBoard.cpBonus);
    }

    //Chainオブジェクト取得
    public Transform GetChainAnimation()
    {
        // Callers receive the prefab itself, not an instance.
        return trChainAnimation;
    }

    //ブラックボードへの安易なアクセス
    public GameBlackBoard GetGameBlackBoard()
    {
        return scGameBlackBoard;
    }

    //ロッドラッシュゲージ
    public void AddRodRushGuage()
    {
        // Each call grants one rod rush point while useSkill is zero or more; a negative useSkill
        // blocks the gain.
        if (scGameBlackBoard.useSkill>=0)
        {
           
            scGameRodRush.GetSkillPoint(1);
        }
        
    }

    //覚悟のシュートゲージ
    public void AddGutsShotGauge()
    {
        // Each call grants one special point while useSpecial is zero or more; a negative value
        // blocks it.
        if (scGameBlackBoard.useSpecial >= 0)
        {
            scGameGutsShot.GetSpecialPoint(1);
        }
        
    }

    public void setCanTouch(bool canTouch)
    {
        // Passing false stops new selections and chain growth in Update, but a release still runs
        // DeleteJudge.
        this.canTouch = canTouch;
    }

    /// <summary>
    /// Picks the nearest unselected, non-destroying ball of the last ball's kind that lies within
    /// 50 degrees of the direction from the last chained ball to the finger and closer than
    /// BALL_DISTANCE. The first pass stops at the first such ball in container order. The second
    /// pass keeps any nearer one.
    /// </summary>
    private void FindConnectableBall2()
    {
        //指の位置(tapPosition)と各ボールまでの角度を計算し
        //一番小さい角度のものを採用する
        Transform lastSelected = trSelectedBallList[selectedBallsNum - 1];
        // findedBall starting as lastSelected means no candidate has been found yet; the second
        // loop tests for this value.
        Transform findedBall = lastSelected; //初期値のボールは何もタッチしてないが処理の便宜上初期値として存在
        if (null == lastSelected || null == findedBall) { return; }
        float dis = Vector2.Distance(lastSelected.position, tapPosition);
        // While the tap is still on the last ball, no search runs and nowSelected stays as
        // touched.
        if (dis <= lastSelected.GetComponent<CircleCollider2D>().radius)
        {
            //ballのコライダー範囲内にあるのでタッチしたボール = 接続可能なボールとして除外
            return;
        }

        //前のボールから指の位置(tapPosition)への位置ベクトル
        Vector3 lastBallToTapVec = tapPosition - lastSelected.position;
        // Only x and y are compared, so z is zeroed.
        lastBallToTapVec.z = 0.0f;
        Vector3 findedDistVec;
        // This is the cone half-angle in degrees. With a finger direction of (1, 0), a ball at
        // offset (0.5, 0.3) lies at about 31 degrees and qualifies, while (0.2, 0.5) lies at about
        // 68 degrees and is skipped.
        float ang = 50.0f;

        foreach (Transform ball in trBallContainer)
        {
            //findedBallVec生成
            findedDistVec = ball.position - lastSelected.position;
            findedDistVec.z = 0.0f;
            BallScript scFindedBall = ball.GetComponent<BallScript>();
            BallScript scLastSelectedBall = lastSelected.GetComponent<BallScript>();

            //スクリプト無いのはボールじゃないか消えてるやつ
            if (null == scFindedBall)
            {
                continue;
            }
            //最後に選択したやつがスクリプト無いを拾うのはバグ
            if (null == scLastSelectedBall)
            {
                Debug.Log("スクリプトが付いていません");
                continue;
            }
            //選択済みを拾ったら不正な動き
            if (scFindedBall.IsSelected())
            {
                continue;
            }
            //消えかけを拾うのはたまに起きるがほぼ余計なので
            if (scFindedBall.IsDestroying())
            {
                continue;
            }
            //ベクトルの角度検査
            //色情報検査
            //ボール間距離検査
            //調整値は適当設定
            if (ball != lastSelected &&
                lastSelected.GetComponent<BallScript>().GetKind() == ball.GetComponent<BallScript>().GetKind() &&
                Vector2.Angle(lastBallToTapVec, findedDistVec) <= ang &&
                Vector2.Distance(lastSelected.position, ball.position) < GameDefine.BALL_DISTANCE)
            {
                findedBall = ball;
                // Stopping here makes this ball the distance bound for the second pass; it is not
                // yet known to be the nearest.
                break;
            }
        }
        //ここからまた色検査がいる
        foreach (Transform ball in trBallContainer)
        {
            // If the first pass found nothing, nowSelected is left as it is and the checks after
            // this method decide whether it can be linked.
            if(findedBall == lastSelected)
            {
                return;
            }
            //findedBallVec生成
            findedDistVec = ball.position - lastSelected.position;
            findedDistVec.z = 0.0f;
            BallScript scFindedBall = ball.GetComponent<BallScript>();
            BallScript scLastSelectedBall = lastSelected.GetComponent<BallScript>();

            //スクリプト無いのはボールじゃないか消えてるやつ
            if (null == scFindedBall)
            {
                continue;
            }
            //最後に選択したやつがスクリプト無いを拾うのはバグ
            if (null == scLastSelectedBall)
            {
                Debug.Log("スクリプトが付いていません");
                continue;
            }
            //選択済みを拾ったら不正な動き
            if (scFindedBall.IsSelected())
            {
                continue;
            }
            //消えかけを拾うのはたまに起きるがほぼ余計なので
            if (scFindedBall.IsDestroying())
            {
                continue;
            }
            //ベクトルの角度検査
            //色情報検査
            //ボール間距離検査（やらなくていいかも）
            //調整値は適当設定
            if (ball != lastSelected &&
                scLastSelectedBall.GetKind() == scFindedBall.GetKind() &&
                Vector2.Angle(lastBallToTapVec, findedDistVec) <= ang &&
                Vector2.Distance(lastSelected.position, ball.position) < Vector2.Distance(lastSelected.position, findedBall.position))
            {
                // Each replacement must be nearer than the current pick, which is already under
                // BALL_DISTANCE, so this pass needs no separate BALL_DISTANCE check.
                findedBall = ball;
            }
        }
        // Reached only when the first pass found a candidate, so nowSelected becomes a checked
        // matching ball.
        nowSelected = findedBall;
    }

    //ゲイルキャッチ
    public void TapGyro()
    {
        //ボール選択不可状態ならreturn
        if (scGameBlackBoard.cantSelectBall)
        {
            // The gale catch is refused while another special move blocks selection or a rod rush
            // runs; then no ball moves and no effect plays.
            Debug.LogWarning("他のスペシャル技中のため,使用できません");
            return;
        }
        //ボール選択不可状態ならreturn
        if (scGameBlackBoard.whileRodRush)
        {
            Debug.LogWarning("ボール選択不可状態のため,使用できません");
            return;
        }

        // Each ball's velocity is overwritten, not added to. x is random between -gyro_x and
        // gyro_x, and y is gyro_y plus the square root of the ball's height above floorB, capped
        // at 4. With gyro_y 1, a ball 4 units up gets 1 + 2 = 3, and one 16 units up gets 5, cut
        // to 4.
        foreach (Transform ball in trBallContainer)
        {
            //横では難易度にかかわらず吸引しすぎない
            float x = Random.Range(-1.0f * scGameBlackBoard.gyro_x, scGameBlackBoard.gyro_x);
            //縦では難易度にかかわらず上にくっつきすぎない
            //ある程度、下のほうが吸引されるように
            float y = scGameBlackBoard.gyro_y + Mathf.Sqrt(ball.position.y - trFloor.position.y);
            //天井付近では動かないように
            if (4.0f < y) { y = 4.0f; }

            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(x, y);
        }
        //エフェクトを出す
        GameObject objGyro = GameObject.Find("Gyro");
        // The particle effect is parented to the Gyro object and placed 5 units toward negative z
        // in its local space.
        Transform tr = Instantiate(trParticlSystem);
        tr.SetParent(objGyro.transform);
        tr.transform.localPosition = new Vector3(0.0f,0.0f,-5.0f);

        hanakoFace.faceChange(7);
    }

    private Vector3 GetTouchPosition()
    {
        // On phones, the stored TouchId keeps control with the finger that touched down alone, so
        // a second finger does not take over the chain.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount <= 0)
            {
                // With no touch, the last stored position is returned unchanged.
                return tapPosition;
            }
            else if (Input.touchCount == 1) //タッチが1本の時だけそのタッチのFingerIdを取っておく
            {
                TouchId = Input.touches[0].fingerId;
                // With one touch, Unity's mouse emulation reports that touch through
                // Input.mousePosition.
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            else if (1 < Input.touchCount) //最初に記録したタッチがあったらそのタッチを操作に使う
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (TouchId == Input.touches[i].fingerId)
                    {
                        return Camera.main.ScreenToWorldPoint(Input.touches[i].position);
                    }
                }
            }
            // This is reached when several fingers are down and the stored one is gone. A first
            // touch that has just begun becomes the new controlling finger; otherwise the old
            // position is kept.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                TouchId = Input.touches[0].fingerId;
                return Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            }
            return tapPosition;
        }
        // Other platforms use the mouse position directly.
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    // 通信処理後の処理
    protected override void CommCallBack(bool commResult)
    {
    }
}
