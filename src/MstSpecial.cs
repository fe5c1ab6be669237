/// <summary>
/// 必殺技マスタ. Field names must match the JSON keys exactly for LitJson to map them.
/// </summary>
public class MstSpecial
{
    public int    special_id;
    public string special_name;
    public string special_description;
    public string special_supplementation;
    /// <summary>
    /// Index into ConstDBValue.SPECIAL_KIND_NAME.
    /// </summary>
    public int    special_kind_id;
    /// <summary>
    /// Index into ConstDBValue.SPECIAL_FORM.
    /// </summary>
    public int    special_form;
    /// <summary>
    /// Fish needed before the special can be used.
    /// </summary>
    public int    special_fish;
}
