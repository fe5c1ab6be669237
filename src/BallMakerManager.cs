/*
 * Builds a row of ball makers, prepares seven ball templates and spreads ball spawn requests
 * across the makers. MakeBallMaker must run first: SetBallsData waits on endFlg until the makers
 * exist, then builds the templates and has each maker copy them through SetBalls. After that, each
 * MakeSingleBall variant forwards to the next maker in turn, cycling by madeBallNum. The master
 * loaders read JSON text from the path made by CreateMasterPath and store the parsed records in
 * scMasterTable.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class BallMakerManager :BaseScene{

	[SerializeField]
	Transform trBallMakerOrigin;

	Transform[] trBallMaker = new Transform[GameDefine.BALLMAKER_NUM];
	Transform[] trBallBace = new Transform[7];
	int[] attributionIndexList = new int[10];

	const float LIMIT_X = 2f;
	const float MAKER_Y = 5f;

	int madeBallNum;
	bool endFlg;

	// Use this for initialization
	protected override void Start () {
		base.Start();

		//NOTE　マスタが属性IDで並んでいないので
		for(int i = 0 ; i < 5 ; i++){
			for(int j = 0 ; j< scServerDataShareData.fishList.Count ; j++){
				if(scServerDataShareData.fishList[j].fish_attribution == i){
					attributionIndexList[i] = j;
					break;
				}
			}
		}
		madeBallNum = 0;
	}

	//ボールメーカーをつくって配置する
	public IEnumerator MakeBallMaker(){
		endFlg = false;
		float x = -LIMIT_X;
		float y = MAKER_Y;
		//間隔
		float distance = 4f/(GameDefine.BALLMAKER_NUM+ 1);

		for(int i = 0;i<GameDefine.BALLMAKER_NUM;i++){
			Transform t = Instantiate(trBallMakerOrigin);
			t.name = "BallMaker" + i;

			trBallMaker[i] = t;

			t.parent = transform;

			t.position = new Vector3(x+ distance*(i+1) ,y,0);
		}

		// SetBallsData polls this flag, and it is set only after the loop has created all
		// BALLMAKER_NUM makers.
		endFlg = true;

		yield return null;
	}

	//大量生成
	public void MakePluralBalls(){
		for(int i = 0; i< GameDefine.BALLMAKER_NUM ; i++){
			// Each maker gets the integer quotient INI_BALL_NUM / BALLMAKER_NUM, so any remainder
			// is not spawned here; for example, 50 balls over 3 makers gives 16 each, 48 in all.
			StartCoroutine(trBallMaker[i].GetComponent<BallMakerScript>().BallMake(0.2f,GameDefine.INI_BALL_NUM/GameDefine.BALLMAKER_NUM));
		}
	}

	//単体生成
	public void MakeSingleBall(){
		// madeBallNum modulo the maker count picks makers round-robin: with 3 makers, calls 0, 1,
		// 2 and 3 go to makers 0, 1, 2 and 0.
		trBallMaker[madeBallNum % GameDefine.BALLMAKER_NUM].GetComponent<BallMakerScript>().MakeSingleBall();
		madeBallNum++;
	}

	public void MakeSingleBall(int kind , Vector3 makePosition){
		trBallMaker[madeBallNum % GameDefine.BALLMAKER_NUM].GetComponent<BallMakerScript>().MakeSingleBall(kind, makePosition);
		madeBallNum++;		
	}
	public void MakeSingleBall(int kind, float deg , Vector3 makePosition){
		// Here kind is an attribution ID; the ball templates are indexed by it, as SetBalls fills them.
		trBallMaker[madeBallNum % GameDefine.BALLMAKER_NUM].GetComponent<BallMakerScript>().MakeSingleBall(kind,deg, makePosition);
		madeBallNum++;
	}
	public void MakeSingleBigBall(int kind, float deg ,Vector3 makePosition){
		trBallMaker[madeBallNum % GameDefine.BALLMAKER_NUM].GetComponent<BallMakerScript>().MakeSingleBigBall(kind,deg, makePosition);
		madeBallNum++;
	}


	//テクスチャ取得
	public IEnumerator SetBallsData(){
		while(!endFlg){
			yield return null;
		}

		Transform[] trTemp = new Transform[7];
		Transform[] trTempChild = new Transform[4];
		for(int i = 0;i < trBallBace.Length;i++){
			//ballの初期化
			trTemp[i] = Instantiate(Resources.Load("Scenes/Game/Ball/BallBase", typeof(GameObject)) as GameObject).transform;
			if(null == trTemp[i]){
				Debug.LogError("ボールのプレハブの読み込みに失敗しました");
			}
			//fishの初期化
			BallScript s_BallScript = trTemp[i].GetComponent<BallScript>();
			for(int j = 0; j < 4; j++){
				trTempChild[j] = Instantiate(Resources.Load("Scenes/Game/Ball/BallChildBase", typeof(GameObject)) as GameObject).transform;
				trTempChild[j].name = "Fish" + i + j;
				trTempChild[j].parent = trTemp[i];
				trTempChild[j].localPosition = new Vector3(0,1000,0);
			}
			//ballにchildrenを入れ込む
			s_BallScript.SetMyChildren(trTempChild);

			//初期化が終わったらボールを画面外へ
			s_BallScript.ChangeSprite(new Color(1, 1, 1, 1));
			trTemp[i].localPosition = new Vector3(0,1000,0);

			//ballサムネイルの代入
			trBallBace[i] = trTemp[i];
		}
		foreach(Transform t in trBallMaker ){
			// Every maker receives the same seven template transforms, so all makers spawn copies
			// of shared objects.
			StartCoroutine(t.GetComponent<BallMakerScript>().SetBalls(trBallBace));
		}
		yield return null;
	}

	/// <summary>
	/// Returns false when the file is missing or when any step from reading to storing throws; on
	/// success scMasterTable holds the parsed MstCharaExp records as a list.
	/// </summary>
	bool LoadCharaExp(){
		try{
			//絶対パス
			string path = string.Empty;
			//読み込んだJSONファイルを格納する文字列
			string mstJson = string.Empty;

			//----- マスタ読み込み -----//
			//パスを決定する
			path = CreateMasterPath("MstCharaExp.txt");
			//ファイルからJSON文字列を読み出す
			if(!File.Exists(path)){
				Debug.LogError("マスタが見つかりません!");
				return false;
			}
			mstJson = File.ReadAllText(path, System.Text.Encoding.UTF8);
			//Jsonを変換
			MstCharaExp[] mstCharaExpArray = LitJson.JsonMapper.ToObject<MstCharaExp[]>(mstJson);

			
			//MstCharaExpTableクラスに代入
			MstCharaExpTable mstCharaExpTable = new MstCharaExpTable();
			mstCharaExpTable.recs = new System.Collections.Generic.List<MstCharaExp>();
			mstCharaExpTable.recs.AddRange(mstCharaExpArray);
			scMasterTable.setMstCharaExpTable(mstCharaExpTable);
			Debug.Log("MstCharaExp : " + scMasterTable.getMstCharaExpTable().recs.Count + "件");
		}catch{
			Debug.LogError("MstItemの読み込み中にエラー発生!");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Follows the same flow as LoadCharaExp, for MstSkillExpRecord data stored through
	/// setMstSkillExp.
	/// </summary>
	bool LoadSkillExp(){
		try{
			//絶対パス
			string path = string.Empty;
			//読み込んだJSONファイルを格納する文字列
			string mstJson = string.Empty;
			
			//----- マスタ読み込み -----//
			//パスを決定する
			path = CreateMasterPath("MstSkillExp.txt");
			//ファイルからJSON文字列を読み出す
			if(!File.Exists(path)){
				Debug.LogError("マスタが見つかりません!");
				return false;
			}
			mstJson = File.ReadAllText(path, System.Text.Encoding.UTF8);
			//Jsonを変換
			MstSkillExpRecord[] mstSkillRecordArray = LitJson.JsonMapper.ToObject<MstSkillExpRecord[]>(mstJson);
			
			//MstSkillExpTableクラスに代入
			MstSkillExpTable mstSkillExpTable = new MstSkillExpTable();
			mstSkillExpTable.recs = new System.Collections.Generic.List<MstSkillExpRecord>();
			mstSkillExpTable.recs.AddRange(mstSkillRecordArray);
			scMasterTable.setMstSkillExp(mstSkillExpTable);
			Debug.Log("MstSkillExp : " + scMasterTable.getMstSkillExp().recs.Count + "件");
		}catch{
			Debug.LogError("MstSkillExpの読み込み中にエラー発生!");
			return false;
		}
		
		return true;
	}

	
	/// <summary>
	/// マスタ読み込み用パスの作成
	/// </summary>
	/// <returns>The master path.</returns>
	/// <param name="mstFileName">Mst file name.</param>
	string CreateMasterPath(string mstFileName){
		string path = string.Empty;
		try{
			//パスを作成
			//androidの場合、直下のパスが"jar:file://"になるようです
			path = "jar:file://" + Application.dataPath + "!/assets/Master/" + mstFileName;
			return path;
		}catch{
			Debug.LogError("パスの作成に失敗!");
			
			return string.Empty;
		}
	}
}
