/*
 * Builds the row data for list screens. MakeList takes a ListDefine.LIST_KIND and passes it to one
 * private builder, which returns a List<object> of row objects. Each row holds a listBasePath, a
 * labelList of name/text pairs and usually the source record. Builders look up shared state at run
 * time: ServerDataShareData, RankingShareData and ShopShareData on "BlackBoard", the MasterTable
 * on "Master" or "Common/Master", and CommunicateIF on "Common/Network". Those objects must exist
 * and be filled before MakeList is called. Every builder wraps its row loop in a catch-all that
 * logs and returns null, and most stop at the first null source entry, keeping earlier rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only MakeList is public and the class has no fields, so no state survives between calls and
/// every call rebuilds its list from the current shared data.
/// </summary>
public class MakeListData : MonoBehaviour {

	/// <summary>
	/// Returns the builder's list as is. An unknown kind reaches the default branch, logs an error
	/// and leaves data null. An exception that escapes a builder's own catch is caught here and
	/// also yields null; MakeShopItemList's master lookup runs outside its try, for example.
	/// Callers therefore get null for a bad kind, a failed build, or an empty mailbox. An empty
	/// list is also a possible result, for instance when the first source entry is null.
	/// </summary>
	public List<object> MakeList(ListDefine.LIST_KIND listKind){
		List<object> data = null;

		try {
			// Each case maps exactly one kind to one builder. A kind with no case falls through to
			// default and returns null, so a new kind needs both a case here and a builder.
			switch (listKind) {
			case ListDefine.LIST_KIND.SAMPLE1:
				data = MakeSample1List ();
				break;
			case ListDefine.LIST_KIND.SAMPLE2:
				data = MakeSample2List ();
				break;
			case ListDefine.LIST_KIND.SAMPLE3:
				data = MakeSample3List ();
				break;
			case ListDefine.LIST_KIND.ITEMLIST:
				data = MakeItemList ();
				break;
			case ListDefine.LIST_KIND.RANKING_NATIONAL_MONTHLY:
				data = MakeNationalRankingList ();
				break;
			case ListDefine.LIST_KIND.EVOLUTION_ITEM_LIST:
				data = MakeEvolutionItemList ();
				break;
			case ListDefine.LIST_KIND.UP_ITEM_LIST:
				data = MakeUpItemList ();
				break;
			case ListDefine.LIST_KIND.FRIEND_LIST:
				data = MakeFriendList ();
				break;
			case ListDefine.LIST_KIND.FRIEND_REQUEST:
				data = MakeFriendRequestList ();
				break;
			case ListDefine.LIST_KIND.FRIEND_APPROVAL:
				data = MakeFriendApprovalList ();
				break;
			case ListDefine.LIST_KIND.SHOP_GOLD_LIST:
				data = MakeShopGoldList ();
				break;
			case ListDefine.LIST_KIND.SHOP_CP_LIST:
				data = MakeShopCPList ();
				break;
			case ListDefine.LIST_KIND.SHOP_GUTS_LIST:
				data = MakeShopGutsList ();
				break;
			case ListDefine.LIST_KIND.SHOP_ITEM_LIST:
				data = MakeShopItemList ();
				break;
			case ListDefine.LIST_KIND.PICTURE_BOOK_LIST:
				data = MakePictureBookList ();
				break;
			case ListDefine.LIST_KIND.MAIL_LIST:
				data = MakeMailList ();
				break;
			case ListDefine.LIST_KIND.GACHA_LIST:
				data = MakeGachaList ();
				break;
			default:
				Debug.LogError("リストの種類が異常です!!");
				break;
			}
		} catch {
			// This catch sees only exceptions that a builder did not handle itself. The partial
			// data is discarded and null is returned.
			Debug.LogError("MakeListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Fixed test data that reads no shared state. It builds 100 SampleList1 rows with listId 0 to
	/// 99, all on "Sample1Base". Label1 shows the index and Label2 shows fixed Japanese text with
	/// the index embedded.
	/// </summary>
	private List<object> MakeSample1List(){
		List<object> data = new List<object> ();

		try {
			for (int i = 0; i < 100; i++) {
				
				SampleList1 sampleListData = new SampleList1 ();
	
				LabelStatus localLabel = new LabelStatus();
				localLabel.labelName = "Label1";
				localLabel.labelText = i.ToString();
		
	
				LabelStatus localLabel2 = new LabelStatus();
				localLabel2.labelName = "Label2";	
				// Concatenating the int calls its ToString, so i = 7 puts "7" between the two
				// fixed text parts.
				localLabel2.labelText = "SAMPLE1の中の"+i+"番目";			
	
				sampleListData.listId = i;
				sampleListData.listBasePath = "Sample1Base";
				sampleListData.labelList = new List<LabelStatus> ();
				sampleListData.labelList.Add (localLabel);
				sampleListData.labelList.Add (localLabel2);
	
			
				data.Add (sampleListData);
			}
		} catch {
			Debug.LogError("MakeSampleList1にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Fixed test data: 50 SampleList2 rows, all on "Sample2Base", each with one Label1 showing the
	/// index.
	/// </summary>
	private List<object> MakeSample2List(){
		List<object> data = new List<object> ();

		try {
			for (int i = 0; i < 50; i++) {
				
				SampleList2 sampleListData = new SampleList2 ();
	
				LabelStatus localLabel = new LabelStatus();
				localLabel.labelName = "Label1";
				localLabel.labelText = i.ToString();
		
				// i % 4 keeps charaId within 0 to 3 and repeats the cycle: i = 6 gives 2 and i =
				// 49 gives 1.
				sampleListData.charaId = (i%4);
				sampleListData.listBasePath = "Sample2Base";
				sampleListData.labelList = new List<LabelStatus> ();
				sampleListData.labelList.Add (localLabel);
			
				data.Add (sampleListData);
			}
		} catch {
			Debug.LogError("MakeSampleList2にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds the same 50 SampleList2 rows as MakeSample2List, with the same base path, labels and
	/// charaId cycle. SAMPLE2 and SAMPLE3 therefore yield identical data.
	/// </summary>
	private List<object> MakeSample3List(){
		List<object> data = new List<object> ();

		try {
			for (int i = 0; i < 50; i++) {
				
				SampleList2 sampleListData = new SampleList2 ();
	
				LabelStatus localLabel = new LabelStatus();
				localLabel.labelName = "Label1";
				localLabel.labelText = i.ToString();
		
				sampleListData.charaId = (i%4);
				sampleListData.listBasePath = "Sample2Base";
				sampleListData.labelList = new List<LabelStatus> ();
				sampleListData.labelList.Add (localLabel);
			
				data.Add (sampleListData);
			}
		} catch {
			Debug.LogError("MakeSampleList2にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Lists owned items of the kind and attribution chosen in SelectItemBlackBoard, pairing each
	/// possession with its master record. Possessions are filtered by ItemKindId and a non-zero
	/// item_state. Master items are filtered by ItemAttribution. The two sets are then joined on
	/// item_id plus item_kind_id. A possession whose item has no match among the filtered master
	/// items is dropped, so the attribution filter also narrows which possessions appear.
	/// </summary>
	private List<object> MakeItemList(){
		List<object> data = new List<object> ();

		try {
			// GameObject.Find returns null when no object has this name. GetComponent on that null
			// throws inside the try, so a missing BlackBoard makes the whole method return null
			// rather than a partial list.
			SelectItemBlackBoard selectBB = GameObject.Find ("BlackBoard").GetComponent<SelectItemBlackBoard> ();
			List<MstItemPossession> filterItemPossessionList = new List<MstItemPossession> ();
			// The two show lists grow together, so index i in showItemPossessionList and index i
			// in showItemList always form one joined pair. The row loop below depends on this
			// alignment.
			List<MstItemPossession> showItemPossessionList = new List<MstItemPossession> ();
			List<MstItem> filterItemList = new List<MstItem> ();
			List<MstItem> showItemList = new List<MstItem> ();

			GameObject MasterObj = GameObject.Find ("Master");
			MasterTable tmpMasterTable = MasterObj.GetComponent<MasterTable> ();

			ServerDataShareData tmpServerDataShareData = GameObject.Find ("BlackBoard").GetComponent<ServerDataShareData> ();

			// Entries with item_state 0 are excluded here, so they never reach the state switch
			// further down.
			foreach (MstItemPossession recPossession in tmpServerDataShareData.itemPossessionList) {
				if (recPossession.item_kind_id == selectBB.ItemKindId && 
					recPossession.item_state != 0) {
					filterItemPossessionList.Add (recPossession);
				}
			}

			// The full master item table is scanned once. Only records whose item_attribution
			// equals the selected attribution are kept for the join.
			foreach (MstItem recItem in tmpMasterTable.getMstItemTable().recs) {
				if(recItem.item_attribution == selectBB.ItemAttribution){
					filterItemList.Add (recItem);
				}
			}
				
			// The guard skips the join when nothing matched the kind filter; the loop would run
			// zero times in that case anyway.
			if (filterItemPossessionList.Count != 0) {				
				for (int i = 0; i < filterItemPossessionList.Count; i++) {
					int possessionItem_id = filterItemPossessionList[i].item_id;
					int possessionKind_id = filterItemPossessionList[i].item_kind_id;
						
					// The nested scan costs possessions times filtered masters. Break keeps the
					// first master match, so duplicate master records add one pair, while two
					// matching possessions give two rows. Example: a possession with item_id 5 and
					// kind 2 pairs with the first filtered master record having item_id 5 and kind
					// 2.
					for(int j = 0; j < filterItemList.Count; j++){
						int masterItem_id = filterItemList[j].item_id;
						int masterKind_id = filterItemList[j].item_kind_id;
							
						if (possessionItem_id == masterItem_id && possessionKind_id == masterKind_id) {
							showItemPossessionList.Add(filterItemPossessionList[i]);
							showItemList.Add(filterItemList[j]);
							break;
						}
					}
				}
			}

			for (int i = 0; i < showItemPossessionList.Count; i++) {
				ItemList tmpItemList = new ItemList ();
				LabelStatus tmpStatus = new LabelStatus ();

				tmpStatus.labelName = "Status";

				// States 1, 2 and 3 set the Status text: empty for 1, and fixed Japanese text for
				// 2 and 3. Any other non-zero state matches no case, so labelText is not assigned
				// in this method.
				switch (showItemPossessionList [i].item_state) {
				case 1:
					tmpStatus.labelText = string.Empty;
					break;
				case 2:
					tmpStatus.labelText = "装備中";
					break;
				case 3:
					tmpStatus.labelText = "トレード中";
					break;
				}

				// Every row from this builder uses the ItemListBase layout and carries exactly one
				// label, Status.
				tmpItemList.listBasePath = "Scenes/ItemList/ItemListBase";
				tmpItemList.labelList = new List<LabelStatus> ();
				tmpItemList.labelList.Add (tmpStatus);
				tmpItemList.mstItem = showItemList[i];
				tmpItemList.mstItemPossession = showItemPossessionList[i];
					

				data.Add (tmpItemList);
			}

		} catch {
			Debug.LogError("MakeSampleList2にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Lists every owned item with a non-zero item_state, whatever its kind or attribution. Each
	/// row has Status and Level labels and the EvolutionBase layout. The master record is looked up
	/// per row instead of joined up front, so a possession without a master record still produces a
	/// row, with mstItem set to null.
	/// </summary>
	private List<object> MakeEvolutionItemList(){
		List<object> data = new List<object> ();

		try {
			List<MstItemPossession> showItemPossessionList = new List<MstItemPossession> ();
			ServerDataShareData ServerDataShareData = GameObject.Find ("BlackBoard").GetComponent<ServerDataShareData> ();
			// This uses the path form "Common/Master", while MakeItemList and MakePictureBookList
			// search by the name "Master". Each lookup must find an object carrying a MasterTable,
			// or the GetComponent call throws and the catch returns null.
			MasterTable tmpMasterTable = GameObject.Find ("Common/Master").GetComponent<MasterTable> ();

			foreach (MstItemPossession possessionData in ServerDataShareData.itemPossessionList) {
					if (possessionData.item_state != 0) {
						showItemPossessionList.Add (possessionData);
					}
			}
			// Logs how many possessions passed the state filter. This equals the number of rows
			// about to be built.
			Debug.Log ("要素は" + showItemPossessionList.Count + "あります");
			for (int i = 0; i < showItemPossessionList.Count; i++) {
				ItemList tmpItemList = new ItemList ();
				LabelStatus tmpStatus = new LabelStatus ();
				LabelStatus tmpItemLv = new LabelStatus ();

				tmpStatus.labelName = "Status";
				tmpItemLv.labelName = "Level";
					
				switch (showItemPossessionList [i].item_state) {
				case 1:
					tmpStatus.labelText = string.Empty;
					break;
				case 2:
					tmpStatus.labelText = "装備中";
					break;
				case 3:
					tmpStatus.labelText = "トレード中";
					break;
				}
					
				// The level is appended after a fixed prefix, so item_level 12 becomes "Lv.12".
				tmpItemLv.labelText = "Lv." + showItemPossessionList [i].item_level.ToString ();
			
				tmpItemList.listBasePath = "Scenes/ItemList/EvolutionBase";
				tmpItemList.labelList = new List<LabelStatus> ();
				tmpItemList.labelList.Add (tmpStatus);
				tmpItemList.labelList.Add (tmpItemLv);
				tmpItemList.mstItemPossession = showItemPossessionList [i];
				int itemId = showItemPossessionList[i].item_id;
				int itemKindId = showItemPossessionList[i].item_kind_id;
				// List.Find returns the first record matching both item_id and item_kind_id, or
				// null when none matches. A null result is stored without error.
				MstItem tmpMstItem = tmpMasterTable.getMstItemTable().recs.Find(key => key.item_id == itemId
						&& key.item_kind_id == itemKindId);
				tmpItemList.mstItem = tmpMstItem;
				data.Add (tmpItemList);
			}

		} catch {
			Debug.LogError("MakeSampleList2にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Same selection, labels, state texts and per-row master lookup as MakeEvolutionItemList. Only
	/// listBasePath differs ("Scenes/ItemList/UpBase"), so both lists have the same rows in the
	/// same order. A change to filtering or labels in one of them needs the same change in the
	/// other to keep the two in step.
	/// </summary>
	private List<object> MakeUpItemList(){
		List<object> data = new List<object> ();

		try {
			List<MstItemPossession> showItemPossessionList = new List<MstItemPossession> ();
			ServerDataShareData ServerDataShareData = GameObject.Find ("BlackBoard").GetComponent<ServerDataShareData> ();
			MasterTable tmpMasterTable = GameObject.Find ("Common/Master").GetComponent<MasterTable> ();

			foreach (MstItemPossession possessionData in ServerDataShareData.itemPossessionList) {
				if (possessionData.item_state != 0) {
					showItemPossessionList.Add (possessionData);
				}
			}
			Debug.Log ("要素は" + showItemPossessionList.Count + "あります");
			for (int i = 0; i < showItemPossessionList.Count; i++) {
				ItemList tmpItemList = new ItemList ();
				LabelStatus tmpStatus = new LabelStatus ();
				LabelStatus tmpItemLv = new LabelStatus ();

				tmpStatus.labelName = "Status";
				tmpItemLv.labelName = "Level";
					
				switch (showItemPossessionList [i].item_state) {
				case 1:
					tmpStatus.labelText = string.Empty;
					break;
				case 2:
					tmpStatus.labelText = "装備中";
					break;
				case 3:
					tmpStatus.labelText = "トレード中";
					break;
				}

				tmpItemLv.labelText = "Lv." + showItemPossessionList [i].item_level.ToString ();
			
				tmpItemList.listBasePath = "Scenes/ItemList/UpBase";
				tmpItemList.labelList = new List<LabelStatus> ();
				tmpItemList.labelList.Add (tmpStatus);
				tmpItemList.labelList.Add (tmpItemLv);
				tmpItemList.mstItemPossession = showItemPossessionList [i];
				int itemId = showItemPossessionList[i].item_id;
				int itemKindId = showItemPossessionList[i].item_kind_id;
				// As in MakeEvolutionItemList, the first master record with the same item_id and
				// item_kind_id is used, and mstItem stays null when there is none.
				MstItem tmpMstItem = tmpMasterTable.getMstItemTable().recs.Find(key => key.item_id == itemId 
						&& key.item_kind_id == itemKindId);
				tmpItemList.mstItem = tmpMstItem;
				data.Add (tmpItemList);
			}

		} catch {
			Debug.LogError("MakeSampleList2にてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one RankingList per entry of RankingShareData.rankingList, in list order. Each row
	/// has name, rank, area and monthly high score labels. BlackBoard and RankingShareData are
	/// checked before the try, so a missing one logs its own message and returns null instead of
	/// going through the generic catch.
	/// </summary>
	private List<object> MakeNationalRankingList(){
		List<object> data = new List<object> ();

		RankingShareData rankingShareData;

		//RankingShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			rankingShareData = BBObj.GetComponent<RankingShareData>();
			if(null == rankingShareData){
				Debug.LogError("RankingShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < rankingShareData.rankingList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(rankingShareData.rankingList[i] == null){
					// A null entry ends the build with a warning, and rows for earlier entries are
					// kept. A null at index 3 therefore returns three rows, and a null at index 0
					// returns an empty list.
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				RankingList tmpRankingList = new RankingList();
			
				tmpRankingList.labelList = new List<LabelStatus>();

				LabelStatus tnameLabel = new LabelStatus();
				LabelStatus rankLabel = new LabelStatus();
				LabelStatus areaLabel = new LabelStatus();
				LabelStatus scoreLabel = new LabelStatus();

				tnameLabel.labelName = "txtName";
				tnameLabel.labelText = rankingShareData.rankingList[i].userData.user_name;
				tmpRankingList.labelList.Add (tnameLabel);
			
				rankLabel.labelName = "RankBase/txtRank";
				rankLabel.labelText = rankingShareData.rankingList[i].rank.ToString();
				tmpRankingList.labelList.Add (rankLabel);
			
				areaLabel.labelName = "AreaBack/txtArea";
				int areaId = rankingShareData.rankingList [i].userData.user_area;
				// user_area is used directly as an index into ConstDBValue.AREA_NAME. An index
				// outside its range throws, and the catch then returns null for the whole ranking,
				// not just this row.
				areaLabel.labelText = ConstDBValue.AREA_NAME [areaId];
				tmpRankingList.labelList.Add (areaLabel);
			
				scoreLabel.labelName = "txtScore";
				// The score comes from the nested user record's user_monthly_high_score and is
				// formatted through WithComma. The rank label uses the entry's own rank.
				scoreLabel.labelText = rankingShareData.rankingList[i].userData.user_monthly_high_score.WithComma ();
				tmpRankingList.labelList.Add (scoreLabel);

				// The full ranking entry is kept on the row next to the display labels.
				tmpRankingList.tblRanking = rankingShareData.rankingList[i];

				tmpRankingList.listBasePath = "Scenes/Ranking/NationalRankingBase";
				data.Add(tmpRankingList);
			}
		} catch {
			Debug.LogError("MakeMNRankingListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one FriendList row per ServerDataShareData.friendList entry, in list order. Each row
	/// has only a txtName label, and the user record is kept in mst_user. MakeFriendRequestList and
	/// MakeFriendApprovalList repeat these steps over requestList and approvalList, changing only
	/// the source list and listBasePath.
	/// </summary>
	private List<object> MakeFriendList(){
		List<object> data = new List<object> ();

		ServerDataShareData 	serverDataShareData;

		//ServerDataShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			serverDataShareData = BBObj.GetComponent<ServerDataShareData>();
			if(null == serverDataShareData){
				Debug.LogError("ServerDataShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < serverDataShareData.friendList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(serverDataShareData.friendList[i] == null){
					// Stops at the first null friend and keeps the rows already built. A null
					// user_name does not throw here; it is stored as the label text.
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				FriendList tmpFriendList = new FriendList();
			
				tmpFriendList.labelList = new List<LabelStatus>();

				LabelStatus tnameLabel = new LabelStatus();

				tnameLabel.labelName = "txtName";
				tnameLabel.labelText = serverDataShareData.friendList[i].user_name;

				
				tmpFriendList.labelList.Add (tnameLabel);

				tmpFriendList.listBasePath = "Scenes/Community/Friend/FriendListBase";
				tmpFriendList.mst_user = serverDataShareData.friendList[i];
				data.Add(tmpFriendList);
			}
		} catch {
			Debug.LogError("MakeFriendListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Same steps as MakeFriendList, reading requestList instead. It uses FriendRequestListBase,
	/// and its rows are still FriendList objects with mst_user set.
	/// </summary>
	private List<object> MakeFriendRequestList(){
		List<object> data = new List<object> ();

		ServerDataShareData 	serverDataShareData;

		//ServerDataShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			serverDataShareData = BBObj.GetComponent<ServerDataShareData>();
			if(null == serverDataShareData){
				Debug.LogError("ServerDataShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < serverDataShareData.requestList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(serverDataShareData.requestList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				FriendList tmpFriendList = new FriendList();
			
				tmpFriendList.labelList = new List<LabelStatus>();

				LabelStatus tnameLabel = new LabelStatus();

				tnameLabel.labelName = "txtName";
				tnameLabel.labelText = serverDataShareData.requestList[i].user_name;

				
				tmpFriendList.labelList.Add (tnameLabel);

				tmpFriendList.listBasePath = "Scenes/Community/Friend/FriendRequestListBase";
				tmpFriendList.mst_user = serverDataShareData.requestList[i];
				data.Add(tmpFriendList);
			}
		} catch {
			Debug.LogError("MakeFriendListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Same steps as MakeFriendList, reading approvalList instead. It uses FriendApprovalListBase
	/// and keeps each user in mst_user.
	/// </summary>
	private List<object> MakeFriendApprovalList(){
		List<object> data = new List<object> ();

		ServerDataShareData 	serverDataShareData;

		//ServerDataShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			serverDataShareData = BBObj.GetComponent<ServerDataShareData>();
			if(null == serverDataShareData){
				Debug.LogError("ServerDataShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < serverDataShareData.approvalList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(serverDataShareData.approvalList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				FriendList tmpFriendList = new FriendList();
			
				tmpFriendList.labelList = new List<LabelStatus>();

				LabelStatus tnameLabel = new LabelStatus();

				tnameLabel.labelName = "txtName";
				tnameLabel.labelText = serverDataShareData.approvalList[i].user_name;

				
				tmpFriendList.labelList.Add (tnameLabel);

				tmpFriendList.listBasePath = "Scenes/Community/Friend/FriendApprovalListBase";
				tmpFriendList.mst_user = serverDataShareData.approvalList[i];
				data.Add(tmpFriendList);
			}
		} catch {
			Debug.LogError("MakeFriendListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one ShopGoldList per shopGoldList entry. product_quantity goes to txtGold with an "x"
	/// prefix, and product_price goes to txtPrice with a "¥" prefix. The entry itself is kept in
	/// goldShopData.
	/// </summary>
	private List<object> MakeShopGoldList(){
		List<object> data = new List<object> ();

		ShopShareData shopShareData;

		//ShopShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			shopShareData = BBObj.GetComponent<ShopShareData>();
			if(null == shopShareData){
				Debug.LogError("ShopShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < shopShareData.shopGoldList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(shopShareData.shopGoldList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				ShopGoldList tmpShopList = new ShopGoldList();
			
				tmpShopList.labelList = new List<LabelStatus>();

				LabelStatus gold = new LabelStatus();
				LabelStatus price = new LabelStatus();

				gold.labelName = "txtGold";
				// Both numbers pass through WithComma first, and the prefix is added in front of
				// that result.
				gold.labelText = "x" + shopShareData.shopGoldList[i].product_quantity.WithComma();
				tmpShopList.labelList.Add (gold);
				
				price.labelName = "txtPrice";
				price.labelText = "¥" + shopShareData.shopGoldList[i].product_price.WithComma();
				tmpShopList.labelList.Add (price);
				
				tmpShopList.listBasePath = "Scenes/Shop/ListBase/TradeGoldListBase";
				tmpShopList.goldShopData = shopShareData.shopGoldList[i];
				data.Add(tmpShopList);
			}
		} catch {
			Debug.LogError("MakeShopGoldListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Same shape as the gold list. The quantity goes to txtCP with an "x" prefix, and
	/// product_price goes to a txtGold label with no prefix. The entry is kept in CPShopData with
	/// the TradeCPListBase layout.
	/// </summary>
	private List<object> MakeShopCPList(){
		List<object> data = new List<object> ();

		ShopShareData shopShareData;

		//ShopShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			shopShareData = BBObj.GetComponent<ShopShareData>();
			if(null == shopShareData){
				Debug.LogError("ShopShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < shopShareData.shopCPList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(shopShareData.shopCPList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				ShopCPList tmpShopList = new ShopCPList();
			
				tmpShopList.labelList = new List<LabelStatus>();

				LabelStatus CP = new LabelStatus();
				LabelStatus gold = new LabelStatus();

				CP.labelName = "txtCP";
				CP.labelText = "x" + shopShareData.shopCPList[i].product_quantity.WithComma();
				tmpShopList.labelList.Add (CP);
				
				gold.labelName = "txtGold";
				gold.labelText = shopShareData.shopCPList[i].product_price.WithComma();
				tmpShopList.labelList.Add (gold);
				
				tmpShopList.listBasePath = "Scenes/Shop/ListBase/TradeCPListBase";
				tmpShopList.CPShopData = shopShareData.shopCPList[i];
				data.Add(tmpShopList);
			}
		} catch {
			Debug.LogError("MakeShopCPListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Mirrors the CP list. The quantity goes to txtGuts, the price goes to txtGold with no prefix,
	/// and the entry is kept in gutsShopData with the TradeGutsListBase layout.
	/// </summary>
	private List<object> MakeShopGutsList(){
		List<object> data = new List<object> ();

		ShopShareData shopShareData;

		//ShopShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			shopShareData = BBObj.GetComponent<ShopShareData>();
			if(null == shopShareData){
				Debug.LogError("ShopShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			for(int i = 0;i < shopShareData.shopGutsList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(shopShareData.shopGutsList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				ShopGutsList tmpShopList = new ShopGutsList();
			
				tmpShopList.labelList = new List<LabelStatus>();

				LabelStatus Guts = new LabelStatus();
				LabelStatus gold = new LabelStatus();

				Guts.labelName = "txtGuts";
				Guts.labelText = "x" + shopShareData.shopGutsList[i].product_quantity.WithComma();
				tmpShopList.labelList.Add (Guts);
				
				gold.labelName = "txtGold";
				gold.labelText = shopShareData.shopGutsList[i].product_price.WithComma();
				tmpShopList.labelList.Add (gold);
				
				tmpShopList.listBasePath = "Scenes/Shop/ListBase/TradeGutsListBase";
				tmpShopList.gutsShopData = shopShareData.shopGutsList[i];
				data.Add(tmpShopList);
			}
		} catch {
			Debug.LogError("MakeShopCPListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one ShopItemList per shopItemList entry. The entry carries only product_item_id,
	/// which is looked up as a material_id in the master material table to get the displayed name.
	/// The price goes to txtGold.
	/// </summary>
	private List<object> MakeShopItemList(){
		List<object> data = new List<object> ();

		ShopShareData shopShareData;
		MasterTable masterTable;

		//ShopShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			shopShareData = BBObj.GetComponent<ShopShareData>();
			if(null == shopShareData){
				Debug.LogError("ShopShareDataの取得に失敗しました!");
				return null;
			}
		}

		// This lookup runs outside the try. If "Common/Master" is not found, the exception leaves
		// this method, and MakeList's catch returns null.
		GameObject MasterObj = GameObject.Find ("Common/Master");
		masterTable = MasterObj.GetComponent<MasterTable> ();

		try {
			for(int i = 0;i < shopShareData.shopItemList.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(shopShareData.shopItemList[i] == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				ShopItemList tmpShopList = new ShopItemList();
			
				tmpShopList.labelList = new List<LabelStatus>();

				LabelStatus itemName = new LabelStatus();
				LabelStatus itemPrice = new LabelStatus();

				//アイテム名は、
				//idなどの情報からmstテーブルのクエリで名称を引かなければならない
				int materialId = shopShareData.shopItemList [i].product_item_id;
				// List.Find returns null when no material has this id. Reading material_name then
				// throws, so the whole item shop list comes back null, not just without this row.
				MstMaterial material = masterTable.getMstMaterialTable ().recs.Find(key=>key.material_id == materialId);

				itemName.labelName = "txtItem";	
				itemName.labelText = material.material_name;
				tmpShopList.labelList.Add (itemName);

				itemPrice.labelName = "txtGold";
				itemPrice.labelText = shopShareData.shopItemList[i].product_price.WithComma();
				tmpShopList.labelList.Add (itemPrice);
				
				tmpShopList.listBasePath = "Scenes/Shop/ListBase/TradeItemListBase";
				tmpShopList.itemShopData = shopShareData.shopItemList[i];
				data.Add(tmpShopList);
			}
		} catch {
			Debug.LogError("MakeShopItemListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one PictureList per record of the master fish table, in table order, keeping each
	/// MstFish in fishData. BlackBoard and its ServerDataShareData are checked first, so both must
	/// be present for this list to build.
	/// </summary>
	private List<object> MakePictureBookList(){
		List<object> data = new List<object> ();

		ServerDataShareData 	serverDataShareData;

		//ServerDataShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			serverDataShareData = BBObj.GetComponent<ServerDataShareData>();
			if(null == serverDataShareData){
				Debug.LogError("ServerDataShareDataの取得に失敗しました!");
				return null;
			}
		}

		try {
			GameObject MasterObj = GameObject.Find("Master");
			MasterTable mt = MasterObj.GetComponent<MasterTable>();

			// getMstFishTable() is called for the bound on every pass and again for the record.
			// The table is read live each time.
			for(int i = 0;i < mt.getMstFishTable().recs.Count;i++){
				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				MstFish tmpMstFish = mt.getMstFishTable().recs[i];
				// A null fish record stops the build and keeps the rows made so far.
				if(tmpMstFish == null){
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				PictureList tmpBookList = new PictureList();
			
				tmpBookList.labelList = new List<LabelStatus>();

				LabelStatus pLabel = new LabelStatus();

				// Only labelName is set; this method never assigns labelText for Label1.
				pLabel.labelName = "Label1";

				tmpBookList.labelList.Add (pLabel);
			
				tmpBookList.fishData = tmpMstFish;
				tmpBookList.listBasePath = "Scenes/ListBook/PictureBookListBase";
				data.Add(tmpBookList);
			}
		} catch {
			Debug.LogError("MakePictureBookListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds one MailList per mail, with Title, Mail and ReceivedDate labels. Unlike the other
	/// builders, a null or empty mailList returns null with a warning instead of an empty list, so
	/// callers see the same null as on failure.
	/// </summary>
	private List<object> MakeMailList(){
		List<object> data = new List<object> ();

		ServerDataShareData 	serverDataShareData;

		//ServerDataShareDataの取得
		GameObject BBObj = GameObject.Find("BlackBoard");
		if(null == BBObj){
			Debug.LogError("BlackBoardの取得に失敗しました!");
			return null;
		}else{
			serverDataShareData = BBObj.GetComponent<ServerDataShareData>();
			if(null == serverDataShareData){
				Debug.LogError("ServerDataShareDataの取得に失敗しました!");
				return null;
			}
		}

		//データがない場合は、nullを返す
		if(serverDataShareData.mailList == null || serverDataShareData.mailList.Count == 0){
			// This branch covers both cases, a null mailList and a count of zero; the build is
			// skipped before the try.
			Debug.LogWarning("受信したメールはありません!");
			return null;
		}

		try {
			for(int i = 0;i < serverDataShareData.mailList.Count;i++){
				MstMail mail = serverDataShareData.mailList[i];

				//受け取ったデータにnullがあった場合は，リスト作成を中断する
				if(mail == null){
					// A null mail stops the build, keeping the rows for earlier mails.
					Debug.LogWarning(i + "番目のデータがnullのため,データ作成を中断します!");
					break;
				}	
			
				MailList tmpMailList = new MailList();
			
				tmpMailList.labelList = new List<LabelStatus>();

				LabelStatus titleLabel = new LabelStatus();
				LabelStatus mailLabel = new LabelStatus();
				LabelStatus receivedLabel = new LabelStatus();


				titleLabel.labelName = "Title";
				titleLabel.labelText = mail.mail_title;
				tmpMailList.labelList.Add (titleLabel);

				mailLabel.labelName = "Mail";
				mailLabel.labelText = mail.mail_text;
				tmpMailList.labelList.Add (mailLabel);

				receivedLabel.labelName = "ReceivedDate";
				// "MM/dd HH:mm" gives a two-digit month and day and a 24-hour time with no year.
				// In .NET custom formats the "/" is replaced by the current culture's date
				// separator.
				receivedLabel.labelText = mail.create_datetime.ToString("MM/dd HH:mm");
				tmpMailList.labelList.Add (receivedLabel);
			
				tmpMailList.mstMail = mail;
				tmpMailList.listBasePath = "Scenes/ListBook/PictureBookListBase";
				data.Add(tmpMailList);
			}

		} catch {
			Debug.LogError("MakePictureBookListにてエラー発生!");
			return null;
		}

		return data;
	}

	/// <summary>
	/// Builds gacha rows from the event data returned by CommunicateIF.getSGetGachaEventData. Only
	/// events with gacha_available_flg 0 are used. The order is fixed: at most one kind-0 row, then
	/// at most one kind-1 row, then every kind-2 event in list order. Each row has GachaName plus
	/// label1 to label4 and two CP icon flags.
	/// </summary>
	private List<object> MakeGachaList(){
		List<object> data = new List<object> ();

		CommunicateIF communicateIF;
		//CommunicateIFの取得
		GameObject NetworkObj = GameObject.Find("Common/Network");
		if(null == NetworkObj){
			Debug.LogError("Networkの取得に失敗しました!");
			return null;
		}else{
			communicateIF = NetworkObj.GetComponent<CommunicateIF>();
			if(null == communicateIF){
				Debug.LogError("CommunicateIFの取得に失敗しました!");
				return null;
			}
		}

		try {
			// If the returned data, retData or gacha_event_list is null, the Find below throws and
			// the catch returns null.
			SGetGachaEventData getGachaData = communicateIF.getSGetGachaEventData ();

			//gacha_kind_id == 0のデータがあるか
			MstGachaEvent tmpGacha = getGachaData.retData.gacha_event_list.Find (key => key.gacha_kind_id 
				== 0 && key.gacha_available_flg == 0);

			//あったら、格納
			if (tmpGacha != null) {
				// Find keeps only the first available kind-0 event. Its labels are fixed Japanese
				// text, label4 is empty, and both icon flags are false, so no CP amount is written
				// for this row.
				GachaList tmpGachaList = new GachaList ();

				tmpGachaList.listBasePath = "Scenes/Gacha/GachaListBase";

				LabelStatus tmpGachaName = new LabelStatus ();
				tmpGachaName.labelName = "GachaName";
				tmpGachaName.labelText = tmpGacha.gacha_event_name;

				LabelStatus tmpLabel1 = new LabelStatus ();
				tmpLabel1.labelName = "label1";
				tmpLabel1.labelText = "1回";

				LabelStatus tmpLabel2 = new LabelStatus ();
				tmpLabel2.labelName = "label2";
				tmpLabel2.labelText = "無料";

				LabelStatus tmpLabel3 = new LabelStatus ();
				tmpLabel3.labelName = "label3";
				tmpLabel3.labelText = "1日3回まで引けます";

				LabelStatus tmpLabel4 = new LabelStatus ();
				tmpLabel4.labelName = "label4";
				tmpLabel4.labelText = string.Empty;

				tmpGachaList.labelList = new List<LabelStatus> ();
				tmpGachaList.labelList.Add (tmpGachaName);
				tmpGachaList.labelList.Add (tmpLabel1);
				tmpGachaList.labelList.Add (tmpLabel2);
				tmpGachaList.labelList.Add (tmpLabel3);
				tmpGachaList.labelList.Add (tmpLabel4);

				tmpGachaList.dispCpIcon1Flg = false;
				tmpGachaList.dispCpIcon2Flg = false;

				tmpGachaList.mstGachaEvent = tmpGacha;

				data.Add (tmpGachaList);
			}

			//gacha_kind_id == 1のデータがあるか
			MstGachaEvent tmpGacha2 = getGachaData.retData.gacha_event_list.Find (key => key.gacha_kind_id 
				== 1 && key.gacha_available_flg == 0);

			//あったら、格納
			if (tmpGacha2 != null) {
				// Find keeps only the first available kind-1 event. label1 and label2 are empty,
				// and label4 holds gacha_spent_cp through WithComma with "CP" appended. Only
				// dispCpIcon2Flg is true, matching the single cost that is shown.
				GachaList tmpGachaList = new GachaList ();

				tmpGachaList.listBasePath = "Scenes/Gacha/GachaListBase";

				LabelStatus tmpGachaName = new LabelStatus ();
				tmpGachaName.labelName = "GachaName";
				tmpGachaName.labelText = tmpGacha2.gacha_event_name;

				LabelStatus tmpLabel1 = new LabelStatus ();
				tmpLabel1.labelName = "label1";
				tmpLabel1.labelText = string.Empty;

				LabelStatus tmpLabel2 = new LabelStatus ();
				tmpLabel2.labelName = "label2";
				tmpLabel2.labelText = string.Empty;

				LabelStatus tmpLabel3 = new LabelStatus ();
				tmpLabel3.labelName = "label3";
				tmpLabel3.labelText = "1回";

				LabelStatus tmpLabel4 = new LabelStatus ();
				tmpLabel4.labelName = "label4";
				tmpLabel4.labelText = tmpGacha2.gacha_spent_cp.WithComma () + "CP";

				tmpGachaList.labelList = new List<LabelStatus> ();
				tmpGachaList.labelList.Add (tmpGachaName);
				tmpGachaList.labelList.Add (tmpLabel1);
				tmpGachaList.labelList.Add (tmpLabel2);
				tmpGachaList.labelList.Add (tmpLabel3);
				tmpGachaList.labelList.Add (tmpLabel4);

				tmpGachaList.dispCpIcon1Flg = false;
				tmpGachaList.dispCpIcon2Flg = true;

				tmpGachaList.mstGachaEvent = tmpGacha2;

				data.Add (tmpGachaList);
			}

			//gacha_kind_id == 2のデータをあるだけリストに格納
			for(int i = 0; i < getGachaData.retData.gacha_event_list.Count; i++){
				MstGachaEvent localGacha = getGachaData.retData.gacha_event_list[i];

				if(localGacha.gacha_kind_id == 2 
					&& localGacha.gacha_available_flg == 0){
					//あったら、格納
					GachaList tmpGachaList = new GachaList ();

					tmpGachaList.listBasePath = "Scenes/Gacha/GachaListBase";

					LabelStatus tmpGachaName = new LabelStatus ();
					tmpGachaName.labelName = "GachaName";
					tmpGachaName.labelText = localGacha.gacha_event_name;

					LabelStatus tmpLabel1 = new LabelStatus ();
					tmpLabel1.labelName = "label1";
					tmpLabel1.labelText = "1回";

					LabelStatus tmpLabel2 = new LabelStatus ();
					tmpLabel2.labelName = "label2";
					// label2 shows the single cost, gacha_spent_cp through WithComma with "CP"
					// appended, next to label1's fixed count text.
					tmpLabel2.labelText = localGacha.gacha_spent_cp.WithComma () + "CP";

					LabelStatus tmpLabel3 = new LabelStatus ();
					tmpLabel3.labelName = "label3";
					tmpLabel3.labelText = "10回";

					LabelStatus tmpLabel4 = new LabelStatus ();
					tmpLabel4.labelName = "label4";
					// label4 is gacha_spent_cp times 8, shown beside label3's fixed text. For
					// example, 300 gives 2400 before formatting. int arithmetic keeps this exact
					// only while gacha_spent_cp is at most 268,435,455; above that, the product
					// exceeds int.MaxValue.
					int multicp = (localGacha.gacha_spent_cp * 8);
					tmpLabel4.labelText = multicp.WithComma () + "CP";

					tmpGachaList.labelList = new List<LabelStatus> ();
					tmpGachaList.labelList.Add (tmpGachaName);
					tmpGachaList.labelList.Add (tmpLabel1);
					tmpGachaList.labelList.Add (tmpLabel2);
					tmpGachaList.labelList.Add (tmpLabel3);
					tmpGachaList.labelList.Add (tmpLabel4);

					// Both flags are true for kind-2 rows, where label2 and label4 both hold CP
					// amounts.
					tmpGachaList.dispCpIcon1Flg = true;
					tmpGachaList.dispCpIcon2Flg = true;

					tmpGachaList.mstGachaEvent = localGacha;

					data.Add (tmpGachaList);
				}
			}
		} catch {
			// Any exception is caught here, including a null event entry read in the kind-2 loop.
			// It discards rows already built and returns null for the whole gacha list.
			Debug.LogError("MakeGachaListにてエラー発生!");
			return null;
		}

		return data;
	}

}
