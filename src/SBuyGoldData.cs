/*
 * Server data wrapper holding an SBuyGoldDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyGoldData :  BaseServerData
{
    public SBuyGoldDataResult retData;
}
