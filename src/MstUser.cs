/*
 * Plain data holder for one user's record: profile, equipped character and item, gold split into
 * purchased and present, CP, guts, limits, and play records. System is imported so that the time
 * guts were last used can be held as a DateTime.
 */
using System;

/// <summary>
/// ユーザー情報. Filled field by field from the server's user record, whose keys are these names.
/// </summary>
public class MstUser
{
    public string   user_id;
    public string   user_name;
    public int      user_level;
    public int      user_area;
    public string   user_introduce;
    public string   user_invitation_id;
    public int      user_invitation_count;
    public int      user_chara_id;
    public int      user_chara_gender;
    public int      user_equip_id;
    public int      user_equip_attribution;
    public int      user_purchase_gold;
    public int      user_present_gold;
    public int      user_possess_cp;
    public int      user_guts;
    /// <summary>
    /// This is a DateTime, not a string, so whatever fills this object has to supply a parsed date
    /// here.
    /// </summary>
    public DateTime user_last_use_guts;
    public int      user_possession_limit;
    public int      user_friend_limit;
    public int      user_monthly_high_score;
    public int      user_weekly_high_score;
    public int      user_high_score;
    public int      user_total_cp;
    public int      user_total_play;
    public int      user_max_cp;
    public int      user_max_chain;
    public int      user_max_national_ranking;
}
