/*
 * Ranking request arguments carrying only a user id.
 */
#pragma warning disable 0649
	public class SGetRankingArgs
	{

		//プレイヤーのユーザーID
		public string user_id;

        
}
