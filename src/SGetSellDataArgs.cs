/*
 * Sell request arguments: the item possession id, the user and the rarity.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SGetSellDataArgs {
    public int item_possession_id;
    public string user_id;
    public int rarity;
}
