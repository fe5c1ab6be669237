/*
 * Equipment change arguments; change_item_data is passed as a single string.
 */
#pragma warning disable 0649

public class SChangeEquipArgs {
    public string user_id;
    public string change_item_data;
    public int change_attribution;
    public int user_equip_id;
}
