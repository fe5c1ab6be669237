/*
 * Queues up to ten chain-animation objects and plays one per frame, then handles the chain timeout
 * that resets the shared combo counters. AddAnimation fills the first free slot. Update starts
 * PlayDestroyAnimation whenever slot 0 is filled. Each playback shifts the queue forward and
 * restarts the chain timer, so a combo ends only after LIMIT_CHAIN_TIME passes with no playback
 * and no fever time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/*
 * AnimationStocker
 * プレフェバー化したAnimationオブジェクトをストックして、順番に破棄します
 * */

public class AnimationStocker : MonoBehaviour {
	//待ち＝falseで、再生中＝true

	GameObject[] gmAnimationStock = new GameObject[10];
	bool nowPlayingAnimation = false;

	[SerializeField]
	Transform trChain;
	[SerializeField]
	Transform trChainHedder;
	Text txChain;
	Text txChainHedder;

	//それぞれの再生が終わったらstockを一つ詰める
	GameBlackBoard scGameBlackBoard;

	bool nowChaining = false;
	float chainLimitTimer = 0;

	hanakoFaceSystem hanakoFace;

	void Start () {
		scGameBlackBoard = GameObject.Find("GameMaster").GetComponent<GameMaster>().GetGameBlackBoard();
		if(null == scGameBlackBoard){
			Debug.LogError("AnimatinoStocker : GameBlakBoardが見つかりません!");
		}

		txChain = trChain.GetComponent<Text>();
		txChainHedder = trChainHedder.GetComponent<Text>();

		hanakoFace = GameObject.Find("face").GetComponent<hanakoFaceSystem>();
	}
	

	void Update () {
		//nullでなかったらストックがあると判断して破棄ルーチンを実行
		if(null != gmAnimationStock[0]){
			// StartCoroutine runs the coroutine up to its first yield at once, so slot 0 is
			// already shifted out before the next frame's check; at most one animation starts per
			// frame.
			StartCoroutine(PlayDestroyAnimation());
		}

		//連鎖カウントの制御処理
		if(nowChaining == true && nowPlayingAnimation == false){
			// The timer only advances between playbacks, and each playback sets it back to zero;
			// during fever time it keeps growing without resetting the combo.
			chainLimitTimer += Time.deltaTime;
			if(chainLimitTimer > GameDefine.LIMIT_CHAIN_TIME && scGameBlackBoard.feverTime == false){
				scGameBlackBoard.chainSoundNum = 0;
				if(scGameBlackBoard.comboCount > scGameBlackBoard.maxComboInGame){
					scGameBlackBoard.maxComboInGame = scGameBlackBoard.comboCount;
				}
				scGameBlackBoard.comboCount = 0;
				scGameBlackBoard.beforeComboCount = 0;
				nowChaining = false;
				chainLimitTimer = 0;
				txChain.enabled = false;
				txChainHedder.enabled = false;
			}


		}
	}


	/// <summary>
	/// Slots fill from the front, so the queue stays contiguous; when all ten are taken the new
	/// object is not stored.
	/// </summary>
	public void AddAnimation(GameObject gmNewAnimation){
		for(int i=0; i<10; i++){
			if(gmAnimationStock[i] == null){
				//得た開いている添え字にプレフェバーの実体を代入する
				gmAnimationStock[i] = gmNewAnimation;
				break;
			}
		}
	}


	public IEnumerator PlayDestroyAnimation(){
		if(gmAnimationStock[0] == null)yield break;

		//現在再生フラグをたてる
		nowPlayingAnimation = true;

		//hanako表情変化
		hanakoFace.faceChange(1);
		/* ------------画面演出-------------- */
		//アニメーションの開始
		StartCoroutine(gmAnimationStock[0].GetComponent<ChainAnimationScript>().DestroyAnimation());
		/* ------------画面演出-------------- */

		//アニメーション先頭の一つを外して、他を一つづつ詰める
		for(int i=0; i<9; i++)gmAnimationStock[i] = gmAnimationStock[i+1];
		gmAnimationStock[9] = null;

		//１フレーム待機
		yield return null;

		if(19 <= scGameBlackBoard.chainSoundNum)scGameBlackBoard.chainSoundNum = 0;

		//再生フラグを解除する
		nowPlayingAnimation = false;

		//連鎖フラグをたてて、連鎖の制限時間測定開始
		nowChaining = true;
		chainLimitTimer = 0;
	}
}
