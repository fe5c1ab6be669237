/*
 * Test gold purchase arguments, carrying only a user id and product id.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SBuyTestGoldArgs
{

	//プレイヤーのユーザーID
	public string user_id ;

	//商品ID
	public int product_id; 
}
