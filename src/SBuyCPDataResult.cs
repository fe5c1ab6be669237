/*
 * CP purchase result with the bought amount, both gold balances and CP held.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyCPDataResult :  BaseServerData
{
    public int buy_cp;
    public int user_purchase_gold;
    public int user_present_gold;
    public int user_possess_cp;
}
