/// <summary>
/// 所持素材
/// </summary>
public class TblMaterial
{
    /// <summary>
    /// One row per material a user holds, with material_count as the amount.
    /// </summary>
    public string user_id;
    public int    material_id;
    public int    material_count;
    public int    material_stage;
}
