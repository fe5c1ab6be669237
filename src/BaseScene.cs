/*
 * Acts as the shared base for scene controllers. At Start it looks up named scene objects and
 * caches their components for subclasses, then offers helpers for sound, popups, scene changes and
 * loading overlays. It also reads equipped-item data, loads sprites from local files as
 * coroutines, and relays store purchase results. GetObjects must succeed at Start before most
 * helpers are useful: every helper reaches its manager through those cached fields. The helpers
 * wrap their calls in try/catch, so a missing manager shows up as a logged error rather than an
 * exception. Purchase calls save a receiver GameObject in nativeTargetObject, and the later result
 * hooks forward results to that object by SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from PurchaseBase: Start calls the inherited Start before any lookups, and
/// GetAvailableProductInfo overrides an inherited hook.
/// </summary>
public class BaseScene : PurchaseBase
{
    /// <summary>
    /// GetObjects fills these references once, at Start, from components on named scene objects. A
    /// reference stays null if its object or component is missing, or if an earlier lookup group
    /// returned early. A later call through a null reference then lands in the calling helper's
    /// catch block.
    /// </summary>
    protected GameBlackBoard         scGameBlackBoard;
    protected NetworkBlackBoard      scNetworkBlackBoard;
    protected SceneChangeBlackBoard  scSceneChangeBlackBoard;
    protected SelectItemBlackBoard   scSelectItemBlackBoard;
    protected SpriteBlackBoard       scSpriteBlackBoard;
    protected ServerDataShareData    scServerDataShareData;
    protected RankingShareData       scRankingShareData;
    protected ShopShareData          scShopShareData;
    protected DownloadShareData      scDownloadShareData;
    protected SceneChangeState       scSceneChangeState;
    protected SceneChangeEffect      scSceneChangeEffect;
    protected SEManager              scSEManager;
    protected BGMManager             scBGMManager;
    protected SceneChangeManager     scSceneChangeManager;
    protected PopupManager           scPopupManager;
    protected MakePopupData          scMakePopupData;
    protected SpecialPopupManager    scSpecialPopupManager;
    protected MakeSpecialPopupData   scMakeSpecialPopupData;
    protected MasterTable            scMasterTable;
    protected InitMaster             scInitMaster;
    protected UserDataTable          scUserDataTable;
    protected LoadUserData           scLoadUserData;
    protected SaveUserData           scSaveUserData;
    protected ShopManager            scShopManager;
    protected CommunicateIF          scCommunicateIF;
    protected LoadAssets             scLoadAssets;
    protected InitGame               scInitGame;
    protected SelectFish             scSelectFish;

    protected System.DateTime localDate;                        // 端末日時
    protected System.DateTime serverDate;                       // サーバー日時
    protected System.DateTime lastLoginDate;                    // 最終ログイン日

    /// <summary>
    /// Holds the receiver for the most recent product-info or purchase request. Each new request
    /// overwrites it, so only the last caller receives the forwarded result messages.
    /// </summary>
    private   GameObject      nativeTargetObject;               // 受取先オブジェクトを格納
    /// <summary>
    /// Only the load coroutines write this field, and they only ever set it to false, on a failed
    /// request or sprite creation. A caller that reads it after a coroutine must set it to true
    /// beforehand.
    /// </summary>
    protected bool            sccessLoad;

    /// <summary>
    /// 初期化
    /// </summary>
    protected virtual void Start()
    {
        // The base Start runs first, so any setup in PurchaseBase is complete before the component
        // lookups begin.
        base.Start();
        // A failed lookup is only logged; the scene keeps running with whatever references were
        // filled, and the affected helpers fall into their catch blocks later.
        if( false == GetObjects() )
        {
            Debug.LogError("オブジェクトの取得に失敗しました!ゲームを続行することができません!");
        }
    }

    /// <summary>
    /// 効果音を再生する
    /// </summary>
    /// <param name="seKind"></param>
    protected void PlaySE(AudioDefine.SE_KIND seKind)
    {
        // The try/catch turns a null scSEManager, or an exception inside PlaySE, into a logged
        // error so the caller keeps running.
        try
        {
            scSEManager.PlaySE(seKind);
        }
        catch
        {
            Debug.LogError("ERROR!");
        }
    }

    /// <summary>
    /// BGMを再生する
    /// </summary>
    /// <param name="bgmKind"></param>
    protected void PlayBGM(AudioDefine.BGM_KIND bgmKind)
    {
        try
        {
            scBGMManager.PlayBGM(bgmKind);
        }
        catch
        {
            Debug.LogError("ERROR!");
        }
    }

    /// <summary>
    /// ポップアップを作成する
    /// </summary>
    protected void CreatePopup(PopupStatus popupStatus)
    {
        // The explicit return sits inside the try only so that success skips the catch; a null
        // scPopupManager is logged with Debug.Log rather than LogError.
        try
        {
            scPopupManager.StartPopup(popupStatus);
            return;
        }
        catch
        {
            Debug.Log("ERROR!");
        }
    }

    /// <summary>
    /// 特殊ポップアップを作成する
    /// </summary>
    protected void CreateSpecialPopup(SpecialPopupStatus popupStatus)
    {
        try
        {
            scSpecialPopupManager.StartPopup(popupStatus);
            return;
        }
        catch
        {
            Debug.Log("ERROR!");
        }
    }

   /// <summary>
   /// シーンを変更する
   /// </summary>
   /// <param name="nowSceneName"></param>
   /// <param name="nextSceneName"></param>
    protected void ChangeScene(SceneDefine.SCENE_NAME nowSceneName, SceneDefine.SCENE_NAME nextSceneName)
    {
        try
        {
            // The current scene name is passed along with the next one so the scene-change manager
            // knows which scene it is leaving.
            scSceneChangeManager.StartChangeScene(nowSceneName, nextSceneName);
        }
        catch
        {
            Debug.LogError("ERROR!");
        }
    }

    /// <summary>
    /// 通信のコールバック
    /// </summary>
    /// <param name="commResult"></param>
    virtual protected void CommCallBack(bool commResult)
    {
        // The base version only logs an error, so every subclass that starts communication must
        // override it to receive the result.
        Debug.LogError("*** CommCallBackがオーバーライドされていません!! ***");
    }


    /// <summary>
    /// シーンの移動
    /// </summary>
    /// <param name="tfObject">移動させるオブジェクト</param>
    /// <param name="moveIn">画面外から画面内に移動させる</param>
    protected bool MoveScreenObject(Transform tfObject, bool moveIn)
    {
        try
        {
            // A null transform counts as success, so callers can pass optional objects without
            // checking them first.
            if(null == tfObject)
            {
                // スキップ
                return true;
            }

            // The object jumps straight to one of two fixed local positions with no animation;
            // moveIn=true places it on screen and false places it off screen.
            if(moveIn)
            {
                tfObject.localPosition = SceneDefine.SCREEN_POSITION_IN;
            }
            else
            {
                tfObject.localPosition = SceneDefine.SCREEN_POSITION_OUT;
            }
            return true;
        }
        catch
        {
            // Any exception, such as from a destroyed transform, is reported as false instead of
            // being thrown.
            return false;
        }
    }

    /// <summary>
    /// 日時の確認をする
    /// </summary>
    protected void CheckDate()
    {
    }

    /// <summary>
    /// オブジェクトを取得する
    /// </summary>
    /// <returns></returns>
    private bool GetObjects()
    {
        // The groups run in a fixed order and stop at the first failing group. For example, if
        // GetAudios fails, GetGameData, GetCommunicate and GetOther never run, and their fields
        // stay null.
        if(false == GetBlackBoard())
        {
            return false;
        }
        if(false == GetState())
        {
            return false;
        }
        if(false == GetAudios())
        {
            return false;
        }
        if(false == GetGameData())
        {
            return false;
        }
        if(false == GetCommunicate())
        {
            return false;
        }
        if( false == GetOther() )
        {
            return false;
        }
        return true;
    }

	/// <summary>
	/// ゲームオブジェクトを取得する
	/// </summary>
	/// <returns>ゲームオブジェクト</returns>
	/// <param name="objectName">オブジェクト名</param>
	private GameObject GetGameObject(string objectName)
	{
		try
		{
			// GameObject.Find only returns active objects; a name with slashes, such as
			// "Common/Shop", is treated as a hierarchy path.
			GameObject gameObject = GameObject.Find( objectName );
			if(null == gameObject)
			{
				Debug.LogError(objectName + "が見つかりません!");
				return null;
			}
			return gameObject;
		}
		catch
		{
			Debug.LogError("ERROR!");
			return null;
		}
	}

    /// <summary>
    /// ブラックボードの取得
    /// </summary>
    /// <returns></returns>
    private bool GetBlackBoard()
    {
        // Within a group, a missing component only clears result, so every missing component is
        // logged in one pass; a missing GameObject ends the group at once.
        bool result = true;

        // All nine blackboard and share-data components are expected on the single object named
        // "BlackBoard".
        GameObject blackBoardObject       = GetGameObject("BlackBoard");
        if(null == blackBoardObject)
        {
            return false;
        }

        scGameBlackBoard                  = blackBoardObject.GetComponent<GameBlackBoard>();
        if(null == scGameBlackBoard)
        {
            Debug.LogError("GameBlackBoardが見つかりません!");
            result = false;
        }

        scNetworkBlackBoard               = blackBoardObject.GetComponent<NetworkBlackBoard>();
        if(null == scNetworkBlackBoard)
        {
            Debug.LogError("NetworkBlackBoardが見つかりません!");
            result = false;
        }

        scSceneChangeBlackBoard           = blackBoardObject.GetComponent<SceneChangeBlackBoard>();
        if(null == scSceneChangeBlackBoard)
        {
            Debug.LogError("SceneChangeBlackBoardが見つかりません!");
            result = false;
        }

        scServerDataShareData             = blackBoardObject.GetComponent<ServerDataShareData>();
        if(null == scServerDataShareData)
        {
            Debug.LogError("ServerDataShareDataが見つかりません!");
            result = false;
        }

        scSelectItemBlackBoard            = blackBoardObject.GetComponent<SelectItemBlackBoard>();
        if(null == scSelectItemBlackBoard)
        {
            Debug.LogError("SelectItemBlackBoardが見つかりません!");
            result = false;
        }
        scRankingShareData                = blackBoardObject.GetComponent<RankingShareData>();
        if(null == scRankingShareData)
        {
            Debug.LogError("RankingShareDataが見つかりません!");
            result = false;
        }
        scSpriteBlackBoard                = blackBoardObject.GetComponent<SpriteBlackBoard>();
        if(null == scSpriteBlackBoard)
        {
            Debug.LogError("SpriteBlackBoardが見つかりません");
            result = false;
        }
        scShopShareData                 = blackBoardObject.GetComponent<ShopShareData>();
        if(null == scShopShareData)
        {
            Debug.LogError("ShopShareDataが見つかりません!");
            result = false;
        }
        scDownloadShareData               = blackBoardObject.GetComponent<DownloadShareData>();
        if(null == scDownloadShareData)
        {
            Debug.LogError("DownloadShareDataが見つかりません!");
            result = false;
        }

        return result;
    }

    /// <summary>
    /// ステートの取得
    /// </summary>
    /// <returns></returns>
    private bool GetState()
    {
        bool result = true;

        GameObject stateObject           = GetGameObject("State");
        if(null == stateObject)
        {
            return false;
        }

        scSceneChangeState               = stateObject.GetComponent<SceneChangeState>();
        if(null == scSceneChangeState)
        {
            Debug.LogError("SceneChangeStateが見つかりません!");
            result = false;
        }
        return result;
    }

    /// <summary>
    /// 音声の取得
    /// </summary>
    /// <returns></returns>
    private bool GetAudios()
    {
        bool result = true;

        // Sound effects and BGM live on two separate objects. If "SEFish" is missing, the BGM
        // lookup is skipped and scBGMManager stays null.
        GameObject seObject             = GetGameObject("SEFish");
        if(null == seObject)
        {
            return false;
        }

        scSEManager                     = seObject.GetComponent<SEManager>();
        if(null == scSEManager)
        {
            Debug.LogError("SEManagerが見つかりません!");
            result = false;
        }

        GameObject bgmObject            = GetGameObject("BGMFish");
        if(null == bgmObject)
        {
            return false;
        }

        scBGMManager                    = bgmObject.GetComponent<BGMManager>();
        if(null == scBGMManager)
        {
            Debug.LogError("BGMManagerが見つかりません!");
            result = false;
        }
        return result;
    }

    /// <summary>
    /// ゲームデータの取得
    /// </summary>
    /// <returns></returns>
    private bool GetGameData()
    {
        bool result = true;

        // The master-table components sit on "Master" and the user-data components on "UserData";
        // a missing "Master" also leaves all three user-data fields null.
        GameObject masterObject         = GetGameObject("Master");
        if(null == masterObject)
        {
            return false;
        }

        scMasterTable                   = masterObject.GetComponent<MasterTable>();
        if(null == scMasterTable)
        {
            Debug.LogError("MasterTableが見つかりません!");
            result = false;
        }

        scInitMaster                    = masterObject.GetComponent<InitMaster>();
        if(null == scInitMaster)
        {
            Debug.LogError("InitMasterが見つかりません!");
            result = false;
        }

        GameObject userDataObject       = GetGameObject("UserData");
        if(null == userDataObject)
        {
            return false;
        }

        scUserDataTable                 = userDataObject.GetComponent<UserDataTable>();
        if(null == scUserDataTable)
        {
            Debug.LogError("UserDataTableが見つかりません!");
            result = false;
        }

        scLoadUserData                  = userDataObject.GetComponent<LoadUserData>();
        if(null == scLoadUserData)
        {
            Debug.LogError("LoadUserDataが見つかりません!");
            result = false;
        }

        scSaveUserData                  = userDataObject.GetComponent<SaveUserData>();
        if(null == scSaveUserData)
        {
            Debug.LogError("SaveUserDataが見つかりません!");
            result = false;
        }
        return result;
    }

    /// <summary>
    /// 通信データの取得
    /// </summary>
    /// <returns></returns>
    private bool GetCommunicate()
    {
        bool result = true;
        GameObject networkObject        = GetGameObject("Network");
        if(null == networkObject)
        {
            return false;
        }

        scCommunicateIF                 = networkObject.GetComponent<CommunicateIF>();
        if(null == scCommunicateIF)
        {
            Debug.LogError("CommunicateIFが見つかりません!");
            result = false;
        }
        return result;
    }

    /// <summary>
    /// その他の取得
    /// </summary>
    /// <returns></returns>
    private bool GetOther()
    {
        bool result = true;
        // Lookups run in order: scene change, popups, loading, shop, init, fish selection. The
        // first missing GameObject stops the rest.
        GameObject sceneChangeObject    = GetGameObject("SceneChange");
        if(null == sceneChangeObject)
        {
            return false;
        }
        scSceneChangeManager            = sceneChangeObject.GetComponent<SceneChangeManager>();
        if(null == scSceneChangeManager)
        {
            Debug.LogError("SceneChangeManagerが見つかりません!");
            result = false;
        }
        scSceneChangeEffect             = sceneChangeObject.GetComponent<SceneChangeEffect>();
        if(null == scSceneChangeEffect)
        {
            Debug.LogError("SceneChangeEffectが見つかりません!");
            result = false;
        }
        
        GameObject popupObject          = GetGameObject("Popup");
        if(null == popupObject)
        {
            return false;
        }
        
        scPopupManager                  = popupObject.GetComponent<PopupManager>();
        if(null == scPopupManager)
        {
            Debug.LogError("PopupManagerが見つかりません!");
            result = false;
        }
        scMakePopupData                 = popupObject.GetComponent<MakePopupData>();
        if(null == scMakePopupData)
        {
            Debug.LogError("MakePopupDataが見つかりません!");
            result = false;
        }
        scSpecialPopupManager           = popupObject.GetComponent<SpecialPopupManager>();
        if(null == scSpecialPopupManager)
        {
            Debug.LogError("SpecialPopupManagerが見つかりません!");
            result = false;
        }
        scMakeSpecialPopupData          = popupObject.GetComponent<MakeSpecialPopupData>();
        if(null == scMakeSpecialPopupData)
        {
            Debug.LogError("MakeSpecialPopupDataが見つかりません!");
            result = false;
        }
        
        GameObject loadObject           = GetGameObject("Load");
        if(null == loadObject)
        {
            return false;
        }
        
        scLoadAssets                    = loadObject.GetComponent<LoadAssets>();
        if(null == scLoadAssets)
        {
            Debug.LogError("LoadAssetsが見つかりません");
            result = false;
        }
        
        // Slash-separated names such as "Common/Shop" are looked up as child paths under the
        // "Common" object.
        GameObject shopObject          = GetGameObject("Common/Shop");
        if(null == shopObject)
        {
            return false;
        }
        
        scShopManager                   = shopObject.GetComponent<ShopManager>();
        if(null == scShopManager)
        {
            Debug.LogError("ShopManagerが見つかりません");
            result = false;
        }
        
        GameObject initObject          = GetGameObject("Common/Init");
        if(null == initObject)
        {
            return false;
        }
        
        scInitGame                      = initObject.GetComponent<InitGame>();
        if(null == scInitGame)
        {
            Debug.LogError("InitGameが見つかりません!");
            result = false;
        }

        GameObject selectFishObject       = GetGameObject("Common/SelectFish");
        if(null == selectFishObject)
        {
            return false;
        }
        // SelectFish is assigned without a null check, so a missing SelectFish component leaves
        // result unchanged.
        scSelectFish                     = selectFishObject.GetComponent<SelectFish>();

        return result;
    }

    /// <summary>
    /// シーン開始時以外はNONEを引数に渡す
    /// </summary>
    /// <param name="sceneChangeEffect"></param>
    public void StartScene(SceneDefine.SCENE_CHANGE_EFFECT sceneChangeEffect)
    {
        try
        {
            // Pass the transition effect only when a scene starts, and NONE otherwise. Each enum
            // value starts the matching coroutine on this component, so the effect stops if this
            // object is destroyed. Values not listed do nothing.
            switch(sceneChangeEffect)
            {
            case SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT:
                StartCoroutine(scSceneChangeEffect.DestroyBlackoutCurtain());
                break;

            case SceneDefine.SCENE_CHANGE_EFFECT.GO_OUT:
                StartCoroutine(scSceneChangeEffect.GetInObjects());
                break;

            case SceneDefine.SCENE_CHANGE_EFFECT.NONE:
                StartCoroutine(scSceneChangeEffect.NoEffectForStart());
                break;
            }
        }
        catch
        {
            Debug.Log("エラー!!");
        }
    }

    /// <summary>
    /// シーン終了時以外はNONEを引数に渡す
    /// </summary>
    /// <param name="sceneChangeEffect"></param>
    public void EndScene(SceneDefine.SCENE_CHANGE_EFFECT sceneChangeEffect)
    {
        try
        {
            // Mirrors StartScene: BLACKOUT creates the curtain that StartScene's BLACKOUT later
            // destroys, and GO_OUT moves objects out, where StartScene brings them back in.
            switch(sceneChangeEffect)
            {
            case SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT:
                StartCoroutine(scSceneChangeEffect.CreateBlackoutCurtain());
                break;
                
            case SceneDefine.SCENE_CHANGE_EFFECT.GO_OUT:
                StartCoroutine(scSceneChangeEffect.MoveOutObjects());
                break;
                
            case SceneDefine.SCENE_CHANGE_EFFECT.NONE:
                StartCoroutine(scSceneChangeEffect.NoEffectForEnd());
                break;
            }
        }
        catch
        {
            Debug.Log("エラー!!");
        }
    }

    /*****************************************************
        説　　明：★マスターデータから目的のデータを探すために作成したメソッド
        戻　り　値：サーチしたデータ
        引　　数：種類ID, 属性ID

    ******************************************************/
    public MstItem SearchMasterData(int saved_Kind_Id, int attribution_Id)
    {
        try
        {
            // Finds the master item for an owned item of the given kind that has item_state 2 and
            // whose master record has the given attribution.
            List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
            List<MstItem> selectedItemList = new List<MstItem>();
            // This method looks up "Master" itself and uses the local MasterTable, not the
            // scMasterTable field filled at Start.
            GameObject masterObject = GameObject.Find("Master");
            MasterTable scMasterTable = masterObject.GetComponent<MasterTable>();

            // Keeps only possessions with item_state equal to 2 and the requested kind id; the
            // state check is the number 2 exactly.
            foreach(MstItemPossession data in scServerDataShareData.itemPossessionList)
            {
                if(data.item_state == 2 && data.item_kind_id == saved_Kind_Id)
                {
                    itemPossessionList.Add(data);
                }
            }
            foreach(MstItem mstItem in scMasterTable.getMstItemTable().recs)
            {
                if(mstItem.item_attribution == attribution_Id && mstItem.item_kind_id == saved_Kind_Id)
                {
                    selectedItemList.Add(mstItem);
                }
            }
            // Scans possessions in list order and returns the first master item with the same
            // item_id. Example: owned ids [7, 9] of kind 3 and master ids [9, 12] with the given
            // attribution. Id 7 has no match, 9 does, so master item 9 is returned. No match, or
            // no qualifying possession, gives null.
            if(itemPossessionList.Count != 0)
            {
                for(int i = 0; i < itemPossessionList.Count; i++)
                {
                    int finalId = itemPossessionList[i].item_id;
                    for(int j = 0; j < selectedItemList.Count; j++)
                    {
                        int masterId = selectedItemList[j].item_id;
                        if(finalId == masterId)
                        {
                            return selectedItemList[j];
                        }
                    }
                }
                return null;
            }
            return null;
        }
        catch
        {
            // Any exception, such as a null possession list, is logged and gives null, the same
            // result as no match.
            Debug.Log("装備中のアイテムの情報を取れませんでした");
            return null;
        }
    }

    /*****************************************************
        説　　明：★セーブデータから目的のデータを探すために作成したメソッド
        戻　り　値：サーチしたデータ
        　　　　　　nullの場合は、重複チェックを行っても問題がない(掲示義務がない)
        引　　数：種類ID, 属性ID

    ******************************************************/

    public MstItemPossession SearchFileData(int saved_Kind_Id, int attribution_Id)
    {
        try
        {
            List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
            List<MstItem> selectedItemList = new List<MstItem>();

            // Uses the same two filters as SearchMasterData, but reads the cached scMasterTable
            // field.
            foreach(MstItemPossession data in scServerDataShareData.itemPossessionList)
            {
                if(data.item_state == 2 && data.item_kind_id == saved_Kind_Id)
                {
                    itemPossessionList.Add(data);
                }
            }
            foreach(MstItem mstItem in scMasterTable.getMstItemTable().recs)
            {
                if(mstItem.item_attribution == attribution_Id && mstItem.item_kind_id == saved_Kind_Id)
                {
                    selectedItemList.Add(mstItem);
                }
            }
            if(itemPossessionList.Count != 0)
            {
                for(int i = 0; i < itemPossessionList.Count; i++)
                {
                    int finalId = itemPossessionList[i].item_id;
                    for(int j = 0; j < selectedItemList.Count; j++)
                    {
                        int masterId = selectedItemList[j].item_id;
                        if(finalId == masterId)
                        {
                            // Returns the possession record rather than the master record. The
                            // first qualifying possession in list order wins, even if several
                            // match.
                            return itemPossessionList[i];
                        }
                    }
                }
                return null;
            }
            return null;
        }
        catch
        {
            // Exceptions return null, so callers cannot tell an error apart from no matching item.
            Debug.LogError("装備中のアイテムの情報を取れませんでした");
            return null;
        }
    }

    /// <summary>
    /// アイテムのステータス倍率を計算する
    /// </summary>
    /// <param name="mstItemPossession">所持アイテムのデータ</param>
    /// <returns>アイテムのステータス倍率（100%時のステータスに対して何倍あるか）</returns>
    protected float CalcBairitsu(MstItemPossession mstItemPossession)
    {
        try
        {
            // Both a null argument and an item missing from the master table give 1.0, so callers
            // always get a usable multiplier.
            if(null == mstItemPossession)
            {
                Debug.LogWarning("引数のデータが存在していません。倍率は１とします。");
                return 1.0f;
            }

            int itemKindId = mstItemPossession.item_kind_id;
            int itemId     = mstItemPossession.item_id;
            int itemLv     = mstItemPossession.item_level;

            // アイテムのマスターデータを取得
            MstItem mstItem = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == itemKindId && key.item_id == itemId);

            if(null == mstItem)
            {
                Debug.LogError("該当するアイテムが見つかりません!倍率は1とします!");
                return 1.0f;
            }

            // 引数のレアリティから、レベルの最大値を取得
            int lvMax = ConstDBValue.ITEM_MAX_LEVEL[mstItem.item_rarity];

            // 当該アイテムのステータスのMIN値でのステータスを取得
            float minItemStatus = mstItem.item_status_min;

            // 当該アイテムのステータスのMAX値でのステータスを取得
            float maxItemStatus = mstItem.item_status_max;

            // 現在のレベル値が何%あるかを計算
            // (現在レベル - 1) / (パラメータによって最大値が変わる値 - 1)
            float rate = (float)(itemLv - 1) / ((float)lvMax - 1.0f);

            // 最小値と最大値の間をレベルの割合で補間する
            float upgradeValue = Mathf.Lerp(minItemStatus, maxItemStatus, rate);

            // 100%がx倍という値なので、100倍しておく
            upgradeValue = upgradeValue * 100.0f;

            // 小数点２桁以下を消す(切り捨て)
            int temp     = (int)upgradeValue;

            // 小数第２以下を消した100倍の値に戻す
            upgradeValue = (float)(temp) / 100.0f;

            return upgradeValue;
        }
        catch
        {
            Debug.LogError("CalcBairitsuでエラーが発生しました! 倍率は1とします!");
            return 1.0f;
        }
    }

    /// <summary>
    /// ロード画面を作成する
    /// </summary>
    protected void StartLoadingBlackout()
    {
        try
        {
            // Blackout and transparent loading screens exclude each other; if either exists, no
            // new one is created.
            if(null != GameObject.Find("LoadingBlackout") || null != GameObject.Find("LoadingTransparent"))
            {
                Debug.LogError("すでにロード画面が存在します。");
                return;
            }

            Object loadingPrefab = Resources.Load("Common/Loading/LoadingBlackout");

            if(null == loadingPrefab)
            {
                Debug.LogError("ロード画面のプレハブのロードに失敗しました");
                return;
            }
            // The clone is renamed to the plain name, because Instantiate appends "(Clone)" and
            // EndLoadingBlackout finds the object by its exact name.
            GameObject loadingPrefabObject = Instantiate(loadingPrefab) as GameObject;
            if(null == loadingPrefabObject)
            {
                Debug.LogError("ロード画面のオブジェクトの生成に失敗しました");
                return;
            }
            loadingPrefabObject.name = "LoadingBlackout";
        }
        catch
        {
            Debug.LogError("ロード画面の作成に失敗");
        }
    }

    /// <summary>
    /// ロード画面を破棄する
    /// </summary>
    protected void EndLoadingBlackout()
    {
        try
        {
            GameObject loadingBlackoutObject = GameObject.Find("LoadingBlackout");
            if(null == loadingBlackoutObject)
            {
                Debug.LogError("ロード画面のオブジェクトが見つかりません");
                return;
            }
            // Destroy takes effect at the end of the frame, so a StartLoading call in the same
            // frame still sees this object and returns without creating one.
            Destroy(loadingBlackoutObject);
            return;
        }
        catch
        {
            Debug.LogError("ロード画面の破棄に失敗");
        }
    }

    /// <summary>
    /// ロード画面を作成する
    /// </summary>
    protected void StartLoadingTransparent()
    {
        try
        {
            // Same exclusive check as StartLoadingBlackout, so a transparent screen is never
            // stacked on a blackout one.
            if(null != GameObject.Find("LoadingBlackout") || null != GameObject.Find("LoadingTransparent"))
            {
                Debug.LogError("すでにロード画面が存在します。");
                return;
            }

            Object loadingPrefab = Resources.Load("Common/Loading/LoadingTransparent");

            if(null == loadingPrefab)
            {
                Debug.LogError("ロード画面のプレハブのロードに失敗しました");
                return;
            }
            GameObject loadingPrefabObject = Instantiate(loadingPrefab) as GameObject;
            if(null == loadingPrefabObject)
            {
                Debug.LogError("ロード画面のオブジェクトの生成に失敗しました");
                return;
            }
            // Renamed so EndLoadingTransparent, which searches for "LoadingTransparent" by name,
            // can find it.
            loadingPrefabObject.name = "LoadingTransparent";
        }
        catch
        {
            Debug.LogError("ロード画面の作成に失敗");
        }
    }

    /// <summary>
    /// ロード画面を破棄する
    /// </summary>
    protected void EndLoadingTransparent()
    {
        try
        {
            // Only removes the transparent screen; a blackout loading screen is left in place.
            GameObject loadingBlackoutObject = GameObject.Find("LoadingTransparent");
            if(null == loadingBlackoutObject)
            {
                Debug.LogError("ロード画面のオブジェクトが見つかりません");
                return;
            }
            Destroy(loadingBlackoutObject);
            return;
        }
        catch
        {
            Debug.LogError("ロード画面の破棄に失敗");
        }
    }

    /// <summary>
    /// 暗転オブジェクトを作成する
    /// </summary>
    public void MakeBlackout()
    {
        try
        {
            // The blackout is kept to a single instance by name, separate from the loading
            // screens, so it can coexist with either of them.
            if(null != GameObject.Find("SimpleBlack"))
            {
                Debug.LogError("すでに暗転オブジェクトが存在します。");
                return;
            }

            Object blackoutPrefab = Resources.Load("Common/Other/SimpleBlack");

            if(null == blackoutPrefab)
            {
                Debug.LogError("暗転オブジェクトのプレハブのロードに失敗しました");
                return;
            }
            GameObject blackoutPrefabObject = Instantiate(blackoutPrefab) as GameObject;
            if(null == blackoutPrefabObject)
            {
                Debug.LogError("暗転オブジェクトの生成に失敗しました");
                return;
            }
            // Renamed from the "(Clone)" default so RemoveBlackout can find it with
            // GameObject.Find.
            blackoutPrefabObject.name = "SimpleBlack";
        }
        catch
        {
            Debug.LogError("暗転オブジェクトの作成に失敗");
        }
    }

    /// <summary>
    /// 暗転オブジェクトを破棄する
    /// </summary>
    public void RemoveBlackout()
    {
        try
        {
            GameObject blackoutObject = GameObject.Find("SimpleBlack");
            if(null == blackoutObject)
            {
                Debug.LogError("暗転オブジェクトが見つかりません");
                return;
            }
            Destroy(blackoutObject);
            return;
        }
        catch
        {
            Debug.LogError("暗転オブジェクトの破棄に失敗");
        }
    }

    /// <summary>
    /// 魚の詳細画像を読み込む
    /// </summary>
    /// <param name="fishId"></param>
    /// <returns></returns>
    public IEnumerator LoadSpriteFish(int fishId)
    {
        // 詳細画像が作成されていない場合
        if(null == scSpriteBlackBoard.fish_sprite_detail[fishId])
        {
            // 画像の格納パスを取得
            string filePath = string.Empty;
            
            // ファイルから読み込む
            string dataPath = string.Empty;
            try
            {
                // ファイルへのパスを作成
                filePath = CreateFishDetailPath(fishId);
            }
            catch
            {
                Debug.LogError("パスの作成に失敗 : Path = " + dataPath);
            }
            
            // 画像の読み込み
            using (var www = new WWW(filePath))
            {
                // Yields until the WWW request finishes; the using block disposes the request
                // after the sprite has been created from its texture.
                yield return www;
                // A read error sets sccessLoad to false and ends the coroutine, leaving the cache
                // slot null so a later call retries.
                if (www.error != null)
                {
                    Debug.LogError("魚の画像が取得できません");
                    sccessLoad = false;
                    yield break;
                }
                
                // ロードしたデータからSpriteを作成する
                Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                if (null == sprite)
                {
                    Debug.LogError("画像の読み込みに失敗");
                    sccessLoad = false;
                    yield break;
                }

                // ブラックボードにセット
                try
                {
                    // Unused assets are unloaded before the new sprite is stored in the cache slot
                    // for this fish id.
                    Resources.UnloadUnusedAssets();
                    Debug.Log("ブラックボードを初期化");
                    scSpriteBlackBoard.fish_sprite_detail[fishId] = sprite;
                }
                catch
                {
                    Debug.LogError("魚画像データ取得中にエラー発生");
                }
            }
        }
        else
        {
            // A non-null slot means the sprite is already cached, so no file read happens; fishId
            // must be a valid index into fish_sprite_detail.
            Debug.Log("画像を取得する必要はありません");
        }
    }

    /// <summary>
    /// キャラの立ち絵を読み込む(性別を指定)
    /// </summary>
    /// <param name="charaId"></param>
    /// <returns></returns>
    public IEnumerator LoadCharaStandingSprite(int charaId, int gender)
    {
        // ファイルへのパスを作成
        string path  = CreateCharaStandingPath(gender, charaId);
        
        // 画像の読み込み
        using (var www = new WWW(path))
        {
            // Loads one standing image for the given gender into the single
            // character_selectChara_Standing slot, replacing whatever was there.
            yield return www;
            // On error the slot keeps its previous sprite, since it is not cleared before loading.
            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗");
                sccessLoad = false;
                yield break;
            }
            
            // ロードしたデータからSpriteを作成する
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            if (null == sprite)
            {
                Debug.LogError("画像の読み込みに失敗");
                sccessLoad = false;
                yield break;
            }
            // -------------------------------------------------------------

            // ブラックボードにセット
            try
            {
                Resources.UnloadUnusedAssets();
                scSpriteBlackBoard.character_selectChara_Standing        = sprite;
            }
            catch
            {
                Debug.LogError("キャラ画像データ取得中にエラー発生");
            }
        }
    }

    /// <summary>
    /// キャラの立ち絵を読み込む(性別を指定しない)
    /// </summary>
    /// <param name="charaId"></param>
    /// <returns></returns>
    public IEnumerator LoadCharaStandingGenderSprite(int charaId)
    {
        // ファイルへのパスを作成
        string path = CreateCharaStandingPath(0, charaId);
        
        // 画像の読み込み
        using (var www = new WWW(path))
        {
            // Loads gender 0 into character_boy_standing first, then gender 1 into
            // character_girl_standing, one after the other.
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗");
                sccessLoad = false;
                // Stopping here means the second image is never requested when the first fails.
                yield break;
            }
            
            // ロードしたデータからSpriteを作成する
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            if (null == sprite)
            {
                Debug.LogError("キャラ画像(男)の読み込みに失敗");
                sccessLoad = false;
                yield break;
            }
            // -------------------------------------------------------------
            
            // キャラのブラックボードにセット
            try
            {
                Resources.UnloadUnusedAssets();
                Debug.Log("ブラックボードを初期化");
                scSpriteBlackBoard.character_boy_standing        = sprite;
            }
            catch
            {
                Debug.LogError("キャラ画像(男)データ取得中にエラー発生");
            }

            // ファイルへのパスを作成
            path = CreateCharaStandingPath(1, charaId);
            
            // 画像の読み込み
            using (var wwwGirl = new WWW(path))
            {
                yield return wwwGirl;
                if (wwwGirl.error != null)
                {
                    Debug.LogError("キャラ画像(女)の読み込みに失敗");
                    sccessLoad = false;
                    // If only the second load fails, the boy sprite is already stored and the girl
                    // slot keeps its old value.
                    yield break;
                }
                
                // ロードしたデータからSpriteを作成する
                sprite = Sprite.Create(wwwGirl.texture, new Rect(0, 0, wwwGirl.texture.width, wwwGirl.texture.height), new Vector2(0.5f, 0.5f));
                if (null == sprite)
                {
                    Debug.LogError("画像の読み込みに失敗");
                    sccessLoad = false;
                    yield break;
                }
                // -------------------------------------------------------------
                
                // キャラ(女)のブラックボードにセット
                try
                {
                    Resources.UnloadUnusedAssets();
                    Debug.Log("ブラックボードを初期化");
                    scSpriteBlackBoard.character_girl_standing        = sprite;
                }
                catch
                {
                    Debug.LogError("魚画像データ取得中にエラー発生");
                }
            }
        }
    }


    /// <summary>
    /// アイテムの詳細画像を読み込む
    /// </summary>
    /// <param name="itemKindId"></param>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public IEnumerator LoadItemDetailprite(int itemKindId, int itemId)
    {
        // Clearing the slot first means a failed load leaves null rather than the previous item's
        // image.
        scSpriteBlackBoard.item_detail = null;
        string path  = CreateItemDetailPath(itemKindId, itemId);
        using (var www = new WWW(path))
        {
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("画像の読み込みに失敗");
                sccessLoad = false;
                yield break;
            }
            
            // ロードしたデータからSpriteを作成する
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            if (null == sprite)
            {
                Debug.LogError("画像の読み込みに失敗");
                sccessLoad = false;
                yield break;
            }
            // -------------------------------------------------------------
            
            // ブラックボードにセット
            try
            {
                Resources.UnloadUnusedAssets();
                Debug.Log("ブラックボードを初期化");
                scSpriteBlackBoard.item_detail        = sprite;
            }
            catch
            {
                Debug.LogError("アイテム詳細画像取得中にエラー発生");
            }
        }
    }

    /// <summary>
    /// 魚の詳細の画像までのパスを作成する
    /// </summary>
    /// <returns></returns>
    private string CreateFishDetailPath(int fishId)
    {
        string path        = string.Empty;
        try
        {
            path           = "file://" + Application.persistentDataPath + "/Fishes/" + fishId.ToString() + "/2.png";
            return path;
        }
        catch
        {
            Debug.LogError("パスの作成に失敗!");
            return string.Empty;
        }
    }

    /// <summary>
    /// キャラ立ち絵までのパスを作成する
    /// </summary>
    /// <returns></returns>
    private string CreateCharaStandingPath(int gender, int charaId)
    {
        string path        = string.Empty;
        try
        {               
            path           = "file://" + Application.persistentDataPath + "/Characters/Standing/" + charaId.ToString() + "/" + gender.ToString() + ".png";
            return path;
        }
        catch
        {
            Debug.LogError("キャラ立ち絵へのパス作成に失敗しました!");
            return string.Empty;
        }
    }

    /// <summary>
    /// アイテム詳細までのパスを作成する
    /// </summary>
    /// <returns></returns>
    private string CreateItemDetailPath(int itemKindId, int itemId)
    {
        string path        = string.Empty;
        try
        {               
            path           = "file://" + Application.persistentDataPath + "/Items/Details/" + itemKindId.ToString() + "/" + itemId.ToString() + ".png";
            return path;
        }
        catch
        {
            Debug.LogError("キャラ立ち絵へのパス作成に失敗しました!");
            return string.Empty;
        }
    }

    /// <summary>
    /// 検索した商品の商品情報をセットする
    /// </summary>
    /// <param name="productInfo">検索した商品の商品情報</param>
    protected void SetSearchProductList(List<string> productInfo)
    {
        // Hands the product id list unchanged to the inherited SetProductIDs.
        SetProductIDs(productInfo);
    }

    /// <summary>
    /// 商品情報を取得する
    /// </summary>
    /// <param name="returnObject">情報を受取先のオブジェクト</param>
    protected void CallGetAvailableProductInfo(GameObject returnObject)
    {
        try
        {
            // Shows the transparent loading screen, which GetAvailableProductInfo removes when the
            // result arrives.
            StartLoadingTransparent();
            // The receiver must be saved before the request starts, so the result hook has
            // somewhere to forward the list.
            nativeTargetObject = returnObject; // 受け取り先のオブジェクトを保持しておく

            Debug.Log("returnObject:" + returnObject);

            StartGetProductInfo();
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// 購入を行う
    /// </summary>
    /// <param name="productId">商品ID</param>
    /// <param name="returnObject">情報を受取先のオブジェクト</param>
    protected void CallStartPurchase(string productId, GameObject returnObject)
    {

        try
        {
            // Like CallGetAvailableProductInfo, this opens the transparent loading screen; the
            // failure or verify handlers close it again.
            StartLoadingTransparent();
            Debug.Log(productId + "の購入を開始します(BaseScene.cs 1337)");
            nativeTargetObject = returnObject; // 受け取り先のオブジェクトを保持しておく
            StartPurchaseProduct(productId);
        }
        catch
        {
            Debug.LogError("エラー発生");
        }
    }


    /// <summary>
    /// [oerveride] 商品情報取得処理の返答コールバック
    /// </summary>
    /// <param name="productIds">商品情報</param>
    protected override void GetAvailableProductInfo(List<string> productIds)
    {
        try
        {
            // The loading screen is closed before the receiver check, so it goes away even when no
            // receiver was set.
            EndLoadingTransparent();
            Debug.Log("商品情報をネイティブから受け取りました!(" + productIds.Count + "件)");
            if(null == nativeTargetObject)
            {
                Debug.LogWarning("結果を受け取るオブジェクトが存在しません!");
                return;
            }
            // Forwards the list through SendMessage to a "GetAvailableProductList" method on the
            // saved receiver.
            nativeTargetObject.SendMessage("GetAvailableProductList",productIds);
        }
        catch
        {
            Debug.LogError("商品情報受け取りでエラーが発生");
        }
    }

    /// <summary>
    /// トークンを検証する
    /// </summary>
    /// <param name="commArgs">レシートとシグネチャーを渡す</param>
    protected void VerifyPurchaseToken(List<string> commArgs)
    {
        try
        {
            // The receipt and signature list goes to ShopManager.VerifyToken. An exception while
            // preparing the call is treated as a failed purchase.
            scShopManager.VerifyToken(commArgs);
        }
        catch
        {
            Debug.LogError("本番用課金のPHP通信準備中にエラーが発生");
            FailedPurchase();
        }
    }

    /// <summary>
    /// 購入処理失敗時の処理
    /// </summary>
    virtual protected void FailedPurchase()
    {
        try
        {
            // Closes the transparent loading screen; overrides can add their own failure handling.
            EndLoadingTransparent();
            Debug.Log("購入処理に失敗しました!");


        }
        catch
        {

        }
    }

    /// <summary>
    /// 検証失敗時の処理
    /// </summary>
    virtual protected void FailedVerify()
    {
        try
        {
            EndLoadingTransparent();
            Debug.Log("検証に失敗しました!");
            // If nativeTargetObject is null, the resulting exception is swallowed by the empty
            // catch, after the loading screen has already closed.
            nativeTargetObject.SendMessage("FailedVerifyProduct");

        }
        catch
        {

        }
    }

    /// <summary>
    /// 検証成功時の処理
    /// </summary>
    virtual protected void SucceededVerify()
    {
        try
        {
            EndLoadingTransparent();
            Debug.Log("検証に成功しました!");
            // Sends "SuceededVerifyProduct", spelled exactly as the receiver's method name must
            // be, to the object saved by the last purchase call.
            nativeTargetObject.SendMessage("SuceededVerifyProduct");

        }
        catch
        {

        }
    }

    /// <summary>
    /// Prefs上で消化していなかったアイテムがある場合
    /// 後日開始する
    /// </summary>
    protected void CheckReceiptPrefs()
    {
        try
        {
            // PlayerPrefs.GetString returns an empty string for a missing key, so both an absent
            // key and an empty value mean nothing is pending.
            if (PlayerPrefs.GetString("TEMP_RECEIPT_SAVE") == string.Empty)
            {
                Debug.Log("Prefsに未消化のアイテムは存在しません");
                return;
            }
            
            Debug.Log("Prefsで未消化のアイテムが存在するため、消化し、ユーザーに反映します");
            string consumedProduct = PlayerPrefs.GetString("TEMP_RECEIPT_SAVE");
            GameObject shopManagerObj = GetGameObject("Common/Shop");
            if(null == shopManagerObj)
            {
                return;
            }
            // The stored string is sent as the argument of "SucceededConsumeProduct" on the shop
            // object. The saved key is not cleared here.
            shopManagerObj.SendMessage("SucceededConsumeProduct", consumedProduct);
        }
        catch
        {
            Debug.LogError("CheckReceiptPrefsでエラーが発生");
        }
    }

    /// <summary>
    /// 未承認の商品ポップアップを作成
    /// </summary>
    public void CreateUnconsumedProductPopup()
    {
        try
        {
            PopupStatus popupStatus             = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.UNCONSUMED_PRODUCT_POPUP);
            if(null == popupStatus)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            // Results of the unconsumed-product popup return to this component through the named
            // CallbackUnconsumedProductPopup method.
            popupStatus.returnObject            = gameObject;
            popupStatus.sendMessageText         = "CallbackUnconsumedProductPopup";
            CreatePopup(popupStatus);
        }
        catch
        {
            Debug.LogError("CreateUnconsumedProductPopupでエラーが発生");
        }
    }

    /// <summary>
    /// 未承認の商品ポップアップのコールバック
    /// </summary>
    /// <param name="popupButton">いずれかのボタンが押されたか</param>
    public void CallbackUnconsumedProductPopup(PopupDefine.POPUP_BUTTON popupButton)
    {
    }

    /// <summary>
    /// アイテムの空き枠確認
    /// </summary>
    public bool CheckItemCapacity()
    {
        try
        {
            int count                = 0;
            foreach(MstItemPossession mstItemPossession in scServerDataShareData.itemPossessionList)
            {
                // Any item with a non-zero item_state counts toward the limit.
                if(0 != mstItemPossession.item_state)
                {
                    count++;
                }
            }
            int limit                 = scServerDataShareData.playerData.user_possession_limit;
            // Returns true when the bag is full, not when there is room. Example: with a limit of
            // 50 and 50 counted items, 50 <= 50 gives true.
            return (limit <= count);
        }
        catch
        {
            Debug.LogError("アイテムの空き判定中にエラーが発生");
            // An exception gives false, the same as having room, so callers go ahead as if a slot
            // were free.
            return false; // 異常を検知した場合はスキップ
        }
    }

    /// <summary>
    /// アイテムが満杯の時のポップアップを作成する
    /// </summary>
    public void MakeFullItemPopup()
    {
        try
        {
            PopupStatus popupStatus             = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.FULL_ITEM);
            if(null == popupStatus)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            // The button result goes to the main camera's GameObject, not to this component as
            // with the other popups.
            popupStatus.returnObject            = Camera.main.gameObject;
            popupStatus.sendMessageText         = "CallBackFullItemPopup";
            CreatePopup(popupStatus);
        }
        catch
        {
            Debug.LogError("アイテムの空き判定中にエラーが発生");
        }
    }

    /// <summary>
    /// アイテムが満杯の時のポップアップのコールバック
    /// </summary>
    /// <param name="popupButton">いずれかのボタンが押されたか</param>
    private void CallBackFullItemPopup(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            switch(popupButton)
            {
            // BUY opens the shop's capacity-extension confirmation, SELL moves from Home to the
            // MyStatus scene, and CANCEL and any other value do nothing.
            case PopupDefine.POPUP_BUTTON.BUY:
                scShopManager.DisplayConfirmExtendItem();
                break;
                
            case PopupDefine.POPUP_BUTTON.SELL:
                ChangeScene(SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.MyStatus);
                break;
                
            case PopupDefine.POPUP_BUTTON.CANCEL:
                break;
                
            default:
                break;
            }
        }
        catch
        {
            Debug.LogError("アイテムの空き判定中にエラーが発生");
        }
    }

    /// <summary>
    /// ロード失敗時のポップアップ表示
    /// </summary>
    protected void DispLoadErrorGoTitlePopup()
    {
        // Unlike the other popup builders, this one has no try/catch, so a null scMakePopupData
        // throws to the caller.
        PopupStatus popupStatus             = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.LOAD_ERROR_GO_TITLE);
        if(null == popupStatus)
        {
            Debug.LogError("作成に失敗!");
            return;
        }
        popupStatus.returnObject            = gameObject;
        popupStatus.sendMessageText         = "CallbackLoadErrorGoTitlePopup";
        CreatePopup(popupStatus);
    }

    /// <summary>
    /// ロード失敗時のポップアップのコールバック
    /// </summary>
    /// <param name="popupButton">いずれかのボタンが押されたか</param>
    public void CallbackLoadErrorGoTitlePopup(PopupDefine.POPUP_BUTTON popupButton)
    {
        // Every button leads to the same result: a scene change from MENU_HOME to Title.
        ChangeScene(SceneDefine.SCENE_NAME.MENU_HOME, SceneDefine.SCENE_NAME.Title);
    }
}
