/*
 * Server data wrapper holding an SEvoluteItemDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SEvoluteItemData :  BaseServerData
{
    public SEvoluteItemDataResult retData;
}
