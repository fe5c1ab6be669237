/*
 * Gacha event request arguments carrying only a user id.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
	public class SGetGachaEventArgs
	{
		//SQLで使用されるID
		public string user_id;
    }
