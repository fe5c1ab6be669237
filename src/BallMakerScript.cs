/*
 * Spawns ball instances from up to five templates into the BallContainer object, either in timed
 * batches or one at a time. SetBalls must run before any spawn, because it fills trBalls[0..4]
 * from the shared templates and sets each one's child sprites and ball info from its index. Spawn
 * height is offset by makeNum/20, where makeNum rises by one per batched or random spawn and wraps
 * to 0 after passing 100.
 */
using UnityEngine;
using System.Collections;

public class BallMakerScript : BaseScene {
	int makeNum;
	GameObject gmBallContainer;
	Transform[] trBalls = new Transform[7];

	protected override void Start () {
		base.Start();
		makeNum = 0;
		gmBallContainer = GameObject.Find("BallContainer");
		if(null == gmBallContainer){
			Debug.Log("BallContainerが見つかりません!");
		}
	}

	//Ballをたくさん作る
	public IEnumerator BallMake(float interval, int ballNum){
		yield return null;

		for(int i = 0; i < ballNum; i++){
			//どの種類を作るか
			int kind = Random.Range(0, scGameBlackBoard.ballVariety);

			//ここでball作る
			//開始時のボールは縦位置にばらつきを持たせておく
			Transform newBall = Instantiate(trBalls[kind]);
			newBall.parent = gmBallContainer.transform;
			// For example, makeNum 40 puts the ball 2 units above the maker.
			newBall.position = transform.position + new Vector3(0,makeNum/20.0f,0);
			
			//作った数を保存
			makeNum++;
			//鍵がかけられているので初期化しておく
			if(100 < makeNum)makeNum = 0;

			//作り終わるまで指定時間待機
			yield return new WaitForSeconds(interval);
		}

	}

	//ボールを作る
	public void MakeSingleBall(){
		//制限のかかり方が属性限定だけとは限らないので改修

		//属性限定がかかっていて、制限情報が要素0つまり選択されている属性が0つだったらランダム化しとく
		bool tFlag = scGameBlackBoard.typeLimitedFlag;
		int ballVariety = 0;
		ballVariety = scGameBlackBoard.limitedList.Count;//color or att どっちかはgameblackに置いとく
		// Falls back to the full random range when type limiting is off or limitedList is empty;
		// otherwise limitedList entries are the template indices to choose among, so {1, 3} yields
		// template 1 or 3.
		if(tFlag == false || ballVariety == 0){
			//どの種類を作るか
			int kind = Random.Range(0, scGameBlackBoard.ballVariety);
			//ここでball作る
			//開始時のボールは縦位置にばらつきを持たせておく
			Transform newBall = Instantiate(trBalls[kind]);
			newBall.parent = gmBallContainer.transform;
			newBall.position = transform.position + new Vector3(0,makeNum/20.0f,0);
		}else{
			//制限のトリプレット利用した一つを選択
			int kind = Random.Range(0,ballVariety);


			Transform newBall = Instantiate(trBalls[scGameBlackBoard.limitedList[kind]]);
			newBall.parent = gmBallContainer.transform;
			//開始時のボールは縦位置にばらつきを持たせておく
			newBall.position = transform.position + new Vector3(0,makeNum/20.0f,0);
		}

		//作った数を保存
		makeNum++;
		//鍵がかけられているので初期化しておく
		if(100 < makeNum)makeNum = 0;
	}



	//指定した場所にボールを生成
	public void MakeSingleBall(int kind, Vector3 makePosition){
		Transform newBall = Instantiate(trBalls[kind]);
		newBall.parent = gmBallContainer.transform;
		newBall.position = makePosition;
	}
	public void MakeSingleBall(int kind, float deg , Vector3 makePosition){
		Transform newBall = Instantiate(trBalls[kind]);
		newBall.parent = gmBallContainer.transform;
		newBall.position = makePosition;
		newBall.localEulerAngles = new Vector3(0,0,deg);
	}
	public void MakeSingleBigBall(int kind, float deg , Vector3 makePosition){
		Transform newBall = Instantiate(trBalls[kind]);
		newBall.parent = gmBallContainer.transform;
		newBall.position = makePosition;
		newBall.localEulerAngles = new Vector3(0,0,deg);
		// ChangeBigFish is sent by name to every component on the new ball; with default options,
		// SendMessage logs an error if no component handles it.
		newBall.SendMessage("ChangeBigFish");
	}

	public IEnumerator SetBalls(Transform[] trBallBace){
		//一旦、5属性分のBallをCopyInスプライトを張る
		for(int i = 0;i < 5;i++){
			Transform trBall = trBallBace[i];
			//fishの初期化
			BallScript s_BallScript = trBall.GetComponent<BallScript>();
			for(int j = 0; j < 4; j++){
				Sprite s;
				if(j < (4 - 1)){
					s = Resources.Load<Sprite>("Sprite/tumu/ball" + (i + 1));
				}else{
					s = Resources.Load<Sprite>("Sprite/tumu/ball" + (i + 1));
				}
				s_BallScript.SetChildSprites(j, s);
			}
			try{
				// The index i serves as both ball kind and attribution, so template i, kind i and
				// attribution i stay aligned.
				s_BallScript.SetBallInfo((GameDefine.BALL_KIND)i, (ConstDBValue.ATTRIBUTION_NAME_ID)i, 100);
				trBall.name = "fish" + i;
			}catch{
				Debug.LogError("ボールのデータ設定中にエラー発生");
			}
			trBalls[i] = trBall;
		}

		yield return null;
	}	
}
