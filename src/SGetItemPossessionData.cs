/*
 * Server data wrapper whose retData is an SGetItemPossessionRecord, null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetItemPossessionData :  BaseServerData
{
    public SGetItemPossessionRecord retData;
}
