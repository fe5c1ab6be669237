/*
 * Purchase result with the product id, both gold balances and an owned-item list that starts
 * empty. It derives from BaseServerData itself.
 */
using System.Collections.Generic;

public class SGetBuyDataResult : BaseServerData
{
    public int product_id;  // 購入した商品ID
    public int user_purchase_gold;  // 有償ゴールド
    public int user_present_gold; // 無償ゴールド
    public List<TblMaterial> possession_item_list = new List<TblMaterial>(); 
}
