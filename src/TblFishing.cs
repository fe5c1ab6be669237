/// <summary>
/// 釣った魚の記録
/// </summary>
public class TblFishing
{
    public string user_id;
    public int    fish_id;
    public int    fish_count;
}
