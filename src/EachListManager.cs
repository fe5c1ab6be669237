/*
 * Turns a list of data objects into UI rows under a child named Content, with the list kind
 * choosing both the data type and the row prefab. CreateEachList switches on the kind and hands
 * the list to one private builder. Each builder casts every element to its data type, loads a
 * RectTransform prefab from Resources and finds Content under this object's transform. It then
 * clones the prefab once per element in input order, parents the clone to Content and passes it
 * its element through a SetStatus message. The builders keep no state between calls and never
 * remove existing rows, so clearing Content is left to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ListManager finds this component with GetComponent on its own GameObject, and every builder here
/// looks for Content under this same transform, so both scripts share one Content.
/// </summary>
public class EachListManager : MonoBehaviour
{
	public EachListManager ()
	{
	}

    /// <summary>
    /// Several kinds share a data type but load different prefabs, so the kind, not the element
    /// type, picks the row layout. Any exception from a builder, such as an InvalidCastException
    /// when an element does not match the kind, is logged and then rethrown.
    /// </summary>
    public void CreateEachList(List<object> obj, ListDefine.LIST_KIND listKind)
    {
        try
        {
            switch (listKind)
            {
                case ListDefine.LIST_KIND.SAMPLE1:
                    CreateSample1List(obj);
                    break;
                case ListDefine.LIST_KIND.SAMPLE2:
                    CreateSample2List(obj);
                    break;

				// The three item kinds all expect ItemList elements and differ only in the prefab
				// they load: ItemListBase, EvolutionBase or UpBase.
				case ListDefine.LIST_KIND.ITEMLIST:
					CreateItemList(obj);
					break;
				// The monthly national ranking kind is the only kind routed to the ranking
				// builder.
				case ListDefine.LIST_KIND.RANKING_NATIONAL_MONTHLY:
					CreateRankingList(obj);
					break;
				case ListDefine.LIST_KIND.EVOLUTION_ITEM_LIST:
					CreateEvolutionItemList(obj);
					break;
				case ListDefine.LIST_KIND.UP_ITEM_LIST:
					CreateUpItemList(obj);
					break;
				// All three friend kinds expect FriendList elements and differ only in the prefab
				// path they load.
				case ListDefine.LIST_KIND.FRIEND_LIST:
					CreateFriendList(obj);
					break;
				case ListDefine.LIST_KIND.FRIEND_REQUEST:
					CreateFriendRequestList(obj);
					break;
				case ListDefine.LIST_KIND.FRIEND_APPROVAL:
					CreateFriendApprovalList(obj);
					break;
				case ListDefine.LIST_KIND.PICTURE_BOOK_LIST:
					CreatePictureBookList(obj);
					break;
				case ListDefine.LIST_KIND.SHOP_GOLD_LIST:
					CreateShopGoldList(obj);
					break;
				case ListDefine.LIST_KIND.SHOP_CP_LIST:
					CreateShopCPList(obj);
					break;
				case ListDefine.LIST_KIND.SHOP_GUTS_LIST:
					CreateShopGutsList(obj);
					break;
				case ListDefine.LIST_KIND.SHOP_ITEM_LIST:
					CreateShopItemList(obj);
					break;
				case ListDefine.LIST_KIND.MAIL_LIST:
					CreateMailList(obj);
					break;
				case ListDefine.LIST_KIND.GACHA_LIST:
					CreateGachaList(obj);
					break;
                // A kind with no case here only logs a warning: nothing is thrown and no rows are
                // added.
                default:
                    Debug.LogWarning("EachListManagerに定義がありません!");
                    break;
            }
        }
        catch 
        {
            Debug.LogError("CreateEachListにてエラー発生!");
            // The bare throw passes on the original exception with its stack trace; the log line
            // only records that it passed through here.
            throw;
        }
    }

    #region 各リスト生成処理

    /// <summary>
    /// サンプルリスト１を生成します
    /// </summary>
    private void CreateSample1List(List<object> obj)
    {

        //Listオブジェクトに変換を行う
        List<SampleList1> listData = new List<SampleList1>();
        // Every element is cast before anything is loaded or cloned, so a wrong-typed element
        // throws before any row is created.
        for (int isu = 0; isu < obj.Count; isu++)
        {
            listData.Add((SampleList1)obj[isu]);
        }

        //リストのベースとなるプレハブを取得する
        RectTransform listBase = (RectTransform)Resources.Load(listData[0].listBasePath, typeof(RectTransform));

        //リストの子として配置するオブジェクトを用意する
        Transform trContent = this.transform.Find("Content");
        // The prefab path comes from the first element alone, so every row uses one prefab and the
        // list needs at least one element; CreateScrollView returns early on empty input before
        // dispatching. Resources.Load returns null when no asset matches the path under a
        // Resources folder, and this check turns that into a logged error and no rows.
        if (null == listBase) 
        { 
            Debug.LogError("リストのベースが存在しません!! : " + listData[0].listBasePath); 
            return; 
        }
        // Find with a plain name searches only direct children of this transform, so a Content
        // nested deeper is not found.
        if (null == trContent) 
        { 
            Debug.LogError("Contentオブジェクトが子階層に存在しません!"); 
            return;
        }

        //リストを生成する
        for(int no = 0; no < listData.Count; no++)
        {
            // Instantiating a component clones its whole GameObject and returns the clone's
            // matching component, a RectTransform here.
            RectTransform rect = Instantiate(listBase);
            // Passing false keeps the prefab's local position, scale and anchors under Content
            // instead of preserving the clone's world placement.
            rect.SetParent(trContent, false);
            // SendMessage calls SetStatus on each script on the clone's GameObject that defines
            // it, passing the element; with the default options Unity logs an error if no script
            // has SetStatus. SetParent appends the clone as the last child, so rows follow list
            // order after any children already there.
            rect.SendMessage("SetStatus",listData[no]);
        }

    }

    /// <summary>
    /// サンプルリスト２を生成します
    /// </summary>
    private void CreateSample2List(List<object> obj)
    {

        //Listオブジェクトに変換を行う
        List<SampleList2> listData = new List<SampleList2>();
        // Unlike the first sample, the prefab path is fixed, so an empty list simply creates no
        // rows here.
        for (int isu = 0; isu < obj.Count; isu++)
        {
            listData.Add((SampleList2)obj[isu]);
        }


        //リストのベースとなるプレハブを取得する
        RectTransform listBase = (RectTransform)Resources.Load("Sample2Base", typeof(RectTransform));

        //リストの子として配置するオブジェクトを用意する
        Transform trContent = this.transform.Find("Content");
        // Both lookups are checked before the loop, so a missing prefab or Content yields no rows
        // at all rather than a partial list.
        if (null == listBase)
        {
            Debug.LogError("リストのベースが存在しません!! : Sample2Base");
            return;
        }
        if (null == trContent)
        {
            Debug.LogError("Contentオブジェクトが子階層に存在しません!");
            return;
        }

        //リストを生成する
        for (int no = 0; no < listData.Count; no++)
        {
            RectTransform rect = Instantiate(listBase);
            rect.SetParent(trContent, false);
            rect.SendMessage("SetStatus", listData[no]);
        }

    }

	/// <summary>
	/// Builds one row per ItemList element from the ItemListBase prefab, with the same order of
	/// steps as the sample builders.
	/// </summary>
	private void CreateItemList(List<object> obj)
	{
		
		//Listオブジェクトに変換を行う
		List<ItemList> listData = new List<ItemList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ItemList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/ItemList/ItemListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/ItemList/ItemListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Containtオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}



	}

	/// <summary>
	/// Takes the same ItemList elements as CreateItemList but clones EvolutionBase, so the same
	/// data can be shown with a different row layout.
	/// </summary>
	private void CreateEvolutionItemList(List<object> obj)
	{	
		//Listオブジェクトに変換を行う
		List<ItemList> listData = new List<ItemList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ItemList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/ItemList/EvolutionBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/ItemList/EvolutionBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Containtオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}

	}

	/// <summary>
	/// ItemList rows again, this time on the UpBase prefab.
	/// </summary>
	private void CreateUpItemList(List<object> obj)
	{
		
		//Listオブジェクトに変換を行う
		List<ItemList> listData = new List<ItemList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ItemList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/ItemList/UpBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/ItemList/UpBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Containtオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// RankingList elements on the NationalRankingBase prefab; with three elements, three clones
	/// are added to Content in that order.
	/// </summary>
	private void CreateRankingList(List<object> obj)
	{

		//Listオブジェクトに変換を行う
		List<RankingList> listData = new List<RankingList> ();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((RankingList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Ranking/NationalRankingBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Ranking/NationalRankingBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}
			
		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// FriendList elements on the FriendListBase prefab.
	/// </summary>
	private void CreateFriendList(List<object> obj)
	{

		//Listオブジェクトに変換を行う
		List<FriendList> listData = new List<FriendList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((FriendList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Community/Friend/FriendListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Community/Friend/FriendListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// The same FriendList type as the friend list, shown with the request prefab.
	/// </summary>
	private void CreateFriendRequestList(List<object> obj)
	{

		//Listオブジェクトに変換を行う
		List<FriendList> listData = new List<FriendList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((FriendList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Community/Friend/FriendRequestListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Community/Friend/FriendRequestListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// The same FriendList type again, shown with the approval prefab.
	/// </summary>
	private void CreateFriendApprovalList(List<object> obj)
	{

		//Listオブジェクトに変換を行う
		List<FriendList> listData = new List<FriendList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((FriendList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Community/Friend/FriendApprovalListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Community/Friend/FriendApprovalListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// ShopGoldList elements on the TradeGoldListBase prefab.
	/// </summary>
	private void CreateShopGoldList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<ShopGoldList> listData = new List<ShopGoldList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ShopGoldList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Shop/ListBase/TradeGoldListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Shop/ListBase/TradeGoldListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// ShopCPList elements on the TradeCPListBase prefab.
	/// </summary>
	private void CreateShopCPList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<ShopCPList> listData = new List<ShopCPList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ShopCPList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Shop/ListBase/TradeCPListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Shop/ListBase/TradeCPListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// ShopGutsList elements on the TradeGutsListBase prefab.
	/// </summary>
	private void CreateShopGutsList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<ShopGutsList> listData = new List<ShopGutsList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ShopGutsList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Shop/ListBase/TradeGutsListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Shop/ListBase/TradeGutsListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// ShopItemList elements on the TradeItemListBase prefab.
	/// </summary>
	private void CreateShopItemList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<ShopItemList> listData = new List<ShopItemList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((ShopItemList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Shop/ListBase/TradeItemListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Shop/ListBase/TradeItemListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// PictureList elements on the PictureBookListBase prefab.
	/// </summary>
	private void CreatePictureBookList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<PictureList> listData = new List<PictureList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((PictureList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/ListBook/PictureBookListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/ListBook/PictureBookListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// MailList elements on the MailBase prefab.
	/// </summary>
	private void CreateMailList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<MailList> listData = new List<MailList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((MailList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Community/Mail/MailBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Community/Mail/MailBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

	/// <summary>
	/// GachaList elements on the GachaListBase prefab.
	/// </summary>
	private void CreateGachaList(List<object> obj)
	{
		//Listオブジェクトに変換を行う
		List<GachaList> listData = new List<GachaList>();
		for (int isu = 0; isu < obj.Count; isu++) {
			listData.Add ((GachaList)obj [isu]);
		}

		//リストのベースとなるプレハブを取得する
		RectTransform listBase = (RectTransform)Resources.Load ("Scenes/Gacha/GachaListBase", typeof(RectTransform));

		//リストの子として配置するオブジェクトを用意する
		Transform trContent = this.transform.Find ("Content");
		if (null == listBase) {
			Debug.LogError ("リストのベースが存在しません!! : Scenes/Gacha/GachaListBase");
			return;
		}
		if (null == trContent) {
			Debug.LogError ("Contentオブジェクトが子階層に存在しません!");
			return;
		}

		//リストを生成する
		for (int no = 0; no < listData.Count; no++) {
			// The prefab is cloned once per element with nothing reused, so each rebuild of an
			// n-element list creates n new GameObjects.
			RectTransform rect = Instantiate(listBase);
			rect.SetParent (trContent, false);
			rect.SendMessage ("SetStatus", listData [no]);
		}
	}

    #endregion


}
