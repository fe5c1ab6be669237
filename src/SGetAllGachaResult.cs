/*
 * Holds every gacha as GachaData records in a list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetAllGachaResult
{
    public List<GachaData> GachaEventList = new List<GachaData>();
    // ガチャの情報をMstGachaEvent.csを使用しない
}
