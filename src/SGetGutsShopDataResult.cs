/*
 * Guts shop catalogue as a list of SGetGutsShopList entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetGutsShopDataResult
{
	public  List<SGetGutsShopList> gutsShopList= new List<SGetGutsShopList>();
}
