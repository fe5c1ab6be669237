/// <summary>
/// アイテムマスタ. Field names must match the JSON keys exactly for LitJson to map them.
/// </summary>
public class MstItem
{
    public int    item_id;
    public int    item_kind_id;
    public string item_name;
    public int    item_rarity;
    public int    item_attribution;
    public int    item_evolution_id;
    public int    fluctuation_flag;
    public int    item_skill_id;
    public float  item_status_min;
    public float  item_status_max;
    public int    fish_id;
}
