/*
 * End-of-game report sent per play: the character's and skill's level and experience, score, CP
 * earned, the item used, chain and combo counts, and the released fish data packed into one string
 * with a rare-delete flag.
 */
#pragma warning disable 0649
public class SGetEndGameDataArgs {
    public string user_id;

    public int chara_id;
    public int chara_level;
    public int chara_exp;
    public int skill_level;
    public int skill_exp;

    public int get_score;
    public int get_cp;
    public int item_possession_id;

    public int user_chain;
    public int user_combo;

	//釣りで開放されたデータ
    public string fish_del_info;
	public int rare_delete_flag;

}
