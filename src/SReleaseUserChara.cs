/*
 * Server data wrapper holding an SReleaseUserCharaResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SReleaseUserChara :  BaseServerData
{
    public SReleaseUserCharaResult retData;
}
