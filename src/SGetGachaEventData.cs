/*
 * Server data wrapper holding an SGetGachaEventDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class SGetGachaEventData :  BaseServerData
{
    public SGetGachaEventDataResult retData;
}
