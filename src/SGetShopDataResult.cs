/*
 * Shop result carrying only a user id, initialized to null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SGetShopDataResult
{
 
	//SQLで使用されるID
	public  string user_id=null;

}
