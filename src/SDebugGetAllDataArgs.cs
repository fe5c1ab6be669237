/*
 * Debug request arguments carrying only a user id.
 */
#pragma warning disable 0649
public class SDebugGetAllDataArgs
{
	public string user_id;
}
