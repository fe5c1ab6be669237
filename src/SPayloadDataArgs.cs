/*
 * Payload arguments held on a MonoBehaviour, so instances come from AddComponent, not new.
 */
using UnityEngine;

#pragma warning disable 0649
public class SPayloadDataArgs : MonoBehaviour {
    // プレイヤーのユーザーID
	public string user_id ;

    //Payload用ID
    public string payload_id;
}
