/*
 * Holds one user's character record: ids, state, level, experience and two DateTime stamps.
 * SGetUserCharacterData uses it as retData.
 */
using System;
using UnityEngine;

#pragma warning disable 0649
	public class SGetUserCharacterDataArgs
	{
		//SQLで使用されるID
		public string user_id;

		//キャラクターID
		public int chara_id;

		//キャラクターの状態
		public int chara_state;

		//キャラクターのレベル
		public int chara_level;

		//キャラクターの経験値
		public int chara_exp;

		//キャラクターの登録日時
		public DateTime create_datetime;

		//キャラクターの更新日時
		public DateTime update_datetime;
	}
