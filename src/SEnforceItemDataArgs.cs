/*
 * Item enforce arguments: the target item, materials packed into one string, the new level and
 * experience, and the CP spent.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SEnforceItemDataArgs {
    public string user_id;
    public int item_possession_id;
    public string item_enforce_material;
    public int item_level;
    public int item_exp;
    public int expend_cp;
}
