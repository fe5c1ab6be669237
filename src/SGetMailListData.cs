/*
 * Server data wrapper whose retData starts as an empty SGetMailListResult.
 */
using UnityEngine;
using UnityEngine.UI;

//GetMailList API

public class SGetMailListData :  BaseServerData
{
    public SGetMailListResult retData = new SGetMailListResult();
}
