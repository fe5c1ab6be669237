/*
 * Server data wrapper holding an SEnforceItemDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SEnforceItemData :  BaseServerData
{
    public SEnforceItemDataResult retData;
}
