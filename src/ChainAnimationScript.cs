/*
 * Runs one chain clear. SetTransform takes the balls to remove, calls SetDestroy on each and
 * counts big balls. DestroyAnimation then plays the clear according to the delete method, destroys
 * the balls, may spawn a rainbow ball, refills the board to INI_BALL_NUM, scores the chain and
 * finally destroys this object. COMMON fades balls one after another, BLAST also sweeps up to
 * eight nearby points per ball, and other methods start every fade without waiting.
 * scGameBlackBoard, scServerDataShareData and PlaySE come from BaseScene, and the score lands in
 * the shared GameBlackBoard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChainAnimationScript : BaseScene
{
    [SerializeField]
    Transform trRainbowBall;
    /// <summary>
    /// Starts as the count of valid balls from SetTransform, grows with blast hits, then is
    /// adjusted for the rainbow ball and for bombs.
    /// </summary>
    int			ballsNum;
    int			bigBallNum;

    /// <summary>
    /// Filled front to back by SetTransform, so at most 100 balls fit; unused slots stay null.
    /// </summary>
    Transform[] trStockBalls = new Transform[100];
    BallMakerManager scBallMakerManager;

	GameMaster		scGameMaster;
    GameObject		gmBallContainer;

    int chainSoundNum;

    float			waitTime;
    GameDefine.DELETE_METHOD deleteMethod;
    Transform		trChain;
    Transform		trChainHedder;

    Text txChain;
    Text txChainHedder;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        scBallMakerManager = GameObject.Find("BallMakerContainer").GetComponent<BallMakerManager>();

		scGameMaster    = GameObject.Find("GameMaster").GetComponent<GameMaster>();
		if (null == scGameMaster)
		{
			Debug.LogError("ChainAnimationScript : GameMasterが見つかりません");
		}

        trChain = GameObject.Find("Canvas/Chain/ChainText").transform;
        if (null == trChain)
        {
            Debug.LogError("ChainTextが見つかりません");
        }

        trChainHedder = GameObject.Find("Canvas/Chain/ChainHedder").transform;
        if (null == trChainHedder)
        {
            Debug.LogError("ChainHedderが見つかりません");
        }

        gmBallContainer = GameObject.Find("BallContainer");
        if (null == gmBallContainer)
        {
            Debug.LogError("BallContainerが見つかりません");
        }

        txChain = trChain.GetComponent<Text>();
        txChainHedder = trChainHedder.GetComponent<Text>();

        txChain.enabled = true;
        txChainHedder.enabled = true;
    }

    void Update()
    {
        if (null == txChain)
        {
            return;
        }

        if (scGameBlackBoard.comboCount > 0)
        {
            // N0 adds group separators, for example 1234 becomes "1,234" in an English culture. A
            // combo of zero shows no text.
            txChain.text = string.Format("{0:N0}", scGameBlackBoard.comboCount);
        }
        else
        {
            txChain.text = string.Empty;
        }
    }

    /// <summary>
    /// ボールを削除するアニメーションを行なう
    /// </summary>
    /// <returns></returns>
    public IEnumerator DestroyAnimation()
    {
        // Makes sure the references are set even if this coroutine is started before Unity has
        // called Start.
        Start();
        int totalChainNum = 0;
        int condition;
        // When this item flag is set, the rainbow ball needs one fewer in the chain total.
        if (scGameBlackBoard.itemFlg[2])
        {
            condition = GameDefine.CONDITION_OF_RAINBOWBALL - 1;
        }
        else
        {
            condition = GameDefine.CONDITION_OF_RAINBOWBALL;
        }

        // The sound index is read from the blackboard and written back at the end, so the chain
        // sound steps carry over between chains. It stops at 19, which caps the index at GAME_C01
        // + 19.
        chainSoundNum = scGameBlackBoard.chainSoundNum;
        

        if (deleteMethod == GameDefine.DELETE_METHOD.BOMB)
        {
            PlaySE(AudioDefine.SE_KIND.GAME_BOMB);
        }


        List<Transform> blastArray  = new List<Transform>();
        List<Transform> trStockArray= new List<Transform>();
        // Per-attribute counters indexed by the element's int value; CulcScore reads slots 0 to 5.
        int[] fishArray = new int[7];
        // This copy is used only for Contains checks, so a blast never takes a ball that is
        // already part of the selection.
        trStockArray.AddRange(trStockBalls);

        foreach (Transform child in trStockBalls)
        {
            if (null == child)
            {
                continue;
            }

            BallScript scBallScript = child.GetComponent<BallScript>();
            if (null != child && null != scBallScript)
            {
                // Only selected balls raise the combo; balls swept up by a blast do not.
                scGameBlackBoard.comboCount++;

                if (waitTime > 0)
                {
                    if (chainSoundNum < 19)
                    {
                        chainSoundNum++;
                    }
                    PlaySE(AudioDefine.SE_KIND.GAME_C01 + chainSoundNum);
                }

                fishArray[(int)scBallScript.GetElement()]++;

                if (deleteMethod == GameDefine.DELETE_METHOD.COMMON)
                {
                    // COMMON waits for each fade, so balls vanish one by one in roughly ballsNum ×
                    // waitTime seconds.
                    yield return StartCoroutine(child.GetComponent<BallScript>().DestroyAnimation(waitTime));
                }
                else if (deleteMethod == GameDefine.DELETE_METHOD.BLAST)
                {
                    List<Transform> delArray = new List<Transform>();

                    // Probes four straight neighbours at 0.5 units and four diagonal ones at 0.7
                    // per axis, about 0.99 units away.
                    Vector3 blastPosUp      = child.position + Vector3.up   *	0.5f;
                    Vector3	blastPosRight   = child.position + Vector3.right*	0.5f;
                    Vector3	blastPosDown    = child.position + Vector3.down *	0.5f;
                    Vector3	blastPosLeft    = child.position + Vector3.left *	0.5f;
                    Vector3 blastPosUL      = child.position + new Vector3(-1, 1, 0) * 0.7f;
                    Vector3 blastPosUR      = child.position + new Vector3( 1, 1, 0) * 0.7f;
                    Vector3 blastPosDL      = child.position + new Vector3(-1,-1, 0) * 0.7f;
                    Vector3 blastPosDR      = child.position + new Vector3( 1,-1, 0) * 0.7f;

                    List<Vector3> blastPosList = new List<Vector3>();
                    blastPosList.Add(blastPosUp);
                    blastPosList.Add(blastPosRight);
                    blastPosList.Add(blastPosDown);
                    blastPosList.Add(blastPosLeft);
                    blastPosList.Add(blastPosUL);
                    blastPosList.Add(blastPosUR);
                    blastPosList.Add(blastPosDL);
                    blastPosList.Add(blastPosDR);

                    for (int i = 0; i < blastPosList.Count; ++i)
                    {
                        Collider2D target = Physics2D.OverlapPoint(blastPosList[i]);

                        if (null == target)
                        {
                            continue;
                        }

                        // Skips empty points, balls in the selection and balls already blasted, so
                        // no ball is counted twice.
                        if (trStockArray.Contains(target.transform) || blastArray.Contains(target.transform))
                        {
                            continue;
                        }

                        BallScript sc = target.gameObject.GetComponent<BallScript>();
                        if (null == sc)
                        {
                            continue;
                        }

                        if (true == sc.getBig())
                        {
                            ++bigBallNum;
                        }
                        ++ballsNum;

                        blastArray.Add(target.transform);
                        delArray.Add(target.transform);
                        fishArray[(int)sc.GetElement()]++;
                    }
                
                    // ボールを吹き飛ばす
                    for (int i = 0; i < delArray.Count; ++i)
                    {
                        // Blasted balls never go through SetDestroy, so their gauge bonus is added
                        // here and they add nothing to deleteCount.
                        delArray[i].GetComponent<BallScript>().AddSpecialGauge();
                        StartCoroutine(delArray[i].GetComponent<BallScript>().DestroyAnimation(waitTime));
                    }

                    // The selected ball's fade is awaited while the blasted balls fade in
                    // parallel.
                    yield return StartCoroutine(child.GetComponent<BallScript>().DestroyAnimation(waitTime));
                }
                else
                {
                    // Other methods do not wait, so the loop finishes in one frame.
                    StartCoroutine(child.GetComponent<BallScript>().DestroyAnimation(waitTime));
                }

                
            }
        }
        scGameBlackBoard.chainSoundNum = chainSoundNum;

        Vector3 rainbowPosition = Vector3.zero;
        // Each big ball counts 5: once in ballsNum and 4 more here. For example, 6 balls with one
        // big ball give 6 + 4 = 10.
        totalChainNum = ballsNum + (bigBallNum * 4);

        if (totalChainNum >= condition)
        {
            if (deleteMethod == GameDefine.DELETE_METHOD.COMMON || deleteMethod == GameDefine.DELETE_METHOD.SPECIAL)
            {
                // The rainbow ball appears where the last selected ball was.
                rainbowPosition = trStockBalls[ballsNum - 1].position;
            }
        }

        foreach (Transform child in trStockBalls)
        {
            if ((null != child) && (null != child.GetComponent<BallScript>()))
            {
                child.GetComponent<BallScript>().DestroyBall();
            }
        }

        // ブラストでボールを減らす

        for (int i = 0; i < blastArray.Count; ++i)
        {
            blastArray[i].GetComponent<BallScript>().DestroyBall();
        }

        if (totalChainNum >= condition && deleteMethod == GameDefine.DELETE_METHOD.COMMON)
        {
            Transform trRainbow = Instantiate(trRainbowBall);
            trRainbow.position = rainbowPosition;
            trRainbow.parent = GameObject.Find("BallContainer").transform;
            ballsNum--;
        }

		// 爆弾の時はボール個数を補正
		if (deleteMethod == GameDefine.DELETE_METHOD.BOMB)
		{
			ballsNum++;
		}

        // Waits one frame so the pending Destroy calls take effect and childCount no longer
        // includes the removed balls.
        yield return null;

        // For example, if INI_BALL_NUM is 50 and 42 children remain, 8 balls are made. A new
        // rainbow ball is also a child, so it lowers the refill by one.
        int dropBallCount = GameDefine.INI_BALL_NUM - gmBallContainer.transform.childCount;

        for (int i = 0; i < dropBallCount; ++i)
        {
            scBallMakerManager.MakeSingleBall();
            scGameBlackBoard.deleteBallsNum++;
        }

        yield return null;

        scGameBlackBoard.chainNum = totalChainNum;

        if (scGameBlackBoard.maxChainInGame < scGameBlackBoard.chainNum)
        {
            scGameBlackBoard.maxChainInGame = scGameBlackBoard.chainNum;
        }

		// Scoring reads chainNum set just above, then ChangeScores runs, and this one-shot object
		// removes itself.
		CulcScore(fishArray);
        
        scGameMaster.ChangeScores();

        Destroy(this.gameObject);
    }

    /// <summary>
    /// Transform配列を、この情報に代入する
    /// </summary>
    /// <param name="trSelectedBalls">削除対象のボール</param>
    /// <param name="newWaitTime">アニメーションの待ち間隔</param>
    /// <param name="newDeleteMethod">削除方法の指定</param>
    public void SetTransform(Transform[] trSelectedBalls, float newWaitTime, GameDefine.DELETE_METHOD newDeleteMethod)
    {
        // Compacts the non-null entries that have a BallScript into trStockBalls. It calls
        // SetDestroy on each, which counts kills and adds gauges, and adds big balls to bigBallNum
        // without resetting it. It must run before DestroyAnimation.
        int i = 0;

        foreach (Transform child in trSelectedBalls)
        {
            if (null == child)
            {
                continue;
            }
            BallScript sc = child.GetComponent<BallScript>();

            if (null != sc)
            {
                trStockBalls[i] = child;

                if (true == sc.getBig())
                {
                    ++bigBallNum;
                }

                sc.SetDestroy();
                ++i;
            }
        }

        waitTime    = newWaitTime;
        ballsNum    = i;
        deleteMethod = newDeleteMethod;
    }

    /// <summary>
    /// リスト配列を、このアニメーションクラスに代入する
    /// </summary>
    /// <param name="trSelectedBalls">代入対象のリスト</param>
    /// <param name="newWaitTime">アニメーションのインターバル</param>
    /// <param name="newDeleteMethod">消去方式</param>
    public void SetTransform(List<Transform> trSelectedBalls, float newWaitTime, GameDefine.DELETE_METHOD newDeleteMethod)
    {
        // Same as the array overload, for a List.
        int i = 0;

        foreach (Transform child in trSelectedBalls)
        {
            if (null == child)
            {
                continue;
            }
            BallScript sc = child.GetComponent<BallScript>();

            if (null != sc)
            {
                trStockBalls[i] = child;

                if (true == sc.getBig())
                {
                    ++bigBallNum;
                }

                sc.SetDestroy();
                ++i;
            }
        }

        waitTime = newWaitTime;
        ballsNum = i;
        deleteMethod = newDeleteMethod;
    }

    /// <summary>
    /// スコア計算
    /// </summary>
	private void CulcScore(int[] fishArray)
	{
        // The combo for the multiplier adds the combo snapshot from the previous scoring to this
        // chain's length.
        int totalComboCount = scGameBlackBoard.beforeComboCount + scGameBlackBoard.chainNum;
        float fChainBonus = 0;
        float fAttrBonus = 0;
        float fToolBonus = scGameBlackBoard.toolBonus;	
        int attribute = scServerDataShareData.playerData.user_equip_attribution;
        int charaLevelBonus = 50 * scGameBlackBoard.charaState;
        float fTotalScore = 0;
        int feverBaisuu = 1;
        float ChainRatio = 1.0f;

        
        int chainNum = scGameBlackBoard.chainNum;
        int bonusNum = 0;
        int bonusPlus = 0;

        // CP加算
        int charaPoint = scGameBlackBoard.cpWeight;

        // Chains longer than 10 use the last list entry plus 5 per extra ball, so 13 gives the
        // last entry + 15. Chains from 1 to 10 index the list directly, so it needs at least 10
        // entries. The result is weighted by cpWeight.
        if (chainNum > 10)
        {
            bonusNum = GameDefine.BONUS_CP_LIST[GameDefine.BONUS_CP_LIST.Length - 1];
            bonusPlus = 5 * (chainNum - 10);
        }
        else if (chainNum > 0)
        {
            bonusNum = GameDefine.BONUS_CP_LIST[chainNum - 1];
            bonusPlus = 0;
        }
        else
        {
            bonusNum = 0;
            bonusPlus = 0;
        }

        scGameBlackBoard.cpBonus += (bonusNum + bonusPlus)* charaPoint;

        
        // Integer arithmetic: chain 5 gives c = 3, (9 + 15) / 2 = 12, so 1200; chain 4 gives (4 +
        // 10) / 2 = 7, so 700. Chains shorter than 3 give 100, and every chain then adds
        // charaState × 50.
        if (3 <= chainNum)
        {
            int chain = chainNum - 2;
            fChainBonus = ((chain * chain + 5 * chain) / 2 * 100);
        }
        else
        {
            fChainBonus = 100;
        }

        fChainBonus += scGameBlackBoard.charaState * 50;

		for (int i = 0; i < 6; i++)
		{
            // Only attributes 0 to 5 are scored, and attributes with no balls or no fish data are
            // skipped.
            if (fishArray[i] == 0 || scGameBlackBoard.fishData[i] == null)
			{
				continue;
			}

            float fSingleScore = 0;
            
            // 魚一種類分の点数を加算
            fSingleScore += fishArray[i] * scGameBlackBoard.fishData[i].fish_score;

            // 得意属性の魚かどうかを判定、得意であればボーナス値を追加
            if (i == attribute)
            {
                fSingleScore *= fToolBonus;
            }

            // 单ボールスコアを、アタリBONUSを加算したスコア達に加算する
            fAttrBonus += fSingleScore;
		}

        // A special fever multiplies by 6, a normal fever by FEVER_BONUS, and no fever by 1.
        if (scGameBlackBoard.feverTime)
        {
            if (scGameBlackBoard.spFeverFlg)
            {
                feverBaisuu = 6;
            }
            else
            {
                feverBaisuu = GameDefine.FEVER_BONUS;
            }
        }
        else
        {
            feverBaisuu = 1;
        }
        
        
        fTotalScore = fAttrBonus * feverBaisuu;

        if (3 <= totalComboCount)
        {
            // For example, a combo of 20 gives 20 / 100 + 1.1 = 1.3.
            ChainRatio = totalComboCount / 100.0f + 1.1f;
        }
        else
        {
            ChainRatio = 1.0f;
        }

        // Rounds half up. For example, a chain bonus of 1200, attribute score 300, multiplier 1
        // and ratio 1.3 give 1950.
        int gainedScore = (int)((fChainBonus + fTotalScore) * ChainRatio + 0.5);

        // Saves the current combo for the next call's totalComboCount.
        scGameBlackBoard.beforeComboCount = scGameBlackBoard.comboCount;

        if (scGameBlackBoard.feverTime)
        {
            scGameBlackBoard.feverScore += gainedScore;
        }
        else
        {
            scGameBlackBoard.gameScore += gainedScore;
        }

        scGameBlackBoard.chainNum = 0;
	}
}
