/*
 * Gold purchase arguments: user, product name, receipt text, OS kind and payload.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class SPurchaseGoldArgs {
    public string user_id;
    public string product_name;
    public string receipt;
    public int os_kind;
    public string payload;
}
