/*
 * Row data for one picture-book entry: a path, labels and the fish record.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PictureList
{
	//参照先のパス
	public string listBasePath;

	//各種ステータスのラベル保持用
	public List<LabelStatus> labelList;

    //そのアイテムのデータ
    public MstFish fishData;
}
