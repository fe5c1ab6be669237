/*
 * Mail request arguments: a user id and a mail id.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class SSendMailDataArgs {
    public string user_id;
    public int mail_id;
}
