/*
 * Server data wrapper holding an SDrawGachaDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDrawGachaData : BaseServerData
{
    public SDrawGachaDataResult retData;
}
