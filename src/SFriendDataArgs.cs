/*
 * Request arguments naming two users for a friend operation.
 */
#pragma warning disable 0649
	public class SFriendDataArgs
	{
        //プレイヤーのID
		public string user_1_id ;
        //他のプレイヤーのID
		public string user_2_id ;
	}
