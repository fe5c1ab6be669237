/// <summary>
/// キャラクターマスタ. Field names must match the JSON keys exactly for LitJson to map them.
/// </summary>
public class MstCharacter
{
    public int chara_id;
    public int chara_attribution;
    public int chara_stage;
    /// <summary>
    /// Below 0 means the character has no special.
    /// </summary>
    public int chara_special_id;
}
