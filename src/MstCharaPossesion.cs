/// <summary>
/// 所持キャラクター
/// </summary>
public class MstCharaPossesion
{
    /// <summary>
    /// One row per character a user owns, tied to its owner by user_id.
    /// </summary>
    public string user_id;
    public int    chara_id;
    public int    chara_state;
    public int    chara_level;
    public int    chara_exp;
}
