/// <summary>
/// Item possession request arguments carrying only a user id.
/// </summary>
public class SGetItemPossessionDataArgs {
    public string user_id;
}
