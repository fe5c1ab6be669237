/*
 * Holds the parsed master tables as fields of a scene component, one per master, each with a get
 * and a set method. InitMaster finds this component on the object named Master and calls the
 * setters as each file is parsed, while other code reads the tables through the getters. A setter
 * replaces the whole table object, and a getter returns null until its setter has run, so readers
 * should wait for the load to finish.
 */
using UnityEngine;

/// <summary>
/// マスタテーブルを保持するユーティリティクラス
/// </summary>
public class MasterTable : MonoBehaviour
{
	/// <summary>
	/// アイテムマスタ
	/// </summary>
	private MstItemTable mstItemTable;

	/// <summary>
	/// アイテム経験値マスタ
	/// </summary>
	private MstItemExpTable mstItemExp;

	/// <summary>
	/// スキル経験値マスタ
	/// </summary>
	private MstSkillExpTable mstSkillExp;

	/// <summary>
	/// キャラクター経験値マスタ
	/// </summary>
	private MstCharaExpTable mstCharaExpTable;

	/// <summary>
	/// 釣れる魚マスタ情報
	/// </summary>
	private MstFishTable mstFishTable;

	/// <summary>
	/// キャラクターマスタ
	/// </summary>
	private MstCharacterTable mstCharacterTable;

	/// <summary>
	/// 大技・必殺技マスタ
	/// </summary>
	private MstSpecialTable mstSpecialTable;

	/// <summary>
	/// 素材アイテムマスタ
	/// </summary>
	private MstMaterialTable mstMaterialTable;

	/// <summary>
	/// Does no setup; Unity creates MonoBehaviour components itself, so every table starts null.
	/// </summary>
	public MasterTable()
	{
	}

	public MstItemTable getMstItemTable()
	{
		// Returns the same object that was passed to the setter, so a change to its recs list is
		// seen by every reader.
		return mstItemTable;
	}

	public void setMstItemTable( MstItemTable value )
	{
		mstItemTable = value;
	}

	public MstItemExpTable getMstItemExp()
	{
		return mstItemExp;
	}

	public void setMstItemExp( MstItemExpTable value )
	{
		mstItemExp = value;
	}

	public MstSkillExpTable getMstSkillExp()
	{
		return mstSkillExp;
	}

	public void setMstSkillExp( MstSkillExpTable value )
	{
		mstSkillExp = value;
	}

	public MstCharaExpTable getMstCharaExpTable()
	{
		return mstCharaExpTable;
	}

	public void setMstCharaExpTable( MstCharaExpTable value )
	{
		mstCharaExpTable = value;
	}

	public MstFishTable getMstFishTable()
	{
		return mstFishTable;
	}

	public void setMstFishTable( MstFishTable value )
	{
		mstFishTable = value;
	}

	public MstCharacterTable getMstCharacterTable()
	{
		return mstCharacterTable;
	}

	public void setMstCharacterTable( MstCharacterTable value )
	{
		mstCharacterTable = value;
	}

	public MstSpecialTable getMstSpecialTable()
	{
		return mstSpecialTable;
	}

	public void setMstSpecialTable( MstSpecialTable value )
	{
		mstSpecialTable = value;
	}

	public MstMaterialTable getMstMaterialTable()
	{
		return mstMaterialTable;
	}

	public void setMstMaterialTable( MstMaterialTable value )
	{
		mstMaterialTable = value;
	}
}
