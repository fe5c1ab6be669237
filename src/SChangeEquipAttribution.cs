/*
 * Server data wrapper holding an SChangeEquipAttributionResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeEquipAttribution :  BaseServerData
{
    public SChangeEquipAttributionResult retData;
}
