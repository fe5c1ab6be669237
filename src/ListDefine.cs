using UnityEngine;

/// <summary>
/// リスト定数クラス
/// </summary>
public class ListDefine : MonoBehaviour {
	#region regionリスト関係定数
	//リストサンプル関係
	#region regionリスト作成の数だけnew Enum
	/// <summary>
	/// リスト種別
	/// </summary>
	public enum LIST_KIND{
		/// <summary>
		/// Values are grouped in blocks per screen family: 10000s items, 11000s ranking, 12000s
		/// friends and mail, 13000s shop, 14000s picture book, 15000s gacha. Each kind is paired
		/// with one of the path constants below.
		/// </summary>
		[EnumLabel("サンプル1")]
		SAMPLE1 = 10000,
		[EnumLabel("サンプル2")]
		SAMPLE2 = 10001,
		[EnumLabel("サンプル3")]
		SAMPLE3 = 10002,
		/// <summary>
		/// 10003 is not used between SAMPLE3 and ITEMLIST.
		/// </summary>
		[EnumLabel("アイテムリスト")]
		ITEMLIST = 10004,
		[EnumLabel("アイテム進化選択一覧")]
		EVOLUTION_ITEM_LIST = 10005,
		[EnumLabel("アイテム強化選択一覧")]
		UP_ITEM_LIST = 10006,
		/// <summary>
		/// The national monthly and weekly rankings share one prefab path, as do the friend
		/// rankings; the kind alone tells them apart.
		/// </summary>
		[EnumLabel("全国月間ランキング")]
		RANKING_NATIONAL_MONTHLY = 11001,
		[EnumLabel("全国週間ランキング")]
		RANKING_NATIONAL_WEEKLY = 11002,
		[EnumLabel("釣り友月間ランキング")]
		RANKING_FRIEND_MONTHLY = 11003,
		[EnumLabel("釣り友週間ランキング")]
		RANKING_FRIEND_WEEKLY = 11004,
		[EnumLabel("釣り友リスト")]
		FRIEND_LIST = 12001,
		[EnumLabel("釣り友申請中リスト")]
		FRIEND_REQUEST = 12002,
		[EnumLabel("釣り友承認待ちリスト")]
		FRIEND_APPROVAL = 12003,
		[EnumLabel("メールリスト")]
		MAIL_LIST = 12101,
		/// <summary>
		/// The shop list order (gold, CP, guts, item) differs from the shop action order in
		/// CommunicateDefine (CP 351, gold 352, item 353, guts 354), so do not map one to the other
		/// by offset.
		/// </summary>
		[EnumLabel("ゴールド商品リスト")]
		SHOP_GOLD_LIST = 13001,
		[EnumLabel("CP商品リスト")]
		SHOP_CP_LIST = 13002,
		[EnumLabel("ガッツ商品リスト")]
		SHOP_GUTS_LIST = 13003,
		[EnumLabel("アイテム商品リスト")]
		SHOP_ITEM_LIST = 13004,
		[EnumLabel("魚図鑑リスト")]
		PICTURE_BOOK_LIST = 14001,
		[EnumLabel("ガチャ一覧")]
		GACHA_LIST = 15001,
	}
	#endregion

	/// <summary>
	/// サンプル1用アイコン格納先
	/// </summary>
	public const string ICON_SAMPLE1_PATH = "Sample/Icon/Sample1/";

	/// <summary>
	/// サンプル2用アイコン格納先
	/// </summary>
	public const string ICON_SAMPLE2_PATH = "Sample/Icon/Sample2/";
	
	/// <summary>
	/// リスト作成の数だけconst string
	/// </summary>
	//サンプル1ベースパス
	public const string LIST_SAMPLE1_PATH = "Sample1Base";
	
	/// <summary>
	/// リスト作成の数だけconst string
	/// </summary>
	//サンプル2ベースパス
	public const string LIST_SAMPLE2_PATH = "Sample2Base";
	
	/// <summary>
	/// リスト作成の数だけconst string
	/// </summary>
	//サンプル3ベースパス
	public const string LIST_SAMPLE3_PATH = "Sample3Base";

	/// <summary>
	/// 汎用アイテムリストパス
	/// </summary>
	public const string LIST_ITEM_PASH = "Scenes/ItemList/ItemListBase";

	/// <summary>
	/// 進化一覧リストパス
	/// </summary>
	public const string EVOLUTION_ITEM_LIST_PATH = "Scenes/ItemList/EvolutionBase";

	/// <summary>
	/// 強化一覧リストパス
	/// </summary>
	public const string UP_ITEM_LIST_PATH = "Scenes/ItemList/UpBase";

	/// <summary>
	/// 全国ランキングリストパス
	/// </summary>
	public const string LIST_RANKING_NATIONAL_PATH = "Scenes/Ranking/NationalRankingBase";

	/// <summary>
	/// 釣り友ランキングリストパス
	/// </summary>
	public const string LIST_RANKING_FRIEND_PATH = "Scenes/Ranking/FriendRankingBase";

	/// <summary>
	/// 釣り友リスト作成リストパス
	/// </summary>
	public const string LIST_COMMUNITY_FRIEND_PATH = "Scenes/Community/Friend/FriendListBase";

	/// <summary>
	/// 釣り友リクエストリスト作成リストパス
	/// </summary>
	public const string LIST_COMMUNITY_FRIEND_REQUEST_PATH = "Scenes/Community/Friend/FriendRequestListBase";

	/// <summary>
	/// 釣り友権限要求リスト作成リストパス
	/// </summary>
	public const string LIST_COMMUNITY_FRIEND_APPROVAL_PATH = "Scenes/Community/Friend/FriendApprovalListBase";

	/// <summary>
	/// メールリスト作成リストパス
	/// </summary>
	public const string LIST_COMMUNITY_MAIL_PATH = "Scenes/Community/Mail/MailBase";


	/// <summary>
	/// ゴールド商品リスト作成リストパス
	/// </summary>
	public const string LIST_SHOP_GOLD_PATH = "Scenes/Shop/ListBase/TradeGoldListBase";

	/// <summary>
	/// CP商品リスト作成リストパス
	/// </summary>
	public const string LIST_SHOP_CP_PATH = "Scenes/Shop/ListBase/TradeCPListBase";

	/// <summary>
	/// ガッツ商品リスト作成リストパス
	/// </summary>
	public const string LIST_SHOP_GUTS_PATH = "Scenes/Shop/ListBase/TradeGutsListBase";

	/// <summary>
	/// アイテム商品リスト作成リストパス
	/// </summary>
	public const string LIST_SHOP_ITEM_PATH = "Scenes/Shop/ListBase/TradeItemListBase";

	/// <summary>
	/// 魚図鑑リスト作成リストパス
	/// </summary>
	public const string LIST_PICTURE_BOOK_PATH = "Scenes/ListBook/PictureBookListBase";

	/// <summary>
	/// ガチャ一覧リスト作成リストパス
	/// </summary>
	public const string LIST_GACHA_PATH = "Scenes/Gacha/GachaListBase";

	#endregion regionリスト関係定数

}
