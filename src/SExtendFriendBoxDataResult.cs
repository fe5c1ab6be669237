/// <summary>
/// Friend-box extension result with both gold balances and the friend limit.
/// </summary>
public class SExtendFriendBoxDataResult {
    public int user_purchase_gold;//有償ゴールド
    public int user_present_gold;//無償ゴールド
    public int user_friend_limit;//フレンド最大数
}
