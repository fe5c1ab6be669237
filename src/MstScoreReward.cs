/// <summary>
/// スコア報酬: an item, or CP when there is no item.
/// </summary>
public class MstScoreReward
{
    /// <summary>
    /// -1 means no item: CommunicateIF sets it only for an item reward, and GameResultPopup1
    /// gives the CP reward when it is below 0.
    /// </summary>
    public int get_item_id = -1;
    public int get_item_kind;
    public int get_cp;
}
