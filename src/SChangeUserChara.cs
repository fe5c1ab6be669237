/*
 * Server data wrapper holding an SChangeUserCharaResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeUserChara :  BaseServerData
{
    public SChangeUserCharaResult retData;
}
