/*
 * First-review request arguments carrying only a user id.
 */
#pragma warning disable 0649
public class SFirstReviewArgs
{
	public string user_id;
}
