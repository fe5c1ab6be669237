/*
 * Request arguments for receiving one guts mail: a user id and a mail id.
 */
using UnityEngine;
using UnityEngine.UI;

public class SReceiveSingleGutsArgs
{
    public string user_id;
    public int mail_id;
}
