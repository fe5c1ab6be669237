/*
 * Gold shop catalogue as a list of SGetGoldShopList entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetGoldShopDataResult
{
	public List<SGetGoldShopList> goldShopList = new List<SGetGoldShopList>();
}
