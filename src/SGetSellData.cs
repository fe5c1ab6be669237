/*
 * Server data wrapper holding an SGetSellDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetSellData :  BaseServerData
{
    public SGetSellDataResult retData;
}
