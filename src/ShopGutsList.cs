using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップ:リスト情報.Guts販売データのブループリント.
/// </summary>
public class ShopGutsList {
	
	//ディレクトリのベースパス.
	public string listBasePath;

	//ラベルのリスト.
	public List<LabelStatus> labelList;

	//取得したショップデータのブループリント.
	public SGetGutsShopList gutsShopData;
}
