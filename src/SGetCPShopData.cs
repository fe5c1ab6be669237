/*
 * Server data wrapper holding an SGetCPShopDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetCPShopData :  BaseServerData
{
    public SGetCPShopDataResult retData;
}
