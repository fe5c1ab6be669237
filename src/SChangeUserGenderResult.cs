/*
 * Gender change result with the CP held afterward and the gender value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SChangeUserGenderResult {
    public int user_possess_cp;
    public int user_chara_gender;

}
