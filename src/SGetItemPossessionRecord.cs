/*
 * Wraps a user's item list, which is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetItemPossessionRecord
{
	//ユーザーの所持アイテム情報
    public List<MstItemPossession> itemPossessionRecord;
}
