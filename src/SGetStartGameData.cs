/*
 * Server data wrapper holding an SGetStartGameDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetStartGameData :  BaseServerData
{
    public SGetStartGameDataResult retData;
}
