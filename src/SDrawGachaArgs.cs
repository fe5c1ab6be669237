/*
 * Gacha draw arguments: user, gacha id and number of draws.
 */
using UnityEngine;

public class SDrawGachaArgs
{
    public string user_id;
    public int gacha_id;
    public int gacha_num;
}
