/*
 * Defines a material row and its table, whose recs list starts empty rather than null.
 */
using System.Collections.Generic;

public class MstMaterial
{
    public int    material_id;
    public int    material_attribution;
    public int    material_stage;
    public string material_name;
}

public class MstMaterialTable
{
    public List<MstMaterial> recs = new List<MstMaterial>();
}
