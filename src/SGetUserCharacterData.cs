/*
 * Server data wrapper whose retData is of type SGetUserCharacterDataArgs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetUserCharacterData :  BaseServerData
{
    public SGetUserCharacterDataArgs retData;
}
