/*
 * Holds the four shop lists (gold, CP, guts and item), each starting empty so readers can iterate
 * before data arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopShareData : MonoBehaviour {
	public List<SGetGoldShopList> shopGoldList				= new List<SGetGoldShopList>();
	public List<SGetCPShopList> shopCPList					= new List<SGetCPShopList>();
	public List<SGetGutsShopList> shopGutsList				= new List<SGetGutsShopList>();
	public List<SGetItemShopList> shopItemList				= new List<SGetItemShopList>();
}
