using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップ:リスト情報.Gold販売データのブループリント.
/// </summary>
public class ShopGoldList {
	
	//ディレクトリのベースパス.
	public string listBasePath;

	//ラベルのリスト.
	public List<LabelStatus> labelList;

	//取得したショップデータのブループリント.
	public SGetGoldShopList goldShopData;
}
