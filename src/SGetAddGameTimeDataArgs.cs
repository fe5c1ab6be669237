/*
 * Request arguments for extending game time, carrying only a user id.
 */
#pragma warning disable 0649


public class SGetAddGameTimeDataArgs
{

    //プレイヤーのユーザーID
	public string user_id ;
  
 

}
