/*
 * Guts sending arguments naming the target user and the sending user.
 */
using UnityEngine;

public class SSendGutsDataArgs
{
    public string user_id;
    public string sender_user_id;
}
