/*
 * Enforce result with CP held; the item list is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SEnforceItemDataResult {
    public int user_possess_cp;
    public List<MstItemPossession> itemPossessionList;
}
