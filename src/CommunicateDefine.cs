/*
 * Holds the constants for talking to the game server: a purchase debug switch, the API address, a
 * wait limit, a failure count and store review addresses. ACTION_KIND gives each server operation
 * a fixed integer code with a category/name label, and ERROR_CODE lists two maintenance codes.
 * Every member is a constant or an enum, so the class keeps no state and needs no instance, even
 * though it derives from MonoBehaviour.
 */
using UnityEngine;

/// <summary>
/// 通信時及びデバッグ用の定数クラス
/// </summary>
public class CommunicateDefine : MonoBehaviour {

	//アプリ課金時のイベント発生フラグをTでチェック実行、
	public const bool PURCHASE_DEBUG_FLG = false;
	
	/// <summary>
	/// 通信先URL
	/// </summary>
	public const string URL = "http://game-server.example/php/API/Facade.php";

	/// <summary>
	/// 通信待機タイマー限界値
	/// </summary>
	public const float TIME_LIMIT = 15.0f;

	/// <summary>
	/// 通信失敗回数
	/// </summary>
	public const int COMM_FAILED_COUNT = 10;

	/// <summary>
	/// There is one review address per platform, but both hold the same value, so the platform a
	/// caller picks does not change the result.
	/// </summary>
	public const string URL_REVIEW_ANDROID = "https://www.google.co.jp";
	public const string URL_REVIEW_IOS     = "https://www.google.co.jp";

