/// <summary>
/// Result carrying a user id and the possession limit after the purchase.
/// </summary>
public class SBuyItemStrageResult
{
    public string user_id;
    public int user_possession_limit;
}
