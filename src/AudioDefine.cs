/// <summary>
/// サウンド定数クラス
/// </summary>
public class AudioDefine {

	/// <summary>
	/// 効果音の種類
	/// </summary>
	public enum SE_KIND {
		BUTTON_OK,
		BUTTON_NG,
		GACHA_DRUMROLL,
		GACHA_DRUMROLLFINISH,
		GAME_BALLTAP,
		GAME_BOMB,
		/// <summary>
		/// GAME_C01 to GAME_C20 are the chain sounds and must stay consecutive:
		/// ChainAnimationScript plays GAME_C01 + n for n up to 19.
		/// </summary>
		GAME_C01,
		GAME_C02,
		GAME_C03,
		GAME_C04,
		GAME_C05,
		GAME_C06,
		GAME_C07,
		GAME_C08,
		GAME_C09,
		GAME_C10,
		GAME_C11,
		GAME_C12,
		GAME_C13,
		GAME_C14,
		GAME_C15,
		GAME_C16,
		GAME_C17,
		GAME_C18,
		GAME_C19,
		GAME_C20,
		GAME_GUTSURI_CALL,
		GAME_GUTS_CALL,
		GAME_RESULTSCORE,
		GAME_START_CALL_GO,
		GAME_START_CALL_ITI,
		GAME_START_CALL_NI,
		GAME_START_CALL_SAN,
		GAME_TIMEUP,
		ITEMLIST_ENFORCE,
		ITEMLIST_EVOLUTION,
		LEVELUP,
		TITLE_CALL,
	}

	/// <summary>
	/// BGMの種類
	/// </summary>
	public enum BGM_KIND {
		TITLE,
		MENU,
		GAME_0,
		GAME_1,
	}
}
