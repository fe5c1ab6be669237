/*
 * Server data wrapper holding an SGetGoldShopDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class SGetGoldShopData :  BaseServerData
{
    public SGetGoldShopDataResult retData;
}
