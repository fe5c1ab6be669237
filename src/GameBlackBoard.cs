/*
 * Shared game-state component that scene scripts read and write through its public fields,
 * covering tackle, character, ball clearing, combo, fever, rod and reward display data; it has no
 * logic of its own.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム内の共通データを有する共有メモリを実現するブラックボードメモリー
/// </summary>
public class GameBlackBoard : MonoBehaviour
{
	//釣り具
	public int ballVariety;
	/// <summary>
	/// Fixed at five entries, so indexes outside 0 to 4 throw.
	/// </summary>
	public bool[] itemFlg = new bool[5];
	//その他
	public float toolBonus 		= 1.0f;
	public bool debugSpecialFlg;
	public bool rerollFishListFlg		= false;
	/// <summary>
	/// Seven slots, the same count as the first dimension of spBallSprite and the length of both
	/// delete-count arrays.
	/// </summary>
	public MstFish[] fishData			= new MstFish[7];
	public int userLocalGuts 			= 0;
	
	//キャラ情報
	public int cpWeight 			= 1;
	public int charaLevel 			= 1;
	public int charaAfterLevel 		= 1;
	public Sprite spCharaStanding;
	public Sprite spCharaMini;
	public Sprite spCharaCutIn;
	public Sprite spRodCutIn;
	public Sprite spCharaGutsu;
	public Sprite spCharaGUTSURI;
	public int chainSoundNum 		= 0;
	//玉消し用
	public int comboCount		= 0;
	public int beforeComboCount = 0;
	public int deleteBallsNum 	= 0;
	/// <summary>
	/// A seven by four grid; Unity's inspector does not serialize multidimensional arrays, so it
	/// must be filled from code.
	/// </summary>
	public Sprite[,] spBallSprite = new Sprite[7,4];
	public int[] deleteCount = new int[7];
	public int[] afterFeverDeleteCount = new int[7];
	public int lastScore 		= 0;
	public int gameScore 		= 0;
	public int feverScore 		= 0;
	public bool cantSelectBall 	= false;
	public int feverGuageNum;
	public List<Transform> deleteBallList = new List<Transform>();
	public bool timerFlag;
	public bool feverTimerFlag;
	//コンボ用
	public int chainNum;
	public int maxChainInGame = 0;
	public int maxComboInGame = 0;
	//プレミアムゲーム用
	public bool premiumGame = false;
	//ゲームモード
	public int selectMode;
	public bool usePauseTimeFlag;
	//ゲーム終了演出表示用
	public int rodElement;
	public int cpBonus;
	public bool feverTime;
	public int charaExp;
	public int charaAfterExp;
	//竿表示用
	public int rodLevel 			= 1;
	public int rodAfterLevel 		= 1;
	public int rodExp;
	public int rodSkillLevel;
	public int rodSkillExp;
	public int rodPossessionId;
	public int rodId;
	public int rodFishId;
	public int rodAfterExp;
	//CP使用時
	public int charaState;
	//遺伝子ID
	public int charaId;
	public int charaGender;
	public int charaAttribution;
	//魚UI表示用
	public int rodRarity;
	//割合取得
	public string skillPercent;
	public string specialPercent;
	public bool whileRodRush;
	//使用できないキャラののじょう報
	public bool typeLimitedFlag;
	public List<int> limitedList		= new List<int>();
	public int useSkill					= 21;
	public int useSpecial				= 21;
	public int fishCountRodRush			= 10;
	public int fishCountGutsShot		= 10;
	/// <summary>
	/// Both records are constructed up front, so these fields are not null before other data is
	/// assigned.
	/// </summary>
	public MstSpecial rodRushData		= new MstSpecial();
	public MstSpecial gutsShotData		= new MstSpecial();

	//感度調整、姿勢制御について
	public float gyro_x					= 10.0f;
	public float gyro_y					= 1.0f;

	//スペシャルフィーバー用
	public bool spFeverFlg				= false;
	public bool barrageFlg				= false;
	public bool blastFlg				= false;

	//ゲーム終了演出で使用
	public int reward_item_kind_id;
	public int reward_item_id;
	public bool reward_item_flag;
	public int reward_cp_num;
	public bool reward_cp_flag;
}
