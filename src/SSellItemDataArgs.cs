/*
 * Item sale arguments: the user, the item possession id and its rarity.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SSellItemDataArgs {
    public string user_id;
    public int item_possession_id;
    public int item_rarity;
}
