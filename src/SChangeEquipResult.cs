/*
 * Equipment change result: an attribution int and an item list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SChangeEquipResult {
    public int user_attribution;
    public List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
}
