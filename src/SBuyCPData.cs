/*
 * Server data wrapper holding an SBuyCPDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBuyCPData :  BaseServerData
{
    public SBuyCPDataResult retData;
}
