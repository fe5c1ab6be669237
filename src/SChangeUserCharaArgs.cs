/*
 * Request arguments selecting a character id for a user.
 */
#pragma warning disable 0649

public class SChangeUserCharaArgs {
    public string user_id;
    public int user_chara_id;
}
