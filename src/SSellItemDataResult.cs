/*
 * Sale result with CP held and an item list that is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SSellItemDataResult {
    public int user_possess_cp;
    public List<MstItemPossession> mstItemPossession;
}
