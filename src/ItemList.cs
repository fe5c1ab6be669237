/*
 * Holds one list row: the prefab path, the label texts, and the master item and possession records
 * it shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemList {
	//プレハブの場所を受け取る変数
	public string listBasePath;
	//ラベルリスト
	public List<LabelStatus> labelList;
	//マスターアイテムの中のデータ
	public MstItem mstItem;
	//MSTのアイテム持ち物データを受け取る変数
	public MstItemPossession mstItemPossession;
}
