/*
 * Server data wrapper holding an SGetEndGameDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetEndGameData :  BaseServerData
{
    public SGetEndGameDataResult retData;
}
