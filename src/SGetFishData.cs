/*
 * Server data wrapper whose retData is an MstFishTable, null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;
 public class SGetFishData : BaseServerData
    {
        public MstFishTable retData;
    }
