/*
 * Server data wrapper whose retData starts as an empty SChangeEquipResult.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeEquipData :  BaseServerData
{
    public SChangeEquipResult retData = new SChangeEquipResult();
}
