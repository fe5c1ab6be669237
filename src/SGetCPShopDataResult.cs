/*
 * CP shop catalogue as a list of SGetCPShopList entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetCPShopDataResult
{
	public List<SGetCPShopList> CPShopList = new List<SGetCPShopList>();
}
