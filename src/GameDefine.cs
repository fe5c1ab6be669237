using UnityEngine;

/// <summary>
/// ゲーム定数クラス
/// </summary>
public class GameDefine : MonoBehaviour {
	#region regionボール関係定数
	/// <summary>
	/// 限界時間(秒)
	/// </summary>
	public static int LIMIT_TIME = 60;

	/// <summary>
	/// プレイ開始時ボール数
	/// </summary>
	public static int INI_BALL_NUM = 42;

	/// <summary>
	/// ボール出現数(魚装備数)
	/// </summary>
	public static int BALLMAKER_NUM = 7;

	/// <summary>
	/// ボール種類数(色数)
	/// </summary>
	public static int BALL_VARIETY = 5;

	/// <summary>
	/// ボール間隔
	/// </summary>
	public static float BALL_DISTANCE = 1.17f;

	/// <summary>
	/// ボール間隔
	/// </summary>
	public static float [] RAINBOWBALL_DISTANCE = new float[]{1.35f, 1.5f, 1.65f, 1.35f};

	/// <summary>
	/// ボールスプライトサイズ
	/// 1/1.3してある
	/// </summary>
	public static float BALL_SPRITE_SIZE = 0.703125f;

	/// <summary>
	/// ボールコライダーサイズ
	/// スプライトの誤差を考慮して1/1.3してある
	/// </summary>
	public static float BALL_SIZE = 0.52f;

	/// <summary>
	/// ボールコライダーサイズ
	/// 大物
	/// スプライトの誤差を考慮して1/1.3してある
	/// </summary>
	public static float BALL_BIG_SIZE = 1.15f;

	/// <summary>
	/// 追加ボール待機時間
	/// </summary>
	public static float CHAIN_WAIT = 0.05f;

	/// <summary>
	/// 連鎖猶予の限界時間
	/// </summary>
	public static int LIMIT_CHAIN_TIME = 3;

	/// <summary>
	/// 大物ボール条件
	/// 同一連鎖数
	/// </summary>
	public static int CONDITION_OF_RAINBOWBALL = 7;

    /// <summary>
    /// アイテム価格
    /// </summary>
    public static readonly int[] ITEM_PRICE = new int[] { 500, 1000, 1500, 1800, 2000 };

	/// <summary>
	/// ボール種別
	/// </summary>
	public enum BALL_KIND{
		/// <summary>
		/// Values follow colour index order Red 0, Green 1, Yellow 2, Black 3, Blue 4; the
		/// declaration order is different, so cast by value, never by position. The five basic
		/// colours 0-4 match BALL_VARIETY = 5.
		/// </summary>
		[EnumLabel("黄　")]
		Yellow = 2,
		[EnumLabel("赤　")]
		Red = 0,
		[EnumLabel("青　")]
		Blue = 4,
		[EnumLabel("緑　")]
		Green = 1,
		[EnumLabel("黒　")]
		Black = 3,
		/// <summary>
		/// Special (6) and Boss (5) fall outside the 0..BALL_VARIETY-1 range, so a random pick of
		/// 0-4 never produces them.
		/// </summary>
		[EnumLabel("特殊")]
		Special = 6,
		[EnumLabel("大物")]
		Boss = 5,
	}

	/// <summary>
	/// ボム種別
	/// </summary>
	public enum BOMB_KIND{
		/// <summary>
		/// No explicit values here, so members count from 0 in declaration order; inserting one in
		/// the middle renumbers every member after it.
		/// </summary>
		[EnumLabel("ノーマルボム")]
		NORMAL_BOMB,
		[EnumLabel("特殊ボム")]
		SPECIAL_BOMB,
		[EnumLabel("ボッド型ボム")]
		POD_BOMB,
		[EnumLabel("移動型ボム")]
		MOVE_BOMB,
	}
	#endregion regionボール関係定数

	#region regionスコア関係定数
	/// <summary>
	/// スコア増減演出処理時間
	/// </summary>
	public static float SCORE_CHANGE_TIME = 1.5f;

	/// <summary>
	/// レベルアップ演出処理時間
	/// </summary>
	public static float LEVELUP_WAIT = 1.5f;

	/// <summary>
	/// ターゲットスコア
	/// </summary>
	public static int TARGET_SCORE = 10000;

	/// <summary>
	/// ボーナスCPリスト
	/// </summary>
	public static readonly int [] BONUS_CP_LIST = 
	{
		0,0,0,1,3,5,7,10,13,14,
	};

	/// <summary>
	/// フィーバー挙動条件
	/// </summary>
	public static int FEVER_NUM = 40;

	#endregion regionスコア関係定数

	#region regionボール削除関係定数
	/// <summary>
	/// ボール削除手段
	/// </summary>
	public enum DELETE_METHOD{
		/// <summary>
		/// Implicit values 0-3; keep appending at the end so existing numbers stay the same.
		/// </summary>
		[EnumLabel("通常")]
		COMMON,
		[EnumLabel("爆弾")]
		BOMB,
		[EnumLabel("スキル(ロッドラッシュ,ガッツショット)")]
		SPECIAL,
		[EnumLabel("ブラスト接続")]
		BLAST,
	}

	/// <summary>
	/// 最低削除数ボール数
	/// </summary>
	public static int LEAST_DELETE_BALL = 3;
	#endregion regionボール削除関係定数

