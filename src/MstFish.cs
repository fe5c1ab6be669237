/// <summary>
/// 魚マスタ. Field names must match the JSON keys exactly for LitJson to map them.
/// </summary>
public class MstFish
{
    public int    fish_id;
    public string fish_name;
    public int    fish_attribution;
    public int    fish_score;
    public int    fish_chara_exp;
    public int    fish_skill_exp;
    public int    fish_appear_probability;
    public int    fish_appear_probability_attribution;
    public int    fish_time;
}
