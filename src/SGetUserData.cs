/*
 * Server data wrapper whose retData is an SGetUserDataTable, null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetUserData :  BaseServerData
{
    public SGetUserDataTable retData;
}
