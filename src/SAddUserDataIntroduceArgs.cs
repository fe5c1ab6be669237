/*
 * Request arguments pairing a user id with an introduce text.
 */
#pragma warning disable 0649

public class SAddUserDataIntroduceArgs
{
	public string user_id;
	public string user_introduce;
}
