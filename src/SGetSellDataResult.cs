/*
 * Sell result holding an item list that is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetSellDataResult
{
    public List<MstItemPossession> itemPossessionList;
}
