/*
 * Gold purchase result with the bought amount and both gold balances.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyGoldDataResult
{
    public int buy_gold;
    public int user_purchase_gold;
    public int user_present_gold;
}
