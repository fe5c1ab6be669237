/*
 * Guts purchase result with the bought amount, both gold balances and current guts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyGutsDataResult
{
    public int buy_guts;
    public int user_purchase_gold;
    public int user_present_gold;
    public int user_guts;
}
