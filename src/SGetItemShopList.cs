using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item shop row; it names an item kind and an item id instead of a quantity.
/// </summary>
public class SGetItemShopList
{
	//商品ID
	public int product_id;

	//商品価格
	public int product_price;

   //アイテム種別ID
	public int product_item_kind_id ;

	//アイテムID
	public int product_item_id;

	//商品のボーナス個数
	public int product_bonus_quantity;

	//キャンペーンフラグ
	public int  product_campaign_flg;
}
