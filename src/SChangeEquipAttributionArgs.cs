/*
 * Request arguments for changing an equip attribution: user, attribution and equip id.
 */
#pragma warning disable 0649

public class SChangeEquipAttributionArgs {
    public string user_id;
    public int user_equip_attribution;
    public int user_equip_id;
}
