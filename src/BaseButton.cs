/*
 * Base for buttons that play a sound effect. Start looks up the SE manager under Common/SEFish and
 * then the shared network blackboard under Common/BlackBoard, and PlaySE plays sounds through that
 * manager. Subclasses that override Start must call base.Start so both references are filled
 * before any tap arrives.
 */
using UnityEngine;

/// <summary>
/// サウンドが可能なボタンに継承　ボタンのベース
/// </summary>
public class BaseButton : MonoBehaviour {

	//SE関連
	private SEManager scSEManager;
	/// <summary>
	/// Stays null if the SE lookup fails, because Start returns before reaching the blackboard;
	/// subclasses treat null as no tap restriction.
	/// </summary>
	protected NetworkBlackBoard scNetworkBlackBoard;

	protected virtual void Start ()
	{
		try{
			//SEManagerスクリプトを取得(未取得の場合エラー)
			GameObject gmSEManager = GameObject.Find("Common/SEFish");
			if(null == gmSEManager) {
				Debug.LogWarning(this.gameObject.name + "が,SEManagerを見つけることができませんでした!");
				return;
			}
			scSEManager = gmSEManager.GetComponent<SEManager>();
			if(null == scSEManager) {
				Debug.LogWarning(this.gameObject.name + "が,SEManagerを見つけることができませんでした!");
				return;
			}

			// 共通処理用のBlackBoardを取得
			GameObject gmBlackBoard = GameObject.Find("Common/BlackBoard");
			if(null == gmBlackBoard) {
				Debug.LogWarning(this.gameObject.name + "が,NetworkBlackBoardを見つけることができませんでした!");
				return;
			}
			scNetworkBlackBoard = gmBlackBoard.GetComponent<NetworkBlackBoard>();
			if(null == scNetworkBlackBoard) {
				Debug.LogWarning(this.gameObject.name + "が,NetworkBlackBoardを見つけることができませんでした!");
				return;
			}
		}catch{
		}

	}

	protected void PlaySE(AudioDefine.SE_KIND playSEKind)
	{
		try{
			if(null == scSEManager) {
				Debug.LogWarning("SEManagerを取得できていないため,再生を行いません");
				return;
			}
			scSEManager.PlaySE(playSEKind);
		}catch {
			Debug.LogError("何かあった?");
		}
	}
}
