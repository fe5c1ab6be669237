/*
 * Server data wrapper holding an SGetAllGachaResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

//getAllGacha
public class SGetAllGachaData :  BaseServerData
{
    public SGetAllGachaResult retData;
}
