/// <summary>
/// キャラ経験値マスタ. Field names must match the JSON keys exactly for LitJson to map them.
/// </summary>
public class MstCharaExp
{
    public int growth_id;
    public int level_id;
    public int exp_rate;
}
