/*
 * Server data wrapper holding an SSellItemDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSellItemData :  BaseServerData
{
    public SSellItemDataResult retData;
}
