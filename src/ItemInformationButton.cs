/*
 * Works like ButtonScript but sends the message with an integer argument, which SetPossessionId
 * can replace at run time before a tap.
 */
using UnityEngine;


public class ItemInformationButton : BaseButton
{
	private GameObject gmTargetObject;
	public string targetObject								= "Main Camera"; //　default value
	public string targetMessege;
	public int argsInt;
	[EnumLabelAttribute("再生する効果音の種類")]
	public AudioDefine.SE_KIND seKind						= AudioDefine.SE_KIND.BUTTON_OK;
	
	protected override void Start()
	{
		try{
			base.Start();
			gmTargetObject = GameObject.Find(targetObject);
		}catch {
			Debug.LogError(targetObject + "が見つかりませんでした");
			return;
		}
	}
	
	public void TapButton()
	{
		try{
			if (null != scNetworkBlackBoard && scNetworkBlackBoard.cantTapButton) {
				Debug.LogWarning("ボタン押下不可");
				return;
			}
    		// Sends the current argsInt: the value from the latest SetPossessionId call, or the
    		// inspector value if there was none.
    		gmTargetObject.SendMessage(targetMessege, argsInt);
			PlaySE (seKind);
		} catch {
			Debug.LogError(targetMessege + "が見つかりませんでした");
			return;
		} 
	}

	public void SetPossessionId(int possessionId)
	{
		argsInt = possessionId;
	}
}
