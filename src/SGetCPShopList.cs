/*
 * One CP shop entry; the campaign flag is an int, not a bool.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetCPShopList
{
	//商品ID
	public int product_id;
 
	//商品価格
	public int product_price;
 
	//商品の個数
	public int product_quantity;

	//商品のボーナス個数
	public int product_bonus_quantity;

	//キャンペーンフラグ
	public int product_campaign_flg;
}
