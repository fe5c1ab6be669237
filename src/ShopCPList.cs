using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップ:リスト情報.CP販売データのブループリント.
/// </summary>
public class ShopCPList {
	
	//ディレクトリのベースパス.
	public string listBasePath;

	//ラベルのリスト.
	public List<LabelStatus> labelList;

	//取得したショップデータのブループリント.
	public SGetCPShopList CPShopData;
}
