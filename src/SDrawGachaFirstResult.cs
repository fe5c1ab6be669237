/*
 * First draw result with five fixed id slots, each zero unless set, plus an item list that starts
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDrawGachaFirstResult
{
    public int drawId_0;
    public int drawId_1;
    public int drawId_2;
    public int drawId_3;
    public int drawId_4;
    public List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
}
