/*
 * Result giving the selected character id and the user level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeUserCharaResult {
    public int user_chara_id;
    public int user_level;
}
