/*
 * Server data wrapper holding an SGetGutsShopDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetGutsShopData :  BaseServerData
{
    public SGetGutsShopDataResult retData;
}
