/*
 * Request arguments for receiving all guts, carrying only a user id.
 */
using UnityEngine;

public class SReceiveAllGutsArgs
{
    public string user_id;
}
