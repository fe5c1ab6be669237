/*
 * Drives the community scene: it caches the scene's panels and scroll views at start, then
 * switches between home, friend lists, board, invite, mail and shop by moving every panel out of
 * view and bringing back the chosen one (or the shared friend-list frame plus one list). Button
 * handlers either change panels or open a popup whose confirm callback is a method named on this
 * object. Confirm callbacks fill an argument object on scCommunicateIF, record the request in
 * commKind and start server communication with this object as the receiver. CommCallBack later
 * reads commKind to route the response to a handler, which stores lists in scServerDataShareData
 * and rebuilds the matching scroll view. tempFriend and tempMail carry the tapped user or mail
 * from the tap to its popup callback, so they must be set before the popup is created.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;


/// <summary>
/// コミュニティ用シーンスクリプト
/// </summary>
public class CommunityScene : BaseScene
{

	/// <summary>
	/// 通信する際の通信の大元名
	/// </summary>
	public enum COMMUNITY_COMM_KIND
	{
		[EnumLabelAttribute("釣り友削除")]
		FRIEND_DELETE = 10,		// 釣り友削除
		[EnumLabelAttribute("釣り友承認")]
		FRIEND_APPROVAL = 20,	// 釣り友承認
		[EnumLabelAttribute("釣り友拒否")]
		FRIEND_DENIED = 30,		// 釣り友拒否
		[EnumLabelAttribute("釣り友申請キャンセル")]
		FRIEND_CANCEL = 40,		// 釣り友申請キャンセル
		[EnumLabelAttribute("釣り友検索")]
		FRIEND_SEARCH = 50,		// 釣り友検索
		[EnumLabelAttribute("釣り友申請")]
		FRIEND_REQUEST = 60,	// 釣り友申請
		[EnumLabelAttribute("レビュー")]
		REVIEW = 100,		// レビュー
		[EnumLabelAttribute("ガッツ送信")]
		SEND_GUTS = 110,			// ガッツ送信
		[EnumLabelAttribute("ガッツ受け取り")]
		RECEIVE_GUTS = 120,		// ガッツ受け取り
		[EnumLabelAttribute("ガッツ全件受け取り")]
		RECEIVE_ALL_GUTS = 130,	// ガッツ全件受け取り
	}
	/// <summary>
	/// Holds only the kind of the most recent request. Each confirm callback sets it just before
	/// StartCommunicateServer, and CommCallBack reads it when the response arrives to pick the
	/// handler. Requests therefore should not overlap: a second start before the first answer
	/// changes how the first response is routed. The initial FRIEND_DELETE matters only if a
	/// response arrives before any request was started here.
	/// </summary>
	COMMUNITY_COMM_KIND commKind = COMMUNITY_COMM_KIND.FRIEND_DELETE;		// 通信の種類

	// パス
	#region
	private const string FRIEND_LIST_PATH = "Canvas/List/ScrollView";
	/// <summary>
	/// Hierarchy paths passed to GameObject.Find. Each must reach a ScrollView object that carries
	/// both MakeListData and ListManager, because the list-building code calls GetComponent for
	/// both on it.
	/// </summary>
	private const string FRIEND_REQUEST_LIST_PATH = "Canvas/Request/ScrollView";
	private const string FRIEND_APPROVAL_LIST_PATH = "Canvas/Approval/ScrollView";
	private const string MAIL_LIST_PATH = "Canvas/Mail/ScrollView";
	#endregion

	// 点滅などを行うためのアルファ値
	bool isBlackFlag = false;
	float alpha = 0.0f;

	// 画面用のパーツ郡
	#region
	GameObject gmHome = null;			// ホーム画面
	/// <summary>
	/// Shared frame that ChangeList, ChangeRequest and ChangeApproval bring back together with
	/// their own list panel.
	/// </summary>
	GameObject gmFriendList = null;		// 釣り友リスト共通画面
	GameObject gmList = null;			// 釣り友リスト画面
	GameObject gmApproval = null;		// 釣り友承認画面
	GameObject gmRequest = null;		// 釣り友申請中画面
	GameObject gmBoard = null;			// 掲示板画面
	GameObject gmInvite = null;			// 友達誘い画面
	GameObject gmMail = null;			// メール画面
	/// <summary>
	/// Looked up by the path Canvas/Shop rather than by a bare name like the other panels.
	/// </summary>
	GameObject gmShop = null;			// USB変換画面
	GameObject gmFriendScrollView = null;	// スクロールビュー home内
	GameObject gmRequestScrollView = null;	// スクロールビュー request内
	GameObject gmApprovalScrollView = null;	// スクロールビュー approval内
	GameObject gmMailScrollView = null;		// スクロールビュー mail内
	Transform tfBlackPanel;             //ブラックパネル
	#endregion

	/// <summary>
	/// Set by TapGuts, TapApproval, TapDenied, TapRequestCancel and TapDeleteFriend just before
	/// their popup opens, then read by the matching callback after YES or OK. Only CallBackSendGuts
	/// resets it to null; the other flows leave the last user in place.
	/// </summary>
	private MstUser tempFriend = null;
	/// <summary>
	/// Set by TapMailCheckButton and read by CallBackMailCheck to fill mail_id; nothing in this
	/// class resets it.
	/// </summary>
	private MstMail tempMail = null;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Start()
	{
		// 基底クラスの初期化処理呼び出し
		base.Start();

		// オブジェクトの取得
		if( !GetObjects() )
		{
			// Returning here skips both the first screen switch and the first-visit popup, so
			// every panel stays where the scene placed it.
			Debug.LogError( "オブジェクトの取得に失敗しました!" );
			return;
		}

		// When the blackboard flag is set, the scene opens directly on the mail list.
		// TapChangeHome reads the same flag to leave the scene instead of showing Home.
		if (scSceneChangeBlackBoard.prepareMail) {
			StartCoroutine(ChangeMailAnimation());
		} else {
			ChangeHome();
		}

		// Runs whichever screen was opened, and before the first-visit check.
		scSelectFish.PickUpFishes();


		// PC起動時のアクセスかどうか
		if (PlayerPrefs.GetInt("FirstAccess_Community") == 0)
		{
			// PlayerPrefs.GetInt gives 0 for a key that was never stored, so this block runs on
			// the first visit only. The FIRST_COMMUNITY popup is given an empty data list.
			List<object> objtList = new List<object>();
			
			// ポップアップ作成
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.FIRST_COMMUNITY, objtList );
			
			// If the popup data cannot be made, the method returns before the flag is stored, so
			// the popup is tried again on the next visit.
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = null;
			popupStatus.sendMessageText = string.Empty;
			
			CreateSpecialPopup( popupStatus );

			// 最初のアクセス記録
			PlayerPrefs.SetInt("FirstAccess_Community", 1);
		}

	}

	/// <summary>
	/// オブジェクトの取得
	/// </summary>
	/// <returns>
	/// true : 正常,
	/// false : 異常
	/// </returns>
	private bool GetObjects()
	{
		// Looks up the fourteen cached objects in a fixed order and stops at the first one
		// missing. It then returns false with the earlier fields filled and the later ones still
		// null. GameObject.Find matches only active objects, so every panel must be active when
		// Start runs. Start needs a true result before it touches any panel.
		try
		{
			// ホーム画面
			gmHome = GameObject.Find("Home");
			if(null == gmHome)
			{
				Debug.LogError("Homeが見つかりません!");
				return false;
			}

			// 釣り友リスト共通画面
			gmFriendList = GameObject.Find("FriendList");
			if(null == gmFriendList)
			{
				Debug.LogError("FriendListが見つかりません!");
				return false;
			}

			// 釣り友リスト画面
			gmList = GameObject.Find("List");
			if(null == gmList)
			{
				Debug.LogError("Listが見つかりません!");
				return false;
			}

			// 釣り友承認画面
			gmApproval = GameObject.Find("Approval");
			if(null == gmApproval)
			{
				Debug.LogError("Approvalが見つかりません!");
				return false;
			}
			
			// 釣り友申請中画面
			gmRequest = GameObject.Find("Request");
			if(null == gmRequest)
			{
				Debug.LogError("Requestが見つかりません!");
				return false;
			}

			// 掲示板画面
			gmBoard = GameObject.Find("Board");
			if(null == gmBoard)
			{
				Debug.LogError("Boardが見つかりません!");
				return false;
			}

			// 友達誘い画面
			gmInvite = GameObject.Find("Invite");
			if(null == gmInvite)
			{
				Debug.LogError("Inviteが見つかりません!");
				return false;
			}

			// メール画面
			gmMail = GameObject.Find("Mail");
			if(null == gmMail)
			{
				Debug.LogError("Mailが見つかりません!");
				return false;
			}

			// ショップ画面
			gmShop = GameObject.Find("Canvas/Shop");
			if(null == gmShop)
			{
				Debug.LogError("Shopが見つかりません!");
				return false;
			}

			// ブラックパネル
			tfBlackPanel = GameObject.Find("BlackPanel").transform;
			if(null == tfBlackPanel)
			{
				Debug.LogError("BlackPanelが見つかりません!");
				return false;
			}

			// スクロールビュー　友達リスト
			gmFriendScrollView = GameObject.Find(FRIEND_LIST_PATH);
			if(null == gmFriendScrollView)
			{
				Debug.LogError("FriendScrollViewが見つかりません!");
				return false;
			}

			// スクロールビュー　申請中リスト
			gmRequestScrollView = GameObject.Find(FRIEND_REQUEST_LIST_PATH);
			if(null == gmRequestScrollView)
			{
				Debug.LogError("RequestScrollViewが見つかりません!");
				return false;
			}

			// スクロールビュー　許可待ちリスト
			gmApprovalScrollView = GameObject.Find(FRIEND_APPROVAL_LIST_PATH);
			if(null == gmApprovalScrollView)
			{
				Debug.LogError("ApprovalScrollViewが見つかりません!");
				return false;
			}
			
			// スクロールビュー　メールリスト
			gmMailScrollView = GameObject.Find(MAIL_LIST_PATH);
			if(null == gmMailScrollView)
			{
				Debug.LogError("MailScrollViewが見つかりません!");
				return false;
			}

			// Reached only when all fourteen lookups succeeded.
			return true;
		}
		catch
		{
			// Any exception during the lookups is reported as a failure, the same way a missing
			// object is.
			Debug.LogError( "GetObjectsでエラー発生!" );
			return false;
		}
	}

	/// <summary>
	/// 表示されてるものを全てアウトオブビューに移動
	/// </summary>
	private void VanishAll()
	{
		// Moves all nine screen panels out of view through the base class's MoveScreenObject. Each
		// Change method calls this first, so only the panels it brings back stay visible. A null
		// panel throws, the exception is logged, and the panels after it in this order are not
		// moved.
		try
		{
			MoveScreenObject( gmHome.transform, false );
			MoveScreenObject( gmFriendList.transform, false );
			MoveScreenObject( gmList.transform, false );
			MoveScreenObject( gmApproval.transform, false );
			MoveScreenObject( gmRequest.transform, false );
			MoveScreenObject( gmBoard.transform, false );
			MoveScreenObject( gmInvite.transform, false );
			MoveScreenObject( gmMail.transform, false );
			MoveScreenObject( gmShop.transform, false );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// ホーム画面に移動
	/// </summary>
	private void ChangeHome()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();

			MoveScreenObject( gmHome.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// 釣り友リスト画面に移動
	/// </summary>
	private void ChangeList()
	{
		// Brings back two panels: the shared FriendList frame and the List panel inside it.
		// ChangeRequest and ChangeApproval use the same pairing with their own panel.
		try
		{
			// 表示してるもの全部消す
			VanishAll();

			// FriendList
			MoveScreenObject( gmFriendList.transform, true );
			// List
			MoveScreenObject( gmList.transform, true );
			
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// 釣り友申請中画面に移動
	/// </summary>
	private void ChangeRequest()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();
			
			// FriendList
			MoveScreenObject( gmFriendList.transform, true );
			// List
			MoveScreenObject( gmRequest.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// 釣り友許可待ち画面に移動
	/// </summary>
	private void ChangeApproval()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();
			
			// FriendList
			MoveScreenObject( gmFriendList.transform, true );
			// List
			MoveScreenObject( gmApproval.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// 共通掲示板画面に移動
	/// </summary>
	private void ChangeBoard()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();

			MoveScreenObject( gmBoard.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// 友達誘い画面に移動
	/// </summary>
	private void ChangeInvite()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();

			MoveScreenObject( gmInvite.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// メール画面に移動
	/// </summary>
	private void ChangeMail()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();
			
			MoveScreenObject( gmMail.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// USB変換画面に移動
	/// </summary>
	private void ChangeShop()
	{
		try
		{
			// 表示してるもの全部消す
			VanishAll();

			MoveScreenObject( gmShop.transform, true );
		}
		catch
		{
			Debug.LogError( "画面切り替えの際にエラーが発生しました!!" );
		}
	}

	/// <summary>
	/// ホーム画面に移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeHomeAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());
		
		// StartBlackAnimation and EndBlackAnimation both end at once, so each Change*Animation
		// coroutine comes down to one screen switch placed between the two calls.
		ChangeHome();
		
		yield return StartCoroutine(EndBlackAnimation());
	}

	/// <summary>
	/// 共通掲示板に移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeBoardAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());
		
		ChangeBoard();
		
		yield return StartCoroutine(EndBlackAnimation());
	}

	/// <summary>
	/// 友達誘いに移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeInviteAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());
		
		ChangeInvite();
		
		yield return StartCoroutine(EndBlackAnimation());
	}

	/// <summary>
	/// メールに移動アニメーション開始
	/// </summary>
	public void StartChangeMailAnimation()
	{
		// Public entry so the mail switch can be started from outside this class. It runs the same
		// coroutine that Start uses when the mail flag is set.
		StartCoroutine(ChangeMailAnimation());
	}

	/// <summary>
	/// メールに移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeMailAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());

		// UpdateMail switches to the mail panel and also rebuilds its list, while the other
		// animations only switch panels.
		UpdateMail();

		yield return StartCoroutine(EndBlackAnimation());
	}

	private void UpdateMail()
	{
		// Also runs after guts are received, so the panel, the list and the button state all
		// follow the latest scServerDataShareData.mailList. The list is rebuilt through
		// MakeListData on every call rather than kept.
		ChangeMail();
		// スクロールViewを作成していく
		List<object> scrollViewList = gmMailScrollView.GetComponent<MakeListData>().MakeList( ListDefine.LIST_KIND.MAIL_LIST );
		gmMailScrollView.GetComponent<ListManager>().StartCreateScrollView( scrollViewList, ListDefine.LIST_KIND.MAIL_LIST );

		// The receive-all button is enabled only when there is at least one mail; a null list and
		// an empty list both disable it. The button is looked up by path on every call.
		if (scServerDataShareData.mailList == null || scServerDataShareData.mailList.Count == 0) {
			GameObject.Find("Canvas/Mail/Button").GetComponent<Button>().interactable = false;
		} else {
			GameObject.Find("Canvas/Mail/Button").GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// USB変換に移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeShopAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());
		
		ChangeShop();
		
		yield return StartCoroutine(EndBlackAnimation());
	}

	/// <summary>
	/// リスト画面に移動アニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator ChangeListAnimation()
	{
		// ブラック挿入
		yield return StartCoroutine(StartBlackAnimation());
		
		// Here the panel switches first and the friend list is rebuilt after it, whereas TapList
		// builds first and switches after. Both end with the same list and panel.
		ChangeList();

		// スクロールViewを作成していく
		List<object> scrollViewList = gmFriendScrollView.GetComponent<MakeListData>().MakeList( ListDefine.LIST_KIND.FRIEND_LIST );
		gmFriendScrollView.GetComponent<ListManager>().StartCreateScrollView( scrollViewList, ListDefine.LIST_KIND.FRIEND_LIST );

		yield return StartCoroutine(EndBlackAnimation());
	}
	
	#region 各種ボタンを押したとき用のメソッド
	
	/// <summary>
	/// ホーム画面に移動ボタンを押す
	/// </summary>
	private void TapChangeHome()
	{
		try
		{
			// When the scene was opened for mail, Home is not shown. The flag is cleared first, so
			// the next visit opens on Home, and the scene changes back to the one recorded in
			// nowSceneName.
			if (scSceneChangeBlackBoard.prepareMail) {
				scSceneChangeBlackBoard.prepareMail = false;
				ChangeScene(SceneDefine.SCENE_NAME.Community, scSceneChangeBlackBoard.nowSceneName);
			} else {
				StartCoroutine(ChangeHomeAnimation());
			}
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// リスト画面に移動ボタンを押す
	/// </summary>
	private void TapChangeList()
	{
		try
		{
			StartCoroutine(ChangeListAnimation());
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// リストボタンを押す
	/// </summary>
	private void TapList()
	{
		try
		{
			// スクロールViewを作成していく
			List<object> scrollViewList = gmFriendScrollView.GetComponent<MakeListData>().MakeList( ListDefine.LIST_KIND.FRIEND_LIST );
			gmFriendScrollView.GetComponent<ListManager>().StartCreateScrollView( scrollViewList, ListDefine.LIST_KIND.FRIEND_LIST );

			ChangeList();
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// 申請リスト画面に移動ボタンを押す
	/// </summary>
	private void TapChangeApproval()
	{
		try
		{
			// スクロールViewを作成していく
			List<object> scrollViewList = gmApprovalScrollView.GetComponent<MakeListData>().MakeList( ListDefine.LIST_KIND.FRIEND_APPROVAL );
			gmApprovalScrollView.GetComponent<ListManager>().StartCreateScrollView( scrollViewList, ListDefine.LIST_KIND.FRIEND_APPROVAL );

			ChangeApproval();
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// 申請中リストボタンを押す
	/// </summary>
	private void TapChangeRequest()
	{
		try
		{
			// スクロールViewを作成していく
			List<object> scrollViewList = gmRequestScrollView.GetComponent<MakeListData>().MakeList( ListDefine.LIST_KIND.FRIEND_REQUEST );
			gmRequestScrollView.GetComponent<ListManager>().StartCreateScrollView( scrollViewList, ListDefine.LIST_KIND.FRIEND_REQUEST );

			ChangeRequest();
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// 釣り友検索ボタンを押す
	/// </summary>
	private void TapChangeSearch()
	{
		try
		{
			// The search popup starts with no data. Its input comes back as a list to
			// CallbackSearch, the method named below.
			List<object> objList = new List<object>();
			
			// ポップアップ作成
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.FRIEND_SEARCH, objList );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallbackSearch";
			
			CreateSpecialPopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	public void CallbackSearch( List<object> retData )
	{
		try{
			// A null or empty result ends the search quietly, and no request is sent.
			if( null == retData || retData.Count == 0){
				return;
			}
			// The first element must be a string. Any other type makes the cast throw, and the
			// catch below ends the method without sending a request.
			string userId = (string)retData[ 0 ];
			//9桁ない場合は処理をなにもしない
			if(userId.Length != 9){
				// Only exactly nine characters pass: "123456789" goes on to the request, while
				// "12345678" and "1234567890" return here.
				return;
			}
			//通信の為のデータを用意！
			SFriendDataArgs args = new SFriendDataArgs();
			// The searched id goes into both user fields of the argument object.
			args.user_1_id = userId;
			args.user_2_id = userId;
			
			scCommunicateIF.setSSerchFriendDataArgs(args);
			
			// Set before StartCommunicateServer so that CommCallBack routes the response to
			// CallBackSearchFriend.
			commKind = COMMUNITY_COMM_KIND.FRIEND_SEARCH;
			
			scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.SEARCH_FRIEND, this.gameObject);

		}catch{

		}

	}
	/// <summary>
	/// 共通掲示板画面に移動ボタンを押す
	/// </summary>
	private void TapChangeBoard()
	{
		try
		{
			StartCoroutine(ChangeBoardAnimation());
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// 友達誘い画面に移動ボタンを押す
	/// </summary>
	private void TapChangeInvite()
	{
		try
		{
			StartCoroutine(ChangeInviteAnimation());
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// メール画面に移動ボタンを押す
	/// </summary>
	private void TapChangeMail()
	{
		try
		{
			StartCoroutine(ChangeMailAnimation());
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// USB変換画面に移動ボタンを押す
	/// </summary>
	private void TapChangeShop()
	{
		try
		{
			StartCoroutine(ChangeShopAnimation());
		}
		catch
		{
			Debug.LogError( "処理が行えませんでした" );
		}
	}

	/// <summary>
	/// お問い合わせボタンを押す
	/// </summary>
	private void TapInquiry(){
		try
		{
			string address = "abc@sample.cooooom";
			string subject = "GUTSURIお問い合わせ";
			// The body starts with three %0d%0a line-break sequences. Then come a separator line
			// and the device name, model and type, each followed by another %0d%0a.
			string body = "%0d%0a%0d%0a%0d%0a-------------削除しないでください----------%0d%0aデバイス名:" + 
							SystemInfo.deviceName.ToString()+"%0d%0a" +
							"デバイスモデル:" + SystemInfo.deviceModel.ToString()+"%0d%0a" +
							"デバイスタイプ:" + SystemInfo.deviceType.ToString()+ "%0d%0a";

			// Subject and body are escaped with Uri.EscapeUriString before they are joined into
			// the mailto URI. The device values come from Unity's SystemInfo.
			subject = Uri.EscapeUriString(subject);
			body = Uri.EscapeUriString(body);
			
			string uri = "mailto:" + address + "?subject=" + subject + "&body=" + body;
			// Application.OpenURL hands the mailto URI to the platform, and the whole URI is
			// logged afterward.
			Application.OpenURL(uri);
			Debug.Log(uri);
		}
		catch
		{	
			Debug.LogError("なんかエラー発生!");
		}
	}

	/// <summary>
	/// ガッツを送る
	/// </summary>
	/// <param name="userData">送る相手</param>
	public void TapGuts(MstUser userData)
	{
		try
		{
			// ポップアップ作成
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.GATSU_PRESENT );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapGuts";

			// The recipient is stored before the popup opens, because CallBackTapGuts only
			// receives the pressed button and reads the user from tempFriend.
			tempFriend = userData;

			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapGatsuにてエラー発生!" );
		}
	}
	/// <summary>
	/// 送るポップアップのコールバック
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapGuts( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// YesかOKが押されたらガッツ送信
			if( popupButton == PopupDefine.POPUP_BUTTON.YES
			   || popupButton == PopupDefine.POPUP_BUTTON.OK )
			{
				Debug.Log("YES or OK ");
				// Only YES or OK sends; any other button leaves without a request and without
				// clearing tempFriend. user_id is the recipient, and sender_user_id is this
				// player's id from PlayerPrefs.
				SSendGutsDataArgs args = new SSendGutsDataArgs();
				args.user_id = tempFriend.user_id;
				args.sender_user_id = PlayerPrefs.GetString("Setting_UserId");
				
				scCommunicateIF.setSSendGutsDataArgs( args );
				
				commKind = COMMUNITY_COMM_KIND.SEND_GUTS;
				
				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.SEND_MAIL_GUTS, this.gameObject );
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// 承認ボタンを押す
	/// </summary>
	public void TapApproval(MstUser mstUser)
	{
		try
		{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.OK_FRIEND );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			tempFriend = mstUser;
			popupStatus.sendMessageText = "CallBackTapApproval";
			
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapOkFriendにてエラー発生!" );
		}
	}
	/// <summary>
	/// 承認ポップアップのコールバック
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapApproval( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OKが押されたら承認にした人のID入力
			if( popupButton == PopupDefine.POPUP_BUTTON.OK
			    || popupButton == PopupDefine.POPUP_BUTTON.YES)
			{
				Debug.Log("OK or YES");
				SFriendDataArgs args = new SFriendDataArgs();
				// Here the other user goes in user_1_id and this player in user_2_id. This is the
				// reverse of the deny, cancel, delete and request calls, which put this player
				// first.
				args.user_1_id = tempFriend.user_id;
				args.user_2_id = PlayerPrefs.GetString("Setting_UserId");
				
				scCommunicateIF.setSApprovalFriendDataArgs( args );
				
				commKind = COMMUNITY_COMM_KIND.FRIEND_APPROVAL;
				
				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.PERMIT_FRIEND, this.gameObject );
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// 拒否ボタンを押す
	/// </summary>
	public void TapDenied(MstUser mstUser)
	{
		try
		{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.NO_FRIEND );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			tempFriend = mstUser;
			popupStatus.sendMessageText = "CallBackTapDenied";
			
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapNoFriendにてエラー発生!" );
		}
	}
	/// <summary>
	/// 拒否ポップアップのコールバック
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapDenied( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OKが押された
			if( popupButton == PopupDefine.POPUP_BUTTON.OK
			   || popupButton == PopupDefine.POPUP_BUTTON.YES)
			{
				SFriendDataArgs args = new SFriendDataArgs();
				// Setting_UserIdは自分
				args.user_1_id = PlayerPrefs.GetString("Setting_UserId");
				args.user_2_id = tempFriend.user_id;
				
				scCommunicateIF.setSDenialFriendDataArgs( args );
				
				commKind = COMMUNITY_COMM_KIND.FRIEND_DENIED;
				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.DENY_FRIEND, this.gameObject );
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// キャンセルボタンを押す
	/// </summary>
	public void TapRequestCancel(MstUser mstUser)
	{
		try
		{
			// Uses the same NO_FRIEND popup kind as TapDenied. What happens on confirm is decided
			// by the callback name set below.
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.NO_FRIEND );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			tempFriend = mstUser;
			popupStatus.sendMessageText = "CallBackTapTapRequestCancel";
			
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapOkFriendにてエラー発生!" );
		}
	}
	/// <summary>
	/// 申請中キャンセルポップアップのコールバック
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapTapRequestCancel( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OKが押されたら 自分のIDを入力
			if( popupButton == PopupDefine.POPUP_BUTTON.OK
			   || popupButton == PopupDefine.POPUP_BUTTON.YES)
			{
				Debug.Log(" YES or OK");
				SFriendDataArgs args = new SFriendDataArgs();
				args.user_1_id = PlayerPrefs.GetString("Setting_UserId");
				args.user_2_id = tempFriend.user_id;
				
				scCommunicateIF.setSCancelFriendDataArgs( args );
				
				// A successful cancel is handled by CallBackCancelFriend, which shows the request
				// list again.
				commKind = COMMUNITY_COMM_KIND.FRIEND_CANCEL;
				
				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.CANCEL_REQUEST_FRIEND, this.gameObject );
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// 釣り友申請ボタンを押す
	/// </summary>
	public void TapRequestFriend(MstUser mstUser)
	{
		try
		{
			// Sends the request at once with no confirm popup, so tempFriend is not used. A null
			// mstUser throws on user_id, and the catch logs it.
			SFriendDataArgs args = new SFriendDataArgs();
			// Setting_UserIdは自分
			args.user_1_id = PlayerPrefs.GetString("Setting_UserId");
			args.user_2_id = mstUser.user_id;

			scCommunicateIF.setSFriendDataArgs( args );

			commKind = COMMUNITY_COMM_KIND.FRIEND_REQUEST;

			scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.REQUEST_FRIEND, this.gameObject );
		}
		catch
		{
			Debug.LogError( "TapRequestFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 釣り友削除
	/// </summary>
	public void TapDeleteFriend(MstUser mstUser)
	{
		try
		{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.DERETE_FRIEND );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			tempFriend = mstUser;
			popupStatus.sendMessageText = "CallBackTapDeleteFriend";
			
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapDeleteFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 釣り友削除ポップアップのコールバック
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapDeleteFriend( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OKが押されたら自分のIDを入力
			if( popupButton == PopupDefine.POPUP_BUTTON.OK
			   || popupButton == PopupDefine.POPUP_BUTTON.YES)
			{
				Debug.Log("YES or OK");
				SFriendDataArgs args = new SFriendDataArgs();
				args.user_1_id = PlayerPrefs.GetString("Setting_UserId");
				args.user_2_id = tempFriend.user_id;
				
				scCommunicateIF.setSBreachFriendDataArgs( args );

				// The BREACH_FRIEND response is routed to CallBackDeleteFriend, which returns to
				// the friend list.
				commKind = COMMUNITY_COMM_KIND.FRIEND_DELETE;

				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.BREACH_FRIEND, this.gameObject );
			}
		}
		catch
		{

		}
	}

	/// <summary>
	/// 受け取りボタンを押す
	/// </summary>
	public void TapMailCheckButton(MstMail mstMail)
	{
		try
		{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.RECEIVE_GATSU );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackMailCheck";
			// Stored for CallBackMailCheck, which reads mail_id from it after the popup closes.
			tempMail = mstMail;
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapDeleteFriendにてエラー発生!" );
		}
	}
	public void CallBackMailCheck( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			Debug.Log("ガッツ受け取りポップアップ");
			// Unlike the friend callbacks, this one tests for NO or CANCEL, so any other button
			// value goes on to send.
			if( popupButton == PopupDefine.POPUP_BUTTON.NO
			   || popupButton == PopupDefine.POPUP_BUTTON.CANCEL)
			{
				return;
			}
			Debug.Log("YESorOK");
			SReceiveSingleGutsArgs args = new SReceiveSingleGutsArgs();
			args.user_id = PlayerPrefs.GetString("Setting_UserId");
			args.mail_id = tempMail.mail_id;
			
			scCommunicateIF.setSReceiveSingleGuts( args );
			
			// RECEIVE_GUTS and RECEIVE_ALL_GUTS share one response handler, CallBackReceiveGuts.
			commKind = COMMUNITY_COMM_KIND.RECEIVE_GUTS;
			scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.RECEIVE_SINGLE_GUTS, this.gameObject );
		}catch{
		}
	}

	public void TapMailAllCheckButton()
	{
		try
		{
			// Unlike TapMailCheckButton, no mail is stored here; the callback needs only this
			// player's id.
			PopupStatus popupStatus = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.RECEIVE_ALL_MAIL);
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackMailAllCheck";

			CreatePopup( popupStatus );
		}
		catch
		{
		}
	}
	public void CallBackMailAllCheck( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			if( popupButton == PopupDefine.POPUP_BUTTON.NO
			   || popupButton == PopupDefine.POPUP_BUTTON.CANCEL)
			{
				return;
			}
			Debug.Log("YES or OK");
			SReceiveAllGutsArgs args = new SReceiveAllGutsArgs();
			args.user_id = PlayerPrefs.GetString("Setting_UserId");

			scCommunicateIF.setSReceiveAllGutsArgs( args );
			
			commKind = COMMUNITY_COMM_KIND.RECEIVE_ALL_GUTS;
			scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.RECEIVE_ALL_GUTS, this.gameObject );
			scNetworkBlackBoard.cantTapButton = false;
		}catch{
		}
	}

	/// <summary>
	/// 購入通信前準備
	/// </summary>
	public void TapCheckAge(){
		try{
			// Opening the gold shop is handed to scShopManager, and this class keeps no shop state
			// of its own.
			scShopManager.StartGoldShop();

		}
		catch
		{
			Debug.LogError( "TapCheckAgeにてエラー発生!" );
		}
	}
	/// <summary>
	/// 年齢確認ポップアップのコールバック作成メソッド
	/// </summary>
	/// <param name="returnData">ポップアップからの戻り値</param>
	public void CallBackTapCheckAge( List<object> returnData )
	{
		try
		{
			
			// Only logs; the popup's return data is not read.
			Debug.Log("年齢確認ポップアップ作成完了");
		}
		catch
		{
			
		}
	}

	/// <summary>
	/// 16~19歳の購入のポップアップを作成
	/// </summary>
	public void TapAskExcuse(){
		try{
			// Passes null as the data list. The result goes to CallBackTapCheckAge, which only
			// logs.
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.ASK_EXCUSE, null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapCheckAge";
			CreateSpecialPopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapAskExcuseにてエラー発生!" );
		}
	}
	/// <summary>
	/// 16~19歳の購入のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapAskExcuse()
	{
		try
		{
			
			Debug.Log("16-19歳の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// 16歳未満の購入のポップアップを作成
	/// </summary>
	public void TapAskExcuseForU16(){
		try{
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.ASK_EXCUSE_U16, null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapAskExcuseForU16";
			CreateSpecialPopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapAskExcuseForU16にてエラー発生!" );
		}
	}
	/// <summary>
	/// 16歳未満の購入のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapAskExcuseForU16()
	{
		try
		{
			
			Debug.Log("16歳未満の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// ゴールド購入のポップアップを作成
	/// </summary>
	public void TapBuyGold(){
		try{
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.BUY_GOLD, null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapBuyGold";
			CreateSpecialPopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapBuyGoldにてエラー発生!" );
		}
	}

	/// <summary>
	/// ゴールド購入のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapBuyGold()
	{
		try
		{
			
			Debug.Log("ゴールド購入の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// 購入完了のポップアップを作成
	/// </summary>
	public void TapCompleteBuying()
	{
		try{
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( PopupDefine.SPECIAL_POPUP_KIND.COMPLETE_BUYING, null );

			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapCompleteBuying";
			CreateSpecialPopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapCompleteBuyingにてエラー発生!" );
		}
	}
	
	/// <summary>
	/// 購入完了のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapCompleteBuying()
	{
		try
		{
			
			Debug.Log("ゴールド購入完了の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// ゴールド不足のポップアップを作成
	/// </summary>
	public void TapShartageGold()
	{
		try{
			// The (string)null cast selects the MakeData overload whose second parameter is a
			// string.
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.CHECK_BUYING, (string)null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapCheckTrading";
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapShartageGoldにてエラー発生!" );
		}
	}
	
	/// <summary>
	/// ゴールド不足のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapShartageGold()
	{
		try
		{
			
			Debug.Log("ゴールド不足の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// CP交換のポップアップを作成
	/// </summary>
	public void TapTradeCP()
	{
		try{
			scShopManager.StartCPShop();
		}
		catch
		{
			Debug.LogError( "TapTradeCPにてエラー発生!" );
		}
	}

	/// <summary>
	/// CP交換のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapTradeCP()
	{
		try
		{
			
			Debug.Log("CP交換の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// ガッツ交換のポップアップを作成
	/// </summary>
	public void TapTradeGuts()
	{
		try{

			scShopManager.StartGutsShop();

		}
		catch
		{
			Debug.LogError( "TapTradeGasにてエラー発生!" );
		}
	}

	/// <summary>
	/// アイテム枠増量ショップを開く
	/// </summary>
	public void TapTradeItem()
	{
		try{
			
			// Each shop button only starts a shop on scShopManager. Any exception from that call
			// is caught and logged here.
			scShopManager.StartItemShop();
		}
		catch
		{
			Debug.LogError( "TapTradeItemにてエラー発生!" );
		}
	}

	/// <summary>
	/// アイテム枠拡張
	/// </summary>
	public void TapExtendItemBox()
	{
		try{
			
			scShopManager.StartExtendItemShop();
		}
		catch
		{
			Debug.LogError( "TapExtendItemBoxにてエラー発生!" );
		}
	}
	
	/// <summary>
	/// 釣友拡張
	/// </summary>
	public void TapExtendFriendBox()
	{
		try{
			scShopManager.StartExtendFriendShop();
		}
		catch
		{
			Debug.LogError( "TapTradeItemにてエラー発生!" );
		}
	}
	/// <summary>
	/// アイテム枠拡張のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapExtendItemBox()
	{
		try
		{
			
			Debug.Log("アイテム枠拡張の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// 購入確認のポップアップを作成
	/// </summary>
	public void TapCheckBuying()
	{
		try{
			// TapCheckBuying and TapCheckTrading build the same CHECK_BUYING popup and differ only
			// in the callback name they set.
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.CHECK_BUYING, (string)null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapCheckBuying";
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapCheckBuyingにてエラー発生!" );
		}
	}

	/// <summary>
	/// 購入確認のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapCheckBuying()
	{
		try
		{
			
			Debug.Log("購入確認の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	/// <summary>
	/// 交換内容確認のポップアップを作成
	/// </summary>
	public void TapCheckTrading()
	{
		try{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.CHECK_BUYING, (string)null );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapCheckTrading";
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "TapCheckTradingにてエラー発生!" );
		}
	}

	/// <summary>
	/// 交換内容確認のポップアップのコールバック作成メソッド
	/// </summary>
	public void CallBackTapCheckTrading()
	{
		try
		{
			
			Debug.Log("交換確認の時のポップアップ作成完了");
		}
		catch
		{
		}
	}

	#endregion
	
	#region 通信後のコールバック用コールバックメソッド
	
	/// <summary>
	/// 通信後のコールバック用（実処理判定）
	/// </summary>
	protected override void CommCallBack( bool commResult )
	{
		try
		{
			// 通信失敗の時
			if( false == commResult )
			{
				// Clearing cantTapButton lets buttons respond again after a failed request. The
				// handler for commKind is not called, so the shared lists and panels stay as they
				// were.
				scNetworkBlackBoard.cantTapButton = false;

				Debug.LogError("通信エラーです!");
				return;
			}
			
			// 通信後の対応クラスを呼出し
			switch( commKind )
			{
			// Every member of COMMUNITY_COMM_KIND has a case here, so the default is reached only
			// by a value outside the enum.
			case COMMUNITY_COMM_KIND.FRIEND_DELETE:
				CallBackDeleteFriend();
				break;
			case COMMUNITY_COMM_KIND.FRIEND_APPROVAL:
				CallBackApprovalFriend();
				break;
			case COMMUNITY_COMM_KIND.FRIEND_DENIED:
				CallBackDenyFriend();
				break;
			case COMMUNITY_COMM_KIND.FRIEND_CANCEL:
			// A request gets back the same lists and shows the request list, as a cancel does.
			case COMMUNITY_COMM_KIND.FRIEND_REQUEST:
				CallBackCancelFriend();
					break;
			case COMMUNITY_COMM_KIND.FRIEND_SEARCH:
				CallBackSearchFriend();
				break;
			case COMMUNITY_COMM_KIND.REVIEW :
				CallBackReview();
				break;
			case COMMUNITY_COMM_KIND.SEND_GUTS:
				CallBackSendGuts();
				break;
			case COMMUNITY_COMM_KIND.RECEIVE_GUTS:
			case COMMUNITY_COMM_KIND.RECEIVE_ALL_GUTS:
				CallBackReceiveGuts();
				break;
			default:
				Debug.LogError( "通信の種類が異常です!" );
				break;
		}
		
		}
		catch
		{
			// An exception in any handler also clears cantTapButton, so the buttons respond again.
			scNetworkBlackBoard.cantTapButton = false;

		}

	}

	private void SetFriendData(SFriendData sFriendData)
	{
		// Copies all three lists from one response into new lists in scServerDataShareData. A null
		// list in the response makes the List constructor throw, and the calling handler catches
		// and logs it. In that case the lists copied before it in this order have already been
		// replaced.
		scServerDataShareData.friendList = new List<MstUser>(sFriendData.retData.friend_list);
		scServerDataShareData.approvalList = new List<MstUser>(sFriendData.retData.friend_approval_waiting_list);
		scServerDataShareData.requestList = new List<MstUser>(sFriendData.retData.friend_request_list);
	}
	
	/// <summary>
	/// 釣り友削除後のコールバック
	/// </summary>
	private void CallBackDeleteFriend()
	{
		try{

			// After a delete, the lists are refreshed from the response, and TapChangeList
			// rebuilds and shows the friend list.
			SetFriendData(scCommunicateIF.getSFriendData());

			TapChangeList();

		}catch{
			Debug.LogError( "CallBackFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 承認後のコールバック
	/// </summary>
	private void CallBackApprovalFriend()
	{
		try{
			
			SetFriendData(scCommunicateIF.getSFriendData());
			
			TapChangeApproval();
			
		}catch{
			Debug.LogError( "CallBackFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 申請キャンセルのコールバック
	/// </summary>
	private void CallBackCancelFriend()
	{
		try{
			
			SetFriendData(scCommunicateIF.getSFriendData());
			
			TapChangeRequest();
			
		}catch{
			Debug.LogError( "CallBackFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 拒否後のコールバック
	/// </summary>
	private void CallBackDenyFriend()
	{
		try{
			
			// A deny ends on the approval screen, the same as an approve.
			SetFriendData(scCommunicateIF.getSFriendData());
			
			TapChangeApproval();
			
		}catch{
			Debug.LogError( "CallBackFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// 釣り友検索後のコールバック
	/// </summary>
	private void CallBackSearchFriend()
	{
		try{
			// The search response carries its results in friend_list, and only the first user is
			// shown. With two matches, users[0] is displayed and users[1] is ignored. A null
			// friend_list throws, and the catch logs it.
			List<MstUser> users = scCommunicateIF.getSFriendData().retData.friend_list;

			// 見つかったらその人を検索結果に表示
			if( users.Count > 0 ){
				DisplayUser( PopupDefine.SPECIAL_POPUP_KIND.FRIEND_SEARCH_RESULT, users[0] );
				return;
			}
			// 見つからなかった時はOKだけのポップアップで知らせ、OKで検索に戻る
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.NO_PRODUCT_POPUP );
			popupStatus.displayText = "該当するユーザーが見つかりませんでした。";
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "TapChangeSearch";
			CreatePopup( popupStatus );
		}catch{
			Debug.LogError( "CallBackSearchFriendにてエラー発生!" );
		}
	}

	/// <summary>
	/// レビュー報酬コールバック
	/// </summary>
	private void CallBackReview()
	{
		try{
			SFirstReviewData sFirstReviewData = scCommunicateIF.getSFirstReviewData();
			
			// A false result returns before the flag is stored, so the next YES in
			// CallBackTapReview sends FIRST_REVIEW again.
			if(!sFirstReviewData.result){
				Debug.LogError("エラーが発生したようです!");
				return;
			}
			// The player's CP is taken from user_possess_cp in the response.
			scServerDataShareData.playerData.user_possess_cp = sFirstReviewData.retData.user_possess_cp;

			// From now on CallBackTapReview skips the request and only opens the page.
			PlayerPrefs.SetInt("Community_Review", 1);
			Debug.Log("ゴールドを付与してからGoogleを開きます!");
			// GooglePlayのレビューページを開く
			OpenURL();
		}catch{
			Debug.LogError("予期せぬエラーが発生しました!");
		}
	}

	/// <summary>
	/// ガッツ送信コールバック
	/// </summary>
	private void CallBackSendGuts()
	{
		// Not wrapped in try: a missing Content path throws out to CommCallBack, whose catch
		// clears cantTapButton. Every row under the friend list's Content receives SendGuts with
		// the recipient as its argument.
		Transform tfContent = GameObject.Find("Canvas/List/ScrollView/Content").transform;
		foreach (Transform child in tfContent)
		{
			child.gameObject.SendMessage("SendGuts", tempFriend);
		}
		// 送信時間保存
		string sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		// The key joins a fixed prefix and the recipient's id, so user id 123456789 gives the key
		// Community_PresentGuts_123456789. The value is local time in the format yyyy-MM-dd
		// HH:mm:ss.
		PlayerPrefs.SetString(String.Concat("Community_PresentGuts_",tempFriend.user_id), sendTime);
		// Cleared only after the key is written, because both the loop and the key read it.
		tempFriend = null;
	}

	/// <summary>
	/// ガッツ受け取りコールバック
	/// </summary>
	private void CallBackReceiveGuts()
	{
		// Serves both single and all receives. A null response or a false result leaves the player
		// data and the mail list unchanged.
		SGetMailListData sGetMailListData = scCommunicateIF.getSGetMailListData();
		if(null == sGetMailListData || !sGetMailListData.result){
			Debug.LogError("エラーが発生しました!");
			return;
		}
		// Player data and the mail list are replaced together before the info board reloads and
		// UpdateMail redraws the mail panel and its button.
		scServerDataShareData.playerData = sGetMailListData.retData.playerInfo;
		scServerDataShareData.mailList = new List<MstMail>(sGetMailListData.retData.mailList);
		// Not inside a try here. If UserInfoBoard is missing, the exception reaches CommCallBack's
		// catch and UpdateMail does not run, even though the data above is already replaced.
		GameObject.Find("UserInfoBoard").SendMessage("ReloadPlayerData");
		UpdateMail();
	}
	
	#endregion

	/// <summary>
	/// ブラックインアニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator StartBlackAnimation()
	{
		// Ends at once, so callers that yield on it go on without any fade; tfBlackPanel is not
		// touched here.
		yield break;

	}

	/// <summary>
	/// ブラックアウトアニメーション
	/// </summary>
	/// <returns>何かを返したい奴</returns>
	private IEnumerator EndBlackAnimation()
	{
		// Ends at once, the same as StartBlackAnimation.
		yield break;

	}

	/// <summary>
	/// レビュー報酬のポップアップを作成
	/// </summary>
	public void TapReview()
	{
		try{
			PopupStatus popupStatus = scMakePopupData.MakeData( PopupDefine.POPUP_KIND.REVIEW );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			popupStatus.sendMessageText = "CallBackTapReview";
			CreatePopup( popupStatus );
		}
		catch
		{
			Debug.LogError( "CallBackTapReviewにてエラー発生!" );
		}
	}

	/// <summary>
	/// レビュー報酬のコールバック作成メソッド
	/// </summary>
	/// <param name="popupButton">押されたボタン</param>
	public void CallBackTapReview( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// YesかOKが押されたら 
			if( popupButton == PopupDefine.POPUP_BUTTON.YES
			    || popupButton == PopupDefine.POPUP_BUTTON.OK )
			{
				// 初データガッツ送信してからOpenUrl
				if(PlayerPrefs.GetInt("Community_Review") == 0){

					// Only the first review sends FIRST_REVIEW, and GetInt gives 0 when
					// Community_Review was never stored. In that case the page is opened later by
					// CallBackReview once the response arrives, not here.
					commKind = COMMUNITY_COMM_KIND.REVIEW;

					SFirstReviewArgs args = new SFirstReviewArgs();
					args.user_id = PlayerPrefs.GetString("Setting_UserId");
					
					scCommunicateIF.setSFirstReviewArgs(args);
					
					scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.FIRST_REVIEW, this.gameObject);

				}
				else{
					// GooglePlayのレビューページを開く
					OpenURL();
				}
			}
		}
		catch
		{
			Debug.LogError("CallBackTapReviewでエラーが発生しました!");
		}
	}
	/// <summary>
	/// URLを開くメソッド
	/// </summary>
	public bool OpenURL(){
		try{
			Debug.Log("GooglePlayのレビューページを開きます...");
			// Returns true when Application.OpenURL does not throw, and false when it does.
			Application.OpenURL("https://www.google.co.jp");
			return true;
		}
		catch{
			Debug.LogError("OpenURLでエラーが発生しました!");
			return false;
		}
	}
	/// <summary>
	/// LINEで誘うボタン
	/// </summary>
	public void TapInviteLineButton()
	{
		try{
			//誘いのメッセージ
			string text = "無料アプリ『がっ釣り』で遊ぼう!";
			text += "%0d%0a";
			text += "Androidの方はこちらからダウンロード";
			text += "%0d%0a";
			text += "https://play.google.com/store/apps/details?id=com.example.app&hl=ja";
			text += "%0d%0a";
			text += "iPhoneの方はこちらからダウンロード";
			text += "%0d%0a";
			text += "https://itunes.apple.com/jp/app/example-app/id000000000";

			Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(text, System.Text.Encoding.UTF8));
		}catch{

		}
	}

	/// <summary>
	/// メール誘うボタン
	/// </summary>
	public void TapInviteMailButton()
	{
		// The empty address leaves the recipient for the user to fill in.
		string address = string.Empty;
		string subject = "無料アプリ『がっ釣り』で遊ぼう!";
		string body = "無料アプリ『がっ釣り』で遊ぼう!";
		body += "%0d%0a";
		body += "Androidの方はこちらからダウンロード";
		body += "%0d%0a";
		body += "https://play.google.com/store/apps/details?id=com.example.app&hl=ja";
		body += "%0d%0a";
		body += "iPhoneの方はこちらからダウンロード";
		body += "%0d%0a";
		body += "https://itunes.apple.com/jp/app/example-app/id000000000";

		// Subject and body use Uri.EscapeDataString here, while TapInquiry uses
		// Uri.EscapeUriString. This method has no try, unlike the other tap handlers.
		subject = Uri.EscapeDataString(subject);
		body = Uri.EscapeDataString(body);

		Application.OpenURL("mailto:" + address + "?subject=" + subject + "&body=" + body);
	}

	/// <summary>
	/// 一つ前のシーンへ戻る
	/// </summary>
	public void TapBack()
	{
		try{
			// Always goes to the Home scene, whatever scene opened Community; TapChangeHome uses
			// nowSceneName instead when the scene was opened for mail.
			ChangeScene(SceneDefine.SCENE_NAME.Community, SceneDefine.SCENE_NAME.Home);
		}catch{
			Debug.LogError("CommunityScene : シーン遷移に失敗しました！");
		}
	}

	public void TapCharaIcon(MstUser mstUser)
	{
		// Shows the tapped user's detail card through the same DisplayUser path that a search
		// result uses.
		DisplayUser( PopupDefine.SPECIAL_POPUP_KIND.FRIEND_DETAIL, mstUser );
	}

	/**
	 * 対象釣り友の詳細カード(検索結果も同じ)を表示
	 **/
	private void DisplayUser(PopupDefine.SPECIAL_POPUP_KIND popupKind, MstUser mstUser)
	{
		try
		{
			// The popup receives a one-element list holding the user. FRIEND_DETAIL and
			// FRIEND_SEARCH_RESULT cards are both built from it.
			List<object> objList = new List<object>();
			objList.Add(mstUser);
			
			// ポップアップ作成
			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData( popupKind, objList );
			
			if( null == popupStatus )
			{
				Debug.LogError( "作成に失敗!" );
				return;
			}
			
			// コールバック設定
			popupStatus.returnObject = this.gameObject;
			// CallBackDisplayDetail has an empty body, so closing either card changes nothing in
			// this class.
			popupStatus.sendMessageText = "CallBackDisplayDetail";
			
			CreateSpecialPopup( popupStatus );

		}catch{
			Debug.LogError( "DisplayGoldListにて予期せぬエラーが発生しました!" );
		}
	}
	public void CallBackDisplayDetail(List<object> objList)
	{
		
	}
}
