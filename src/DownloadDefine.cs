using UnityEngine;

/// <summary>
/// ダウンロード定数クラス
/// </summary>
public class DownloadDefine : MonoBehaviour {
	#region regionダウンロード関係定数

	/// <summary>
	/// ダウンロード時URL
	/// </summary>
	public const string DOWNLOAD_URL = "http://game-server.example/Download/DownloadFile";
	
	/// <summary>
	/// ダウンロードリストファイル
	/// </summary>
	public const string DOWNLOAD_LIST_URL = "http://game-server.example/Download/DownloadList/";
	
	/// <summary>
	/// ダウンロード待機タイマー限界値
	/// 5分
	/// </summary>
	public const int DOWNLOAD_TIME_LIMIT = 300;

	/// <summary>
	/// ダウンロード失敗回数
	/// </summary>
	public const int DONWLOAD_FAILED_COUNT = 10;

	/// <summary>
	/// テンポラリ用パス(ダウンロード時に使用するフォルダ名)
	/// </summary>
	public const string DONWLOAD_PATH_TEMP = "/temp/";

	/// <summary>
	/// ダウンロード済キャラクター記録出力先URL
	/// </summary>
	public const string DOWNLOAD_RECORD_CHARACTER = "/DownloadRecord/DownloadCharacter.txt";

	
	/// <summary>
	/// キャラクリスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_CHARACTER = "DownloadCharacterList.txt";

	/// <summary>
	/// アイテムリスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_ITEM = "DownloadItemList.txt";
	
	/// <summary>
	/// 魚リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_FISH = "DownloadFishList.txt";
	
	/// <summary>
	/// 素材リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_MATERIAL = "DownloadMaterialList.txt";

	/// <summary>
	/// アイテム経験値リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_ITEM_EXP = "DownloadItemExpList.txt";

	/// <summary>
	/// スキル経験値リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_SKILL_EXP = "DownloadSkillExpList.txt";

	/// <summary>
	/// キャラ経験値リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_CHARA_EXP = "DownloadCharaExpList.txt";

	/// <summary>
	/// マスター類リスト取得先
	/// </summary>
	public const string DOWNLOAD_VERSION_MASTER = "DownloadMasterList.txt";

	/// <summary>
	/// キャラクター立ち絵画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_CHARACTER_STANDING = "/Characters/Standing/";
	
	/// <summary>
	/// キャラクターカットイン名画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_CHARACTER_CUTIN = "/Characters/CutIn/";
	
	/// <summary>
	/// キャラクターミニキャラ画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_CHARACTER_MINI = "/Characters/MiniChara/";


	/// <summary>
	/// キャラクター継続演出画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_CHARACTER_GUTS = "/Characters/Guts/";
	

	/// <summary>
	/// キャラクターターゲットスコア画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_CHARACTER_GUTSURI = "/Characters/Gutsuri/";

	/// <summary>
	/// アイテムアイコン画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_ITEM_ICON = "/Items/Icons/";

	/// <summary>
	/// アイテム説明画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_ITEM_DETAIL = "/Items/Details/";

	/// <summary>
	/// 魚アイコン画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_FISH_ICON = "/Fishes/";
	
	/// <summary>
	/// 魚説明画像格納先
	/// </summary>
	public const string DOWNLOAD_PATH_FISH_DETAIL = "/Fishes/";


	/// <summary>
	/// BGM格納先
	/// </summary>
	public const string DOWNLOAD_PATH_BGM = "/Audios/BGM/";
	
	/// <summary>
	/// SE格納先
	/// </summary>
	public const string DOWNLOAD_PATH_SE = "/Audios/SE/";

	/// <summary>
	/// マスターファイル格納先
	/// </summary>
	public const string DOWNLOAD_PATH_MASTER = "/Master/";
	#endregion regionダウンロード関係定数
	
	#region regionダウンロード関係enum
	/// <summary>
	/// ダウンロード種別
	/// </summary>
	public enum DONWLOAD_KIND{
		/// <summary>
		/// These numbers start at 1, while the image-kind enums below start at 0, so the two sets
		/// of values cannot be swapped for one another.
		/// </summary>
		[EnumLabel("アイテム")]
		ITEM = 1,
		[EnumLabel("魚")]
		FISH = 2,
		[EnumLabel("キャラクター")]
		CHARACTER = 3,
		[EnumLabel("BGM")]
		BGM = 4,
		[EnumLabel("SE")]
		SE = 5,
		[EnumLabel("マスターデータ")]
		MASTER = 6,
	}

	/// <summary>
	/// ダウンロード画像種別
	/// </summary>
	public enum DOWNLOAD_CHARA_KIND{
		/// <summary>
		/// Values 0 to 4 line up with the Standing, MiniChara, CutIn, Guts and Gutsuri folder
		/// constants above, which keeps the enum usable as an index over them.
		/// </summary>
		[EnumLabel("立ち絵")]
		STANDING = 0,
		[EnumLabel("ミニキャラ")]
		MINI_CHARA = 1,
		[EnumLabel("カットイン")]
		CUT_IN = 2,
		[EnumLabel("継続演出用")]
		GUTS = 3,
		/// <summary>
		/// The label says high-score effect while the matching folder constant's comment says
		/// target score; both refer to the Gutsuri folder.
		/// </summary>
		[EnumLabel("ハイスコア演出用")]
		GUTSURI = 4,

	}

	/// <summary>
	/// ダウンロード画像種別
	/// 魚
	/// </summary>
	public enum DOWNLOAD_FISH_KIND{
		/// <summary>
		/// Icon and detail images for fish both resolve to "/Fishes/", so the kind must be part of
		/// the file name or different kinds will overwrite each other.
		/// </summary>
		[EnumLabel("アイコン1")]
		ICON1 = 0,
		[EnumLabel("アイコン2")]
		ICON2 = 1,
		[EnumLabel("詳細")]
		DETAIL = 2,
	}

	/// <summary>
	/// ダウンロード画像種別
	/// アイテム
	/// </summary>
	public enum DOWNLOAD_ITEM_KIND{
		/// <summary>
		/// Item icons and detail images use separate folders ("/Items/Icons/" and
		/// "/Items/Details/").
		/// </summary>
		[EnumLabel("アイコン")]
		ICON = 0,
		[EnumLabel("詳細")]
		DETAIL = 1,
	}
	#endregion regionダウンロード関係enum
}
