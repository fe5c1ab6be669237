/*
 * Shop request arguments; user_id is explicitly initialized to null.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649


public class SGetShopDataArgs
{
    //SQLで使用されるID
    public  string user_id=null;

}
