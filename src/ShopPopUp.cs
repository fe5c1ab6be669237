/*
 * Shows a shop popup for one of four product kinds and fills its scroll view from server data.
 * Start looks up the shared BlackBoard and Network objects and the scroll view under this popup,
 * then asks CommunicateIF to fetch the list for shopKind, passing this gameObject as the target of
 * the reply. CommCallBack handles that reply: on failure it closes the popup, otherwise it builds
 * the list for the same kind, sorting it into ShopShareData before MakeList and ListManager draw
 * it. The gold kind takes a second round trip: its product names go to the Common/Shop object, and
 * GetAvailableProductList later keeps only the names reported back. Every button handler closes
 * the popup through SpecialPopup.SetCloseFlg, with null or a one-value list as the result.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ショップポップアップ
/// </summary>
public class ShopPopUp : PurchaseBase
{
	/// <summary>
	/// Holds the server's gold reply between CreateGoldShopList and the later
	/// GetAvailableProductList call, which looks entries up in it by product_name; if that call
	/// comes first, the lookup throws and no list is drawn.
	/// </summary>
	private SGetGoldShopData goldShopDataPHP; // Goldリストの受け渡し用
	/// <summary>
	/// Read both when the request is sent and when CommCallBack runs, so changing it in between
	/// draws a different kind than was requested.
	/// </summary>
	public SHOP_POPUP_KIND shopKind;

	/// <summary>
	/// ショップポップアップの種類を定義した列挙体
	/// </summary>
	public enum SHOP_POPUP_KIND{
		[EnumLabelAttribute("ゴールド")]GOLD,
		[EnumLabelAttribute("CP")]CP,
		[EnumLabelAttribute("ガッツ")]GUTS,
		[EnumLabelAttribute("アイテム")]ITEM,
	};

	/// <summary>
	/// The sorted list for each kind is stored here before MakeList is called, and MakeList is
	/// given only the list kind.
	/// </summary>
	private ShopShareData scShopShareData; // データを保持しているBlackBoard
	private CommunicateIF scCommunicateIF;
	private const string SCROLL_VIEW_PATH = "Board/ScrollView";
	private GameObject gmScrollView;

	/// <summary>
	/// Its cantTapButton flag is cleared once the reply has been handled, whatever the outcome.
	/// </summary>
	private NetworkBlackBoard scNetworkBlackBoard; // NetworkのBlackBoardパク

	private SpecialPopup scSpecialPopup;

	// Use this for initialization
	void Start (){

		base.Start ();
		// ボタン各種設定
		scSpecialPopup = this.gameObject.GetComponent <SpecialPopup>();
		CreateScrollView();
		Debug.Log("StartShopop");

	}

	/// <summary>
	/// ショップポップアップを作成
	/// </summary>
	private bool CreateScrollView(){

		// Returns false when any object is missing or an exception is thrown; otherwise the list
		// only appears once the reply reaches CommCallBack.
		try{

			// オブジェクトを取得できなければ処理を終了
			if(!GetObjects()){
				Debug.LogError("エラーが発生したため,ショップポップアップを終了します!");
				return false;
			}

			// ポップアップの種類に応じて処理を変更
			switch(shopKind){

			case SHOP_POPUP_KIND.GOLD:
				// 通信開始
				scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GOLD_LIST,this.gameObject);
				break;
			case SHOP_POPUP_KIND.CP:
				// 通信開始
				scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_CP_LIST,this.gameObject);
				break;
			case SHOP_POPUP_KIND.GUTS:
				// 通信開始
				scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_GUTS_LIST,this.gameObject);
				break;
			case SHOP_POPUP_KIND.ITEM:
				// 通信開始
				scCommunicateIF.StartCommunicateServer(CommunicateDefine.ACTION_KIND.GET_ITEM_LIST,this.gameObject);
				break;
			}
			return true;
		}catch{
			return false;
		}
	}
		

	/// <summary>
	/// オブジェクトを取得(エラー発生時はfalseを返す)
	/// </summary>
	private bool GetObjects(){


		try{

			// BlackBoard関連を取得
			GameObject gmBlackBoard = GameObject.Find("BlackBoard");
			if(null == gmBlackBoard){
				Debug.LogError("BlackBoardオブジェクトが見つかりません!");
				return false;
			}
			scShopShareData = gmBlackBoard.GetComponent<ShopShareData>();
			if(null == scShopShareData){
				Debug.LogError("ShopShareDataがアタッチされていません!");
				return false;
			}

			// NerworkのBlackBoardを取得
			scNetworkBlackBoard = gmBlackBoard.GetComponent<NetworkBlackBoard>();
			if(null == scNetworkBlackBoard){
				Debug.LogError("NetworkBlackBoardがアタッチされていません!");
				return false;
			}



			// CommunicateIFを取得
			GameObject gmNetwork = GameObject.Find("Network");
			if(null == gmNetwork){
				Debug.LogError("Networkが見つかりません!");
				return false;
			}	
			scCommunicateIF = gmNetwork.GetComponent<CommunicateIF>();
			if(null == scCommunicateIF){
				Debug.LogError("CommunicateIFがアタッチされていません!");
				return false;
			}

			// ScrollViewを取得
			Transform tfScrollView = this.transform.Find(SCROLL_VIEW_PATH);
			if(null == tfScrollView){
				Debug.LogError("Scroll Viewオブジェクトが見つかりません!");
				return false;
			}
			gmScrollView = tfScrollView.gameObject;
			// Resets the list content to y = 250 each time the popup opens; if Content is missing,
			// Find returns null, the access throws, and the catch returns false.
			gmScrollView.transform.Find("Content").transform.localPosition = new Vector3 (0, (float)250, 0);


			return true;
		}catch{
			Debug.LogError("GetObjectsでエラー発生!");
			return false;
		}
	}

	/// <summary>
	/// 通信後に呼び出される関数
	/// </summary>
	/// <param name="commResult">If set to <c>true</c> comm result.</param>
	public void CommCallBack(bool commResult){
		// The finally block clears cantTapButton on every path: the early failure return, every
		// switch case, and a caught exception.
		try{
			Debug.Log("TestDebug:11");

			// A failed request closes the popup with the same -1 list as the close button.
			if(!commResult){
				Debug.LogError("通信失敗処理");	
				scNetworkBlackBoard.cantTapButton =false; // 拒否を解除
				TapCloseButton();
				return;
			}

			switch(shopKind){

			// Only this case does not draw immediately; it starts the store lookup, and the list
			// is drawn later in GetAvailableProductList.
			case SHOP_POPUP_KIND.GOLD:
				Debug.Log("TestDebug:13");

				CreateGoldShopList();
				break;
			case SHOP_POPUP_KIND.CP:
				CreateCPShopList();
				break;
			case SHOP_POPUP_KIND.GUTS:
				CreateGutsShopList();
				break;
			case SHOP_POPUP_KIND.ITEM:
				CreateItemShopList();
				break;
			}
		 return;
		}catch{
			Debug.LogError("ShoPopupにてエラー発生!");
			return;
		}finally{
			scNetworkBlackBoard.cantTapButton =false; // 拒否を解除
		}
	}

	private void CreateGoldShopListDebug(){
		
		// 差分があるため⇒ちょっと不本意ながら揃えてからソート
		scShopShareData.shopGoldList = scCommunicateIF.getSGetGoldShopData().retData.goldShopList;
		// ソート
		scShopShareData.shopGoldList.Sort(delegate(SGetGoldShopList a, SGetGoldShopList b){
			return a.product_price - b.product_price;
		});
		Debug.Log("件数"+scShopShareData.shopGoldList.Count);

		// ポップアップ上に,リストを作成
		List<object> list = this.gmScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.SHOP_GOLD_LIST);
		this.gmScrollView.GetComponent<ListManager>().StartCreateScrollView(list, ListDefine.LIST_KIND.SHOP_GOLD_LIST );

	}

	/// <summary>
	/// 受け取ったGOLDショップのリストを元に画面を作成する
	/// </summary>
	private void CreateGoldShopList(){
		try{
		
			// 受け取ったGOLDリストを保存 (phpから受け取ったリストのこと)
			goldShopDataPHP = scCommunicateIF.getSGetGoldShopData();
			Debug.Log("phpから商品一覧を受け取りました! ("+goldShopDataPHP.retData.goldShopList.Count+"件)");

			// チェック用リストを作る (storeから価格情報とidを入手して,商品を厳選する)
			List<string> productIdList = CreateCheckList(goldShopDataPHP.retData.goldShopList);
			Debug.Log("受け取った商品のIDのみを抽出しました! ("+productIdList.Count+"件)");

			// 作成 (デバッグ用)
			string str = string.Empty;
			for(int k =0; k<productIdList.Count;k++){
				str = str+productIdList[k]+",";
			}
			Debug.Log(str);
		
			// ショップガジェットにリストを渡し,通信を開始する
			GameObject gmShop = GameObject.Find("Common/Shop");
			if(null == gmShop){
				Debug.LogError("gmShopが見つかりません!");
				return;
			}
			// The name list is handed over before the request call, and this gameObject is passed
			// so GetAvailableProductList can receive the result.
			gmShop.SendMessage("SetSearchProductList",productIdList);
			gmShop.SendMessage("CallGetAvailableProductInfo",this.gameObject);

		}catch{
			
		}
	}
		
	/// <summary>
	/// チェック用リストを作成する
	/// </summary>
	/// <returns>The check list.</returns>
	/// <param name="goldShopList">Gold shop list.</param>
	public List<string> CreateCheckList(List<SGetGoldShopList> goldShopList){

		// Maps each entry to its product_name, keeping order and duplicates, so entries named x
		// and y give [x, y]. Null or empty input returns null rather than an empty list, and so
		// does any exception.
		try{
			
			List<string> checkList = new List<string>();

			// もともとのリストが,要素数0ならば処理を抜ける
			if(null==goldShopList || goldShopList.Count==0 ){
				Debug.LogWarning("もともとの候補が空です!");
				return null;
			}

			// リストのうちから識別に必要な要素だけを抜粋 (１商品の要素数が増えたら別だが，今は不要)
			for(int i=0;i<goldShopList.Count;i++){

				checkList.Add(goldShopList[i].product_name);

			}
			return checkList;
		}catch{
			return null;
		}
	}

	/// <summary>
	/// ネイティブのCallBackが呼び出される関数 (この関数で画面を生成する)
	/// </summary>
	/// <param name="availableProductIds">Available product ids.</param>
	public void GetAvailableProductList(List<string> availableProductIds){
		// For each available ID, List.Find takes the first server entry with that product_name.
		// IDs with no match are dropped, and a repeated ID adds the same entry twice. Example:
		// available [b, a, z] against server entries a (price 500) and b (price 100) gives [b, a];
		// z is dropped, and sorting by price keeps b (100) before a (500).
		try{
			Debug.Log("ネイティブの後に受け取りました! ("+availableProductIds.Count+"件)");

			List<SGetGoldShopList> shopGoldList = new List<SGetGoldShopList>();

			// IDが一緒のものをリストに格納する
			SGetGoldShopList tempGetGoldShopList = null;
			for(int i=0; i<availableProductIds.Count; i++){
				tempGetGoldShopList = goldShopDataPHP.retData.goldShopList.Find(key => key.product_name == availableProductIds[i]);
				if(tempGetGoldShopList != null){
					shopGoldList.Add(tempGetGoldShopList);
					tempGetGoldShopList = null;
				}
			}
			Debug.Log("商品を厳選しました!("+availableProductIds.Count+"件 -> "+shopGoldList.Count+"件)");

			// ソート
			shopGoldList.Sort(delegate(SGetGoldShopList a, SGetGoldShopList b){
				// A negative difference puts a first, so the order is ascending by price: 100 -
				// 500 = -400 places the 100 entry before the 500 one.
				return a.product_price - b.product_price;
			});

			// BlackBoardに格納
			scShopShareData.shopGoldList = shopGoldList;


			// ポップアップ上に,リストを作成
			List<object> list = this.gmScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.SHOP_GOLD_LIST);
			this.gmScrollView.GetComponent<ListManager>().StartCreateScrollView(list, ListDefine.LIST_KIND.SHOP_GOLD_LIST );

		}catch{
			
		}

	}

	/// <summary>
	/// CPショップ画面を作成する
	/// </summary>
	private void CreateCPShopList(){
		// 受け取ったCPリストを保存
		scShopShareData.shopCPList = scCommunicateIF.getSGetCpShopData().retData.CPShopList;
		// ソート
		scShopShareData.shopCPList.Sort(delegate(SGetCPShopList a, SGetCPShopList b){
			// This method has no catch of its own, so a missing reply throws into CommCallBack's
			// catch, which logs the error and still clears cantTapButton.
			return a.product_price - b.product_price;
		});

		Debug.Log("件数"+scShopShareData.shopCPList.Count);

		// ポップアップ上に,リストを作成
		List<object> list = this.gmScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.SHOP_CP_LIST);
		this.gmScrollView.GetComponent<ListManager>().StartCreateScrollView(list, ListDefine.LIST_KIND.SHOP_CP_LIST );

	}

	/// <summary>
	/// Gutsショップ画面を作成する
	/// </summary>
	private void CreateGutsShopList(){
		// 受け取ったGutsリストを保存
		scShopShareData.shopGutsList = scCommunicateIF.getSGetGutsShopData().retData.gutsShopList;
		// ソート
		scShopShareData.shopGutsList.Sort(delegate(SGetGutsShopList a, SGetGutsShopList b){
			// Same ascending-price order as the gold and CP lists.
			return a.product_price - b.product_price;
		});

		// ポップアップ上に,リストを作成
		List<object> list = this.gmScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.SHOP_GUTS_LIST);
		this.gmScrollView.GetComponent<ListManager>().StartCreateScrollView(list, ListDefine.LIST_KIND.SHOP_GUTS_LIST );

	}

	/// <summary>
	/// Itemショップ画面を作成する
	/// </summary>
	private void CreateItemShopList(){
		// 受け取ったItemリストを保存
		scShopShareData.shopItemList = scCommunicateIF.getSGetItemShopData().retData.itemShopList;
		// ソート
		scShopShareData.shopItemList.Sort(delegate(SGetItemShopList a, SGetItemShopList b){
			// Items are ordered by ascending product_id, not by price.
			return a.product_id - b.product_id;
		});


		// ポップアップ上に,リストを作成
		List<object> list = this.gmScrollView.GetComponent<MakeListData>().MakeList(ListDefine.LIST_KIND.SHOP_ITEM_LIST);
		this.gmScrollView.GetComponent<ListManager>().StartCreateScrollView(list, ListDefine.LIST_KIND.SHOP_ITEM_LIST );
	}


	/// <summary>
	/// 20人ボタンを押したらポップアップを閉じる処理を行う
	/// </summary>
	public void TapTwentyButton(){
		try{
			Debug.Log(this.scSpecialPopup);
			List<object> list = new List<object>();
			// Closes with a list holding 1.
			list.Add(1);
			this.scSpecialPopup.SetCloseFlg(true,list);
		}catch{
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}

	}


	/// <summary>
	/// 16人未満ボタンを押したらポップアップを閉じる処理を行う
	/// </summary>
	public void TapUnderSixteenButton(){
		try{
			Debug.Log(this.scSpecialPopup);
			// Closes with null instead of a list, as TapUnderTwentyButton does.
			this.scSpecialPopup.SetCloseFlg(true,null);
		}catch{
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}


	/// <summary>
	/// 20人未満ボタンを押したらポップアップを閉じる処理を行う
	/// </summary>
	public void TapUnderTwentyButton(){
		try{
			Debug.Log(this.scSpecialPopup);
			this.scSpecialPopup.SetCloseFlg(true,null);
		}catch{
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}

	/// <summary>
	/// Taps the close button.
	/// </summary>
	public void TapCloseButton(){
		try{
			Debug.Log(this.scSpecialPopup);
			List<object> list = new List<object>();
			// The same -1 list is sent when CommCallBack closes after a failed request.
			list.Add(-1);
			this.scSpecialPopup.SetCloseFlg(true,list);
		}catch{
			Debug.LogError("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}


	/// <summary>
	/// 商品を押した際に呼び出される処理
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void TapProduct(int productId){

		try{
			List<object> list = new List<object>();
			// Closes with the tapped product's id as the only value, so the receiver gets the
			// chosen product rather than a fixed code.
			list.Add(productId);	

			this.scSpecialPopup.SetCloseFlg(true,list);
		}catch{
			Debug.LogError("TapProductでエラーが発生しました!");
		}

	}

	/// <summary>
	/// 特殊で追加ゴールドを購入する
	/// </summary>
	public void BuyGoldButton(){

		try{
			List<object> list = new List<object>();
			// Closes with a list holding -100.
			list.Add(-100);	

			this.scSpecialPopup.SetCloseFlg(true,list);

		}catch{
			Debug.LogError("BuyGoldButtonでエラーが発生しました!");
		}

	}

}
