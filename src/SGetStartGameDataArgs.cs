/*
 * Game start arguments: user, selected mode, angler attribution, chosen rod equip id and the CP
 * consumed.
 */
#pragma warning disable 0649

public class SGetStartGameDataArgs
{
  
	//プレイヤーのユーザーID
	public string user_id ;

	  
	//現在の釣り竿の属性
	public int selected_mode ;

    
	//釣り人の属性
	public int user_attribution ;

    //選択された釣り竿の装備ID
	public int user_equip_id;

	 //消費CP値
	public int consumed_cp ;

    
 

}
