/*
 * Runs the title screen. Start reads the user id saved in PlayerPrefs, shows it, and plays the
 * title BGM and call. The first tap either sends a player with no saved id to the Entry scene or
 * sends a user-data request with that id. CommCallBack copies the returned user data into the
 * shared server data and starts game initialization. If anything fails, it reopens tapping so the
 * player can try again.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;



/// <summary>
/// ゲーム開始時に画面を構築するシーン
/// </summary>
public class TitleScene : BaseScene {

    public GameObject gmTest;

    /// <summary>
    /// CommCallBack reads the reply through getSGetUserData whatever action is set here.
    /// </summary>
    [EnumLabelAttribute("通信の種類")]
	public CommunicateDefine.ACTION_KIND actionKind = CommunicateDefine.ACTION_KIND.GET_USER_DATA;

	/// <summary>
	/// Cleared after the first accepted tap so later taps are ignored; CommCallBack sets it back
	/// only on failure, and on the Entry-scene path it stays false.
	/// </summary>
	private bool tapFlag = true; // タップしたら、アセットバンドルを読み込むようにするフラグ
	private Text userIdText;
	private Text userId;

	/// <summary>
	/// PlayerPrefs.GetString returns an empty string when the key is missing, which marks a player
	/// with no saved id.
	/// </summary>
	private string getUserId = string.Empty;

	// Use this for initialization
	protected override void Start () {

		// 基底クラスのStart
		base.Start ();

		getUserId = PlayerPrefs.GetString("Setting_UserId");

		userIdText = GameObject.Find("UserIdText").GetComponent<Text>();
		userId = GameObject.Find("UserId").GetComponent<Text>();


		// BGMを再生
		this.PlayBGM(AudioDefine.BGM_KIND.TITLE);
		this.PlaySE(AudioDefine.SE_KIND.TITLE_CALL);

		// With no saved id both labels are blanked; otherwise only userIdText shows the id and the
		// userId label keeps its scene text.
		if (String.IsNullOrEmpty (getUserId)) {
			userId.text = string.Empty;
			userIdText.text = string.Empty;
		} else {
			userIdText.text = getUserId;
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){


		// GetTapped does all its checks before its first yield, so the tap test runs inside this
		// StartCoroutine call on every frame.
		try{



			// プレイヤーが画面をタップしたら、初期化処理を開始
			this.StartCoroutine(GetTapped());

		}catch{
			Debug.LogError("ERROR!");
		}

	}	

	/// <summary>
	/// Gets the tapped.
	/// </summary>
	/// <returns>The tapped.</returns>
	IEnumerator GetTapped(){


        // Taps are ignored while a scene change is in progress.
        if (this.tapFlag && !scSceneChangeBlackBoard.isChanging )
        {
            // GetMouseButtonDown is true only in the frame the press begins, so holding the button
            // does not repeat the action.
            if (Input.GetMouseButtonDown(0))
            {
                if (String.IsNullOrEmpty(this.getUserId))
                {
                    scBGMManager.StopBGM();
                    this.ChangeScene(SceneDefine.SCENE_NAME.Title, SceneDefine.SCENE_NAME.Entry);
                }
                else
                {
                    // The request arguments must be set before the request starts, because the
                    // request reads the user id from them.
                    this.SetGetUserDataArgs();

                    // 通信開始
                    scCommunicateIF.StartCommunicateServer(this.actionKind, this.gameObject);
                }

                tapFlag = false;
            }
        }
        yield return null;
	}

	/// <summary>
	/// サブクラスにて、各サブシーンのCommCallBack関数の中で通信成功後に呼ばれる処理
	/// </summary>
	/// <param name="commResult">通信に成功していたらTrue、失敗していたらFalseが代入された変数</param>
	protected override void CommCallBack(bool commResult){

		try{

			Debug.Log("通信が終了しました 結果 : "+commResult);

			// 取得したデータを元に
			if(commResult){

				SGetUserData retData = scCommunicateIF.getSGetUserData();
				// If the request succeeds but the result is false or null, tapFlag is set back to
				// true so the screen takes taps again.
				if(retData != null && retData.result){

					// サーバーから取得したデータを「スコアサーバーのBlackBoard」に保存
					scServerDataShareData.playerData = retData.retData.user_info;
					scServerDataShareData.friendList = retData.retData.friendList;
					scServerDataShareData.requestList = retData.retData.requestFriendList;
					scServerDataShareData.approvalList = retData.retData.approvalFriendList;
					scServerDataShareData.itemPossessionList  = retData.retData.itemPossessionList;
					scServerDataShareData.charaPossessionList = retData.retData.charaPossessionList;
					scServerDataShareData.materialList       = retData.retData.materialList;
					scServerDataShareData.mailList       = retData.retData.mailList;
                    scServerDataShareData.tblFishing     = retData.retData.fishingList;

					// Initialization starts only after every returned list has been stored.
					base.StartCoroutine(scInitGame.StartInitGame());

				}else{
					this.tapFlag = true;
				}
			}else{
				// A failed request also re-enables tapping so the player can try again.
				this.tapFlag = true;
			}

		}catch{
			Debug.LogError("CommCallBackでエラーが発生しました");
		}

	}

	/// <summary>
	/// サーバーから端末にデータをセーブするメソッド
	/// </summary>
	private void SetGetUserDataArgs()
	{

		try {

			// An exception here is only logged, and the request in GetTapped is still sent.
			SGetUserDataArgs sendData = new SGetUserDataArgs();

			sendData.user_id = this.getUserId;

			scCommunicateIF.setSGetUserDataArgs(sendData);

		} catch {
			Debug.Log ("SetGetUserDataArgsでエラーが発生しました");
		}

	}
}
