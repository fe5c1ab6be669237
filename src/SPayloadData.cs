/*
 * Server data wrapper holding an SPayloadDataResult, which stays null until assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SPayloadData : BaseServerData {
    public SPayloadDataResult retData;
}
