/*
 * Gender request arguments: a user id and a gender int.
 */
#pragma warning disable 0649
public class SGetUserGenderArgs {
    public string user_id;
    public int user_chara_gender;
}
