/*
 * Forwards a button tap as a named message to a scene object found by name at Start, then plays
 * the chosen sound, unless the network blackboard blocks taps.
 */
using UnityEngine;

/// <summary>
/// NullReference出た時に適したマネージヤっぽいところにメッセージ送ってエラー出せるようにしてある
/// エラー出てれば送ったメッセージが間違ってるのかもしれない
/// ボタン直結型なので下にひっつく
/// </summary>
public class ButtonScript : BaseButton
{
	private GameObject gmTargetObject;
	public string targetObject								= "Main Camera"; //　default value
	public string targetMessege;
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
				Debug.LogWarning("ボタン押下無効");
				return;
			}
			// If no object matched targetObject at Start, gmTargetObject is null and this throws,
			// so the sound is skipped and the catch logs the message name.
			gmTargetObject.SendMessage(targetMessege);
			PlaySE (seKind);
		} catch {
			Debug.LogError(targetMessege + "が見つかりませんでした");
			return;
		} 
	}
}
