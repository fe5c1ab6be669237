using UnityEngine;

/// <summary>
/// マスタ定数クラス
/// </summary>
public class MasterDefine : MonoBehaviour {
	#region regionマスタ関係定数

	/// <summary>
	/// マスタデータ格納先
	/// </summary>
	public const string MASTER_DIRECTORY = "/Master/";

    /// <summary>
    /// アイテム経験値マスタ
    /// </summary>
    public const string MST_ITEM_EXP_FILENAME = "MstItemExp.txt";

    /// <summary>
    /// スキル経験値マスタ
    /// </summary>
    public const string MST_SKILL_EXP_FILENAME = "MstSkillExp.txt";

    /// <summary>
    /// アイテムマスタ
    /// </summary>
    public const string MST_ITEM_FILENAME = "ItemData.txt";
    /// <summary>
    /// キャラクター経験値マスタ
    /// </summary>
    public const string MST_CHARA_EXP_FILENAME = "MstCharaExp.txt";
    /// <summary>
    /// 魚マスタ
    /// </summary>
    public const string MST_FISH_FILENAME = "MstFish.txt";

	/// <summary>
	/// キャラクターマスタ
	/// </summary>
	public const string MST_CHARACTER_FILENAME = "MstCharacter.txt";

    /// <summary>
    /// 特殊技マスタ
    /// </summary>
    public const string MST_SPECIAL_FILENAME = "MstSpecial.txt";

	/// <summary>
	/// 素材マスタ
	/// </summary>
	public const string MST_MATERIAL_FILENAME = "MstMaterial.txt";

	#endregion regionマスタ関係定数
	#region region配列
	/// <summary>
	/// マスタ配列
	/// 開始前ダウンロードを行うマスタデータのリスト
	/// </summary>
	public static readonly string[] MASTER_FILE_NAME_ARRAY = {MST_CHARACTER_FILENAME,MST_ITEM_FILENAME,MST_FISH_FILENAME,MST_MATERIAL_FILENAME,};
	#endregion region配列

	#region regionマスタ関係enum
	/// <summary>
	/// マスタ種別
	/// </summary>
	public enum MASTER_NAME
	{
		/// <summary>
		/// Members 0-3 follow the same order as MASTER_FILE_NAME_ARRAY (character, item, fish,
		/// material), so these values work as indexes into that array. Members 4-7 are beyond its
		/// length of 4 and cannot be used to index it.
		/// </summary>
		[EnumLabel("キャラクターマスタ")]
		MST_CHARA = 0,
	    [EnumLabel("アイテムマスタ")]
	    MST_ITEM = 1,
		[EnumLabel("魚マスタ")]
		MST_FISH = 2,
		[EnumLabel("素材マスタ")]
		MST_MATERIAL = 3,
        /// <summary>
        /// The experience and special masters are not in MASTER_FILE_NAME_ARRAY, so they are not
        /// part of the download run before start.
        /// </summary>
        [EnumLabel("アイテム経験値マスタ")]
        MST_ITEM_EXP = 4,
        [EnumLabel("スキル経験値マスタ")]
        MST_SKILL_EXP = 5,
		[EnumLabel("キャラ経験値マスタ")]
		MST_CHARA_EXP = 6,
		[EnumLabel("特殊技マスタ")]
		MST_SPECIAL = 7,
	}
	#endregion regionマスタ関係enum
	
}
