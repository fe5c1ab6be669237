/// <summary>
/// ガチャイベント. gacha_kind_id: 0 login, 1 normal, 2 special; gacha_available_flg 0 is shown.
/// </summary>
public class MstGachaEvent
{
    public int    gacha_id;
    public int    gacha_kind_id;
    public int    gacha_spent_cp;
    public string gacha_event_name;
    public int    gacha_prize_kind_id;
    public int    gacha_prize_attribution;
    public int    gacha_available_flg;
    public int    gacha_probability_a;
    public int    gacha_probability_s;
    public int    gacha_probability_ss;
}
