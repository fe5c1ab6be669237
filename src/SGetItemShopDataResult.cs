/*
 * Item shop catalogue as a list of SGetItemShopList entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetItemShopDataResult
{
	public List<SGetItemShopList> itemShopList = new List<SGetItemShopList>();
}
