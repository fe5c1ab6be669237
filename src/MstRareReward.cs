/// <summary>
/// レア報酬(素材)
/// </summary>
public class MstRareReward
{
    public int get_material_id;
}
