using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gold shop row; only this shop type carries a store kind id and a product name.
/// </summary>
public class SGetGoldShopList
{

	//商品ID
	public int product_id;
 
	//ストア商品ID
	public int store_kind_id;
 
	//商品名
	public string product_name;

	//商品価格
	public int product_price;
 
	//商品の個数
	public int product_quantity;

	//商品のボーナス個数
	public int product_bonus_quantity;

	//キャンペーンフラグ
	public int product_campaign_flg;
}
