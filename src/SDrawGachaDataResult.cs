/*
 * Draw result; unlike most result lists, item_possess_list is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDrawGachaDataResult
{
    public List<MstItemPossession> item_possess_list;
    public int user_possess_cp;
}
