/*
 * Server data wrapper holding an SBuyGutsDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyGutsData :  BaseServerData
{
    public SBuyGutsDataResult retData;
}
