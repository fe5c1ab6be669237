/*
 * Server data wrapper holding an SGetRankingResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetRankingData :  BaseServerData
{
    public SGetRankingResult retData;
}
