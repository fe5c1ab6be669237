/*
 * First-gacha request arguments carrying only a user id.
 */
using UnityEngine;

public class SDrawGachaFirstArgs {
    public string user_id;
}
