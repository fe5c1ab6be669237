/*
 * Server data wrapper holding an SSendGutsDataResult, which stays null until assigned.
 */
using UnityEngine;

public class SSendGutsData : BaseServerData
{
    public SSendGutsDataResult retData;
}
