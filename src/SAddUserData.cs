/*
 * Server data wrapper holding an SAddUserDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SAddUserData :  BaseServerData
{
    public SAddUserDataResult retData;
}
