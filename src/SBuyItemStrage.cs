/*
 * Holds an SBuyItemStrageResult as retData. Unlike most wrappers here, it has no base class.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class SBuyItemStrage 
{
    public SBuyItemStrageResult retData;

}
