/*
 * Server data wrapper holding an SGetItemShopDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class SGetItemShopData :  BaseServerData
{
    public SGetItemShopDataResult retData;
}
