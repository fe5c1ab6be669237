/*
 * Request arguments carrying a user id and the requested possession limit.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SBuyItemStrageArgs {

	public string user_id;
	public int user_possession_limit;
	
}
