/*
 * Declares two types: a server data wrapper whose retData starts as an empty item-box result, and
 * that result class with both gold balances and the possession limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SExtendItemBoxData : BaseServerData {
    public SExtendItemBoxDataResult retData = new SExtendItemBoxDataResult();
}

public class SExtendItemBoxDataResult {
    public int user_purchase_gold;//有償ゴールド
    public int user_present_gold;//無償ゴールド
    public int user_possession_limit;//アイテム所指数
}
