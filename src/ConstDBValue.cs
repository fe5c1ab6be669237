/// <summary>
/// DBの値に対応する定数クラス: name tables indexed by the ids the server and the master data
/// send, limits, and enums.
/// </summary>
public class ConstDBValue {

	/// <summary>
	/// 地域名, indexed by user_area: the captions of AreaComboBox, in its order (0 北海道 to 46 沖縄県).
	/// </summary>
	public static readonly string[] AREA_NAME = {
		"北海道", "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県",
		"茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県",
		"新潟県", "富山県", "石川県", "福井県", "山梨県", "長野県", "岐阜県", "静岡県", "愛知県", "三重県", "滋賀県",
		"京都府", "大阪府", "兵庫県", "奈良県", "和歌山県", "鳥取県", "島根県", "岡山県", "広島県", "山口県",
		"徳島県", "香川県", "愛媛県", "高知県", "福岡県", "佐賀県", "長崎県", "熊本県",
		"大分県", "宮崎県", "鹿児島県", "沖縄県",
	};

	/// <summary>
	/// 属性名, indexed by attribution 0..6: the order of MyStatusScene's attribution buttons
	/// (TapHotButton 0 to TapCoolButton 4), then the fish-only attributions 5 and 6 that
	/// SelectFish always adds (GameDefine.ELEMENT Boss 大物, Special 特殊).
	/// </summary>
	public static readonly string[] ATTRIBUTION_NAME = {
		"ホット", "キュート", "カリスマ", "ジーニアス", "クール", "大物", "特殊",
	};

	/// <summary>
	/// 属性ID. BallMakerScript casts ball index i to this, so the values 0..4 line up with
	/// GameDefine.BALL_KIND and ATTRIBUTION_NAME.
	/// </summary>
	public enum ATTRIBUTION_NAME_ID {
		HOT,
		CUTE,
		CHARISMA,
		GENIUS,
		COOL,
	}

	/// <summary>
	/// レアリティ名, indexed by item_rarity 0..5 (six rarities: SellItemMoney, SpriteBlackBoard).
	/// A, S and SS are the names EvolutionDefine and the gacha use; the other three are chosen.
	/// </summary>
	public static readonly string[] RARITY_NAME = {
		"C", "B", "A", "S", "SS", "SSS",
	};

	/// <summary>
	/// アイテムの最大レベル, indexed by item_rarity. Chosen values; each must be above 1
	/// (BaseScene divides by max - 1) and should equal the level of the MstItemExp row with
	/// exp_rate -1 for the same rarity.
	/// </summary>
	public static readonly int[] ITEM_MAX_LEVEL = {
		10, 20, 30, 40, 50, 60,
	};

	/// <summary>
	/// 強化素材の基本経験値, indexed by item_rarity and multiplied by the material's level.
	/// Chosen values.
	/// </summary>
	public static readonly int[] RARITY_BASE_EXP = {
		100, 200, 300, 400, 500, 600,
	};

	/// <summary>
	/// アイテム枠の拡張上限: ShopManager offers no extension at or above it. Each extension adds 10
	/// slots (ExtendItemBoxLimitText). Chosen value.
	/// </summary>
	public const int ITEMEXTEND_LIMIT = 100;

	/// <summary>
	/// キャラの性別名, indexed by user_chara_gender (0 boy, 1 girl; the texts EntryScript shows).
	/// </summary>
	public static readonly string[] CHARACTER_GENDER = {
		"男の子", "女の子",
	};

	/// <summary>
	/// キャラの段階名, indexed by chara_stage 0..4. Chosen texts.
	/// </summary>
	public static readonly string[] CHARACTER_STAGE = {
		"第1段階", "第2段階", "第3段階", "第4段階", "第5段階",
	};

	/// <summary>
	/// 称号, indexed by the chara_stage of the player's character. Chosen texts.
	/// </summary>
	public static readonly string[] CHARACTER_TITLE = {
		"ビギナー", "アマチュア", "ベテラン", "エキスパート", "マスター",
	};

	/// <summary>
	/// キャラ進化に必要なCP: entry n is the cost from stage n to stage n + 1 (n = 0..3).
	/// Chosen values.
	/// </summary>
	public static readonly int[] CHARACTER_EVOLUTE_CP = {
		10000, 30000, 50000, 100000,
	};

	/// <summary>
	/// キャラ進化に必要な素材数: [n, 0] scales (material stage 0) and [n, 1] fins (material stage 1)
	/// from stage n to stage n + 1. Chosen values; the first row is the example of
	/// EvolutionCharacterButton ("6-3,1-5") and of EvolutionDefine.
	/// </summary>
	public static readonly int[,] CHARACTER_EVOLUTE_MATERIAL = {
		{5, 3}, {10, 6}, {15, 10}, {20, 15},
	};

	/// <summary>
	/// 素材の段階名, indexed by material_stage: ids 0-4 are the scales and 5-9 the fins
	/// (MyStatusMaterialList's Material_Scale0..4 and Material_Fin0..4).
	/// </summary>
	public static readonly string[] MATERIAL_STAGE_NAME = {
		"ウロコ", "ヒレ",
	};

	/// <summary>
	/// 必殺技の形態, indexed by special_form. Chosen: 0 an item's (rod's) skill, 1 a character's.
	/// </summary>
	public static readonly string[] SPECIAL_FORM = {
		"ロッドラッシュ", "ガッツショット",
	};

	/// <summary>
	/// 必殺技の種類名, indexed by special_kind_id: the groups of GameDefine.SPECIAL_KIND
	/// (special id / 1000).
	/// </summary>
	public static readonly string[] SPECIAL_KIND_NAME = {
		"消去系", "変化系", "ボム系",
	};

	/// <summary>
	/// アイテムの種類, the order of MyStatusScene's kind buttons (TapSaoButton 0 to TapHariButton 4).
	/// </summary>
	public enum ITEM_KIND_ID {
		ROD,
		REEL,
		LINE,
		UKI,
		HARI,
	}

	/// <summary>
	/// アイテムのレアリティ
	/// </summary>
	public enum ITEM_RARITY_ID {
		COMMON,
	}

	/// <summary>
	/// 所持アイテムの状態 (item_state). NORMAL is 1, the state of a free item (new and unequipped
	/// items get 1; 2 is equipped, 3 in trade). Chosen: EXCLUDE is 0, the state every list
	/// and the possession count leave out.
	/// </summary>
	public enum ITEM_STATE {
		EXCLUDE,
		NORMAL,
	}

	/// <summary>
	/// キャラ選択ポップアップの結果. EvolutionCharacterButton reads it back as an int:
	/// 0 changes to the character, 1 opens the release popup.
	/// </summary>
	public enum CHARACTER_STATUS {
		OK_SELECT_CHARA,
		NO_SELECT_CHARA,
	}

	/// <summary>
	/// ガチャの種類. GachaScene reads SpecialGachaPopup's result as an int: 1 login, 2 normal,
	/// 3 one special draw, 4 ten.
	/// </summary>
	public enum GACHA_NAME {
		NO_SELECT_GACHA,
		LOGIN_GACHA_CP,
		NOMAL_GACHA_CP,
		SPECIAL1_GACHA,
		SPECIAL10_GACHA,
	}
}
