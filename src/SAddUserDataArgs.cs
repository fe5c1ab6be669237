/*
 * Request arguments for creating a user: name, area, invitation id and gender.
 */
#pragma warning disable 0649

public class SAddUserDataArgs
{
	public string user_name;
	public int user_area;
	public string user_invitation_id;
	public int user_chara_gender;
}
