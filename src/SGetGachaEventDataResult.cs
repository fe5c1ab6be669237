/*
 * Holds gacha events as MstGachaEvent records; the list is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetGachaEventDataResult
{
    public List<MstGachaEvent> gacha_event_list;
}
