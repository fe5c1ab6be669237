/// <summary>
/// 所持アイテム. item_state: 0 gone, 1 free, 2 equipped, 3 in trade (ConstDBValue.ITEM_STATE).
/// </summary>
public class MstItemPossession
{
    public int    item_possession_id;
    public string user_id;
    public int    item_kind_id;
    public int    item_id;
    public int    item_state;
    public int    item_level;
    public int    item_exp;
    public int    item_skill_level;
    public int    item_skill_level_max;
    public int    item_skill_exp;
}
