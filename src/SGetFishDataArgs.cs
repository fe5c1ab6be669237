/*
 * Fish request arguments: user, character and equip attributions, and an item flag.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class SGetFishDataArgs {
    public string user_id;//送られてくる魚のタイプチェック用
    public int character_attribution;
    public int user_equip_attribution;
    public int item_flg;//送られてくる魚のタイプチェック用
}