	#region region特殊技関係定数
	/// <summary>
	/// 特殊技のベース値
	/// 消去系ベース
	/// </summary>
	public enum SPECIAL_KIND{
		/// <summary>
		/// Kinds are offset by 1000 per group; a skill id divided by 1000 gives its group (for
		/// example 2003 / 1000 = 2, the bomb group), so each group holds at most 1000 ids.
		/// </summary>
		[EnumLabel("消去系ベース")]
		DELETE_BASE = 0, 
		[EnumLabel("変化系ベース")]
		CHANGE_BASE = 1000, 
		[EnumLabel("ボム系ベース")]
		BOMB_BASE = 2000,
	}
	#endregion region特殊技関係定数

	#region regionスキル関係定数
	/// <summary>
	/// スキルのベース値
	/// 消去系ベース
	/// </summary>
	public enum SKILL_KIND{
		/// <summary>
		/// Same 1000-per-group layout as SPECIAL_KIND; keep the two enums in step.
		/// </summary>
		[EnumLabel("消去系ベース")]
		DELETE_BASE = 0, 
		[EnumLabel("変化系ベース")]
		CHANGE_BASE = 1000, 
		[EnumLabel("ボム系ベース")]
		BOMB_BASE = 2000,
	}
	#endregion region特殊技関係定数

	#region region属性関係定数
	/// <summary>
	/// 属性の種類数
	/// 通常属性にプレミアム的なのも加えた数値
	/// </summary>
	public const int ELEMENT_VARIETY = 7;

	/// <summary>
	/// 属性種別
	/// </summary>
	public enum ELEMENT{
		/// <summary>
		/// Uses the same values as BALL_KIND so a ball colour and an element can be cast directly
		/// into each other; changing one enum without the other breaks the match. 7 members gives
		/// ELEMENT_VARIETY = 7.
		/// </summary>
		[EnumLabel("黄　")]
		Yellow = 2,
		[EnumLabel("赤　")]
		Red = 0,
		[EnumLabel("青　")]
		Blue = 4,
		[EnumLabel("緑　")]
		Green = 1,
		[EnumLabel("黒　")]
		Black = 3,
		[EnumLabel("特殊")]
		Special = 6,
		[EnumLabel("大物")]
		Boss = 5,
	}

	#endregion region属性関係定数

	#region regionアイテム関係定数

	/// <summary>
	/// アイテムの数
	/// </summary>
	public const int ITEM_NUM = 5;

	/// <summary>
	/// 属性マッチボーナス倍率
	/// </summary>
	public const float ITEM_BONUS = 1.1f;
	#endregion regionアイテム関係定数

	#region regionエフェクト関係定数

	/// <summary>
	/// フィーバーボーナス倍率
	/// </summary>
	public const int FEVER_BONUS = 3;

	#endregion regionエフェクト関係定数

	#region region魚関係定数
	/// <summary>
	/// 魚出現割合
	/// </summary>
	public const int PREMIUM_PROBABILLITY = 100;
	#endregion

	#region region各種リソースフォルダ関係定数
	/// <summary>
	/// ボールのスプライト関係数
	/// </summary>
	public const int BALL_SPRITE_NUM = 4;
	
	/// <summary>
	/// ボール本体のスプライトサイズ
	/// </summary>
	private const float SIZE_OFFSET = 1.3f;

	/// <summary>
	/// ボールのカラーサイズ
	/// 2重なると判定
	/// </summary>
	public const float COLLIDER_RADIUS_DEFAULT = 0.7865f;
	
	/// <summary>
	/// ボールのカラーサイズ
	/// 大
	/// </summary>
	public const float COLLIDER_RADIUS_BIG = 1.1115f;
	
	/// <summary>
	/// ボール変色補正値
	/// </summary>
	public const float COLOR_CHANGE = 1.5f;
	
	/// <summary>
	/// 削減条件
	/// </summary>
	public const int REDUCE_CONDITION = 1;
	
	/// <summary>
	/// 追加時間の値
	/// </summary>
	public const int PLUS_LIMIT_TIME = 5;
	
	/// <summary>
	/// 延長ボタンの値
	/// </summary>
	public const int EXTEND_TIME = 10;
	
	/// <summary>
	/// 延長ボタンの値
	/// </summary>
	public const int EXTEND_GOLD = 5;
	
	/// <summary>
	/// 魚アイコンのフォルダ
	/// </summary>
	public const string FishImage_DIRECTORY = "/Fishes/";

	/// <summary>
	/// キャラ立ち絵格納フォルダ
	/// </summary>
	public const string CHARA_IMAGE_STANDING = "/Characters/Standing/";
	
	/// <summary>
	/// キャラ立ちドット格納フォルダ
	/// </summary>
	public const string CHARA_IMAGE_MINI = "/Characters/MiniChara/";

	/// <summary>
	/// キャラカットイン格納フォルダ
	/// </summary>
	public const string CHARA_IMAGE_CUT_IN = "/Characters/CutIn/";

	/// <summary>
	/// キャラ継続演出格納フォルダ
	/// </summary>
	public const string CHARA_IMAGE_GUTSU = "/Characters/Guts/";

	/// <summary>
	/// キャラターゲットスコア格納フォルダ
	/// </summary>
	public const string CHARA_IMAGE_GUTSURI = "/Characters/Gutsuri/";



	/// <summary>
	/// 基本ボールprefab格納フォルダ
	/// </summary>
	public const string BALL_PREFAB_DIRECTORY = "Scenes/Game/Ball/";

	#endregion region各種リソースフォルダ関定数
}
