using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップ:リスト情報.Item販売データのブループリント.
/// </summary>
public class ShopItemList {
	
	//ディレクトリのベースパス.
	public string listBasePath;

	//ラベルのリスト.
	public List<LabelStatus> labelList;

	//取得したショップデータのブループリント.
	public SGetItemShopList itemShopData;
}
