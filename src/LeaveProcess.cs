/*
 * Asks a UserInfoBoard object, when the scene has one, to reload player data each time the app
 * resumes from the background. Start also caches the Master object's InitMaster.
 */
using UnityEngine;

public class LeaveProcess : MonoBehaviour {

	// Use this for initialization
	void Start () {
		try{
			//Masterオブジェクトの取得
			gmMaster = GameObject.Find("Master");
			//エラー回避処理
			if(null==gmMaster){
				Debug.LogError("Masterオブジェクトが見つかりません");
			}
			scInitMaster=gmMaster.GetComponent<InitMaster>();
			//エラー回避処理
			if(null==scInitMaster){
				Debug.LogError("InitMasterスクリプトが見つかりません");
			}
		}
		catch{
			Debug.LogError("LeaveProcessの初期処理中に問題発生");
		}
	}

	private GameObject gmMaster;
	private InitMaster scInitMaster;
	/// <summary>
	/// Unity passes false on resume and true on going to the background; only resume reloads.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) {
		try{

			//起き上がったなら
			if(!pauseStatus){
				Debug.Log("アプリがバックグラウンドから帰ってきました");
				RefreshUserInfo();
				
			}
		}
		catch{
			Debug.LogWarning("OnApplicationPauseで問題発生");
		}
	}

	/// <summary>
	/// ユーザー情報を更新
	/// </summary>
	void RefreshUserInfo () {
		try{
			GameObject uiUserInfoBoard = GameObject.Find ("UserInfoBoard");
			if (null == uiUserInfoBoard) {
				// A scene with no board has nothing to reload.
				return;
			}
			uiUserInfoBoard.SendMessage ("ReloadPlayerData");
			
		}
		catch{
			Debug.LogError("RefreshUserInfoにてエラーが発生しました!");
		}
	}
}
