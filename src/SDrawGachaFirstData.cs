/*
 * Server data wrapper whose retData starts as an empty SDrawGachaFirstResult.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDrawGachaFirstData : BaseServerData
{
    public SDrawGachaFirstResult retData = new SDrawGachaFirstResult();
}
