/*
 * Server data wrapper holding an SDebugGetAllDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDebugGetAllData :  BaseServerData
{
    public SDebugGetAllDataResult retData;
}
