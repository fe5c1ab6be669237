/*
 * Server data wrapper whose retData starts as an empty result, not null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SAddIntroduceData :  BaseServerData
{
    public SAddIntroduceDataResult retData = new SAddIntroduceDataResult();
}
