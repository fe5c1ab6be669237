/*
 * Result echoing the equip attribution and equip id after the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeEquipAttributionResult {
    public int user_equip_attribution;
    public int user_equip_id;
}