	/// <summary>
	/// 動作種別
	/// </summary>
	public enum ACTION_KIND{
		/// <summary>
		/// Every code is set explicitly, so members can be reordered freely, but changing a number
		/// changes the code itself. Each label follows a category/name pattern.
		/// </summary>
		[EnumLabel("ユーザ関係/新規ユーザー登録")]
		ADD_USER_DATA = 1,
		[EnumLabel("ユーザ関係/ユーザー情報取得")]
		GET_USER_DATA = 2,
		[EnumLabel("ユーザ関係/自己紹介文更新")]
		UPDATE_USER_INTRODUCE = 3,
		/// <summary>
		/// This is labelled as a user action, yet 106 sits with the item codes 102–105.
		/// </summary>
		[EnumLabel("ユーザ関係/装備属性変更")]
		UPDATE_USER_ATTRIBUTION = 106,
		[EnumLabel("ユーザ関係/キャラ変更")]
		CHANGE_USER_CHARA = 5,
        /// <summary>
        /// 700 stands alone; no other code falls in the 700s.
        /// </summary>
        [EnumLabel("ユーザ関係/キャラ解放")]
        RELEASE_CHARA = 700,
        [EnumLabel("ユーザ関係/アイテム枠購入")]
		BUY_ITEM_STRAGE = 9,
		[EnumLabel("ユーザ関係/性別変更")]
		CHANGE_USER_GENDER = 6,
		[EnumLabel("ユーザ関係/釣り友枠購入")]
		BUY_FRIEND_STRAGE = 10,
		[EnumLabel("アイテム関係/アイテム強化")]
		ENFORCE_ITEM = 102,
		[EnumLabel("アイテム関係/アイテム進化")]
		EVOLUTE_ITEM = 103,
		[EnumLabel("アイテム関係/アイテム売却")]
		SELL_ITEM = 104,
		[EnumLabel("釣り友関係/釣り友申請")]
		REQUEST_FRIEND = 51,
		[EnumLabel("釣り友関係/釣り友承認")]
		PERMIT_FRIEND = 52,
		[EnumLabel("釣り友関係/釣り友拒否")]
		DENY_FRIEND = 53,
		[EnumLabel("釣り友関係/釣り友解除")]
		BREACH_FRIEND = 54,
		[EnumLabel("釣り友関係/釣り友申請キャンセル")]
		CANCEL_REQUEST_FRIEND = 55,
		[EnumLabel("釣り友関係/釣り友検索")]
		SEARCH_FRIEND = 56,
		[EnumLabel("ガチャ関係/ガチャ一覧取得")]
		GET_GACHA_LIST = 1000,
		[EnumLabel("ガチャ関係/ガチャ結果取得(1回)")]
		GET_GACHA_RESULT = 1006,
		[EnumLabel("ランキング関係/月間全国ランキング取得")]
		GET_MNRANKING = 200,
		[EnumLabel("ランキング関係/週間全国ランキング取得")]
		GET_WNRANKING = 201,
		[EnumLabel("ランキング関係/月間全国ユーザー取得")]
		GET_MURANKING = 202,
		[EnumLabel("ランキング関係/週間全国ユーザー取得")]
		GET_WURANKING = 203,
		[EnumLabel("ランキング関係/月間釣り友ランキング取得")]
		GET_MFRANKING = 204,
		[EnumLabel("ランキング関係/週間釣り友ランキング取得")]
		GET_WFRANKING = 205,
		/// <summary>
		/// The mail codes run from 400 to 404 but are declared out of numeric order, with 402
		/// before 400.
		/// </summary>
		[EnumLabel("メール/ガッツプレゼント")]
		SEND_MAIL_GUTS = 402,
		[EnumLabel("メール/メール開封")]
		SEND_MAIL = 400,
		[EnumLabel("メール/メール削除")]
		DELETE_MAIL = 401,
		[EnumLabel("ショップ取得関係/ゴールド商品リスト取得")]
		GET_GOLD_LIST = 352,
		[EnumLabel("ショップ取得関係/CP商品リスト取得")]
		GET_CP_LIST = 351,
		[EnumLabel("ショップ取得関係/アイテム商品リスト取得")]
		GET_ITEM_LIST = 353,
		[EnumLabel("ショップ取得関係/ガッツ商品リスト取得")]
		GET_GUTS_LIST = 354,
		[EnumLabel("ショップ購入関係/ゴールド購入")]
		BUY_GOLD = 356,
		[EnumLabel("ショップ購入関係/CP購入")]
		BUY_CP = 355,
		[EnumLabel("ショップ購入関係/アイテム購入")]
		BUY_ITEM = 357,
		[EnumLabel("ショップ購入関係/ガッツ購入")]
		BUY_GUTS = 358,
		[EnumLabel("ショップ購入関係/テスト用ゴールド購入")]
		BUY_TEST_GOLD = 359,
		[EnumLabel("ショップ購入関係/Android課金用Payload登録")]
		SET_PAYLOAD = 360,
		[EnumLabel("ゲーム関係/ゲーム開始時処理")]
		GAME_START = 301,
		[EnumLabel("ゲーム関係/延長処理")]
		GAME_EXTENSION = 300,
		[EnumLabel("ゲーム関係/ゲーム終了時処理")]
		GAME_END = 302,
		[EnumLabel("ゲーム関係/魚選別処理")]
		GAME_FISH_SELECT = 503,
		[EnumLabel("コミュニティ/初回レビュー処理")]
		FIRST_REVIEW = 600,
		/// <summary>
		/// This is declared after the game codes, yet 105 belongs to the item block.
		/// </summary>
		[EnumLabel("アイテム関係/アイテム装備")]
		CHANGE_ITEM = 105,
		[EnumLabel("ガチャ関係/初期ガチャ処理")]
		DRAW_GACHA_FIRST = 1005,
		[EnumLabel("ガチャ関係/ガチャ結果取得(10回)")]
		GET_GACHA_RESULT_10 = 1007,
		[EnumLabel("メール/ガッツ1件受け取り")]
		RECEIVE_SINGLE_GUTS = 403,
		[EnumLabel("メール/ガッツ全件受け取り")]
		RECEIVE_ALL_GUTS = 404,
		/// <summary>
		/// 10000 is far above every other code, which keeps the debug action apart.
		/// </summary>
		[EnumLabel("デバッグ用/全アイテム全キャラ取得")]
		DEBUG_GETALLITEM = 10000,
	}

	/// <summary>
	/// エラーコード
	/// </summary>
	public enum ERROR_CODE{
		/// <summary>
		/// Each name spells out its value: EC002 is 2 and EC003 is 3.
		/// </summary>
		[EnumLabel("通常メンテナンス")]
		EC002 = 2,
		[EnumLabel("緊急メンテナンス")]
		EC003 = 3,
	}
}
