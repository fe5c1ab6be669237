/*
 * Purchase request arguments: a user id and a product id.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
public class SGetBuyDataArgs {
    public string user_id;
    public int product_id;
}
