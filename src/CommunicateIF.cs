/*
 * Sends one request at a time to a single server URL as a form POST and turns each JSON reply into
 * typed result objects that other scenes read back through getters. A caller stores parameters
 * with one of the Args setters, then calls StartCommunicateServer with an ACTION_KIND and a
 * callback GameObject. The CommunicateServer coroutine then checks reachability, shows the
 * overlay, builds the form in CreateWWWForm, waits in CheckTimeOutWWW, dispatches to a Parse
 * method in ParseWWWResult, hides the overlay and finishes in EndConnect. Every path writes
 * commResult, which EndConnect turns into either CommCallBack(true) on the callback object or the
 * connection-error popup, whose retry button replays beforeActionKind. The fields commData,
 * commResult, timeOutFlg and gmCallBackObject hold one exchange only, and connectFlg is true while
 * one is in progress; the Create methods fill the same result fields from fixed values and shared
 * scene data without any request.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// サーバとの通信処理全般に関するクラス
/// </summary>
public class CommunicateIF : BaseScene {

	/// <summary>
	/// 通信タイムアウト時のフラグ
	/// </summary>
    private bool timeOutFlg;
    /// <summary>
    /// 接続中フラグ
    /// </summary>
    public bool connectFlg;
    /// <summary>
    /// 通信結果のコールバック先オブジェクト
    /// </summary>
    private GameObject gmCallBackObject;
	/// <summary>
	/// WWWクラスでのサーバ通信用のクラス
	/// </summary>
	private WWW commData;
    /// <summary>
    /// 通信を行いたい旨のメッセージが飛んできた際、何を返すかのフラグ(data.Jsonの結果に代入する用)
    /// </summary>
    private bool commResult;

    /// <summary>
    /// 失敗した場合、再試行するためのフラグ
	/// 下のBeforeActionKindの存在と組み合わせることで、失敗した通信の再実行が可能
    /// </summary>
    private CommunicateDefine.ACTION_KIND beforeActionKind;
  
    /// <summary>
    /// Args for ADD_USER_DATA; CreateWWWForm reads its user_name, user_area, user_invitation_id and
    /// user_chara_gender, so the setter must run before that action starts or the form step throws
    /// on a null reference.
    /// </summary>
    private SAddUserDataArgs sAddUserDataArgs;

    /// <summary>
    /// Args fields from here on each hold the parameters for one action kind. They are read only
    /// when CreateWWWForm builds the form and stay in place afterwards, which is what lets a retry
    /// from the error popup resend the same request without the caller setting them again.
    /// </summary>
    private SGetUserDataArgs sGetUserDataArgs;
    /// <summary>
    /// Read by GAME_FISH_SELECT, which sends the character attribution, equip attribution and
    /// item_flg from this object.
    /// </summary>
    private SGetFishDataArgs sGetFishDataArgs;
    private SAddUserDataIntroduceArgs sAddUserDataIntroduceArgs;
    private SChangeEquipAttributionArgs sChangeEquipAttributionArgs;
    private SGetUserCharacterDataArgs sGetUserCharacterDataArgs;
    private SChangeUserCharaArgs sChangeUserCharaArgs;
    /// <summary>
    /// Read by RELEASE_CHARA; its chara_stage and evolution_material_info go into the form exactly
    /// as stored here.
    /// </summary>
    private SReleaseUserCharaArgs sReleaseUserCharaArgs;
    private SGetUserGenderArgs sGetUserGenderArgs;
    /// <summary>
    /// Read by both storage purchases: BUY_ITEM_STRAGE sends user_id and user_possession_limit, and
    /// BUY_FRIEND_STRAGE sends only user_id from this same object.
    /// </summary>
    private SBuyItemStrageArgs sBuyItemStrageArgs;
    private SEnforceItemDataArgs sEnforceItemDataArgs;
    private SEvoluteItemDataArgs sEvoluteItemDataArgs;
    private SSellItemDataArgs sSellItemDataArgs;
    /// <summary>
    /// The six friend actions each have their own SFriendDataArgs slot, but every one of them sends
    /// the same two fields, user_1_id and user_2_id, only the action_id differs.
    /// </summary>
    private SFriendDataArgs sAddFriendDataArgs;
    private SFriendDataArgs sApprovalFriendDataArgs;
    private SFriendDataArgs sDenialFriendDataArgs;
    private SFriendDataArgs sBreachFriendDataArgs;
    private SFriendDataArgs sCancelFriendDataArgs;
	private SFriendDataArgs sSerchFriendDataArgs;
    /// <summary>
    /// The ranking Args slots are not read by CreateWWWForm; national rankings send no user at all
    /// and the user and friend rankings take user_id from PlayerPrefs instead.
    /// </summary>
    private SGetRankingArgs sGetMonthlyNationalRankingArgs;
    private SGetRankingArgs sGetWeeklyNationalRankingArgs;
	private SGetRankingArgs sGetMonthlyUserRankingArgs;
	private SGetRankingArgs sGetWeeklyUserRankingArgs;
	private SGetRankingArgs sGetMonthlyFriendRankingArgs;
    private SGetRankingArgs sGetWeeklyFriendRankingArgs;
	/// <summary>
	/// Read by GET_GACHA_RESULT, which sends user_id, gacha_id and gacha_num from it.
	/// </summary>
	private SDrawGachaArgs sDrawGachaArgs;
	private SGetGachaEventArgs sGetGachaEventArgs;
    /// <summary>
    /// Four shop-list Args slots; the list requests carry only an action_id, so CreateWWWForm never
    /// reads these.
    /// </summary>
    private SGetShopDataArgs sGetGoldShopDataArgs;
    private SGetShopDataArgs sGetCpShopDataArgs;
    private SGetShopDataArgs sGetItemShopDataArgs;
	private SGetShopDataArgs sGetGutsShopDataArgs;
	/// <summary>
	/// Read only by the BUY_GOLD case, which forwards its payload when os_kind is 1 and an empty
	/// payload otherwise.
	/// </summary>
	private SPurchaseGoldArgs sPurchaseGoldArgs;
    private SBuyTestGoldArgs sBuyTestGoldArgs;
    /// <summary>
    /// Purchase slots for CP, item and guts; besides CreateWWWForm, the local CP and guts purchase
    /// builders read product_id from the CP and guts slots to find the product.
    /// </summary>
    private SGetBuyDataArgs sGetBuyCpDataArgs;
    private SGetBuyDataArgs sGetBuyItemDataArgs;
	private SGetBuyDataArgs sGetBuyGutsDataArgs;
    /// <summary>
    /// Opening and deleting mail use separate Args slots, but both replies are stored into the
    /// single result slot sMailOpenData.
    /// </summary>
    private SSendMailDataArgs sMailOpenDataArgs;
    private SSendMailDataArgs sMailDeleteDataArgs;
    private SSendGutsDataArgs sSendGutsMailDataArgs;
	/// <summary>
	/// Read by GAME_START, which sends user_id, selected_mode, consumed_cp, user_equip_id and
	/// user_attribution from it.
	/// </summary>
	private SGetStartGameDataArgs sGetStartGameDataArgs;
    private SGetAddGameTimeDataArgs sGetAddGameTimeDataArgs;
    /// <summary>
    /// Read by GAME_END, which copies thirteen end-of-round values from it into the form.
    /// </summary>
    private SGetEndGameDataArgs sGetEndGameDataArgs;
	private SFirstReviewArgs sFirstReviewArgs;
    /// <summary>
    /// Read by CHANGE_ITEM on the wire and by CreateChangeItem locally, which splits
    /// change_item_data into before/after possession ids.
    /// </summary>
    private SChangeEquipArgs sChangeEquipArgs;
    private SDrawGachaFirstArgs sDrawGachaFirstArgs;

    /// <summary>
    /// No case in CreateWWWForm reads sGetAllGachaArgs; the gacha list request takes its user from
    /// PlayerPrefs.
    /// </summary>
    private SGetAllGachaArgs sGetAllGachaArgs;
    /// <summary>
    /// The single and all guts-receive actions have separate Args slots but share one parser and
    /// one result slot, sGetMailListData.
    /// </summary>
    private SReceiveSingleGutsArgs sReceiveSingleGutsArgs;
    private SReceiveAllGutsArgs sReceiveAllGutsArgs;
    private SDebugGetAllDataArgs sDebugGetAllDataArgs;
    /// <summary>
    /// Read by SET_PAYLOAD, whose form fills both payload_id and product_id from payload_id.
    /// </summary>
    private SPayloadDataArgs sPayloadDataArgs;

    /// <summary>
    /// Result fields from here on hold the last reply for each action, either parsed from the
    /// server or built by a Create method. Callers read them through the getters after CommCallBack
    /// arrives, and each keeps its value until the same slot is written again, even across
    /// unrelated actions.
    /// </summary>
    private SAddUserData sAddUserData;
    private SGetUserData sGetUserData;
    /// <summary>
    /// Written only by CreateFishData in this class; ParseWWWResult has no case that fills it from
    /// a server reply.
    /// </summary>
    private SGetFishData sGetFishData;

    private SAddIntroduceData sAddintroduceData;
    private SChangeEquipAttribution sChangequipAttribution;
    private SChangeUserChara sChangeuserChara;
    private SReleaseUserChara sReleaseuserChara;
    private SChangeUserGender sChangeUserGender;
    private SGetUserCharacterData sGetUserCharacterData;
    /// <summary>
    /// Filled by ParseBuyItemStrage or CreateExtendItem; holds both gold balances and the new
    /// possession limit.
    /// </summary>
    private SExtendItemBoxData sExtendItemBox;
    /// <summary>
    /// Filled by ParseBuyFriendStrage or CreateExtendFriend; holds both gold balances and the new
    /// friend limit.
    /// </summary>
    private SExtendFriendBoxData sExtendFriendBox;
    private SEnforceItemData sEnforceItemData;
    private SEvoluteItemData sEvoluteItemData;
    private SSellItemData sSellItemData;
    /// <summary>
    /// Every friend action, not only the request, stores its reply here through setSFriendData, so
    /// this holds whichever friend call finished last.
    /// </summary>
    private SFriendData sAddFriendData;
    private SFriendData sApprovalFriendData;
    private SFriendData sDenialFriendData;
    private SFriendData sBreachFriendData;
    private SFriendData sCancelFriendData;
	private SFriendData sSerchFriendData;
    private SGetGachaEventData sGetGachaEventData;
	private SDrawGachaData sDrawGachaData;
    /// <summary>
    /// Only CreateSellData writes this slot; a live SELL_ITEM reply goes to sSellItemData instead.
    /// </summary>
    private SGetSellData sGetSellData;
    /// <summary>
    /// Ranking result slots. The national and friend slots hold ranks numbered by array position,
    /// while the monthly and weekly user slots hold the rank each record carries.
    /// </summary>
    private SGetRankingData sGetMonthlyNationalRankingData;
    private SGetRankingData sGetWeeklyNationalRankingData;
    private SGetRankingData sGetMonthlyUserRankingData;
    private SGetRankingData sGetWeeklyUserRankingData;
	private SGetRankingData sGetMonthlyFriendRankingData;
    private SGetRankingData sGetWeeklyFriendRankingData;
    private SGetGoldShopData sGetGoldShopData;
    private SGetCPShopData sGetCpShopData;
    private SGetItemShopData sGetItemShopData;
	private SGetGutsShopData sGetGutsShopData;
	private SBuyGoldData sBuyGoldData;
    private SBuyCPData sBuyCPData;
    private SGetBuyData sGetBuyItemData;
	private SBuyGutsData sBuyGutsData;
    /// <summary>
    /// Both the open-mail and delete-mail parsers store through setSSendMailData, so this slot
    /// carries the reply of whichever ran last.
    /// </summary>
    private SSendMailData sMailOpenData;
	private SSendMailData sMailDeleteData;
    /// <summary>
    /// Filled by ParseReceiveGuts for both guts-receive actions with the updated player record and
    /// the mail list.
    /// </summary>
    private SGetMailListData sGetMailListData;
    private SSendGutsData sSendGutsData;
	private SGetStartGameData sGetStartGameData;
    private SGetAddGameTimeData sGetAddGameTimeData;
    private SGetEndGameData sGetEndGameData;
	private SFirstReviewData sFirstReviewData;
    private SChangeEquipData sChangeEquipData;
    private SDrawGachaFirstData sDrawGachaFirstData;
    private SDebugGetAllData sDebugGetAllData;
    private SPayloadData sPayloadData;

    /// <summary>
    /// ガチャコールバックで自分のIDが必要なので、
    /// ローカル変数で代入しておく
    /// </summary>
    private string userId = string.Empty;

    #region 各Argsのゲッター

    /// <summary>
    /// Each pair below only reads or writes one Args field. CreateWWWForm reads these fields at the
    /// moment the request is built, so the matching setter must run before StartCommunicateServer,
    /// and a retry from the error popup resends whatever the field holds at that moment.
    /// </summary>
    public SAddUserDataArgs getSAddUserDataArgs() { return sAddUserDataArgs; }
    public void setSAddUserDataArgs(SAddUserDataArgs value) { sAddUserDataArgs = value; }
    public SGetUserDataArgs getSGetUserDataArgs() { return sGetUserDataArgs; }
    public void setSGetUserDataArgs(SGetUserDataArgs value) { sGetUserDataArgs = value; }
    public SGetFishDataArgs getSGetFishDataArgs() { return sGetFishDataArgs; }
    public void setSGetFishDataArgs(SGetFishDataArgs value) { sGetFishDataArgs = value; }
    public SAddUserDataIntroduceArgs getSAddUserDataIntroduceArgs() { return sAddUserDataIntroduceArgs; }
    public void setSAddUserDataIntroduceDataArgs(SAddUserDataIntroduceArgs value) { sAddUserDataIntroduceArgs = value; }
    public SChangeEquipAttributionArgs getChangeEquipAttributionArgs() { return sChangeEquipAttributionArgs; }
    public void setSChangeEquipAttributionArgs(SChangeEquipAttributionArgs value) { sChangeEquipAttributionArgs = value; }
    public SGetUserCharacterDataArgs getGetUserCharacterDataArgs() { return sGetUserCharacterDataArgs; }
    public void setGetUserCharacterDataArgs(SGetUserCharacterDataArgs value) { sGetUserCharacterDataArgs = value; }
    public SChangeUserCharaArgs getChangeUserCharaArgs() { return sChangeUserCharaArgs; }
    public void setSChangeUserCharaArgs(SChangeUserCharaArgs value) { sChangeUserCharaArgs = value; }
    public SReleaseUserCharaArgs getReleaseUserCharaArgs() { return sReleaseUserCharaArgs; }
    public void setSReleaseUserCharaArgs(SReleaseUserCharaArgs value) { sReleaseUserCharaArgs = value; }
    public SGetUserGenderArgs getUserGenderArgs() { return sGetUserGenderArgs; }
    public void setSGetUserGenderArgs(SGetUserGenderArgs value) { sGetUserGenderArgs = value; }
    public SBuyItemStrageArgs getBuyItemStrageArgs() { return sBuyItemStrageArgs; }
    public void setSBuyItemStrageArgs(SBuyItemStrageArgs value) { sBuyItemStrageArgs = value; }
    public SEnforceItemDataArgs getSEnforceItemDataArgs() { return sEnforceItemDataArgs; }
    public void setSEnforceItemDataArgs(SEnforceItemDataArgs value) { sEnforceItemDataArgs = value; }
    public SEvoluteItemDataArgs getSEvoluteItemDataArgs() { return sEvoluteItemDataArgs; }
    public void setSEvoluteItemDataArgs(SEvoluteItemDataArgs value) { sEvoluteItemDataArgs = value; }
    public SSellItemDataArgs getSSellItemDataArgs() { return sSellItemDataArgs; }
    public void setSSellItemDataArgs(SSellItemDataArgs value) { sSellItemDataArgs = value; }
    /// <summary>
    /// Despite the generic name, this pair reads and writes sAddFriendDataArgs, the slot
    /// CreateWWWForm sends for REQUEST_FRIEND.
    /// </summary>
    public SFriendDataArgs getSFriendDataArgs() { return sAddFriendDataArgs; }
    public void setSFriendDataArgs(SFriendDataArgs value) { sAddFriendDataArgs = value; }
    public SFriendDataArgs getSApprovalFriendDataArgs() { return sApprovalFriendDataArgs; }
    public void setSApprovalFriendDataArgs(SFriendDataArgs value) { sApprovalFriendDataArgs = value; }
    public SFriendDataArgs getSDenialFriendDataArgs() { return sDenialFriendDataArgs; }
    public void setSDenialFriendDataArgs(SFriendDataArgs value) { sDenialFriendDataArgs = value; }
    public SFriendDataArgs getSBreachFriendDataArgs() { return sBreachFriendDataArgs; }
    public void setSBreachFriendDataArgs(SFriendDataArgs value) { sBreachFriendDataArgs = value; }
    public SFriendDataArgs getSCancelFriendDataArgs() { return sCancelFriendDataArgs; }
    public void setSCancelFriendDataArgs(SFriendDataArgs value) { sCancelFriendDataArgs = value; }
    public SFriendDataArgs getSSerchFriendDataArgs() { return sSerchFriendDataArgs; }
    public void setSSerchFriendDataArgs(SFriendDataArgs value) { sSerchFriendDataArgs = value; }
    public SGetRankingArgs getSGetMonthlyNationalRankingArgs() { return sGetMonthlyNationalRankingArgs; }
    public void setSGetMonthlyNationalRankingArgs(SGetRankingArgs value) { sGetMonthlyNationalRankingArgs = value; }
    public SGetRankingArgs getSGetWeeklyNationalRankingArgs() { return sGetWeeklyNationalRankingArgs; }
    public void setSGetWeeklyNationalRankingArgs(SGetRankingArgs value) { sGetWeeklyNationalRankingArgs = value; }
    public SGetRankingArgs getSGetMonthlyUserRankingArgs() { return sGetMonthlyUserRankingArgs; }
    public void setSGetMonthlyUserRankingArgs(SGetRankingArgs value) { sGetMonthlyUserRankingArgs = value; }
    public SGetRankingArgs getSGetWeeklyUserRankingArgs() { return sGetWeeklyUserRankingArgs; }
    public void setSGetWeeklyUserRankingArgs(SGetRankingArgs value) { sGetWeeklyUserRankingArgs = value; }
    public SGetRankingArgs getSGetMonthlyFriendRankingArgs() { return sGetMonthlyFriendRankingArgs; }
    public void setSGetMonthlyFriendRankingArgs(SGetRankingArgs value) { sGetMonthlyFriendRankingArgs = value; }
    public SGetRankingArgs getSGetWeeklyFriendRankingArgs() { return sGetWeeklyFriendRankingArgs; }
    public void setSGetWeeklyFriendRankingArgs(SGetRankingArgs value) { sGetWeeklyFriendRankingArgs = value; }
	public SDrawGachaArgs getSDrawGachaArgs() { return sDrawGachaArgs; }
	public void setSDrawGachaArgs(SDrawGachaArgs value) { sDrawGachaArgs = value; }
	public SGetGachaEventArgs getSGetGachaEventArgs() { return sGetGachaEventArgs; }
	public void setSGetGachaEventArgs(SGetGachaEventArgs value) { sGetGachaEventArgs = value; }
	public SGetShopDataArgs getSGetGoldShopDataArgs() { return sGetGoldShopDataArgs; }
	public void setSGetGoldShopDataArgs(SGetShopDataArgs value) { sGetGoldShopDataArgs = value; }
	public SGetShopDataArgs getSGetCpShopDataArgs() { return sGetCpShopDataArgs; }
	public void setSGetCpShopDataArgs(SGetShopDataArgs value) { sGetCpShopDataArgs = value; }
	public SGetShopDataArgs getSGetItemShopDataArgs() { return sGetItemShopDataArgs; }
	public void setSGetItemShopDataArgs(SGetShopDataArgs value) { sGetItemShopDataArgs = value; }
	public SGetShopDataArgs getSGetGutsShopDataArgs() { return sGetGutsShopDataArgs; }
	public void setSGetGutsShopDataArgs(SGetShopDataArgs value) { sGetGutsShopDataArgs = value; }
	public SPurchaseGoldArgs getSPurchaseGoldArgs() { return sPurchaseGoldArgs; }
	public void setSPurchaseGoldArgs(SPurchaseGoldArgs value) { sPurchaseGoldArgs = value; }
    public SBuyTestGoldArgs getSBuyTestGoldArgs() { return sBuyTestGoldArgs; }
    public void setSBuyTestGoldArgs(SBuyTestGoldArgs value) { sBuyTestGoldArgs = value; }
    public SGetBuyDataArgs getSGetBuyCpDataArgs() { return sGetBuyCpDataArgs; }
    /// <summary>
    /// The setter names for the three purchase slots end in Args without Data, unlike their
    /// getters; each still writes its own slot.
    /// </summary>
    public void setSGetBuyCpArgs(SGetBuyDataArgs value) { sGetBuyCpDataArgs = value; }
    public SGetBuyDataArgs getSGetBuyItemDataArgs() { return sGetBuyItemDataArgs; }
    public void setSGetBuyItemArgs(SGetBuyDataArgs value) { sGetBuyItemDataArgs = value; }
	public SGetBuyDataArgs getSGetBuyGutsDataArgs() { return sGetBuyGutsDataArgs; }
	public void setSGetBuyGutsArgs(SGetBuyDataArgs value) { sGetBuyGutsDataArgs = value; }
    public SSendMailDataArgs getSMailOpenDataArgs() { return sMailOpenDataArgs; }
    public void setSMailOpenDataArgs(SSendMailDataArgs value) { sMailOpenDataArgs = value; }
    public SSendMailDataArgs getSMailDeleteDataArgs() { return sMailDeleteDataArgs; }
    public void setSMailDeleteDataArgs(SSendMailDataArgs value) { sMailDeleteDataArgs = value; }
    public SSendGutsDataArgs getSSendGutsDataArgs() { return sSendGutsMailDataArgs; }
    public void setSSendGutsDataArgs(SSendGutsDataArgs value) { sSendGutsMailDataArgs = value; }
    public SGetStartGameDataArgs getSGetStartGameDataArgs() { return sGetStartGameDataArgs; }
	public void setSGetStartGameDataArgs(SGetStartGameDataArgs value) { sGetStartGameDataArgs = value; }
    public SGetAddGameTimeDataArgs getSGetAddGameTimeDataArgs() { return sGetAddGameTimeDataArgs; }
	public void setSGetAddGameTimeDataArgs(SGetAddGameTimeDataArgs value) { sGetAddGameTimeDataArgs = value; }
    public SGetEndGameDataArgs getSGetEndGameDataArgs() { return sGetEndGameDataArgs; }
	public void setSGetEndGameDataArgs(SGetEndGameDataArgs value) { sGetEndGameDataArgs = value; }
    public SFirstReviewArgs getSFirstReviewArgs() { return sFirstReviewArgs; }
    public void setSFirstReviewArgs(SFirstReviewArgs value) { sFirstReviewArgs = value; }
    public SChangeEquipArgs getSChangeEquipArgs() { return sChangeEquipArgs; }
    public void setSChangeEquipArgs(SChangeEquipArgs value) { sChangeEquipArgs = value; }
    public SDrawGachaFirstArgs getSDrawGachaFirstArgs() { return sDrawGachaFirstArgs; }
    public void setSDrawGachaFirstArgs(SDrawGachaFirstArgs value) { sDrawGachaFirstArgs = value; }
    public SGetAllGachaArgs getSGetAllGachaArgs() { return sGetAllGachaArgs; }
    public void setSGetAllGachaArgs(SGetAllGachaArgs value) { sGetAllGachaArgs = value; }
    /// <summary>
    /// This pair drops the Args suffix from its names but reads and writes sReceiveSingleGutsArgs,
    /// used by RECEIVE_SINGLE_GUTS.
    /// </summary>
    public SReceiveSingleGutsArgs getSReceiveSingleGuts() { return sReceiveSingleGutsArgs; }
    public void setSReceiveSingleGuts(SReceiveSingleGutsArgs value) { sReceiveSingleGutsArgs = value; }
    public SReceiveAllGutsArgs getSReceiveAllGutsArgs() { return sReceiveAllGutsArgs; }
    public void setSReceiveAllGutsArgs(SReceiveAllGutsArgs value) { sReceiveAllGutsArgs = value; }
    public SDebugGetAllDataArgs getSDebugGetAllDataArgs() { return sDebugGetAllDataArgs; }
    public void setSDebugGetAllDataArgs(SDebugGetAllDataArgs value) { sDebugGetAllDataArgs = value; }
    public SPayloadDataArgs getSPayloadDataArgs() { return sPayloadDataArgs; }
    public void setSPayloadDataArgs(SPayloadDataArgs value) { sPayloadDataArgs = value; }
    #endregion

    #region 各Classのゲッター
    /// <summary>
    /// Each pair below reads or writes one result field. The Parse methods and the Create builders
    /// store through the setters; callers read through the getters once CommCallBack has reported
    /// true, after which the value stays until the same slot is written again.
    /// </summary>
    public SAddUserData getSAddUserData() { return sAddUserData; }
    public void setSAddUserData(SAddUserData value) { sAddUserData = value; }
    public SGetUserData getSGetUserData() { return sGetUserData; }
    public void setSGetUserData(SGetUserData value) { sGetUserData = value; }
    public SGetFishData getSGetFishData() { return sGetFishData; }
    public void setSGetFishData(SGetFishData value) { sGetFishData = value; }
    public SAddIntroduceData getSAddIntroduceData() { return sAddintroduceData; }
    public void setSAddIntroduceData(SAddIntroduceData value) { sAddintroduceData = value; }
    public SChangeEquipAttribution getSChangeEquipAttribution() { return sChangequipAttribution; }
    public void setSChangeEquipAttribution(SChangeEquipAttribution value) { sChangequipAttribution = value; }
    public SChangeUserChara getSChangeUserChara() { return sChangeuserChara; }
    public void setSChangeUserChara(SChangeUserChara value) { sChangeuserChara = value; }
    public SReleaseUserChara getSReleaseUserChara() { return sReleaseuserChara; }
    public void setSReleaseUserChara(SReleaseUserChara value) { sReleaseuserChara = value; }
    public SChangeUserGender getChangeUserGender() { return sChangeUserGender; }
    public void setSChangeUserGender(SChangeUserGender value) { sChangeUserGender = value; }
    public SGetUserCharacterData getUserCharacterData() { return sGetUserCharacterData; }
    public void setSGetUserCharacterData(SGetUserCharacterData value) { sGetUserCharacterData = value; }
    public SExtendItemBoxData getSExtendItemBox() { return sExtendItemBox; }
    public void setSExtendItemBox(SExtendItemBoxData value) { sExtendItemBox = value; }
    public SExtendFriendBoxData getSExtendFriendBox() { return sExtendFriendBox; }
    public void setSExtendFriendBox(SExtendFriendBoxData value) { sExtendFriendBox = value; }
    public SEnforceItemData getSEnforceItemData() { return sEnforceItemData; }
    public void setSEnforceItemData(SEnforceItemData value) { sEnforceItemData = value; }
    public SEvoluteItemData getSEvoluteItemData() { return sEvoluteItemData; }
    public void setSEvoluteItemData(SEvoluteItemData value) { sEvoluteItemData = value; }
    public SSellItemData getSSellItemData() { return sSellItemData; }
    public void setSSellItemData(SSellItemData value) { sSellItemData = value; }
    /// <summary>
    /// This pair reads and writes sAddFriendData, which ParseFriendsData fills for every friend
    /// action, so the returned reply belongs to the most recent friend call of any kind.
    /// </summary>
    public SFriendData getSFriendData() { return sAddFriendData; }
    public void setSFriendData(SFriendData value) { sAddFriendData = value; }
    public SFriendData getSApprovalFriendData() { return sApprovalFriendData; }
    public void setSApprovalFriendData(SFriendData value) { sApprovalFriendData = value; }
    public SFriendData getSDenialFriendData() { return sDenialFriendData; }
    public void setSDenialFriendData(SFriendData value) { sDenialFriendData = value; }
    public SFriendData getSBreachFriendData() { return sBreachFriendData; }
    public void setSBreachFriendData(SFriendData value) { sBreachFriendData = value; }
    public SFriendData getSCancelFriendData() { return sCancelFriendData; }
    public void setSCancelFriendData(SFriendData value) { sCancelFriendData = value; }
    public SFriendData getSSerchFriendData() { return sSerchFriendData; }
    public void setSSerchFriendData(SFriendData value) { sSerchFriendData = value; }
    public SGetGachaEventData getSGetGachaEventData() { return sGetGachaEventData; }
    public void setSGetGachaEventData(SGetGachaEventData value) { sGetGachaEventData = value; }
    public SDrawGachaData getSDrawGachaData() { return sDrawGachaData; }
    public void setSDrawGachaData(SDrawGachaData value) { sDrawGachaData = value; }
    /// <summary>
    /// Holds the result CreateSellData builds; no parser writes this slot.
    /// </summary>
    public SGetSellData getSGetSellData() { return sGetSellData; }
    public void setSGetSellData(SGetSellData value) { sGetSellData = value; }
    public SGetRankingData getSGetMonthlyNationalRankingData() { return sGetMonthlyNationalRankingData; }
    public void setSGetMonthlyNationalRankingData(SGetRankingData value) { sGetMonthlyNationalRankingData = value; }
    public SGetRankingData getSGetWeeklyNationalRankingData() { return sGetWeeklyNationalRankingData; }
    public void setSGetWeeklyNationalRankingData(SGetRankingData value) { sGetWeeklyNationalRankingData = value; }
    public SGetRankingData getSGetMonthlyUserRankingData() { return sGetMonthlyUserRankingData; }
    public void setSGetMonthlyUserRankingData(SGetRankingData value) { sGetMonthlyUserRankingData = value; }
    public SGetRankingData getSGetWeeklyUserRankingData() { return sGetWeeklyUserRankingData; }
    public void setSGetWeeklyUserRankingData(SGetRankingData value) { sGetWeeklyUserRankingData = value; }
    public SGetRankingData getSGetMonthlyFriendRankingData() { return sGetMonthlyFriendRankingData; }
    public void setSGetMonthlyFriendRankingData(SGetRankingData value) { sGetMonthlyFriendRankingData = value; }
    public SGetRankingData getSGetWeeklyFriendRankingData() { return sGetWeeklyFriendRankingData; }
    public void setSGetWeeklyFriendRankingData(SGetRankingData value) { sGetWeeklyFriendRankingData = value; }
    public SGetGoldShopData getSGetGoldShopData() { return sGetGoldShopData; }
    public void setSGetGoldShopData(SGetGoldShopData value) { sGetGoldShopData = value; }
    public SGetCPShopData getSGetCpShopData() { return sGetCpShopData; }
    public void setSGetCpShopData(SGetCPShopData value) { sGetCpShopData = value; }
    public SGetItemShopData getSGetItemShopData() { return sGetItemShopData; }
    public void setSGetItemShopData(SGetItemShopData value) { sGetItemShopData = value; }
	public SGetGutsShopData getSGetGutsShopData() { return sGetGutsShopData; }
	public void setSGetGutsShopData(SGetGutsShopData value) { sGetGutsShopData = value; }
    public SBuyGoldData getSBuyGoldData() { return sBuyGoldData; }
    public void setSBuyGoldData(SBuyGoldData value) { sBuyGoldData = value; }
    public SBuyCPData getSBuyCPData() { return sBuyCPData; }
    public void setSBuyCPData(SBuyCPData value) { sBuyCPData = value; }
    public SGetBuyData getSGetBuyItemData() { return sGetBuyItemData; }
    public void setSGetBuyItemData(SGetBuyData value) { sGetBuyItemData = value; }
	public SBuyGutsData getSBuyGutsData() { return sBuyGutsData; }
	public void setSBuyGutsData(SBuyGutsData value) { sBuyGutsData = value; }
    /// <summary>
    /// This pair reads and writes sMailOpenData, which both mail parsers fill, so after a delete it
    /// returns the delete reply.
    /// </summary>
    public SSendMailData getSSendMailData() { return sMailOpenData; }
    public void setSSendMailData(SSendMailData value) { sMailOpenData = value; }
    public SSendMailData getSMailDeleteData() { return sMailDeleteData; }
    public void setSMailDeleteData(SSendMailData value) { sMailDeleteData = value; }
    public SGetMailListData getSGetMailListData() { return sGetMailListData; }
    public void setSGetMailListData(SGetMailListData value) { sGetMailListData = value; }
    public SSendGutsData getSSendGutsData() { return sSendGutsData; }
    public void setSSendGutsData(SSendGutsData value) { sSendGutsData = value; }
    public SGetStartGameData getSGetStartGameData() { return sGetStartGameData; }
	public void setSGetStartGameData(SGetStartGameData value) { sGetStartGameData = value; }
    public SGetAddGameTimeData getSGetAddGameTimeData() { return sGetAddGameTimeData; }
	public void setSGetAddGameTimeData(SGetAddGameTimeData value) { sGetAddGameTimeData = value; }
    public SGetEndGameData getSGetEndGameData() { return sGetEndGameData; }
	public void setSGetEndGameData(SGetEndGameData value) { sGetEndGameData = value; }
    public SFirstReviewData getSFirstReviewData() { return sFirstReviewData; }
    public void setSFirstReviewData(SFirstReviewData value) { sFirstReviewData = value; }
    public SChangeEquipData getSChangeEquipData() { return sChangeEquipData; }
    public void setSChangeEquipData(SChangeEquipData value) { sChangeEquipData = value; }
    public SDrawGachaFirstData getSDrawGachaFirstData() { return sDrawGachaFirstData; }
    public void setSDrawGachaFirstData(SDrawGachaFirstData value) { sDrawGachaFirstData = value; }
    public SDebugGetAllData getSDebugGetAllData() { return sDebugGetAllData; }
    public void setSDebugGetAllData(SDebugGetAllData value) { sDebugGetAllData = value; }
    public SPayloadData getSPayloadData() { return sPayloadData; }
    public void setSPayloadData(SPayloadData value) { sPayloadData = value; }
    #endregion

    #region 通信の通り道
    /// <summary>
    /// インスタンス生成(準備)
    /// </summary>
    private void Awake() {
        // PlayerPrefs.GetString returns an empty string when the key has never been saved, so
        // userId starts empty on a first run. The ranking and gacha list forms read a different
        // key, Setting_UserId, straight from PlayerPrefs.
        userId = PlayerPrefs.GetString("userId");
    }

    /// <summary>
    /// サーバとの通信を行う
    /// </summary>
    /// <param name="actionKind">通信で実行するアクション</param>
    /// <param name="callBackObject">サーバ通信後にコールバックを返すゲームオブジェクト</param>
    public void StartCommunicateServer(CommunicateDefine.ACTION_KIND actionKind, GameObject callBackObject) {
        try {
            // Remembered before the coroutine starts so CallbackFailedConnectPopup can replay the
            // same kind with the same callback if this attempt fails.
            beforeActionKind = actionKind;
            // Raised in the same frame as the call, before the coroutine's first yield, and left
            // for other code to handle.
            scNetworkBlackBoard.cantTapButton = true;
            // StartCoroutine runs CommunicateServer immediately up to its first yield, so
            // SetConnectData and the overlay start happen inside this call and the request itself
            // continues over later frames.
            StartCoroutine(CommunicateServer(actionKind, callBackObject));
        } catch {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// サーバとの通信を行う(実際に通信を行う際に下記コードを呼び出す)
    /// </summary>
    /// <param name="actionKind">通信で実行する動作</param>
    /// <param name="callBackObject">サーバ通信後にコールバックを返すゲームオブジェクト</param>
    /// <returns></returns>
    private IEnumerator CommunicateServer(CommunicateDefine.ACTION_KIND actionKind, GameObject callBackObject) {
        // 通信に必要なデータを作成
        try {
            // Throws when the device reports no network reachability; the catch then ends the
            // exchange with EndConnect(false) before any overlay or request, which shows the
            // failure popup.
            SetConnectData(callBackObject);
        } catch {
            Debug.LogError("エラー発生!!");
            // EndConnect(false) clears connectFlg and opens the connection-error popup; its retry
            // button restarts the whole sequence through StartCommunicateServer.
            EndConnect(false);
            yield break;
        }
        // 接続開始用処理
        yield return StartCoroutine(StartConnectAnimation());
        // 実際にサーバへ通信、また結果をパースする
        yield return StartCoroutine(ExecuteCommunicate(actionKind));
        // 接続終了用処理
        yield return StartCoroutine(EndConnectAnimation());
        // 接続終了用処理
        try {
            // commResult was written by the parser for this action, or set false by
            // ExecuteCommunicate on a form error. With two fixed 0.5 s overlay waits, the callback
            // comes at least one second after the call, plus the request time.
            EndConnect(commResult);
        } catch {
            // An exception here has no popup and no callback, and connectFlg may stay true if it
            // came before EndConnect cleared it.
            Debug.LogError("エラー発生!!");
        }
    }

    /// <summary>
    /// 通信するために必要な初期化処理
    /// </summary>
    /// <param name="callBackObject">コールバックを返すオブジェクト</param>
    private void SetConnectData(GameObject callBackObject) {
        try {
            // 接続中の判定
            connectFlg = true;
            // Cleared for each exchange because CheckTimeOutWWW only ever sets it to true, and
            // every parser treats true as failure.
            timeOutFlg = false;
            // Stored so EndConnect and a retry know where to send CommCallBack; null is allowed
            // and only skips the success message.
            gmCallBackObject = callBackObject;
            // インターネット接続をしていない場合は通信しない
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                Debug.LogWarning("通信不可");
                // The throw is caught just below, logged and rethrown to CommunicateServer, whose
                // catch ends the exchange as a failure.
                throw new Exception("通信不可");
            }
        } catch {
            Debug.LogError("SetConnectDataにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// 接続開始用の描画アニメーション(通信開始)
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartConnectAnimation() {
        Debug.Log("接続開始用処理");
        // StartLoadingTransparent is inherited from BaseScene; the fixed 0.5 s wait after it
        // delays the request by that much on every call.
        StartLoadingTransparent();
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// 接続終了用の描画アニメーション(通信終了)
    /// </summary>
    /// <returns></returns>
    private IEnumerator EndConnectAnimation() {
        Debug.Log("接続終了用処理");
        // The overlay is hidden before EndConnect runs, so the popup or the callback appears only
        // after this further 0.5 s.
        EndLoadingTransparent();
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// サーバへ実際に通信を行うメソッド
    /// </summary>
    /// <returns>WWWでの通信処理をそのまま返却</returns>
    private IEnumerator ExecuteCommunicate(CommunicateDefine.ACTION_KIND actionKind) {
        WWWForm form = new WWWForm();
        // 来たメッセージで通信を返す
        try {
            // A form error ends here with commResult false and no request sent, for example when
            // an Args field is still null when its case reads it. CommunicateServer still runs the
            // end overlay and then EndConnect(false).
            form = CreateWWWForm(actionKind);
        } catch {
            Debug.LogError("CreateWWWFormにてエラー発生!");
            commResult = false;
            yield break;
        }

        // テストの際はこちらを使用
        commData = new WWW("https://app.example/php/API/Facade.php", form);
        // タイムアウト時の値をチェック
        yield return StartCoroutine(CheckTimeOutWWW(commData));
        try {
            // Parsing runs whether or not the wait timed out, since each parser checks timeOutFlg
            // and the WWW error itself. The parsers never yield a value, so StartCoroutine runs
            // each one to completion inside this call and commResult is final when ParseWWWResult
            // returns.
            ParseWWWResult(actionKind);
        } catch {
            Debug.LogError("通信後処理にてエラー発生!");
            // Reached when ParseWWWResult rethrows, for instance from an exception thrown while
            // starting a parser.
            commResult = false;
        }
    }

    /// <summary>
    /// アクション情報から、サーバ通信時に送るWWW用フォームへデータを入力するメソッド
    /// </summary>
    /// <param name="actionKind">アクション種別</param>
    /// <returns>入力結果のフォーム</returns>
    private WWWForm CreateWWWForm(CommunicateDefine.ACTION_KIND actionKind) {
        try {
            // One new form per call. Each case adds an action_id number first and then the fields
            // from the matching Args field or PlayerPrefs; an ACTION_KIND without a case returns a
            // form with no fields at all, and the request is still sent.
            WWWForm form = new WWWForm();
            switch (actionKind) {
                case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
                    // AddField with an int sends the number as decimal text, so action_id 1
                    // reaches the server as the string 1.
                    form.AddField("action_id", 1);
                    form.AddField("user_name", sAddUserDataArgs.user_name);
                    form.AddField("user_area", sAddUserDataArgs.user_area);
                    form.AddField("user_invitation_id", sAddUserDataArgs.user_invitation_id);
                    form.AddField("user_chara_gender", sAddUserDataArgs.user_chara_gender);
                   
                    break;

                case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
                    form.AddField("action_id", 2);
                    form.AddField("user_id", sGetUserDataArgs.user_id);
                    break;

                case CommunicateDefine.ACTION_KIND.UPDATE_USER_INTRODUCE:
                    form.AddField("action_id", 3);
                    form.AddField("user_id", sAddUserDataIntroduceArgs.user_id);
                    form.AddField("user_introduce", sAddUserDataIntroduceArgs.user_introduce);
                    break;

                case CommunicateDefine.ACTION_KIND.UPDATE_USER_ATTRIBUTION:
                    // UPDATE_USER_ATTRIBUTION sends the equip id together with the new
                    // attribution; ParseGetChangeEquipAttribution reads both back.
                    form.AddField("action_id", 106);
                    form.AddField("user_id", sChangeEquipAttributionArgs.user_id);
                    form.AddField("user_equip_attribution", sChangeEquipAttributionArgs.user_equip_attribution);
                    form.AddField("user_equip_id", sChangeEquipAttributionArgs.user_equip_id);
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA:
                    form.AddField("action_id", 5);
                    form.AddField("user_id", sChangeUserCharaArgs.user_id);
                    form.AddField("user_chara_id", sChangeUserCharaArgs.user_chara_id);
                    break;

                case CommunicateDefine.ACTION_KIND.RELEASE_CHARA:
                    // RELEASE_CHARA sends chara_stage and evolution_material_info exactly as
                    // stored; the reply parsed by ParseReleaseChara carries the new CP plus whole
                    // chara and material lists.
                    form.AddField("action_id", 700);
                    form.AddField("user_id", sReleaseUserCharaArgs.user_id);
                    form.AddField("user_chara_id", sReleaseUserCharaArgs.user_chara_id);
                    form.AddField("chara_stage", sReleaseUserCharaArgs.chara_stage);
                    form.AddField("evolution_material_info", sReleaseUserCharaArgs.evolution_material_info);
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER:
                    form.AddField("action_id", 6);
                    form.AddField("user_id", sGetUserGenderArgs.user_id);
                    form.AddField("user_chara_gender", sGetUserGenderArgs.user_chara_gender);
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_ITEM_STRAGE:
                    form.AddField("action_id", 9);
                    form.AddField("user_id", sBuyItemStrageArgs.user_id);
                    form.AddField("user_possession_limit", sBuyItemStrageArgs.user_possession_limit);
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_FRIEND_STRAGE:
                    form.AddField("action_id", 10);
                    // BUY_FRIEND_STRAGE reads user_id from sBuyItemStrageArgs, the same object the
                    // item storage purchase uses, so that Args field must be set before either
                    // storage purchase.
                    form.AddField("user_id", sBuyItemStrageArgs.user_id);
                    break;

                case CommunicateDefine.ACTION_KIND.ENFORCE_ITEM:
                    form.AddField("action_id", 102);
                    form.AddField("user_id", sEnforceItemDataArgs.user_id);
                    // The possession id is turned into text with ToString before AddField, so its
                    // default string form is what the server receives.
                    form.AddField("item_possession_id", sEnforceItemDataArgs.item_possession_id.ToString());
                    // item_enforce_material is sent as stored; the local enforce builder instead
                    // reads a comma-separated list of possession ids from
                    // ItemListScene.upMaterialNumber.
                    form.AddField("item_enforce_material", sEnforceItemDataArgs.item_enforce_material);
                    form.AddField("item_level", sEnforceItemDataArgs.item_level);
                    form.AddField("item_exp", sEnforceItemDataArgs.item_exp);
                    form.AddField("expend_cp", sEnforceItemDataArgs.expend_cp);
                    break;

                case CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM:
                    form.AddField("action_id", 103);
                    form.AddField("user_id", sEvoluteItemDataArgs.user_id);
                    // Evolution sends both the item's own possession id and
                    // item_same_possession_id, each converted with ToString, along with kind,
                    // rarity, material string and level_Flag.
                    form.AddField("item_possession_id", sEvoluteItemDataArgs.item_possession_id.ToString());
                    form.AddField("item_same_possession_id", sEvoluteItemDataArgs.item_same_possession_id.ToString());
                    form.AddField("item_kind_id", sEvoluteItemDataArgs.item_kind_id);
                    form.AddField("item_rarity", sEvoluteItemDataArgs.item_rarity);
                    form.AddField("item_enforce_material", sEvoluteItemDataArgs.item_enforce_material);
                    form.AddField("item_evolution_id", sEvoluteItemDataArgs.item_evolution_id);
                    form.AddField("level_Flag", sEvoluteItemDataArgs.level_Flag);
                    break;

                case CommunicateDefine.ACTION_KIND.SELL_ITEM:
                    form.AddField("action_id", 104);
                    form.AddField("user_id", sSellItemDataArgs.user_id);
                    // Selling sends the possession id as text and the item rarity; the reply
                    // carries the new CP and the remaining possession list.
                    form.AddField("item_possession_id", sSellItemDataArgs.item_possession_id.ToString());
                    form.AddField("item_rarity", sSellItemDataArgs.item_rarity);
                    break;
                
                case CommunicateDefine.ACTION_KIND.REQUEST_FRIEND:
                    form.AddField("action_id", 51);
                    // Friend cases 51 to 56 all send the pair user_1_id and user_2_id, each from
                    // its own Args slot, and all six replies land in sAddFriendData.
                    form.AddField("user_1_id", sAddFriendDataArgs.user_1_id);
                    form.AddField("user_2_id", sAddFriendDataArgs.user_2_id);
                    break;

                case CommunicateDefine.ACTION_KIND.PERMIT_FRIEND:
                    form.AddField("action_id", 52);
                    form.AddField("user_1_id", sApprovalFriendDataArgs.user_1_id);
                    form.AddField("user_2_id", sApprovalFriendDataArgs.user_2_id);
                    break;

                case CommunicateDefine.ACTION_KIND.DENY_FRIEND:
                    form.AddField("action_id", 53);
                    form.AddField("user_1_id", sDenialFriendDataArgs.user_1_id);
                    form.AddField("user_2_id", sDenialFriendDataArgs.user_2_id);
                    break;

                case CommunicateDefine.ACTION_KIND.BREACH_FRIEND:
                    form.AddField("action_id", 54);
                    form.AddField("user_1_id", sBreachFriendDataArgs.user_1_id);
                    form.AddField("user_2_id", sBreachFriendDataArgs.user_2_id);
                    break;

                case CommunicateDefine.ACTION_KIND.CANCEL_REQUEST_FRIEND:
                    form.AddField("action_id", 55);
                    form.AddField("user_1_id", sCancelFriendDataArgs.user_1_id);
                    form.AddField("user_2_id", sCancelFriendDataArgs.user_2_id);
                    break;
                
				case CommunicateDefine.ACTION_KIND.SEARCH_FRIEND:
					form.AddField("action_id", 56);
					form.AddField("user_1_id", sSerchFriendDataArgs.user_1_id);
					form.AddField("user_2_id", sSerchFriendDataArgs.user_2_id);
					break;

                case CommunicateDefine.ACTION_KIND.GET_MNRANKING:
                    // The national ranking requests send only action_id; no user is identified in
                    // them.
                    form.AddField("action_id", 200);
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WNRANKING:
                    form.AddField("action_id", 201);
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MURANKING:
                    form.AddField("action_id", 202);
                    // User and friend rankings take user_id from PlayerPrefs Setting_UserId, not
                    // from an Args field, so they need no setter; if the key was never saved an
                    // empty user_id is sent.
                    form.AddField("user_id", PlayerPrefs.GetString("Setting_UserId"));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WURANKING:
                    form.AddField("action_id", 203);
                    form.AddField("user_id", PlayerPrefs.GetString("Setting_UserId"));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MFRANKING:
                    form.AddField("action_id", 204);
                    form.AddField("user_id", PlayerPrefs.GetString("Setting_UserId"));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WFRANKING:
                    form.AddField("action_id", 205);
                    form.AddField("user_id", PlayerPrefs.GetString("Setting_UserId"));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_GOLD_LIST:
                    // The four shop lists are 351 to 354 and carry no parameters; GOLD is 352
                    // while CP is 351.
                    form.AddField("action_id", 352);
                    break;

                case CommunicateDefine.ACTION_KIND.GET_CP_LIST:
                    form.AddField("action_id", 351);
                    break;

                case CommunicateDefine.ACTION_KIND.GET_ITEM_LIST:
                    form.AddField("action_id", 353);
                    break;

                case CommunicateDefine.ACTION_KIND.GET_GUTS_LIST:
                    form.AddField("action_id", 354);
                    break;

				case CommunicateDefine.ACTION_KIND.BUY_GOLD:
					form.AddField("action_id", 356);
					form.AddField("user_id", sPurchaseGoldArgs.user_id);
					form.AddField("product_name", sPurchaseGoldArgs.product_name);
					form.AddField("receipt", sPurchaseGoldArgs.receipt);
					form.AddField("os_kind", sPurchaseGoldArgs.os_kind);
					// Only os_kind 1 forwards the stored payload; any other value still sends the
					// payload field, empty, so the field set stays the same for every os_kind.
					if (sPurchaseGoldArgs.os_kind == 1) {
						form.AddField("payload", sPurchaseGoldArgs.payload);
						Debug.Log("COMMUNICATE payload" + sPurchaseGoldArgs.payload);
					} else {
						form.AddField("payload", string.Empty);
					}
					break;

                case CommunicateDefine.ACTION_KIND.SET_PAYLOAD:
                    // SET_PAYLOAD fills both payload_id and product_id from
                    // sPayloadDataArgs.payload_id; ParsePayLoadData keeps only result and errCode
                    // from the reply.
                    form.AddField("action_id", 360);
                    form.AddField("user_id", sPayloadDataArgs.user_id);
                    form.AddField("payload_id", sPayloadDataArgs.payload_id);
                    form.AddField("product_id", sPayloadDataArgs.payload_id);
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_TEST_GOLD:
                    // BUY_TEST_GOLD sends just user and product; ParseWWWResult routes its reply
                    // through the same parser as BUY_GOLD.
                    form.AddField("action_id", 359);
                    form.AddField("user_id", sBuyTestGoldArgs.user_id);
                    form.AddField("product_id", sBuyTestGoldArgs.product_id);
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_CP:
                    // The CP, item and guts purchases each read their own SGetBuyDataArgs slot;
                    // CreateBuyCPResult and CreateBuyGutsResult look up product_id from the same
                    // slots.
                    form.AddField("action_id", 355);
                    form.AddField("user_id", sGetBuyCpDataArgs.user_id);
                    form.AddField("product_id", sGetBuyCpDataArgs.product_id);
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_ITEM:
                    form.AddField("action_id", 357);
                    form.AddField("user_id", sGetBuyItemDataArgs.user_id);
                    form.AddField("product_id", sGetBuyItemDataArgs.product_id);
                    break;

            	case CommunicateDefine.ACTION_KIND.BUY_GUTS:
                    form.AddField("action_id", 358);
                    form.AddField("user_id", sGetBuyGutsDataArgs.user_id);
                    form.AddField("product_id", sGetBuyGutsDataArgs.product_id);
                    break;
            
				case CommunicateDefine.ACTION_KIND.SEND_MAIL:
                    // Opening and deleting identify the mail by mail_id; the reply of either is
                    // mapped straight onto SSendMailData.
                    form.AddField("action_id", 400);
                    form.AddField("user_id", sMailOpenDataArgs.user_id);
                    form.AddField("mail_id", sMailOpenDataArgs.mail_id);
                    break;

                case CommunicateDefine.ACTION_KIND.DELETE_MAIL:
                    form.AddField("action_id", 401);
                    form.AddField("user_id", sMailDeleteDataArgs.user_id);
                    form.AddField("mail_id", sMailDeleteDataArgs.mail_id);
                    break;
                
                case CommunicateDefine.ACTION_KIND.SEND_MAIL_GUTS:
                    // SEND_MAIL_GUTS sends user_id and sender_user_id; its reply carries a bare
                    // boolean as retData.
                    form.AddField("action_id", 402);
                    form.AddField("user_id", sSendGutsMailDataArgs.user_id);
                    form.AddField("sender_user_id", sSendGutsMailDataArgs.sender_user_id);
                    break;

				case CommunicateDefine.ACTION_KIND.GAME_START:
					// GAME_START sends mode, consumed CP, equip id and attribution;
					// ParseGetStartGameData reads back guts, CP and the last guts use time.
					form.AddField("action_id", 301);
					form.AddField("user_id", sGetStartGameDataArgs.user_id);
                    form.AddField("selected_mode", sGetStartGameDataArgs.selected_mode);
                    form.AddField("consumed_cp", sGetStartGameDataArgs.consumed_cp);
                    form.AddField("user_equip_id", sGetStartGameDataArgs.user_equip_id);
                    form.AddField("user_attribution",sGetStartGameDataArgs.user_attribution);
					break;

                case CommunicateDefine.ACTION_KIND.GAME_FISH_SELECT:
                    // GAME_FISH_SELECT builds a form, but ParseWWWResult has no case for this
                    // kind, so its reply takes the default branch there.
                    form.AddField("action_id", 503);
                    form.AddField("user_id", sGetFishDataArgs.user_id);
                    form.AddField("character_attribution", sGetFishDataArgs.character_attribution);
                    form.AddField("user_equip_attribution", sGetFishDataArgs.user_equip_attribution);
                    form.AddField("item_flg", sGetFishDataArgs.item_flg);
                    break;
				
				case CommunicateDefine.ACTION_KIND.GAME_EXTENSION:
					// GAME_EXTENSION sends only user_id; extension time and both gold balances
					// come back.
					form.AddField("action_id", 300);
					form.AddField("user_id", sGetAddGameTimeDataArgs.user_id);
					break;

				case CommunicateDefine.ACTION_KIND.GAME_END:
					// GAME_END carries every end-of-round value; fish_del_info and
					// rare_delete_flag are sent as stored, without any formatting here.
					form.AddField("action_id", 302);
					form.AddField("user_id", sGetEndGameDataArgs.user_id);
					form.AddField("chara_id", sGetEndGameDataArgs.chara_id);
					form.AddField("chara_level", sGetEndGameDataArgs.chara_level);
					form.AddField("chara_exp", sGetEndGameDataArgs.chara_exp);
					form.AddField("skill_level", sGetEndGameDataArgs.skill_level);
					form.AddField("skill_exp", sGetEndGameDataArgs.skill_exp);
					form.AddField("get_cp", sGetEndGameDataArgs.get_cp);
					form.AddField("get_score", sGetEndGameDataArgs.get_score);
                    form.AddField("item_possession_id", sGetEndGameDataArgs.item_possession_id);
                    form.AddField("user_chain", sGetEndGameDataArgs.user_chain);
					form.AddField("user_combo", sGetEndGameDataArgs.user_combo);
					form.AddField("fish_del_info", sGetEndGameDataArgs.fish_del_info);
					form.AddField("rare_delete_flag", sGetEndGameDataArgs.rare_delete_flag);
					break;
				
				case CommunicateDefine.ACTION_KIND.FIRST_REVIEW:
					form.AddField("action_id", 600);
					form.AddField("user_id", sFirstReviewArgs.user_id);
					break;
				
                case CommunicateDefine.ACTION_KIND.CHANGE_ITEM:
                    // change_item_data holds comma-separated before_after possession-id pairs, the
                    // format CreateChangeItem parses; change_attribution is sent under the field
                    // name user_equip_attribution.
                    form.AddField("action_id", 105);
                    form.AddField("user_id", sChangeEquipArgs.user_id);
                    form.AddField("change_item_data", sChangeEquipArgs.change_item_data);
                    form.AddField("user_equip_attribution", sChangeEquipArgs.change_attribution);
                    form.AddField("user_equip_id", sChangeEquipArgs.user_equip_id);
                    break;
                case CommunicateDefine.ACTION_KIND.DRAW_GACHA_FIRST:
                    // The gacha actions use the 1000 range; the first draw sends only the user.
                    form.AddField("action_id", 1005);
                    form.AddField("user_id", sDrawGachaFirstArgs.user_id);
                    break;
                case CommunicateDefine.ACTION_KIND.GET_GACHA_LIST:
                    form.AddField("action_id", 1000);
                    // Like the rankings, the gacha list takes user_id from PlayerPrefs
                    // Setting_UserId rather than from sGetGachaEventArgs.
                    form.AddField("user_id", PlayerPrefs.GetString("Setting_UserId"));
                    break;
                case CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT:
                    form.AddField("action_id", 1006);
                    // GET_GACHA_RESULT sends gacha_id and gacha_num from sDrawGachaArgs; the reply
                    // holds the new CP and the possession list.
                    form.AddField("user_id", sDrawGachaArgs.user_id);
                    form.AddField("gacha_id", sDrawGachaArgs.gacha_id);
                    form.AddField("gacha_num", sDrawGachaArgs.gacha_num);
                    break;

                case CommunicateDefine.ACTION_KIND.RECEIVE_SINGLE_GUTS:
                    // RECEIVE_SINGLE_GUTS names one mail; RECEIVE_ALL_GUTS below sends only the
                    // user, and both replies go through ParseReceiveGuts.
                    form.AddField("action_id", 403);
                    form.AddField("user_id", sReceiveSingleGutsArgs.user_id);
                    form.AddField("mail_id", sReceiveSingleGutsArgs.mail_id);
                    break;

                case CommunicateDefine.ACTION_KIND.RECEIVE_ALL_GUTS:
                    form.AddField("action_id", 404);
                    form.AddField("user_id", sReceiveAllGutsArgs.user_id);
                    break;

                case CommunicateDefine.ACTION_KIND.DEBUG_GETALLITEM:
                    // DEBUG_GETALLITEM is parsed by ParseDebugGetAllData, which reads item, chara
                    // and material lists plus the user record under user_infomation.
                    form.AddField("action_id", 10000);
                    form.AddField("user_id", sDebugGetAllDataArgs.user_id);
                    break;
            }
            return form;
        } catch {
            // Logged with the kind and rethrown so ExecuteCommunicate can stop before any request
            // is sent.
            Debug.LogError("ACTION_KIND : " + actionKind + " のWWWForm作成中にエラーが発生しました!");
            throw;
        }
    }

    /// <summary>
    /// 通信を行わずにテスト用の結果データを作成する
    /// </summary>
    /// <param name="actionKind">アクション種別</param>
    /// <returns></returns>
    private void CreateWWWResult(CommunicateDefine.ACTION_KIND actionKind) {
        try {
            // Maps each kind to a builder that fills the same result field the matching parser
            // fills, from fixed values or scene data, without a request. Kinds with no builder,
            // and SET_PAYLOAD, leave every result untouched; nothing here writes commResult.
            switch (actionKind) {
                case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
                    CreateAddUserDataResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
                    CreateGetUserDataResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GAME_START:
                    CreateGameInfo();
                    break;

                case CommunicateDefine.ACTION_KIND.GAME_FISH_SELECT:
                    CreateFishData();
                    break;

                case CommunicateDefine.ACTION_KIND.GAME_END:
                    CreateRewardData();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MNRANKING:
                    CreateGetMonthlyNationalRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WNRANKING:
                    CreateGetWeeklyNationalRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MURANKING:
                    CreateGetMonthlyUserRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WURANKING:
                    CreateGetWeeklyUserRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MFRANKING:
                    CreateGetMonthlyFriendRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WFRANKING:
                    CreateGetWeeklyFriendRankingResult();
                    break;

                case CommunicateDefine.ACTION_KIND.UPDATE_USER_INTRODUCE:
                    CreateIntroduce();
                    break;

                case CommunicateDefine.ACTION_KIND.SELL_ITEM:
                    CreateSellData();
                    break;

                case CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM:
                    CreateEvolutionData();
                    break;

                case CommunicateDefine.ACTION_KIND.ENFORCE_ITEM:
                    CreateEnforceData();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_GOLD_LIST:
                    CreateGetGoldShopDataResult();
                    break;

                case CommunicateDefine.ACTION_KIND.SET_PAYLOAD:
                    // SET_PAYLOAD has a case but no builder, so sPayloadData keeps its previous
                    // value.
                    break;

                case CommunicateDefine.ACTION_KIND.GET_CP_LIST:
                    CreateGetCPShopDataResult();
                    break;

             	case CommunicateDefine.ACTION_KIND.GET_GUTS_LIST:
                    CreateGetGutsShopDataResult();
                    break;

                case CommunicateDefine.ACTION_KIND.GET_ITEM_LIST:
                    CreateGetItemShopDataResult();
                    break;

				case CommunicateDefine.ACTION_KIND.FIRST_REVIEW:
					CreateFirstReviewDataResult();
					break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA:
                    CreateChangeCharaResult();
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_GOLD:
                    CreateBuyGoldResult();
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_CP:
                    CreateBuyCPResult();
                    break;

				case CommunicateDefine.ACTION_KIND.BUY_GUTS:
                    CreateBuyGutsResult();
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER:
                    CreateSelectGender();
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_ITEM_STRAGE:
                    CreateExtendItem();
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_FRIEND_STRAGE:
                    CreateExtendFriend();
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_ITEM:
                    CreateChangeItem();
                    break;

                default:

                    break;
            }
        } catch {
            Debug.LogError("ACTION_KIND : " + actionKind + " のWWW結果作成中にエラーが発生しました!");
            // Builders log and rethrow, and this method rethrows again, so an exception reaches
            // the caller of CreateWWWResult.
            throw;
        }
    }

    /// <summary>
    /// サーバ通信後の結果をパースする
    /// </summary>
    /// <param name="actionKind">アクション種別</param>
    /// <returns></returns>
    private void ParseWWWResult(CommunicateDefine.ACTION_KIND actionKind) {
        Debug.Log("actionkind = " + actionKind);
        // Starts as false so that a parser that throws, or a kind with no parse case, reports failure.
        commResult = false;
        try { 
            // Each case starts a parser coroutine on the WWW just received. Several kinds share a
            // parser: the six friend actions, BUY_GOLD with BUY_TEST_GOLD, and both guts-receive
            // actions, so those share result slots too.
            switch (actionKind) {
                case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
                    StartCoroutine(ParseAddUserData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
                    StartCoroutine(ParseGetUserData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.UPDATE_USER_INTRODUCE:
                    StartCoroutine(ParseGetUserIntroduce(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.UPDATE_USER_ATTRIBUTION:
                    StartCoroutine(ParseGetChangeEquipAttribution(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA:
                    StartCoroutine(ParseGetChangeUserChara(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.RELEASE_CHARA:
                    StartCoroutine(ParseReleaseChara(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER:
                    StartCoroutine(ParseSChangeUserGenderChara(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_ITEM_STRAGE:
                    StartCoroutine(ParseBuyItemStrage(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_FRIEND_STRAGE:
                    StartCoroutine(ParseBuyFriendStrage(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.ENFORCE_ITEM:
                    StartCoroutine(ParseEnforceItem(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM :
                    StartCoroutine(ParseEvoluteItem(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.SELL_ITEM:
                    StartCoroutine(ParseSellItem(commData));
                    break;
                
                case CommunicateDefine.ACTION_KIND.REQUEST_FRIEND:
					// All six friend actions use ParseFriendsData, which stores into
					// sAddFriendData whatever the action.
					StartCoroutine(ParseFriendsData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.PERMIT_FRIEND:
					StartCoroutine(ParseFriendsData(commData));
                    break;

			    case CommunicateDefine.ACTION_KIND.DENY_FRIEND:
					StartCoroutine(ParseFriendsData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BREACH_FRIEND:
					StartCoroutine(ParseFriendsData(commData));
                    break;

			    case CommunicateDefine.ACTION_KIND.CANCEL_REQUEST_FRIEND:
					StartCoroutine(ParseFriendsData(commData));
                    break;
			    
				case CommunicateDefine.ACTION_KIND.SEARCH_FRIEND:
                    StartCoroutine(ParseFriendsData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_GACHA_LIST:
                    StartCoroutine(ParseGetGachaList(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_GACHA_RESULT:
                    StartCoroutine(ParseDrawGacha(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MNRANKING:
                    StartCoroutine(ParseGetMNRankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MURANKING:
                    StartCoroutine(ParseGetMURankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_MFRANKING:
                    StartCoroutine(ParseGetMFRankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WNRANKING:
                    StartCoroutine(ParseGetWNRankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WURANKING:
                    StartCoroutine(ParseGetWURankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_WFRANKING:
                    StartCoroutine(ParseGetWFRankingData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.SEND_MAIL:
                    StartCoroutine(ParseMailOpenData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.DELETE_MAIL:
                    StartCoroutine(ParseeMailDeleteData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.SEND_MAIL_GUTS:
                    StartCoroutine(ParseMailSendGuts(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_CP_LIST:
                    StartCoroutine(ParseGetCPShopData(commData));
                    break;

				case CommunicateDefine.ACTION_KIND.GET_GOLD_LIST:
                    StartCoroutine(ParseGetGoldShopData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GET_ITEM_LIST:
                    StartCoroutine(ParseGetItemShopData(commData));
                    break;

				case CommunicateDefine.ACTION_KIND.GET_GUTS_LIST:
                    StartCoroutine(ParseGetGutsShopData(commData));
                    break;

				case CommunicateDefine.ACTION_KIND.BUY_CP:
                    StartCoroutine(ParseBuyCPData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_GOLD:
                    StartCoroutine(ParseBuyGoldData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_TEST_GOLD:
                    // The test purchase reuses the gold parser, so its reply must hold the same
                    // user_purchase_gold, user_present_gold and buy_gold keys.
                    StartCoroutine(ParseBuyGoldData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.BUY_ITEM:
                    StartCoroutine(ParseGetBuyData(commData));
                    break;

				case CommunicateDefine.ACTION_KIND.BUY_GUTS:
					StartCoroutine(ParseSBuyGutsData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.GAME_START:
					StartCoroutine(ParseGetStartGameData(commData));
					break;

                case CommunicateDefine.ACTION_KIND.GAME_EXTENSION:
					StartCoroutine(ParseGetAddGameTimeData(commData));
					break;

                case CommunicateDefine.ACTION_KIND.GAME_END:
					StartCoroutine(ParseGetEndGameData(commData));
					break;

				case CommunicateDefine.ACTION_KIND.DRAW_GACHA_FIRST:
					StartCoroutine(ParseDrawFirstGachaData(commData));
					break;

                case CommunicateDefine.ACTION_KIND.CHANGE_ITEM:
                    StartCoroutine(ParseChangeItem(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.RECEIVE_SINGLE_GUTS:
                    StartCoroutine(ParseReceiveGuts(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.RECEIVE_ALL_GUTS:
                    // Single and all receive share ParseReceiveGuts; the result goes to
                    // sGetMailListData either way.
                    StartCoroutine(ParseReceiveGuts(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.DEBUG_GETALLITEM:
                    StartCoroutine(ParseDebugGetAllData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.SET_PAYLOAD:
                    StartCoroutine(ParsePayLoadData(commData));
                    break;

                case CommunicateDefine.ACTION_KIND.FIRST_REVIEW:
                    StartCoroutine(ParseFirstReview(commData));
                    break;
                default:
                    // An unknown kind leaves commResult false.
                    Debug.LogError("WWWのパースが作成されていません!");
                    break;
            }
        } catch {
            Debug.LogError("ACTION_KIND : " + actionKind + " のWWW結果作成中にエラーが発生しました!");
            // Rethrown to ExecuteCommunicate, whose catch sets commResult false.
            throw;
        }
    }

    /// <summary>
    /// 通信終了時の処理
    /// </summary>
    private void EndConnect(bool result) {
        try {
            // 通信が終了した時点で、接続中の判定は消す
            connectFlg = false;
            // 通信に失敗していればポップアップを表示する
            if (result == false) {
                // On failure nothing is sent to the callback object yet; CommCallBack(false) comes
                // only later, if the player declines the retry in the popup.
                DispFailedConnectPopup();
            } else if (null != gmCallBackObject) {
                // A component on the callback object must define CommCallBack taking a bool to
                // receive this; getting true means the result slot for the action has just been
                // written.
                gmCallBackObject.SendMessage("CommCallBack", result);
                Debug.Log(gmCallBackObject.name + "に、" + result.ToString() + "と返しました");
            }
        } catch {
            Debug.LogError("EndConnectにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// 通信タイムアウト時の処理
    /// </summary>
    private void TimeOutConnection() {
        try {
            Debug.LogError("通信がタイムアウトしました!");

            // EndConnect(false) clears connectFlg and opens the error popup, leaving the retry
            // decision to the player.
            EndConnect(false);
        } catch {
            // タイムアウトしているはずだが...
            EndConnect(false);
        }
    }

    /// <summary>
    /// サーバからの返答にエラーがあるかをチェックする処理
    /// </summary>
    /// <param name="www">WWWクラス</param>
    /// <returns>エラーが発生していない場合はture、発生している場合はfalse</returns>
    private bool GetErrorFromServer(WWW www) {
        try {
            if (www.error != null) {
                Debug.LogError("##### 通信中にエラーが発生しました! #####");
                Debug.LogError(www.error);
                Debug.LogError("#####  エラーの内容は以上となります #####");

                return false;
            }
            return true;
        } catch {
            Debug.LogError("エラーが発生しました!");

            EndConnect(false);

            return false;
        }
        
    }

    /// <summary>
    /// 結果が空ならfalse、それ以外なら結果を返す
    /// </summary>
    /// <param name="jsonText">ジェイソンテキスト</param>
    /// <returns>結果チェック済みのjsonText</returns>
    private string JudgeConnectResult(string jsonText) {
        string result = string.Empty;
        try {
            // TrimStart removes leading whitespace only, so a reply of spaces and line breaks
            // becomes empty and counts as failure; trailing whitespace is kept and passed on. A
            // null jsonText throws here and the catch returns string.Empty.
            result = jsonText.TrimStart();

            if (string.IsNullOrEmpty(result)) {
                Debug.LogError("返ってきた値が空です!");
                // The empty-reply path does not call EndConnect itself. The popup is requested
                // once when CommunicateServer calls EndConnect(commResult = false).
                result = string.Empty;
            } else {
                Debug.Log("##### 返ってきた値は以下となります #####");
                Debug.Log(result);
                Debug.Log("##### 返ってきた値は以上となります #####");
            }
        } catch {
            Debug.LogError("空文字判定中にてエラー発生!");

            return string.Empty;
        }
        return result;
    }

    /// <summary>
    /// サーバ通信時に発生したタイムアウトを判別する
    /// </summary>
    /// <param name="www"></param>
    /// <returns></returns>
    private IEnumerator CheckTimeOutWWW(WWW www) {
        // Time.time is scaled game time, so the limit is measured in game seconds and does not
        // advance while timeScale is 0.
        float requestTime = Time.time;

        while (!www.isDone) {
            // Polls once per frame. For example, a request started at Time.time 3.0 under a
            // TIME_LIMIT of 10 keeps waiting until the first frame at or after 13.0, where the
            // difference is no longer below the limit and timeOutFlg is set.
            if (Time.time - requestTime < CommunicateDefine.TIME_LIMIT) {
                yield return null;
            } else {
                timeOutFlg = true;
                // Nothing here cancels the request; timeOutFlg is the only record of the timeout
                // and the parser reads it.
                break;
            }
        }
        // One more frame passes before parsing, whether the request finished or timed out.
        yield return null;
    }

    /// <summary>
    /// 接続失敗時の処理
    /// </summary>
    private void DispFailedConnectPopup() {
        try {
            PopupStatus popupStatus = scMakePopupData.MakeData(PopupDefine.POPUP_KIND.ERROR_CONNECT);
            // Names the handler on returnObject that receives the pressed button, so
            // CallbackFailedConnectPopup must keep exactly this name.
            popupStatus.sendMessageText = "CallbackFailedConnectPopup";
            popupStatus.returnObject = this.gameObject;
            scPopupManager.StartPopup(popupStatus);
            return;
        } catch {
            Debug.LogError("ゲーム上の不具合が発生しました");
        }
    }

    /// <summary>
    ///  ポップアップのボタンが押された時の処理
    /// </summary>
    /// <param name="popupButton"></param>
    private void CallbackFailedConnectPopup(PopupDefine.POPUP_BUTTON popupButton) {
        try {
            // RETRY starts a whole new exchange with the remembered kind and callback object; the
            // form is rebuilt from the Args fields as they are now, and the outcome arrives
            // through EndConnect as usual.
            if (popupButton == PopupDefine.POPUP_BUTTON.RETRY) {
                StartCommunicateServer(beforeActionKind, gmCallBackObject);
                return;
            }

            // Any other button reports failure to the caller; this is the only place a failed
            // exchange sends CommCallBack(false).
            if (null != gmCallBackObject) {
                gmCallBackObject.SendMessage("CommCallBack", false);
            }
        } catch {
            Debug.LogError("ゲーム上の不具合が発生しました");
        }
    }
    #endregion

    #region jsonをパースするメソッド

    /// <summary>
    /// ユーザ情報以下必要なパラメータを初回ログイン時の報酬パラメータを含めて返却するメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseAddUserData(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            // An empty or whitespace-only body comes back from JudgeConnectResult as string.Empty
            // and fails without any JSON parsing.
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            //戻り値用変数の準備
            SAddUserData sAddUserData = new SAddUserData();
            SAddUserDataResult sAddUserDataResult = new SAddUserDataResult();

            // The casts need result to be a JSON boolean and errCode a JSON string; any other type
            // throws into the catch and the exchange fails.
            sAddUserData.result = (bool)parsedJsonData["result"];
            sAddUserData.err_code = (string)parsedJsonData["errCode"];

            // retData is read as an object keyed by the names below; a null or empty list value
            // gives an empty list from the builders rather than an error.
            JsonData jsonRetData = parsedJsonData["retData"];

            //戻値用の変数へ1つずつデータをDeserialize
            sAddUserDataResult.user_info = getUserData(jsonRetData["user_info"]);
            // Each list builder drops records whose user_id is null or empty, so counts here can
            // be lower than the array lengths in the reply.
            sAddUserDataResult.charaPossessionList = getCharaList(jsonRetData["chara_list"]);
            sAddUserDataResult.friendList = getFriendList(jsonRetData["friend_list"]);
            sAddUserDataResult.requestFriendList = getFriendList(jsonRetData["friend_request_list"]);
            sAddUserDataResult.approvalFriendList = getFriendList(jsonRetData["friend_approval_wating_list"]);
            sAddUserDataResult.mailList = getMailList(jsonRetData["mail_list"]);
            sAddUserDataResult.itemPossessionList = getItemPossessionList(jsonRetData["item_list"]);
            sAddUserDataResult.materialList = getMaterialList(jsonRetData["material_list"]);
            sAddUserDataResult.fishingList = getFishingList(jsonRetData["fishing_list"]);

            // user_id is copied out of the parsed user_info so it can be read directly from the
            // result.
            sAddUserDataResult.user_id = sAddUserDataResult.user_info.user_id;

            //戻り値へ適応
            sAddUserData.retData = sAddUserDataResult;
            setSAddUserData(sAddUserData);

            // The server's own result becomes commResult, so a well-formed reply with result false
            // still ends in the error popup instead of the callback.
            commResult = sAddUserData.result;
        } catch {
            Debug.LogError("AddUserDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    ///  ユーザ情報以下必要なパラメータを返却するメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetUserData(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetUserData sGetUserData = new SGetUserData();
            SGetUserDataTable sGetUserDataResult = new SGetUserDataTable();

            sGetUserData.result = (bool)parsedJsonData["result"];
            sGetUserData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Same layout as the account creation reply: a user record and eight lists under
            // retData, each read by its builder.
            sGetUserDataResult.user_info = getUserData(jsonRetData["user_info"]);
            sGetUserDataResult.charaPossessionList = getCharaList(jsonRetData["chara_list"]);
            sGetUserDataResult.friendList = getFriendList(jsonRetData["friend_list"]);
            sGetUserDataResult.requestFriendList = getFriendList(jsonRetData["friend_request_list"]);
            sGetUserDataResult.approvalFriendList = getFriendList(jsonRetData["friend_approval_wating_list"]);
            sGetUserDataResult.mailList = getMailList(jsonRetData["mail_list"]);
            sGetUserDataResult.itemPossessionList = getItemPossessionList(jsonRetData["item_list"]);
            sGetUserDataResult.materialList = getMaterialList(jsonRetData["material_list"]);
            //戻先データにデータを入れる
            sGetUserDataResult.fishingList = getFishingList(jsonRetData["fishing_list"]);

            sGetUserData.retData = sGetUserDataResult;
            //戻り値へ適応
            setSGetUserData(sGetUserData);
            // As with account creation, a server result of false is treated as a failed exchange.
            commResult = sGetUserData.result;
        } catch {
            Debug.LogError("GetUserDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 一言コメントを変更
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetUserIntroduce(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            // The reply is mapped onto SAddIntroduceData by LitJson's member-name matching, so the
            // JSON keys must match that type's fields rather than being read one by one.
            SAddIntroduceData sAddIntroduceData = JsonMapper.ToObject<SAddIntroduceData>(jsonText);

            setSAddIntroduceData(sAddIntroduceData);
            // The server's result becomes commResult, so false here also shows the error popup.
            commResult = sAddIntroduceData.result;
        } catch {
            Debug.LogError("AddIntroduceDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 装備アイテムの属性を変更
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetChangeEquipAttribution(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SChangeEquipAttribution sChangequipAttribution = new SChangeEquipAttribution();
            SChangeEquipAttributionResult sChangeequipatributionresult = new SChangeEquipAttributionResult();

            sChangequipAttribution.result = (bool)parsedJsonData["result"];
            sChangequipAttribution.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // convertToInteger gives -1 for a JSON null and 0 for an empty string, so a reply
            // without a real id still parses.
            sChangeequipatributionresult.user_equip_id = convertToInteger(jsonRetData, "user_equip_id");
            sChangeequipatributionresult.user_equip_attribution = convertToInteger(jsonRetData, "user_equip_attribution");

            sChangequipAttribution.retData = sChangeequipatributionresult;
            //戻り値へ適応
            setSChangeEquipAttribution(sChangequipAttribution);
            // commResult is true whenever the reply parses, even if result was false; callers
            // check the stored result field for the server's verdict, as with the other parsers
            // that set true.
            commResult = true;
        } catch {
            Debug.LogError("ChangeEquipAttributionの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 使用キャラクターを変更
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetChangeUserChara(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SChangeUserChara sChangeuserChara = new SChangeUserChara();
            SChangeUserCharaResult sChangeuserCharaResult = new SChangeUserCharaResult();

            sChangeuserChara.result = (bool)parsedJsonData["result"];
            sChangeuserChara.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Reads back the selected chara id and user_level from retData; commResult again
            // ignores the server flag.
            sChangeuserCharaResult.user_chara_id = convertToInteger(jsonRetData, "user_chara_id");
            sChangeuserCharaResult.user_level = convertToInteger(jsonRetData, "user_level");

            sChangeuserChara.retData = sChangeuserCharaResult;
            //戻り値へ適応
            setSChangeUserChara(sChangeuserChara);
            commResult = true;
        } catch {
            Debug.LogError("GetChangeUserDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// キャラクターを開放
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseReleaseChara(WWW commData) {
        try {
            // サーバ通信中にエラーがなく、且つタイムアウトしていなければ...
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SReleaseUserChara sReleaseuserChara = new SReleaseUserChara();
            SReleaseUserCharaResult sReleaseUserCharaResult = new SReleaseUserCharaResult();

            sReleaseuserChara.result = (bool)parsedJsonData["result"];
            sReleaseuserChara.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            sReleaseUserCharaResult.user_chara_id = convertToInteger(jsonRetData, "user_chara_id");
            sReleaseUserCharaResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
            // The reply carries whole chara and material lists, with records lacking a user_id
            // dropped by the builders.
            sReleaseUserCharaResult.mstCharaPossesion = getCharaList(jsonRetData["chara_list"]);
            sReleaseUserCharaResult.tblMaterial = getMaterialList(jsonRetData["material_list"]);

            sReleaseuserChara.retData = sReleaseUserCharaResult;
            //戻り値へ適応
            setSReleaseUserChara(sReleaseuserChara);
            commResult = true;
        } catch {
            Debug.LogError("ReleaseCharaの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// キャラクターの性別を変更するメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseSChangeUserGenderChara(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            // WWWで受け取った結果をJsonクラスでパースしていく
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SChangeUserGender sChangeUserGender = new SChangeUserGender();
            SChangeUserGenderResult sChangeUserGenderResult = new SChangeUserGenderResult();

            sChangeUserGender.result = (bool)parsedJsonData["result"];
            sChangeUserGender.err_code = (string)parsedJsonData["errCode"];

            Debug.Log(parsedJsonData);
            // Here retData is an array; only its first element is read as a user record, and only
            // CP and gender are kept from it. An empty array makes the index throw and the
            // exchange fail.
            MstUser mstUser = getUserData(parsedJsonData["retData"][0]);

            sChangeUserGenderResult.user_possess_cp = mstUser.user_possess_cp;
            sChangeUserGenderResult.user_chara_gender = mstUser.user_chara_gender;
            sChangeUserGender.retData = sChangeUserGenderResult;
            //戻り値へ適応
            setSChangeUserGender(sChangeUserGender);
            commResult = true;
        } catch {
            Debug.LogError("SChangeUserGenderCharaの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// アイテム所持容量を増やすメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseBuyItemStrage(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SExtendItemBoxData extendItemBoxData = new SExtendItemBoxData();
            SExtendItemBoxDataResult extendItemBoxDataResult = new SExtendItemBoxDataResult();

            extendItemBoxData.result = (bool)parsedJsonData["result"];
            extendItemBoxData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // The reply gives both gold balances and the new limit as absolute values; a null
            // value is stored as -1.
            extendItemBoxDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
            extendItemBoxDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
            extendItemBoxDataResult.user_possession_limit = convertToInteger(jsonRetData, "user_possession_limit");

            extendItemBoxData.retData = extendItemBoxDataResult;

            setSExtendItemBox(extendItemBoxData);
            commResult = true;
        } catch {
            Debug.LogError("BuyItemStrageの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// フレンド所持容量を増やすメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseBuyFriendStrage(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SExtendFriendBoxData extendFriendBoxData = new SExtendFriendBoxData();
            SExtendFriendBoxDataResult extendFriendBoxDataResult = new SExtendFriendBoxDataResult();

            extendFriendBoxData.result = (bool)parsedJsonData["result"];
            extendFriendBoxData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            extendFriendBoxDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
            extendFriendBoxDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
            // user_friend_limit is the new limit after the purchase; a null value stores -1.
            extendFriendBoxDataResult.user_friend_limit = convertToInteger(jsonRetData, "user_friend_limit");

            extendFriendBoxData.retData = extendFriendBoxDataResult;

            setSExtendFriendBox(extendFriendBoxData);
            commResult = true;
        } catch {
            Debug.LogError("BuyFriendStrageの通信後処理にてエラー発生!");
            commResult = false;
        }

    }

    /// <summary>
    /// アイテム強化を行う
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseEnforceItem(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SEnforceItemData enforceItemData = new SEnforceItemData();
            SEnforceItemDataResult enforceItemDataResult = new SEnforceItemDataResult();

            enforceItemData.result = (bool)parsedJsonData["result"];
            enforceItemData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            enforceItemDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
            // The possession list is read from a key named result inside retData, separate from
            // the top-level result flag.
            enforceItemDataResult.itemPossessionList = getItemPossessionList(jsonRetData["result"]);

            enforceItemData.retData = enforceItemDataResult;

            setSEnforceItemData(enforceItemData);
            commResult = true;
        } catch {
            Debug.LogError("EnforceItemの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// アイテム進化を行う
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseEvoluteItem(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SEvoluteItemData evoluteItemData = new SEvoluteItemData();
            SEvoluteItemDataResult evoluteItemDataResult = new SEvoluteItemDataResult();

            evoluteItemData.result = (bool)parsedJsonData["result"];
            evoluteItemData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            evoluteItemDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
            // Item and material lists come from item_data and material_data, not the item_list and
            // material_list names used by the user data reply.
            evoluteItemDataResult.item_data = getItemPossessionList(jsonRetData["item_data"]);
            evoluteItemDataResult.material_data = getMaterialList(jsonRetData["material_data"]);

            evoluteItemData.retData = evoluteItemDataResult;

            setSEvoluteItemData(evoluteItemData);
            commResult = true;
        } catch {
            Debug.LogError("EvoluteItemの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// アイテム売却を行う
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseSellItem(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SSellItemData sellItemData = new SSellItemData();
            SSellItemDataResult sellItemDataResult = new SSellItemDataResult();

            sellItemData.result = (bool)parsedJsonData["result"];
            sellItemData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            sellItemDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
            // The remaining possession list sits under MstItemPossession inside retData.
            sellItemDataResult.mstItemPossession = getItemPossessionList(jsonRetData["MstItemPossession"]);

            sellItemData.retData = sellItemDataResult;

            setSSellItemData(sellItemData);
            commResult = true;
        } catch {
            Debug.LogError("GetCPShopDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 釣り友のデータをとるためのジェイソンをパースする
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseFriendsData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SFriendData friendData = new SFriendData();
            SFriendDataResult friendDataResult = new SFriendDataResult();

            friendData.result = (bool)parsedJsonData["result"];
            friendData.err_code = (string)parsedJsonData["errCode"];
            JsonData jsonRetData = parsedJsonData["retData"];
            // Each list is optional: a key whose value is null leaves that list at whatever
            // SFriendDataResult starts with, and the other lists are still read.
            if (jsonRetData["friend_list"] != null) {
                friendDataResult.friend_list = getFriendList(jsonRetData["friend_list"]);
            }
            if (jsonRetData["friend_request_list"] != null) {
                friendDataResult.friend_request_list = getFriendList(jsonRetData["friend_request_list"]);
            }
            if (jsonRetData["friend_approval_wating_list"] != null) {
                friendDataResult.friend_approval_waiting_list = getFriendList(jsonRetData["friend_approval_wating_list"]);
            }

            friendData.retData = friendDataResult;

            // Every friend action stores here, so two friend calls in a row overwrite each other's
            // reply.
            setSFriendData(friendData);
            commResult = true;
        } catch {
            Debug.LogError("釣り友関連の通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// ガチャの情報を取得
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetGachaList(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetGachaEventData getGachaEventData = new SGetGachaEventData();
            SGetGachaEventDataResult getGachaEventDataResult = new SGetGachaEventDataResult();

            getGachaEventData.result = (bool)parsedJsonData["result"];
            getGachaEventData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Gacha entries are under GachaEventList; getGachaEventList keeps every entry, since
            // there is no user_id filter for them.
            getGachaEventDataResult.gacha_event_list = getGachaEventList(jsonRetData["GachaEventList"]);

            getGachaEventData.retData = getGachaEventDataResult;

            setSGetGachaEventData(getGachaEventData);
            commResult = true;
        } catch {
            Debug.LogError("GetGachaListの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// ガチャを引く
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseDrawGacha(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SDrawGachaData drawGachaData = new SDrawGachaData();
            SDrawGachaDataResult drawGachaDataResult = new SDrawGachaDataResult();

            drawGachaData.result = (bool)parsedJsonData["result"];
            drawGachaData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Gives the CP left after the draw and the possession list under item_possess_list.
            drawGachaDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
            drawGachaDataResult.item_possess_list = getItemPossessionList(jsonRetData["item_possess_list"]);

            drawGachaData.retData = drawGachaDataResult;

            setSDrawGachaData(drawGachaData);
            commResult = true;
        } catch {
            Debug.LogError("GetGachaListの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// CPショップのデータを取得
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetCPShopData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetCPShopData cpShopData = new SGetCPShopData();
            SGetCPShopDataResult cpShopDataResult = new SGetCPShopDataResult();

            cpShopData.result = (bool)parsedJsonData["result"];
            cpShopData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Shop records are taken as they are: every record is kept, and a null number becomes
            // -1.
            cpShopDataResult.CPShopList = getCPList(jsonRetData["CPShopList"]);
            cpShopData.retData = cpShopDataResult;

            setSGetCpShopData(cpShopData);
            commResult = true;
        } catch {
            Debug.LogError("GetCPShopDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// ゴールドショップ用データを作成
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetGoldShopData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetGoldShopData goldShopData = new SGetGoldShopData();
            SGetGoldShopDataResult goldShopDataResult = new SGetGoldShopDataResult();

            goldShopData.result = (bool)parsedJsonData["result"];
            goldShopData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // The gold shop list sits under GoldShopList; product_name is the only string field in
            // it.
            goldShopDataResult.goldShopList = getGoldList(jsonRetData["GoldShopList"]);
            goldShopData.retData = goldShopDataResult;

            setSGetGoldShopData(goldShopData);
            commResult = true;
        } catch {
            Debug.LogError("GetGoldShopDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// アイテムショップ用データを作成
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetItemShopData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetItemShopData itemShopData = new SGetItemShopData();
            SGetItemShopDataResult itemShopDataResult = new SGetItemShopDataResult();

            itemShopData.result = (bool)parsedJsonData["result"];
            itemShopData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // The item shop list sits under ItemShopList; each record names a product item kind
            // and item id.
            itemShopDataResult.itemShopList = getItemList(jsonRetData["ItemShopList"]);
            itemShopData.retData = itemShopDataResult;

            setSGetItemShopData(itemShopData);
            commResult = true;
        } catch {
            Debug.LogError("GetGoldShopDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

	/// <summary>
	/// ガッツショップ用データを作成
	/// </summary>
	/// <param name="commData">サーバからの通信結果</param>
	/// <returns></returns>
	private IEnumerator ParseGetGutsShopData(WWW commData) {
		try {
			if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
				commResult = false;
				yield break;
			}
			string jsonText = JudgeConnectResult(commData.text);
			if (jsonText.Equals(string.Empty)) {
				commResult = false;
				yield break;
			}

			JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

			SGetGutsShopData gutsShopData = new SGetGutsShopData();
			SGetGutsShopDataResult gutsShopDataResult = new SGetGutsShopDataResult();

			gutsShopData.result = (bool)parsedJsonData["result"];
			gutsShopData.err_code = (string)parsedJsonData["errCode"];

			JsonData jsonRetData = parsedJsonData["retData"];

			// The guts shop list sits under GutsShopList, with the same numeric fields as the CP
			// list.
			gutsShopDataResult.gutsShopList = getGutsList(jsonRetData["GutsShopList"]);
			gutsShopData.retData = gutsShopDataResult;

			setSGetGutsShopData(gutsShopData);
			commResult = true;
		} catch {
			Debug.LogError("GetGutsShopDataの通信後処理にてエラー発生!");
			commResult = false;
		}
	}
    
    //CP Shopへの通信処理メソッド
    private IEnumerator ParseBuyCPData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SBuyCPData buyData = new SBuyCPData();
            SBuyCPDataResult buyDataResult = new SBuyCPDataResult();

            buyData.result = (bool)parsedJsonData["result"];
            buyData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Reads the amount bought plus the new totals of both gold balances and CP.
            buyDataResult.buy_cp = convertToInteger(jsonRetData, "buy_cp");
            buyDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
            buyDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
            buyDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");

            buyData.retData = buyDataResult;

            setSBuyCPData(buyData);
            commResult = true;
        } catch {
            Debug.LogError("BuyCPDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// ペイロードを受け取った後、実際にdb上に書き込みを行う
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParsePayLoadData(WWW commData) {
        try {
            Debug.Log("parspayload start");
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SPayloadData sPayloadData = new SPayloadData();
            SPayloadDataResult sPayloadDataResult = new SPayloadDataResult();

            sPayloadData.result = (bool)parsedJsonData["result"];
            sPayloadData.err_code = (string)parsedJsonData["errCode"];
            Debug.Log(parsedJsonData);

            // Only result and errCode are used from this reply; retData stays an empty
            // SPayloadDataResult.
            JsonData jsonRetData = parsedJsonData["retData"];

            sPayloadData.retData = sPayloadDataResult;

            setSPayloadData(sPayloadData);
            Debug.Log("parspayload end");
            // commResult is true once the reply parses; the server's verdict is in
            // getSPayloadData().result.
            commResult = true;
        } catch {
            Debug.LogError("sPayloadDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// ゴールド購入処理が成功していた場合は、
    /// OK!って言ってあげる
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseBuyGoldData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SBuyGoldData buyData = new SBuyGoldData();
            SBuyGoldDataResult buyDataResult = new SBuyGoldDataResult();

            buyData.result = (bool)parsedJsonData["result"];
            buyData.err_code = (string)parsedJsonData["errCode"];

            Debug.Log(parsedJsonData);
            JsonData jsonRetData = parsedJsonData["retData"];

            // Shared by BUY_GOLD and BUY_TEST_GOLD: both gold balances and buy_gold come back.
            buyDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
            buyDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
            buyDataResult.buy_gold = convertToInteger(jsonRetData, "buy_gold");

            buyData.retData = buyDataResult;

            setSBuyGoldData(buyData);
            commResult = true;
        } catch {
            Debug.LogError("BuyGoldDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// アイテム購入処理が成功していた場合は、
    /// OK!って言ってあげる
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetBuyData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetBuyData buyData = new SGetBuyData();
            SGetBuyDataResult buyDataResult = new SGetBuyDataResult();

            buyData.result = (bool)parsedJsonData["result"];
            buyData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            buyDataResult.product_id = convertToInteger(jsonRetData, "product_id");
            buyDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
            buyDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
            // possession_item_list is parsed with the material builder, so each record needs a
            // user_id to be kept.
            buyDataResult.possession_item_list = getMaterialList(jsonRetData["possession_item_list"]);

            buyData.retData = buyDataResult;

            setSGetBuyItemData(buyData);
            // sGetBuyItemData is the object just stored, so this tests the server's result: false
            // ends the exchange as a failure, true lets it succeed.
            if (sGetBuyItemData.result == false) {
                commResult = false;
                yield break;
            }
            commResult = true;
        } catch {
            Debug.LogError("GetBuyDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

	/// <summary>
    /// ガッツが購入成功後の処理
    /// </summary>
    /// <param name="commData">サーバから通信結果</param>
    private IEnumerator ParseSBuyGutsData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SBuyGutsData buyData = new SBuyGutsData();
			SBuyGutsDataResult buyDataResult = new SBuyGutsDataResult();

			buyData.result = (bool)parsedJsonData["result"];
            buyData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

			// buy_guts is the amount bought; user_guts is the new total after the purchase.
			buyDataResult.buy_guts = convertToInteger(jsonRetData, "buy_guts");
			buyDataResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");
			buyDataResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
			buyDataResult.user_guts = convertToInteger(jsonRetData, "user_guts");

            buyData.retData = buyDataResult;

			setSBuyGutsData(buyData);
            commResult = true;
        }catch{
            Debug.LogError("SBuyGutsDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// メールを開いたメソッド
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseMailOpenData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            // Mapped onto SSendMailData by LitJson's member-name matching, then stored in the
            // shared mail slot.
            SSendMailData mailOpenData = JsonMapper.ToObject<SSendMailData>(jsonText);

            setSSendMailData(mailOpenData);
            commResult = true;
        } catch {
            Debug.LogError("MailOpenDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// メールを削除したメソッド
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseeMailDeleteData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            SSendMailData mailOpenData = JsonMapper.ToObject<SSendMailData>(jsonText);

            // Stored in the same slot as an opened mail, through setSSendMailData.
            setSSendMailData(mailOpenData);
            commResult = true;
        } catch {
            Debug.LogError("MailDeleteDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 受け取れるガッツを一気に受け取った
    /// </summary>
    /// <param name="commData"></param>
    /// <returns></returns>
    private IEnumerator ParseMailSendGuts(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SSendGutsData sendGutsData = new SSendGutsData();
            SSendGutsDataResult sendGutsDataResult = new SSendGutsDataResult();

            sendGutsData.result = (bool)parsedJsonData["result"];
            sendGutsData.err_code = (string)parsedJsonData["errCode"];
            // Here retData itself is a boolean and is copied into the result; a non-boolean value
            // throws and the exchange fails.
            sendGutsDataResult.result = (bool)parsedJsonData["retData"];
            sendGutsData.retData = sendGutsDataResult;

            setSSendGutsData(sendGutsData);
            commResult = true;
        } catch {
            Debug.LogError("MailSendGutsの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 初回レビュー報酬の結果(報酬後のCP)を受け取る
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseFirstReview(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }

            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SFirstReviewData firstReviewData = new SFirstReviewData();
            firstReviewData.result = (bool)parsedJsonData["result"];
            firstReviewData.err_code = (string)parsedJsonData["errCode"];
            // retData is an object whose user_possess_cp is read into the result already held by
            // firstReviewData.
            firstReviewData.retData.user_possess_cp = convertToInteger(parsedJsonData["retData"], "user_possess_cp");

            setSFirstReviewData(firstReviewData);
            commResult = true;
        } catch {
            Debug.LogError("FirstReviewの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

	/// <summary>
	/// ゲームスタート時にコインを消費
	/// </summary>
	/// <param name="commData"></param>
	/// <returns></returns>
	private IEnumerator ParseGetStartGameData(WWW commData) {
		try {
			if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
				commResult = false;
				yield break;
			}
			string jsonText = JudgeConnectResult(commData.text);
			if (jsonText.Equals(string.Empty)) {
				commResult = false;
				yield break;
			}
			JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

			SGetStartGameData getStartGameData = new SGetStartGameData();
			SGetStartGameDataResult getStartGameDataResult = new SGetStartGameDataResult();

			getStartGameData.result = (bool)parsedJsonData["result"];
			getStartGameData.err_code = (string)parsedJsonData["errCode"];

			JsonData jsonRetData = parsedJsonData["retData"];

			getStartGameDataResult.user_guts = convertToInteger(jsonRetData, "user_guts");
			getStartGameDataResult.user_possess_cp = convertToInteger(jsonRetData, "user_possess_cp");
			// user_last_use_guts must be in yyyy-MM-dd HH:mm:ss form; other text yields
			// DateTime.MinValue instead of failing the parse.
			getStartGameDataResult.user_last_use_guts = convertToDateTime(jsonRetData, "user_last_use_guts");

			getStartGameData.retData = getStartGameDataResult;

			setSGetStartGameData(getStartGameData);
			// commResult follows the server's result flag here, so a refused start shows the error
			// popup.
			commResult = getStartGameData.result;
		} catch {
			Debug.LogError("SGetStartGameDataの通信後処理にてエラー発生!");
			commResult = false;
		}
	}

	/// <summary>
	/// 延長時間を受けとる
	/// </summary>
	/// <param name="commData"></param>
	/// <returns></returns>
	private IEnumerator ParseGetAddGameTimeData(WWW commData) {
		try {
			if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
				commResult = false;
				yield break;
			}
			string jsonText = JudgeConnectResult(commData.text);
			if (jsonText.Equals(string.Empty)) {
				commResult = false;
				yield break;
			}
			JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

			SGetAddGameTimeData getAddGameTimeData = new SGetAddGameTimeData();
			SGetAddGameTimeDataResult getAddGameTimeResult = new SGetAddGameTimeDataResult();

			getAddGameTimeData.result = (bool)parsedJsonData["result"];
			getAddGameTimeData.err_code = (string)parsedJsonData["errCode"];

			JsonData jsonRetData = parsedJsonData["retData"];

			// extension_time and both gold balances come back; a null value is stored as -1.
			getAddGameTimeResult.extension_time = convertToInteger(jsonRetData, "extension_time");
			getAddGameTimeResult.user_present_gold = convertToInteger(jsonRetData, "user_present_gold");
			getAddGameTimeResult.user_purchase_gold = convertToInteger(jsonRetData, "user_purchase_gold");

			getAddGameTimeData.retData = getAddGameTimeResult;

			setSGetAddGameTimeData(getAddGameTimeData);
			commResult = true;
        } catch {
            Debug.LogError("SGetAddGameTimeDataの通信後処理にてエラー発生!");
            commResult = false;
        }
	}

   
    /// <summary>
	/// リザルト画面に表示するデータ及び、図鑑に
    /// 反映させる情報を受け取るためのメソッド
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseGetEndGameData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SGetEndGameData getEndGameData = new SGetEndGameData();
            SGetEndGameDataResult getEndGameDataResult = new SGetEndGameDataResult();

            getEndGameData.result = (bool)parsedJsonData["result"];
            getEndGameData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // The user record key is user_Data with a capital D, and the caught fish list is under
            // fish_list, not fishing_list.
            getEndGameDataResult.user_Data = getUserData(jsonRetData["user_Data"]);
            getEndGameDataResult.item_list = getItemPossessionList(jsonRetData["item_list"]);
            getEndGameDataResult.material_list = getMaterialList(jsonRetData["material_list"]);
            getEndGameDataResult.chara_list = getCharaList(jsonRetData["chara_list"]);
            getEndGameDataResult.fish_list = getFishingList(jsonRetData["fish_list"]);
            // get_item holds the reward record; getMstReward decides from its null fields which
            // rewards exist.
            getEndGameDataResult.rewardData = getMstReward(jsonRetData["get_item"]);
            // Count is safe to read because getItemPossessionList returns a list in every case,
            // never null.
            Debug.Log("アイテムリストの数" + getEndGameDataResult.item_list.Count);

            getEndGameData.retData = getEndGameDataResult;

            setSGetEndGameData(getEndGameData);
            // commResult follows the server's result flag for the end of a round.
            commResult = getEndGameData.result;
        } catch {
            Debug.LogError("SGetEndGameDataの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 初回ガチャの結果とアイテムのパラメータを受け取る
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseDrawFirstGachaData(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SDrawGachaFirstData sDrawGachaFirstData = new SDrawGachaFirstData();
            SDrawGachaFirstResult sDrawGachaFirstResult = new SDrawGachaFirstResult();

            sDrawGachaFirstData.result = (bool)parsedJsonData["result"];
            sDrawGachaFirstData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // Five drawn ids come back under separate keys drawId_0 to drawId_4; a null one is
            // stored as -1.
            sDrawGachaFirstResult.drawId_0 = convertToInteger(jsonRetData, "drawId_0");
            sDrawGachaFirstResult.drawId_1 = convertToInteger(jsonRetData, "drawId_1");
            sDrawGachaFirstResult.drawId_2 = convertToInteger(jsonRetData, "drawId_2");
            sDrawGachaFirstResult.drawId_3 = convertToInteger(jsonRetData, "drawId_3");
            sDrawGachaFirstResult.drawId_4 = convertToInteger(jsonRetData, "drawId_4");
            sDrawGachaFirstResult.itemPossessionList = getItemPossessionList(jsonRetData["itemPossessionList"]);

            sDrawGachaFirstData.retData = sDrawGachaFirstResult;

            setSDrawGachaFirstData(sDrawGachaFirstData);
            commResult = true;
        } catch {
            Debug.LogError("DrawFirstGachaの通信後処理にてエラー発生!");
            commResult = false;
        }
    }

    /// <summary>
    /// 装備アイテムを変更した際に、
    /// そのアイテム関連の情報を受け取る
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseChangeItem(WWW commData) {
        try {
            if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
                commResult = false;
                yield break;
            }
            string jsonText = JudgeConnectResult(commData.text);
            if (jsonText.Equals(string.Empty)) {
                commResult = false;
                yield break;
            }
            JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

            SChangeEquipData sChangeEquipData = new SChangeEquipData();
            SChangeEquipResult sChangeEquipResult = new SChangeEquipResult();

            sChangeEquipData.result = (bool)parsedJsonData["result"];
            sChangeEquipData.err_code = (string)parsedJsonData["errCode"];

            JsonData jsonRetData = parsedJsonData["retData"];

            // The reply gives the possession list after the change and the resulting attribution.
            sChangeEquipResult.itemPossessionList = getItemPossessionList(jsonRetData["itemPossessionList"]);
            sChangeEquipResult.user_attribution = convertToInteger(jsonRetData, "user_attribution");

            sChangeEquipData.retData = sChangeEquipResult;

            setSChangeEquipData(sChangeEquipData);
            commResult = true;
        } catch {
            Debug.LogError("ChangeItemの通信後処理にてエラー発生!");
            commResult = false;
        }

    }

    /// <summary>
    /// Ranking parsers have no try/catch. If a bad reply throws, the coroutine stops and
    /// commResult keeps the false value set in ParseWWWResult.
    /// </summary>
    private IEnumerator ParseGetMNRankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        // GetRankingDataFromTop numbers records by array position, so the first record is rank 1.
        getRankingResult = GetRankingDataFromTop(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetMonthlyNationalRankingData(getRankingData);
        commResult = true;
    }

    private IEnumerator ParseGetWNRankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        getRankingResult = GetRankingDataFromTop(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetWeeklyNationalRankingData(getRankingData);
        commResult = true;
    }

    /// <summary>
    /// Builds one TblRanking per array element, with rank set to the index plus one, so the
    /// server's order alone decides rank.
    /// </summary>
    private SGetRankingResult GetRankingDataFromTop(JsonData jsonData) {
        SGetRankingResult getRankingResult = new SGetRankingResult();
        getRankingResult.rankingList = new List<TblRanking>();

        JsonData jsonRetData = jsonData;
        for (int i = 0; i < jsonRetData.Count; i++) {
            TblRanking ranking = new TblRanking();
            // For example, the third record in the array (i = 2) gets rank 3.
            ranking.rank = i + 1;

            JsonData record = jsonRetData[i];

            MstUser mstUser = new MstUser();

            // Each field goes through the converters: a null number becomes -1 and a null string
            // stays null.
            mstUser.user_id = convertToString(record, "user_id");
            mstUser.user_name = convertToString(record, "user_name");
            mstUser.user_level = convertToInteger(record, "user_level");
            mstUser.user_area = convertToInteger(record, "user_area");
            mstUser.user_introduce = convertToString(record, "user_introduce");
            mstUser.user_invitation_id = convertToString(record, "user_invitation_id");
            mstUser.user_invitation_count = convertToInteger(record, "user_invitation_count");
            mstUser.user_chara_id = convertToInteger(record, "user_chara_id");
			mstUser.user_chara_gender = convertToInteger(record, "user_chara_gender");
            mstUser.user_equip_id = convertToInteger(record, "user_equip_id");
            mstUser.user_equip_attribution = convertToInteger(record, "user_equip_attribution");
            mstUser.user_purchase_gold = convertToInteger(record, "user_purchase_gold");
            mstUser.user_present_gold = convertToInteger(record, "user_present_gold");
            mstUser.user_possess_cp = convertToInteger(record, "user_possess_cp");
            mstUser.user_guts = convertToInteger(record, "user_guts");
            mstUser.user_possession_limit = convertToInteger(record, "user_possession_limit");
            mstUser.user_monthly_high_score = convertToInteger(record, "user_monthly_high_score");
            mstUser.user_weekly_high_score = convertToInteger(record, "user_weekly_high_score");
            mstUser.user_high_score = convertToInteger(record, "user_high_score");

            ranking.userData = mstUser;
            getRankingResult.rankingList.Add(ranking);
        }


        return getRankingResult;
    }

    private IEnumerator ParseGetMURankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        // User rankings use GetRankingDataFromUser, which takes each rank from the record instead
        // of from its position.
        getRankingResult = GetRankingDataFromUser(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetMonthlyUserRankingData(getRankingData);
        commResult = true;
    }

    private IEnumerator ParseGetMFRankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        // The friend ranking parsers use the top-list builder, numbering by array position like
        // the national ones.
        getRankingResult = GetRankingDataFromTop(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetMonthlyFriendRankingData(getRankingData);
        commResult = true;
    }

    private IEnumerator ParseGetWURankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        getRankingResult = GetRankingDataFromUser(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetWeeklyUserRankingData(getRankingData);
        commResult = true;
    }

    private IEnumerator ParseGetWFRankingData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetRankingData getRankingData = new SGetRankingData();
        SGetRankingResult getRankingResult = new SGetRankingResult();

        getRankingData.result = (bool)parsedJsonData["result"];
        getRankingData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        getRankingResult = GetRankingDataFromTop(jsonRetData);
        getRankingData.retData = getRankingResult;

        setSGetWeeklyFriendRankingData(getRankingData);
        commResult = true;
    }

    /// <summary>
    /// Same as the top-list builder except that rank comes from each record's rank field, and the
    /// gold and CP fields are not read, so they keep MstUser's defaults.
    /// </summary>
    private SGetRankingResult GetRankingDataFromUser(JsonData jsonData) {
        SGetRankingResult getRankingResult = new SGetRankingResult();
        getRankingResult.rankingList = new List<TblRanking>();

        JsonData jsonRetData = jsonData;
        for (int i = 0; i < jsonRetData.Count; i++) {

            TblRanking ranking = new TblRanking();
            // For example, a record with rank 1284 keeps 1284 even when it is first in the array;
            // a null rank gives -1.
            ranking.rank = convertToInteger(jsonRetData[i], "rank");

            JsonData record = jsonRetData[i];

            MstUser mstUser = new MstUser();

            mstUser.user_id = convertToString(record, "user_id");
            mstUser.user_name = convertToString(record, "user_name");
            mstUser.user_level = convertToInteger(record, "user_level");
            mstUser.user_area = convertToInteger(record, "user_area");
            mstUser.user_introduce = convertToString(record, "user_introduce");
            mstUser.user_invitation_id = convertToString(record, "user_invitation_id");
            mstUser.user_invitation_count = convertToInteger(record, "user_invitation_count");
            mstUser.user_chara_id = convertToInteger(record, "user_chara_id");
			mstUser.user_chara_gender = convertToInteger(record, "user_chara_gender");
            mstUser.user_equip_attribution = convertToInteger(record, "user_equip_attribution");
            mstUser.user_equip_id = convertToInteger(record, "user_equip_id");
            mstUser.user_guts = convertToInteger(record, "user_guts");
            mstUser.user_possession_limit = convertToInteger(record, "user_possession_limit");
            mstUser.user_monthly_high_score = convertToInteger(record, "user_monthly_high_score");
            mstUser.user_weekly_high_score = convertToInteger(record, "user_weekly_high_score");
            mstUser.user_high_score = convertToInteger(record, "user_high_score");

            ranking.userData = mstUser;
            getRankingResult.rankingList.Add(ranking);
        }

        return getRankingResult;
    }

    /// <summary>
    /// ガッツの受け取りが成功したかを受け取る
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseReceiveGuts(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }

        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SGetMailListData getMailListData = new SGetMailListData();
        SGetMailListResult getMailListResult = new SGetMailListResult();

        getMailListData.result = (bool)parsedJsonData["result"];
        getMailListData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];

        // The reply carries the updated player record under playerInfo and the mail list under
        // mailList.
        getMailListResult.playerInfo = getUserData(jsonRetData["playerInfo"]);
        getMailListResult.mailList = getMailList(jsonRetData["mailList"]);

        getMailListData.retData = getMailListResult;

        setSGetMailListData(getMailListData);
        commResult = true;
    }

    /// <summary>
    /// デバッグ用に全データを受け取る
    /// </summary>
    /// <param name="commData">サーバからの通信結果</param>
    /// <returns></returns>
    private IEnumerator ParseDebugGetAllData(WWW commData) {
        if (GetErrorFromServer(commData) == false || timeOutFlg == true) {
            // Logs which of the two failure causes applied before failing.
            if (timeOutFlg == true) {
                Debug.Log("Timeout");
            } else {
                Debug.Log("NotTimeout");
            }
            commResult = false;
            yield break;
        }
        string jsonText = JudgeConnectResult(commData.text);
        if (jsonText.Equals(string.Empty)) {
            commResult = false;
            yield break;
        }
        
        JsonData parsedJsonData = JsonMapper.ToObject(jsonText);

        SDebugGetAllData debugGetAllData = new SDebugGetAllData();
        SDebugGetAllDataResult debugGetAllDataResult = new SDebugGetAllDataResult();

        debugGetAllData.result = (bool)parsedJsonData["result"];
        debugGetAllData.err_code = (string)parsedJsonData["errCode"];

        JsonData jsonRetData = parsedJsonData["retData"];
        debugGetAllDataResult.itemPossessionList = getItemPossessionList(jsonRetData["item_list"]);
        debugGetAllDataResult.charaPossessionList = getCharaList(jsonRetData["chara_list"]);
        debugGetAllDataResult.materialList = getMaterialList(jsonRetData["material_list"]);
        // The user record key here is user_infomation, spelled that way in the reply.
        debugGetAllDataResult.user_info = getUserData(jsonRetData["user_infomation"]);

        debugGetAllData.retData = debugGetAllDataResult;

        setSDebugGetAllData(debugGetAllData);
        commResult = true;
    }

    #region パーサのお手伝い

    /// <summary>
    /// JsonDataを文字列に変換する
    /// </summary>
    /// <param name="record">JsonData形式での、サーバから返ってきた要素の値</param>
    /// <param name="column">パースしたい要素の名称</param>
    /// <returns>パースに成功していれば、結果。そうでなければ、null</returns>
    private string convertToString(JsonData record, string column) {
        try {
            string columnGet = null;
            // A JSON null gives a null string rather than an error; a value that is not a JSON
            // string, such as a number, makes the cast throw, which is logged with the column name
            // and rethrown.
            if (record[column] != null) {
                columnGet = (string)record[column];
            }
            return columnGet;
        } catch {
            Debug.LogError("stringへのパースに失敗しました! : " + column);
            throw;
        }
    }

    /// <summary>
    /// JsonDataを整数値へ変換する
    /// </summary>
    /// <param name="record">JsonData形式での、サーバから返ってきた要素の値</param>
    /// <param name="column">パースしたい要素の名称</param>
    /// <returns>パースに成功していれば、結果。そうでなければ、-1</returns>
    private int convertToInteger(JsonData record, string column) {
        try {
            // Starts at -1, which is what a JSON null returns; getMstReward relies on that -1 to
            // detect absent rewards.
            int columnGet = -1;
            if (record[column] != null) {
                string columnGetString = record[column].ToString();
                if (!string.IsNullOrEmpty(columnGetString)) {
                    // For example, 12 or "12" gives 12, an empty string gives 0 and null gives -1;
                    // text like 1.5 or abc makes int.Parse throw, which is logged and rethrown so
                    // the calling parser fails.
                    columnGet = int.Parse(columnGetString);
                } else {
                    columnGet = 0;
                }
            }
            return columnGet;
        } catch {
            Debug.LogError("intへのパースに失敗しました!(" + column + ")");
            throw;
        }
    }

    /// <summary>
    /// JsonDataを日付へ変換する
    /// </summary>
    /// <param name="record">JsonData形式での、サーバから返ってきた要素の値</param>
    /// <param name="column">パースしたい要素の名称</param>
    /// <returns>パースに成功していれば、結果。そうでなければ、DateTime型の初期値</returns>
    private DateTime convertToDateTime(JsonData record, string column) {
        try {
            DateTime columnGet = new DateTime();
            // Unlike the other converters this one never throws: a null value, a non-matching
            // string or a non-string value each yield DateTime.MinValue.
            if (record[column] != null) {
                string columnGetString = (string)record[column];
                // The format is exact and culture-invariant: 24-hour hours, a single space between
                // date and time, no fractional seconds and no zone.
                if (DateTime.TryParseExact(columnGetString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out columnGet)) {
                    return columnGet;
                } else {
                    Debug.Log("DateTimeへのパースに失敗しました!(" + column + ")");
                }
            }
            return columnGet;
        } catch {
            Debug.LogError("DateTimeへのパースに失敗しました!");
            return new DateTime();
        }
    }
    #endregion

    #region 各種jsonParseのレコード生成部分

    /// <summary>
    /// ユーザの情報が入っているであろうjsonをMstUserクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private MstUser getUserData(JsonData retData) {
        try {
            MstUser mstUser = new MstUser();
            // A null or empty object gives a default MstUser, so a missing user block never fails
            // the parse.
            if (retData == null || retData.Count == 0) {
                return mstUser;
            }
            // Serialising and re-reading makes a separate JsonData tree for the record before its
            // fields are read.
            string userRecordJson = JsonMapper.ToJson(retData);

            JsonData userRecord = JsonMapper.ToObject(userRecordJson);

            mstUser.user_id = convertToString(userRecord, "user_id");
            mstUser.user_name = convertToString(userRecord, "user_name");
            mstUser.user_level = convertToInteger(userRecord, "user_level");
            mstUser.user_area = convertToInteger(userRecord, "user_area");
            mstUser.user_introduce = convertToString(userRecord, "user_introduce");
            mstUser.user_invitation_id = convertToString(userRecord, "user_invitation_id");
            mstUser.user_invitation_count = convertToInteger(userRecord, "user_invitation_count");
            mstUser.user_chara_id = convertToInteger(userRecord, "user_chara_id");
            mstUser.user_chara_gender = convertToInteger(userRecord, "user_chara_gender");
            mstUser.user_equip_id = convertToInteger(userRecord, "user_equip_id");
            mstUser.user_equip_attribution = convertToInteger(userRecord, "user_equip_attribution");
            mstUser.user_purchase_gold = convertToInteger(userRecord, "user_purchase_gold");
            mstUser.user_present_gold = convertToInteger(userRecord, "user_present_gold");
            mstUser.user_possess_cp = convertToInteger(userRecord, "user_possess_cp");
            mstUser.user_guts = convertToInteger(userRecord, "user_guts");
            // The last guts use time goes through the strict date format; bad text leaves
            // DateTime.MinValue.
            mstUser.user_last_use_guts = convertToDateTime(userRecord, "user_last_use_guts");
            mstUser.user_possession_limit = convertToInteger(userRecord, "user_possession_limit");
            mstUser.user_friend_limit = convertToInteger(userRecord, "user_friend_limit");
            mstUser.user_monthly_high_score = convertToInteger(userRecord, "user_monthly_high_score");
            mstUser.user_weekly_high_score = convertToInteger(userRecord, "user_weekly_high_score");
            mstUser.user_high_score = convertToInteger(userRecord, "user_high_score");
            mstUser.user_total_cp = convertToInteger(userRecord, "user_total_cp");
            mstUser.user_total_play = convertToInteger(userRecord, "user_total_play");
            mstUser.user_max_cp = convertToInteger(userRecord, "user_max_cp");
            mstUser.user_max_chain = convertToInteger(userRecord, "user_max_chain");
            mstUser.user_max_national_ranking = convertToInteger(userRecord, "user_max_national_ranking");

            return mstUser;
        } catch {
            Debug.LogError("MstUserへのパースに失敗しました!");
            throw;
        }

    }

    /// <summary>
    ///  所持アイテムのデータが入っているであろうjsonをMstItemPossessionクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<MstItemPossession> getItemPossessionList(JsonData retData) {
        // No try/catch here: a conversion error propagates to the calling parser's catch, which
        // fails the exchange.
        List<MstItemPossession> mstItemPossessions = new List<MstItemPossession>();
        if(retData == null || retData.Count == 0) {
            return mstItemPossessions;
        }
        for (int i = 0; i < retData.Count; i++) {
            string mstItemPossessionRecord = JsonMapper.ToJson(retData[i]);

            JsonData mstItemRecord = JsonMapper.ToObject(mstItemPossessionRecord);

            MstItemPossession mstItemPossession = new MstItemPossession();

            mstItemPossession.item_possession_id = convertToInteger(mstItemRecord, "item_possession_id");
            mstItemPossession.user_id = convertToString(mstItemRecord, "user_id");
            // The server key is item_kind, stored into item_kind_id.
            mstItemPossession.item_kind_id = convertToInteger(mstItemRecord, "item_kind");
            mstItemPossession.item_id = convertToInteger(mstItemRecord, "item_id");
            mstItemPossession.item_state = convertToInteger(mstItemRecord, "item_state");
            mstItemPossession.item_level = convertToInteger(mstItemRecord, "item_level");
            mstItemPossession.item_exp = convertToInteger(mstItemRecord, "item_exp");
            mstItemPossession.item_skill_level = convertToInteger(mstItemRecord, "item_skill_level");
            mstItemPossession.item_skill_level_max = convertToInteger(mstItemRecord, "item_skill_level_max");
            mstItemPossession.item_skill_exp = convertToInteger(mstItemRecord, "item_skill_exp");

            //Jsonが空の場合は、idがnullとなる
            if (!string.IsNullOrEmpty(mstItemPossession.user_id)) {
                // For example, a two-element array whose second element has a null user_id yields
                // a list of one item.
                mstItemPossessions.Add(mstItemPossession);
            }
        }
        return mstItemPossessions;
    }

    /// <summary>
    /// 釣り友のデータが入っているであろうjsonをMstUserクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<MstUser> getFriendList(JsonData retData) {
        try {
            List<MstUser> mstFriends = new List<MstUser>();
            if (retData == null || retData.Count == 0) {
                return mstFriends;
            }
            for (int i = 0; i < retData.Count; i++) {

                string mstUserRecord = JsonMapper.ToJson(retData[i]);

                JsonData mstUserData = JsonMapper.ToObject(mstUserRecord);

                MstUser mstFriend = new MstUser();

                // Reads only the public profile fields; gold, CP, dates and lifetime totals stay
                // at MstUser defaults.
                mstFriend.user_id = convertToString(mstUserData, "user_id");
                mstFriend.user_name = convertToString(mstUserData, "user_name");
                mstFriend.user_level = convertToInteger(mstUserData, "user_level");
                mstFriend.user_area = convertToInteger(mstUserData, "user_area");
                mstFriend.user_introduce = convertToString(mstUserData, "user_introduce");
                mstFriend.user_invitation_id = convertToString(mstUserData, "user_invitation_id");
                mstFriend.user_invitation_count = convertToInteger(mstUserData, "user_invitation_count");
                mstFriend.user_chara_id = convertToInteger(mstUserData, "user_chara_id");
                mstFriend.user_chara_gender = convertToInteger(mstUserData, "user_chara_gender");
                mstFriend.user_equip_id = convertToInteger(mstUserData, "user_equip_id");
                mstFriend.user_equip_attribution = convertToInteger(mstUserData, "user_equip_attribution");
                mstFriend.user_guts = convertToInteger(mstUserData, "user_guts");
                mstFriend.user_possession_limit = convertToInteger(mstUserData, "user_possession_limit");
                mstFriend.user_monthly_high_score = convertToInteger(mstUserData, "user_monthly_high_score");
                mstFriend.user_weekly_high_score = convertToInteger(mstUserData, "user_weekly_high_score");
                mstFriend.user_high_score = convertToInteger(mstUserData, "user_high_score");

                // Entries without a user_id are dropped, so an array holding one empty object
                // gives an empty list.
                if (!string.IsNullOrEmpty(mstFriend.user_id)) {
                    mstFriends.Add(mstFriend);
                }
            }
            return mstFriends;
        } catch {
            Debug.LogError("MstFriendへのパースに失敗しました!");
            throw;
        }
    }

    /// <summary>
    ///キャラクターの所有データが入っているであろうjsonをMstCharaPossesionクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<MstCharaPossesion> getCharaList(JsonData retData) {
        List<MstCharaPossesion> mstCharaPossesionDatas = new List<MstCharaPossesion>();

        if(retData == null || retData.Count == 0) {
            return mstCharaPossesionDatas;
        }

        for (int i = 0; i < retData.Count; i++) {
            string mstCharaPossesionRecord = JsonMapper.ToJson(retData[i]);

            JsonData mstCharaPossesionDataRecord = JsonMapper.ToObject(mstCharaPossesionRecord);

            MstCharaPossesion mstCharaPossesionData = new MstCharaPossesion();

            mstCharaPossesionData.user_id = convertToString(mstCharaPossesionDataRecord, "user_id");
            mstCharaPossesionData.chara_id = convertToInteger(mstCharaPossesionDataRecord, "chara_id");
            mstCharaPossesionData.chara_state = convertToInteger(mstCharaPossesionDataRecord, "chara_state");
            mstCharaPossesionData.chara_level = convertToInteger(mstCharaPossesionDataRecord, "chara_level");
            mstCharaPossesionData.chara_exp = convertToInteger(mstCharaPossesionDataRecord, "chara_exp");

            // Chara records are kept only when they carry a user_id.
            if (!string.IsNullOrEmpty(mstCharaPossesionData.user_id)) {
                mstCharaPossesionDatas.Add(mstCharaPossesionData);
            }
        }

        return mstCharaPossesionDatas;
    }


    /// <summary>
    /// メール情報が入っているであろうjsonをMstMailクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<MstMail> getMailList(JsonData retData) {
        List<MstMail> mstMails = new List<MstMail>();

        if (retData == null || retData.Count == 0) {
            return mstMails;
        }

        for (int i = 0; i < retData.Count; i++) {
            string mstMailRecord = JsonMapper.ToJson(retData[i]);

            JsonData mstMailDataRecord = JsonMapper.ToObject(mstMailRecord);

            MstMail mstMail = new MstMail();

            mstMail.mail_id = convertToInteger(mstMailDataRecord, "mail_id");
            mstMail.user_id = convertToString(mstMailDataRecord, "user_id");
            mstMail.sender_user_id = convertToString(mstMailDataRecord, "sender_user_id");
            mstMail.mail_kind = convertToInteger(mstMailDataRecord, "mail_kind");
            mstMail.mail_open_flg = convertToInteger(mstMailDataRecord, "mail_open_flg");
            mstMail.mail_delete_flg = convertToInteger(mstMailDataRecord, "mail_delete_flg");
            mstMail.mail_title = convertToString(mstMailDataRecord, "mail_title");
            mstMail.mail_text = convertToString(mstMailDataRecord, "mail_text");
            // create_datetime goes through the strict date format; bad text gives
            // DateTime.MinValue rather than failing.
            mstMail.create_datetime = convertToDateTime(mstMailDataRecord, "create_datetime");

            if (!string.IsNullOrEmpty(mstMail.user_id)) {
                mstMails.Add(mstMail);
            }
        }

        return mstMails;

    }

    /// <summary>
    /// 素材情報が入っているであろうjsonをTblMaterialクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<TblMaterial> getMaterialList(JsonData retData) {
        List<TblMaterial> materialList = new List<TblMaterial>();

        if (retData == null || retData.Count == 0) {
            return materialList;
        }

        for (int i = 0; i < retData.Count; i++) {
            string tblMaterialRecord = JsonMapper.ToJson(retData[i]);

            JsonData tblMaterialDataRecord = JsonMapper.ToObject(tblMaterialRecord);

            TblMaterial tblMaterial = new TblMaterial();

            tblMaterial.user_id = convertToString(tblMaterialDataRecord, "user_id");
            tblMaterial.material_id = convertToInteger(tblMaterialDataRecord, "material_id");
            tblMaterial.material_count = convertToInteger(tblMaterialDataRecord, "material_count");
            tblMaterial.material_stage = convertToInteger(tblMaterialDataRecord, "material_stage");

            // Material records are kept only when they carry a user_id.
            if (!string.IsNullOrEmpty(tblMaterial.user_id)) {
                materialList.Add(tblMaterial);
            }
        }

        return materialList;
    }

    /// <summary>
    /// 釣り魚リスト記録情報が入っているであろうjsonをTblFishingクラスへパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<TblFishing> getFishingList(JsonData retData) {
        List<TblFishing> fishingList = new List<TblFishing>();

        if (retData == null || retData.Count == 0) {
            return fishingList;
        }

        for (int i = 0; i < retData.Count; i++) {
            string tblFishingRecord = JsonMapper.ToJson(retData[i]);

            JsonData tblFishingDataRecord = JsonMapper.ToObject(tblFishingRecord);

            TblFishing tblFishing = new TblFishing();

            tblFishing.user_id = convertToString(tblFishingDataRecord, "user_id");
            tblFishing.fish_id = convertToInteger(tblFishingDataRecord, "fish_id");
            // The server key fishing_count is stored into fish_count.
            tblFishing.fish_count = convertToInteger(tblFishingDataRecord, "fishing_count");

            if (!string.IsNullOrEmpty(tblFishing.user_id)) {
                fishingList.Add(tblFishing);
            }
        }

        return fishingList;
    }

    /// <summary>
    /// CPショップリスト用データのパースを行う
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<SGetCPShopList> getCPList(JsonData retData) {
        List<SGetCPShopList> sCPShopLists = new List<SGetCPShopList>();

        if (retData == null || retData.Count == 0) {
            return sCPShopLists;
        }

        for (int i = 0; i < retData.Count; i++) {
            string sCPShopRecord = JsonMapper.ToJson(retData[i]);

            JsonData sCPShopDataRecord = JsonMapper.ToObject(sCPShopRecord);

            SGetCPShopList sCPShopList = new SGetCPShopList();

            sCPShopList.product_id = convertToInteger(sCPShopDataRecord, "product_id");
            sCPShopList.product_quantity = convertToInteger(sCPShopDataRecord, "product_quantity");
            sCPShopList.product_price = convertToInteger(sCPShopDataRecord, "product_price");
            sCPShopList.product_bonus_quantity = convertToInteger(sCPShopDataRecord, "product_bonus_quantity");
            sCPShopList.product_campaign_flg = convertToInteger(sCPShopDataRecord, "product_campaign_flg");

            // Every record is kept, since shop records have no user_id to filter on.
            sCPShopLists.Add(sCPShopList);
        }

        return sCPShopLists;
    }

    /// <summary>
    /// ゴールドショップ用データのパースを行う
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<SGetGoldShopList> getGoldList(JsonData retData) {
        List<SGetGoldShopList> sGoldShopLists = new List<SGetGoldShopList>();

        if (retData == null || retData.Count == 0) {
            return sGoldShopLists;
        }

        for (int i = 0; i < retData.Count; i++) {
            string sGoldShopRecord = JsonMapper.ToJson(retData[i]);

            JsonData sGoldShopDataRecord = JsonMapper.ToObject(sGoldShopRecord);

            SGetGoldShopList sGoldShopList = new SGetGoldShopList();

            sGoldShopList.product_id = convertToInteger(sGoldShopDataRecord, "product_id");
            sGoldShopList.store_kind_id = convertToInteger(sGoldShopDataRecord, "store_kind_id");
            sGoldShopList.product_name = convertToString(sGoldShopDataRecord, "product_name");
            sGoldShopList.product_quantity = convertToInteger(sGoldShopDataRecord, "product_quantity");
            sGoldShopList.product_price = convertToInteger(sGoldShopDataRecord, "product_price");
            sGoldShopList.product_bonus_quantity = convertToInteger(sGoldShopDataRecord, "product_bonus_quantity");
            sGoldShopList.product_campaign_flg = convertToInteger(sGoldShopDataRecord, "product_campaign_flg");

            sGoldShopLists.Add(sGoldShopList);
        }

        return sGoldShopLists;
    }

    /// <summary>
    /// アイテムショップリスト用データのパースを行う
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<SGetItemShopList> getItemList(JsonData retData) {
        List<SGetItemShopList> sItemShopLists = new List<SGetItemShopList>();

        if (retData == null || retData.Count == 0) {
            return sItemShopLists;
        }

        for (int i = 0; i < retData.Count; i++) {
            string sItemShopRecord = JsonMapper.ToJson(retData[i]);

            JsonData sItemShopDataRecord = JsonMapper.ToObject(sItemShopRecord);

            SGetItemShopList sItemShopList = new SGetItemShopList();

            sItemShopList.product_id = convertToInteger(sItemShopDataRecord, "product_id");
            sItemShopList.product_price = convertToInteger(sItemShopDataRecord, "product_price");
            sItemShopList.product_item_kind_id = convertToInteger(sItemShopDataRecord, "product_item_kind_id");
            sItemShopList.product_item_id = convertToInteger(sItemShopDataRecord, "product_item_id");
            sItemShopList.product_bonus_quantity = convertToInteger(sItemShopDataRecord, "product_bonus_quantity");
            sItemShopList.product_campaign_flg = convertToInteger(sItemShopDataRecord, "product_campaign_flg");

            sItemShopLists.Add(sItemShopList);
        }

        return sItemShopLists;
    }

	/// <summary>
	/// ガッツショップリスト用データのパースを行う
	/// </summary>
	/// <param name="retData"></param>
	/// <returns></returns>
	private List<SGetGutsShopList> getGutsList(JsonData retData) {
		List<SGetGutsShopList> sGutsShopLists = new List<SGetGutsShopList>();

		if (retData == null || retData.Count == 0) {
			return sGutsShopLists;
		}

		for (int i = 0; i < retData.Count; i++) {
			string sGutsShopRecord = JsonMapper.ToJson(retData[i]);

			JsonData sGutsShopDataRecord = JsonMapper.ToObject(sGutsShopRecord);

			SGetGutsShopList sGutsShopList = new SGetGutsShopList();

			sGutsShopList.product_id = convertToInteger(sGutsShopDataRecord, "product_id");
			sGutsShopList.product_quantity = convertToInteger(sGutsShopDataRecord, "product_quantity");
			sGutsShopList.product_price = convertToInteger(sGutsShopDataRecord, "product_price");
			sGutsShopList.product_bonus_quantity = convertToInteger(sGutsShopDataRecord, "product_bonus_quantity");
			sGutsShopList.product_campaign_flg = convertToInteger(sGutsShopDataRecord, "product_campaign_flg");

			sGutsShopLists.Add(sGutsShopList);
		}

		return sGutsShopLists;
	}

    /// <summary>
    /// ガチャイベントへ通信したら、降ってくるガチャ情報をパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private List<MstGachaEvent> getGachaEventList(JsonData retData) {
        List<MstGachaEvent> mstGachaEvents = new List<MstGachaEvent>();

        if (retData == null || retData.Count == 0) {
            return mstGachaEvents;
        }

        for (int i = 0; i < retData.Count; i++) {
            string mstGachaEventRecord = JsonMapper.ToJson(retData[i]);

            JsonData mstGachaEventDataRecord = JsonMapper.ToObject(mstGachaEventRecord);

            MstGachaEvent mstGachaEvent = new MstGachaEvent();

            mstGachaEvent.gacha_id = convertToInteger(mstGachaEventDataRecord, "gacha_id");
            mstGachaEvent.gacha_kind_id = convertToInteger(mstGachaEventDataRecord, "gacha_kind_id");
            mstGachaEvent.gacha_spent_cp = convertToInteger(mstGachaEventDataRecord, "gacha_spent_cp");
            mstGachaEvent.gacha_event_name = convertToString(mstGachaEventDataRecord, "gacha_event_name");
            mstGachaEvent.gacha_prize_kind_id = convertToInteger(mstGachaEventDataRecord, "gacha_prize_kind_id");
            mstGachaEvent.gacha_prize_attribution = convertToInteger(mstGachaEventDataRecord, "gacha_prize_attribution");
            mstGachaEvent.gacha_available_flg = convertToInteger(mstGachaEventDataRecord, "gacha_available_flg");
            // The three probability values are read as integers like every other number here.
            mstGachaEvent.gacha_probability_a = convertToInteger(mstGachaEventDataRecord, "gacha_probability_a");
            mstGachaEvent.gacha_probability_s = convertToInteger(mstGachaEventDataRecord, "gacha_probability_s");
            mstGachaEvent.gacha_probability_ss = convertToInteger(mstGachaEventDataRecord, "gacha_probability_ss");

            mstGachaEvents.Add(mstGachaEvent);
        }

        return mstGachaEvents;
    }

    /// <summary>
    ///報酬の量をパースする
    /// </summary>
    /// <param name="retData"></param>
    /// <returns></returns>
    private MstReward getMstReward(JsonData retData) {
        MstReward mstReward = new MstReward();

        if (retData == null || retData.Count == 0) {
            return mstReward;
        }

        string mstRewardScoreRecord = JsonMapper.ToJson(retData);

        JsonData mstRewardScoreDataRecord = JsonMapper.ToObject(mstRewardScoreRecord);

        MstRareReward mstRareReward = new MstRareReward();
        MstScoreReward mstScoreReward = new MstScoreReward();

        //レア素材の報酬がnullでなければ
        if (convertToInteger(mstRewardScoreDataRecord, "material_id") != -1) {
            mstRareReward.get_material_id = convertToInteger(mstRewardScoreDataRecord, "material_id");
            mstReward.rare_reward_flag = true;
        } else {
            mstReward.rare_reward_flag = false;
        }
        //スコア報酬がnullでなければ
        if (convertToInteger(mstRewardScoreDataRecord, "item_id") != -1) {
            mstScoreReward.get_item_id = convertToInteger(mstRewardScoreDataRecord, "item_id");
            mstScoreReward.get_item_kind = convertToInteger(mstRewardScoreDataRecord, "item_kind_id");
            mstReward.score_reward_flag = true;
        } else if (convertToInteger(mstRewardScoreDataRecord, "get_cp") != -1) {
            mstScoreReward.get_cp = convertToInteger(mstRewardScoreDataRecord, "get_cp");
            mstReward.score_reward_flag = true;
        } else {
            mstReward.score_reward_flag = false;
        }

        mstReward.mstRareReward = mstRareReward;
        mstReward.mstScoreReward = mstScoreReward;

        return mstReward;
    }

    #endregion
    #endregion

    //以下通信を行わないデバッグ用
    private List<MstItemPossession> CreatePossessionItem_alpha5() {
        // Builds 185 possessions with ids 0 to 184 in order: five kind-0 items equipped, sixty
        // kind-0 items unequipped, then thirty each of kinds 1 to 4.
        List<MstItemPossession> CreatePossessionItem = new List<MstItemPossession>();
        int id = 0;
        List<int> headEquipItemPossessionIDList = new List<int>();
        List<int> itemPossessionIDList = new List<int>();
        // These five item ids (0, 2, 4, 6, 8) are the kind-0 items created first, with item_state
        // 2.
        headEquipItemPossessionIDList.Add(0);
        headEquipItemPossessionIDList.Add(2);
        headEquipItemPossessionIDList.Add(4);
        headEquipItemPossessionIDList.Add(6);
        headEquipItemPossessionIDList.Add(8);
        for (int i = 0; i < 60; i++)
        {
            itemPossessionIDList.Add(i);
        }

        for (int i = 0; i < headEquipItemPossessionIDList.Count; i++) {
            MstItemPossession headEquipItem = new MstItemPossession();
            headEquipItem.item_possession_id = id;
            headEquipItem.user_id = "123456789";
            headEquipItem.item_kind_id = 0;
            headEquipItem.item_id = headEquipItemPossessionIDList[i];
            // item_state 2 marks these first five as equipped, matching how CreateChangeItem uses
            // 2 for equipped and 1 for unequipped.
            headEquipItem.item_state = 2;
            headEquipItem.item_level = 1;
            headEquipItem.item_exp = 0;
            headEquipItem.item_skill_level = 0;
            headEquipItem.item_skill_exp = 0;
            CreatePossessionItem.Add(headEquipItem);
            ++id;
        }

        for (int i = 0; i < itemPossessionIDList.Count; i++) {
            MstItemPossession itemPossession = new MstItemPossession();
            itemPossession.item_possession_id = id;
            itemPossession.user_id = "123456789";
            itemPossession.item_kind_id = 0;
            itemPossession.item_id = itemPossessionIDList[i];
            itemPossession.item_state = 1;
            itemPossession.item_level = 1;
            itemPossession.item_exp = 0;
            itemPossession.item_skill_level = 0;
            itemPossession.item_skill_exp = 0;
            CreatePossessionItem.Add(itemPossession);
            ++id;
        }

        // Each of the four following loops makes thirty items of one kind, the first five
        // equipped; the kind-2 loop starts at possession id 95, that is 5 + 60 + 30.
        for (int i = 0; i <30; ++i) {
            MstItemPossession headEquipItem = new MstItemPossession();
            headEquipItem.item_possession_id = id;
            headEquipItem.user_id = "123456789";
            headEquipItem.item_kind_id = 1;
            headEquipItem.item_id = i;
            if (i < 5) {
                headEquipItem.item_state = 2;
            } else {
                headEquipItem.item_state = 1;
            }
            headEquipItem.item_level = 1;
            headEquipItem.item_exp = 0;
            headEquipItem.item_skill_level = 0;
            headEquipItem.item_skill_exp = 0;
            CreatePossessionItem.Add(headEquipItem);
            ++id;
        }
        for (int i = 0; i <30; ++i) {
            MstItemPossession neckItem = new MstItemPossession();
            neckItem.item_possession_id = id;
            neckItem.user_id = "123456789";
            neckItem.item_kind_id = 2;
            neckItem.item_id = i;
            if (i < 5) {
                neckItem.item_state = 2;
            } else {
                neckItem.item_state = 1;
            }
            neckItem.item_level = 1;
            neckItem.item_exp = 0;
            neckItem.item_skill_level = 0;
            neckItem.item_skill_exp = 0;
            CreatePossessionItem.Add(neckItem);
            ++id;
        }
        for (int i = 0; i <30; ++i) {
            MstItemPossession backCloth = new MstItemPossession();
            backCloth.item_possession_id = id;
            backCloth.user_id = "123456789";
            backCloth.item_kind_id = 3;
            backCloth.item_id = i;
            if (i < 5) {
                backCloth.item_state = 2;
            } else {
                backCloth.item_state = 1;
            }
            backCloth.item_level = 1;
            backCloth.item_exp = 0;
            backCloth.item_skill_level = 0;
            backCloth.item_skill_exp = 0;
            CreatePossessionItem.Add(backCloth);
            ++id;
        }
        for (int i = 0; i < 30; ++i) {
            MstItemPossession rightArm = new MstItemPossession();
            rightArm.item_possession_id = id;
            rightArm.user_id = "123456789";
            rightArm.item_kind_id = 4;
            rightArm.item_id = i;
            if(i < 5) {
                rightArm.item_state = 2;
            } else {
                rightArm.item_state = 1;
            }
            rightArm.item_level = 1;
            rightArm.item_exp = 0;
            rightArm.item_skill_level = 0;
            rightArm.item_skill_exp = 0;
            CreatePossessionItem.Add(rightArm);
            ++id;
        }
        return CreatePossessionItem;
    }

    private void CreateAddUserDataResult() {
        try {
            // Builds an account creation reply locally: one user, 185 items, friend lists, 25
            // charas, 9 materials, 5 mails and 20 fish records.
            SAddUserData sAddUserData = new SAddUserData();
            sAddUserData.result = true;
            sAddUserData.retData = new SAddUserDataResult();
            sAddUserData.retData.user_id = "123456789";
            sAddUserData.retData.user_info = new MstUser();
            sAddUserData.retData.itemPossessionList = new List<MstItemPossession>();
            sAddUserData.retData.friendList = new List<MstUser>();

            sAddUserData.retData.user_info = new MstUser(); MstUser user = new MstUser();
            user.user_id = "123456789";
            user.user_name = "あいうえおかきくけこ";
            user.user_level = 20;
            user.user_area = 22;
            user.user_introduce = "よろしくおねがいします!";
            user.user_invitation_id = "999999999";
            user.user_invitation_count = 10;
            user.user_chara_id = 10;
            user.user_chara_gender = 0;
            user.user_equip_attribution = 0;
            user.user_purchase_gold = 100;
            user.user_present_gold = 50;
            user.user_possess_cp = 200000;
            user.user_guts = 3;
            user.user_possession_limit = 80;
            user.user_monthly_high_score = 77777777;
            user.user_weekly_high_score = 6666666;
            user.user_high_score = 99999999;
            user.user_total_cp = 100;
            user.user_total_play = 1000;
            user.user_max_cp = 11111111;
            user.user_max_chain = 99;
            user.user_max_national_ranking = 100;

            DateTime useGutTime = DateTime.Now;
            TimeSpan subStractionTime = new TimeSpan(0, 5, 0);
            // The last guts use time is set five minutes before now, so any time-based guts logic
            // sees a recent use.
            useGutTime = useGutTime - subStractionTime;

            user.user_last_use_guts = useGutTime;
            sAddUserData.retData.user_info = user;

            sAddUserData.retData.itemPossessionList = CreatePossessionItem_alpha5();

            List<MstUser> userList = new List<MstUser>();
            for (int i = 0; i < 20; ++i) {
                MstUser userInfo = new MstUser();
                // Friend ids are i cubed times 7 as text; for example i = 2 gives 56 and i = 0
                // gives 0.
                userInfo.user_id = (i * i * i * 7).ToString();
                userInfo.user_name = "お友達" + (i + 1) + "君";
                // UnityEngine.Random.Range with ints excludes the upper bound, so levels fall
                // between 1 and 99.
                userInfo.user_level = UnityEngine.Random.Range(1, 100);
                userInfo.user_area = 1;
                userInfo.user_introduce = "お友達" + (i + 1) + "です!";
                userInfo.user_invitation_id = "999999999";
                userInfo.user_invitation_count = 10;
                userInfo.user_chara_id = 10;
                userInfo.user_equip_attribution = 0;
                userInfo.user_purchase_gold = 100;
                userInfo.user_present_gold = 50;
                userInfo.user_possess_cp = 9999999;
                userInfo.user_possession_limit = 80;
                userInfo.user_monthly_high_score = 77777777;
                userInfo.user_high_score = 99999999;
                userList.Add(userInfo);
            }
            sAddUserData.retData.friendList = userList;

            List<MstUser> requestUserList = new List<MstUser>();
            for (int i = 0; i < 10; ++i) {
                MstUser userInfo2 = new MstUser();
                userInfo2.user_id = (i * i * i * 11).ToString();
                userInfo2.user_name = "申請中" + (i + 1) + "君";
                userInfo2.user_level = UnityEngine.Random.Range(1, 100);
                userInfo2.user_area = 1;
                userInfo2.user_introduce = "申請中" + (i + 1) + "です!";
                userInfo2.user_invitation_id = "999999999";
                userInfo2.user_invitation_count = 10;
                userInfo2.user_chara_id = 1;
                userInfo2.user_equip_attribution = 0;
                userInfo2.user_purchase_gold = 100;
                userInfo2.user_present_gold = 50;
                userInfo2.user_possess_cp = 9999999;
                userInfo2.user_possession_limit = 80;
                userInfo2.user_monthly_high_score = 77777777;
                userInfo2.user_high_score = 99999999;
                requestUserList.Add(userInfo2);
            }
            sAddUserData.retData.requestFriendList = requestUserList;

            List<MstUser> approvalUserList = new List<MstUser>();
            for (int i = 0; i < 10; ++i) {
                MstUser userInfo3 = new MstUser();
                userInfo3.user_id = (i * i * i * 13).ToString();
                userInfo3.user_name = "承認待ち" + (i + 1) + "君";
                userInfo3.user_level = UnityEngine.Random.Range(1, 100);
                userInfo3.user_area = 1;
                userInfo3.user_introduce = "承認待ち" + (i + 1) + "です!";
                userInfo3.user_invitation_id = "999999999";
                userInfo3.user_invitation_count = 10;
                userInfo3.user_chara_id = 10;
                userInfo3.user_equip_attribution = 0;
                userInfo3.user_purchase_gold = 100;
                userInfo3.user_present_gold = 50;
                userInfo3.user_possess_cp = 9999999;
                userInfo3.user_possession_limit = 80;
                userInfo3.user_monthly_high_score = 77777777;
                userInfo3.user_high_score = 99999999;
                approvalUserList.Add(userInfo3);
            }
            sAddUserData.retData.approvalFriendList = approvalUserList;

            List<MstCharaPossesion> charaPossesionDatas = new List<MstCharaPossesion>();

            for (int i = 0; i < 25; ++i) {
                MstCharaPossesion charaPossesion = new MstCharaPossesion();
                charaPossesion.user_id = "123456789";
                charaPossesion.chara_id = i;
                //とりあえず解放済みはMAX的な値をしめす
                if(i < 10) {
                    // Integer division groups the first ten charas: i 0 to 4 get level 20, i 5 to
                    // 9 get level 30, the rest level 1.
                    charaPossesion.chara_level = 20 + ((i/5) * 10);
                } else {
                    charaPossesion.chara_level = 1;
                }

                charaPossesion.chara_state = 0;
                charaPossesion.chara_exp = 0;
                charaPossesionDatas.Add(charaPossesion);
            }
            sAddUserData.retData.charaPossessionList = charaPossesionDatas;

            List<TblMaterial> materials = new List<TblMaterial>();
            for (int i = 0; i < 9; ++i) {
                TblMaterial material = new TblMaterial();
                material.material_id = i;
                material.material_count = 100;
                // These material records have no user_id, which the live material builder would
                // drop.
                materials.Add(material);
            }
            sAddUserData.retData.materialList = materials;

            List<MstMail> mailList = new List<MstMail>();
            for (int i = 0; i < 5; ++i) {
                MstMail mail = new MstMail();
                mail.mail_id = i;
                mail.user_id = "123456789";
                mail.sender_user_id = "777777777";
                mail.mail_title = "From. 友達1さん";
                mail.mail_text = "ガッツをプレゼント!";
                mail.mail_kind = 2;
                mail.mail_delete_flg = 0;
                mail.mail_open_flg = 0;
                DateTime nowTime = DateTime.Now;
                TimeSpan getTime = new TimeSpan(0, 0, i * 20, 0);
                // TimeSpan(0, 0, i * 20, 0) is i times twenty minutes, so the five mails are dated
                // now, 20, 40, 60 and 80 minutes ago.
                mail.create_datetime = nowTime - getTime;
                mailList.Add(mail);
            }
            sAddUserData.retData.mailList = mailList;

            List<TblFishing> fishingList = new List<TblFishing>();
            for (int i = 0; i < 20; ++i) {
                TblFishing fish = new TblFishing();
                // Fish records take their user from PlayerPrefs Setting_UserId; fish_count cycles
                // 0 to 4 through i % 5.
                fish.user_id = PlayerPrefs.GetString("Setting_UserId");
                fish.fish_id = i;
                fish.fish_count = (i % 5);
                fishingList.Add(fish);
            }
            sAddUserData.retData.fishingList = fishingList;
            setSAddUserData(sAddUserData);
        } catch {
            Debug.LogError("CreateAddUserDataResultにてエラー発生!");
            throw;
        }
    }

    private void CreateGetUserDataResult() {
        try {
            // Same shape as the account creation builder, with different fixed values for the user
            // and the lists.
            SGetUserData sGetUserData = new SGetUserData();
            sGetUserData.result = true;
            sGetUserData.retData = new SGetUserDataTable();
            sGetUserData.retData.user_info = new MstUser();
            sGetUserData.retData.itemPossessionList = new List<MstItemPossession>();
            sGetUserData.retData.friendList = new List<MstUser>();

            MstUser user = new MstUser();
            user.user_id = "123456789";
            user.user_name = "あいうえおかきくけこ";
            user.user_level = 20;
            user.user_area = 22;
            user.user_introduce = "よろしくおねがいします!";
            user.user_invitation_id = "999999999";
            user.user_invitation_count = 10;
            user.user_chara_id = 10;
            user.user_chara_gender = 0;
            user.user_equip_attribution = 0;
            user.user_purchase_gold = 100;
            user.user_present_gold = 50;
            user.user_possess_cp = 200000;
            user.user_guts = 3;
            user.user_possession_limit = 500;
            user.user_monthly_high_score = 10;
            user.user_weekly_high_score = 5;
            user.user_high_score = 10;
            user.user_total_cp = 100;
            user.user_total_play = 1000;
            user.user_max_cp = 11111111;
            user.user_max_chain = 99;
            user.user_max_national_ranking = 100;

            DateTime useGutTime = DateTime.Now;
            TimeSpan subStractionTime = new TimeSpan(0, 9, 50);
            // The last guts use is set 9 minutes 50 seconds before now.
            useGutTime = useGutTime - subStractionTime;
          
            user.user_last_use_guts = useGutTime;
            sGetUserData.retData.user_info = user;

            sGetUserData.retData.itemPossessionList = CreatePossessionItem_alpha5();
            
            List<MstUser> userList = new List<MstUser>();
            for (int i = 0; i < 20; ++i) {
                MstUser userInfo = new MstUser();
                userInfo.user_id = (i * i * i * 7).ToString();
                userInfo.user_name = "友達" +( i + 1) + "くん";
                // Levels are (i*i + 15i) % 100; for example i = 3 gives 54, and areas are i*i %
                // 47, so i = 7 gives 2.
                userInfo.user_level = (i * i + i * 15) % 100;
                userInfo.user_area = (i * i) % 47;
                userInfo.user_introduce = "お友達の" + (i + 1) + "です!";
                userInfo.user_invitation_id = "999999999";
                userInfo.user_invitation_count = 10;
                // Chara ids cycle through 0 to 24 by i*i % 25.
                userInfo.user_chara_id = (i * i) % 25;
                userInfo.user_equip_attribution = 0;
                userInfo.user_purchase_gold = 100;
                userInfo.user_present_gold = 50;
                userInfo.user_possess_cp = 9999999;
                userInfo.user_possession_limit = 80;
                userInfo.user_monthly_high_score = 77777777;
                userInfo.user_high_score = 99999999;
                userList.Add(userInfo);
            }
            sGetUserData.retData.friendList = userList;

            List<MstUser> requestUserList = new List<MstUser>();
            for (int i = 0; i < 20; ++i) {
                MstUser userInfo2 = new MstUser();
                userInfo2.user_id = (i * i * i * 11).ToString();
                userInfo2.user_name = "申請" + (i + 1) + "くん";
                userInfo2.user_level = (i * i + i * 14) % 100;
                userInfo2.user_area = (i * i) % 47;
                userInfo2.user_introduce = "申請中の" + (i + 1) + "です!";
                userInfo2.user_invitation_id = "999999999";
                userInfo2.user_invitation_count = 10;
                userInfo2.user_chara_id = (i * i) % 25;
                userInfo2.user_equip_attribution = 0;
                userInfo2.user_purchase_gold = 100;
                userInfo2.user_present_gold = 50;
                userInfo2.user_possess_cp = 9999999;
                userInfo2.user_possession_limit = 80;
                userInfo2.user_monthly_high_score = 77777777;
                userInfo2.user_high_score = 99999999;
                requestUserList.Add(userInfo2);
            }
            sGetUserData.retData.requestFriendList = requestUserList;

            List<MstUser> approvalUserList = new List<MstUser>();
            for (int i = 0; i < 10; ++i) {
                MstUser userInfo3 = new MstUser();
                userInfo3.user_id = (i * i * i * 13).ToString();
                userInfo3.user_name = "承認" + (i + 1) + "くん";
                userInfo3.user_level = (i * i + i * 13) % 100;
                userInfo3.user_area = (i * i) % 47;
                userInfo3.user_introduce = "承認待ちの" + (i + 1) + "です!";
                userInfo3.user_invitation_id = "999999999";
                userInfo3.user_invitation_count = 10;
                userInfo3.user_chara_id = (i * i) % 25;
                userInfo3.user_equip_attribution = 0;
                userInfo3.user_purchase_gold = 100;
                userInfo3.user_present_gold = 50;
                userInfo3.user_possess_cp = 9999999;
                userInfo3.user_possession_limit = 80;
                userInfo3.user_monthly_high_score = 77777777;
                userInfo3.user_high_score = 99999999;
                approvalUserList.Add(userInfo3);
            }
            sGetUserData.retData.approvalFriendList = approvalUserList;

            List<MstCharaPossesion> charaPossesionDatas = new List<MstCharaPossesion>();

            for (int i = 0; i < 25; ++i) {
                MstCharaPossesion charaPossesionData = new MstCharaPossesion();
                charaPossesionData.user_id = "123456789";
                charaPossesionData.chara_id = i;
                //とりあえず解放済みはMAX的な値をしめす
                if(i < 10) {
                    charaPossesionData.chara_level = 20 + ((i/5) * 10);
                } else {
                    charaPossesionData.chara_level = 1;
                }

                charaPossesionData.chara_state = 0;
                charaPossesionData.chara_exp = 0;
                charaPossesionDatas.Add(charaPossesionData);
            }
            sGetUserData.retData.charaPossessionList = charaPossesionDatas;

            List<TblMaterial> materials = new List<TblMaterial>();
            for (int i = 0; i < 9; ++i) {
                 TblMaterial material = new TblMaterial();
                 material.material_id = i;
                 material.material_count = 100;
                 materials.Add(material);
            }
            sGetUserData.retData.materialList = materials;

            List<MstMail> mailList = new List<MstMail>();
            for (int i = 0; i < 5; ++i) {
                MstMail mail = new MstMail();
                mail.mail_id = i;
                mail.user_id = "123456789";
                mail.sender_user_id = "777777777";
                mail.mail_title = "From. 友達1さん";
                mail.mail_text = "ガッツをプレゼント!";
                mail.mail_kind = 2;
                mail.mail_delete_flg = 0;
                mail.mail_open_flg = 0;
                DateTime nowTime = DateTime.Now;
                TimeSpan getTime = new TimeSpan(0, 0, i * 20, 0);
                mail.create_datetime = nowTime - getTime;
                mailList.Add(mail);
            }
            sGetUserData.retData.mailList = mailList;
            List<TblFishing> fishingList = new List<TblFishing>();
            for (int i = 0; i < 20; ++i) {
                TblFishing fish = new TblFishing();
                fish.user_id = PlayerPrefs.GetString("Setting_UserId");
                fish.fish_id = i;
                fish.fish_count = (i % 5);
                fishingList.Add(fish);
            }
			sGetUserData.retData.fishingList = fishingList;
            
            setSGetUserData(sGetUserData);
        } catch {
            Debug.LogError("CreateGetUserDataResultにてエラー発生!");
            throw;
        }
    }

    private void CreateGameInfo() {
        try {
            // Only result is set, and unlike the other builders the catch does not rethrow.
            SGetStartGameData sGetStartGameData = new SGetStartGameData();
            sGetStartGameData.result = true;
            setSGetStartGameData(sGetStartGameData);
		} catch {
            Debug.LogError("CreateGameInfoにてエラー発生");
		}
	}

    /// <summary>
    /// キャラクターの性別を変更する際に発生する通信のパースから送られてきたデータをもとに
    /// きちんと変更処理が完了してくれたと認識させる
    /// </summary>
    private void CreateSelectGender() {
        try {
            SChangeUserGender sChangeUserGender = new SChangeUserGender();
            sChangeUserGender.result = true;
            sChangeUserGender.retData = new SChangeUserGenderResult();
            sChangeUserGender.retData.user_possess_cp = 1000;
            // Gender echoes MyStatusScene.selectGender, a static that must hold the choice before
            // this runs; CP is fixed at 1000.
            sChangeUserGender.retData.user_chara_gender = MyStatusScene.selectGender;
            setSChangeUserGender(sChangeUserGender);
		} catch {
            Debug.LogError("CreateSelectGenderにてエラー発生!");
            throw;
		}
	}

	/// <summary>
	/// 釣りアプリの釣りが成功した際のデータを作る
    /// これは対象の釣り魚に対するパラメータ情報を受け取るっぽい
	/// </summary>
	private void CreateFishData() {
		try {
			SGetFishData sGetFishData = new SGetFishData();
			sGetFishData.result = true;
			sGetFishData.retData = new MstFishTable();
			sGetFishData.retData.recs = new List<MstFish>();
            //とりあえず7匹分の魚のデータを作成してみる
			for (int i = 0; i < 7; i++) {
				MstFish mstFish = new MstFish();
				mstFish.fish_id = i;
				mstFish.fish_name = "Fish" + i;
				mstFish.fish_attribution = i;
				mstFish.fish_score = (i + 1) * 10;
				mstFish.fish_chara_exp = i + 1;
				mstFish.fish_skill_exp = i + 1;

				sGetFishData.retData.recs.Add(mstFish);
			}
			setSGetFishData(sGetFishData);
		} catch {
            Debug.LogError("CreateFishDataにてエラー発生!");
            throw;
		}
	}

	private void CreateRewardData() {
		try {
            SGetEndGameData sGetEndGameData = new SGetEndGameData();
            sGetEndGameData.result = true;
            sGetEndGameData.retData = new SGetEndGameDataResult();
			// A second result object replaces the one just assigned to retData, so only this one
			// is stored.
			SGetEndGameDataResult sGetEndGameDataResult = new SGetEndGameDataResult();
			//報酬データの作成はしない
			sGetEndGameDataResult.user_Data = scServerDataShareData.playerData;
			sGetEndGameDataResult.item_list = new List<MstItemPossession>(scServerDataShareData.itemPossessionList);
			sGetEndGameDataResult.material_list = new List<TblMaterial>(scServerDataShareData.materialList);
			sGetEndGameDataResult.chara_list = new List<MstCharaPossesion>(scServerDataShareData.charaPossessionList);
			//釣り魚関連は前回に取得した物を切り取りはめ込むことで、獲得状況を判別しているため、ここでは作成しない
			sGetEndGameDataResult.fish_list = new List<TblFishing>();
			sGetEndGameData.retData = sGetEndGameDataResult;
			setSGetEndGameData(sGetEndGameData);
        } catch {
            Debug.LogError("CreateRewardDataにてエラー発生");
			throw;
		}
	}

	private void CreateIntroduce() {
        try {
            SAddIntroduceData sAddIntroduceData = new SAddIntroduceData();
            sAddIntroduceData.result = true;
            sAddIntroduceData.retData = new SAddIntroduceDataResult();
            // Both the outer and inner result flags are set true.
            sAddIntroduceData.retData.result = true;
            setSAddIntroduceData(sAddIntroduceData);
        } catch {
            Debug.LogError("CreateIntroduceにてエラー発生!");
            throw;
        }
		
	}

	/// <summary>
    /// アイテム売却リザルト画面に移行するためのData作成
    /// 売却したのは、SelectItemBlackBoardで保持している
    /// 変数で判定
	/// </summary>
	private void CreateSellData() {
        try {
            // Both components come from a GameObject found by the name BlackBoard, so that object
            // must exist in the scene when this runs.
            SelectItemBlackBoard sselectItemblackboard = GameObject.Find("BlackBoard").GetComponent<SelectItemBlackBoard>();
            ServerDataShareData sserverdatsharedata = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();


            SGetSellData getSellData = new SGetSellData();
            getSellData.result = true;
            getSellData.retData = new SGetSellDataResult();
            getSellData.retData.itemPossessionList = new List<MstItemPossession>();

            List<MstItemPossession> backupList = new List<MstItemPossession>();

            // backupList is the shared list itself, not a copy, so the Remove below changes scene
            // data directly and the later assignment stores the same list back.
            backupList = sserverdatsharedata.itemPossessionList;
            for (int i = 0; i < backupList.Count; i++) {
                // Only the first entry with the selected possession id is removed; no match leaves
                // the list unchanged.
                if (backupList[i].item_possession_id == sselectItemblackboard.itemPossessionId) {
                    backupList.Remove(backupList[i]);
                    Debug.Log("item_possession_id:" + sselectItemblackboard.itemPossessionId + "を売却しました");
                    break;
                }
            }
            sserverdatsharedata.itemPossessionList = backupList;
            getSellData.retData.itemPossessionList = backupList;
            setSGetSellData(getSellData);
        } catch {
            Debug.LogError("CreateSellDataにてエラー発生!");
            throw;
        }
	}

	private void CreateEvolutionData() {
        try {
			SelectItemBlackBoard selectItemblackBoard = GameObject.Find("BlackBoard").GetComponent<SelectItemBlackBoard>();
            ServerDataShareData sserverdatsharedata = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();

            //送信する準備!
            SEvoluteItemData sEvoluteItemData = new SEvoluteItemData();
            sEvoluteItemData.result = true;
            sEvoluteItemData.retData = new SEvoluteItemDataResult();
            sEvoluteItemData.retData.item_data = new List<MstItemPossession>();

            //進化後のデータも作っちゃお!
            List<MstItemPossession> itemspossessionlist = new List<MstItemPossession>();
            //進化後のデータを埋めるMstItem
            MstItem newMstItem = new MstItem();
            //進化元の数と進化素材を以下加算式で加算していく
            MstItemPossession newMstItemPossession = new MstItemPossession();
            string checkmaterialIdnumber = string.Empty;
            //evolutionMaterialNumberを連続で使うので、ここで格納しておく
            checkmaterialIdnumber = ItemListScene.evolutionMaterialNumber;
            //int配列用のデータをかっぱってくる
            int[] intItemData = new int[4];
            //ここで配列へ格納
            string[] StringItemData = checkmaterialIdnumber.Split(new char[] { ',', '-' });

            // Splitting on commas and dashes flattens id-count pairs; for example 3-2,5-1 becomes
            // 3, 2, 5, 1. The array has four slots, so a fifth number makes this index throw.
            for (int i = 0; i < StringItemData.Length; i++) {
                intItemData[i] = int.Parse(StringItemData[i]);
            }
            //とりあえず、アホみたいだけど、新しいアイテムデータを探すために
            //再度マスタデータを取得する...
            GameObject masterGameObject = GameObject.Find("Master");
            MasterTable masterTable = masterGameObject.GetComponent<MasterTable>();
            // The master item matched by selectItemblackBoard.ItemId supplies item_evolution_id
            // and item_kind_id for the new possession.
            newMstItem = masterTable.getMstItemTable().recs.Find(key => key.item_id == selectItemblackBoard.ItemId);
            //調べたいデータを取得してくる
            itemspossessionlist = sserverdatsharedata.itemPossessionList;
            
            //以下進化元のデータを検索して削除する
            for (int i = 0; i < itemspossessionlist.Count; i++) {
                // As in the sell builder, this removes from the shared possession list itself,
                // first match only.
                if (itemspossessionlist[i].item_possession_id == selectItemblackBoard.itemPossessionId) {
                    itemspossessionlist.Remove(itemspossessionlist[i]);
                    Debug.Log("item_possession_id:" + selectItemblackBoard.itemPossessionId + "を進化しました");
                    break;
                }
            }
            //以下進化素材のデータを検索して素材数を減らす
            for (int i = 0; i < intItemData.Length; i += 2) {
                TblMaterial mstMaterial = new TblMaterial();
                mstMaterial = sserverdatsharedata.materialList.Find(key2 => key2.material_id == intItemData[i]);
                // Find returns the shared TblMaterial object, so the subtraction changes scene
                // data directly.
                mstMaterial.material_count -= intItemData[i + 1];
                Debug.Log("material_id:" + intItemData[i] + "の素材を" + intItemData[i + 1] + "個削除しました");
            }

            newMstItemPossession.item_id = newMstItem.item_evolution_id;
            // The new possession id is one above the last list entry's id; with a last entry of
            // 184 the evolved item gets 185.
            newMstItemPossession.item_possession_id = itemspossessionlist[itemspossessionlist.Count - 1].item_possession_id + 1;
            newMstItemPossession.item_kind_id = newMstItem.item_kind_id;
            newMstItemPossession.item_state = 1;
            newMstItemPossession.item_level = 1;
            newMstItemPossession.item_exp = 0;
            newMstItemPossession.item_skill_level = 1;
            newMstItemPossession.item_skill_exp = 0;

            itemspossessionlist.Add(newMstItemPossession);
            Debug.Log("item_id:"+ newMstItem.item_evolution_id +", possession_id:" + newMstItemPossession.item_possession_id + "を追加しました");

			sserverdatsharedata.itemPossessionList = itemspossessionlist;
            sEvoluteItemData.retData.item_data = itemspossessionlist;

            setSEvoluteItemData(sEvoluteItemData);
        } catch {
            Debug.LogError("CreateSellDataにてエラー発生!");
            throw;
        }
    }

	/// <summary>
	/// アイテムの強化を送る
    /// 実体は売却処理とほぼ同じ...
	/// </summary>
	private void CreateEnforceData() {
        try {
            //ServerDataShareData関連の変数を入手
            ServerDataShareData sserverdatsharedata = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();
            //当然Resultを作る
            SEnforceItemData sEnforceItemData = new SEnforceItemData();
            sEnforceItemData.result = true;
            sEnforceItemData.retData = new SEnforceItemDataResult();
            sEnforceItemData.retData.itemPossessionList = new List<MstItemPossession>();
            //検証用データを取得
            List<MstItemPossession> newItemlist = new List<MstItemPossession>();
            //アイテムリストから、強化素材を削除する必要がある
            string checkmaterialIdnumber = string.Empty;

            //upMaterialNumberを連続で使うので、ここで格納しておく
            checkmaterialIdnumber = ItemListScene.upMaterialNumber;
            //int配列用のデータをかっぱってくる
            string[] StringItemData = checkmaterialIdnumber.Split(new char[] { ',' });
            // Sized from the split, so any count of comma-separated possession ids is accepted; an
            // empty string gives one empty element and int.Parse throws.
            int[] intItemData = new int[StringItemData.Length];
            //ここで配列へ格納
            for (int i = 0; i < StringItemData.Length; i++) {
                intItemData[i] = int.Parse(StringItemData[i]);
            }
            //強化や売却の時に使うあれ
            newItemlist = new List<MstItemPossession>(sserverdatsharedata.itemPossessionList);
            //とりあえず、レベルは変更しないテスト版
            for (int i = 0; i < intItemData.Length; ++i) {
                //検索してみて、存在しているようなら消して、アイテムが存在しないなら、
                //エラーログを出す
                MstItemPossession deleteMstItemPossession = newItemlist.Find(key => key.item_possession_id == intItemData[i]);
                // Each id found is removed from the copy; ids not found are logged and skipped.
                if (deleteMstItemPossession != null) {
                    newItemlist.Remove(deleteMstItemPossession);
                } else {
                    Debug.LogError("所持していないアイテムを削除することになります");
                }
            }
            //スクリプトで値を持っていても意味ないから、
            //共有データの方へ適応
            sserverdatsharedata.itemPossessionList = new List<MstItemPossession>(newItemlist);
            //戻ってきた値を適応
            sEnforceItemData.retData.itemPossessionList = new List<MstItemPossession>(newItemlist);
            // The shared list and the result get separate copies, so later changes to one do not
            // show in the other list, though the item objects are shared.
            setSEnforceItemData(sEnforceItemData);
        } catch {
            Debug.LogError("CreateEnforceDataにてエラー発生!");
            throw;
        }

    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetMonthlyNationalRankingResult() {
        try {
            SGetRankingData monthlyNationalRankingData = new SGetRankingData();
            monthlyNationalRankingData.result = true;
            monthlyNationalRankingData.retData = new SGetRankingResult();
            monthlyNationalRankingData.retData.rankingList = new List<TblRanking>();
			// One hundred entries ranked 1 to 100; monthly scores fall by 1000 per rank, from
			// 99999000 at rank 1 to 99900000 at rank 100.
			for (int i = 0; i < 100; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();
                user.user_name = "月全" + (i + 1) + "さん";
                user.user_level = 50;
                user.user_area = (i * i * 13) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 13) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - i * 1000;
                user.user_high_score = 99999999;
                ranking.rank = i + 1;
                ranking.userData = user;
                monthlyNationalRankingData.retData.rankingList.Add(ranking);
            }
            setSGetMonthlyNationalRankingData(monthlyNationalRankingData);
        } catch {
            Debug.LogError("CreateGetMonthlyNationalRankingResultにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetWeeklyNationalRankingResult() {
        try {
            SGetRankingData weeklyNationalRankingData = new SGetRankingData();
            weeklyNationalRankingData.result = true;
            weeklyNationalRankingData.retData = new SGetRankingResult();
            weeklyNationalRankingData.retData.rankingList = new List<TblRanking>();
			// Same shape as the monthly national list, with different area and chara patterns.
			for (int i = 0; i < 100; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();
                user.user_name = "週全" + (i + 1) + "さん";
                user.user_level = 50;
                user.user_area = (i * i * 11) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 11) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - i * 1000;
                user.user_high_score = 99999999;
                ranking.rank = i + 1;
                ranking.userData = user;
                weeklyNationalRankingData.retData.rankingList.Add(ranking);
            }
            setSGetWeeklyNationalRankingData(weeklyNationalRankingData);
        } catch {
            Debug.LogError("CreateGetWeeklyNationalRankingResultにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetMonthlyUserRankingResult() {
        try {
            SGetRankingData monthlyUserRankingData = new SGetRankingData();
            monthlyUserRankingData.result = true;
            monthlyUserRankingData.retData = new SGetRankingResult();
            monthlyUserRankingData.retData.rankingList = new List<TblRanking>();
            // Forty-nine entries ranked 99999 to 100047 come first, then the player at 100049,
            // then fifty entries ranked 100050 to 100099.
            for (int i = 0; i < 49; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();

                user.user_name = "週全" + (i + 99999) + "さん";
                user.user_level = UnityEngine.Random.Range(1, 100);
                user.user_area = (i * i * 11) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 11) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - i * 1000;
                user.user_weekly_high_score = 55555555 - i;
                user.user_high_score = 99999999;

                ranking.rank = i + 99999;
                ranking.userData = user;
                monthlyUserRankingData.retData.rankingList.Add(ranking);
            }
            TblRanking myRanking = new TblRanking();
            MstUser myUser = new MstUser();
            // This builder and the purchase builders find the blackboard by the path
            // Common/BlackBoard, while others use the name BlackBoard.
            ServerDataShareData sDataTable = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
            // myUser is the shared player record itself, so the ranking entry shows the player's
            // current data.
            myUser = sDataTable.playerData;

            myRanking.userData = myUser;
            myRanking.rank = 100049; 
            monthlyUserRankingData.retData.rankingList.Add(myRanking);
            for (int i = 0; i < 50; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();

                user.user_name = "週全" + (i + 99999 + 51) + "さん";
                user.user_level = UnityEngine.Random.Range(1, 100);
                user.user_area = (i*i* 3) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i*i* 7) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - (i + 51) * 1000;
                user.user_weekly_high_score = 55555555 - (i + 51);
                user.user_high_score = 99999999;

                ranking.rank = i + 99999 + 51;
                ranking.userData = user;
                monthlyUserRankingData.retData.rankingList.Add(ranking);
            }
            setSGetMonthlyUserRankingData(monthlyUserRankingData);
            Debug.Log("月間ユーザセットしました");
            // The getter returns the object just stored, so this check only logs when the setter
            // stored null.
            if(getSGetMonthlyUserRankingData() == null){
                Debug.Log("だがしかし...");
            }
        } catch {
            Debug.LogError("CreateGetWeeklyNationalRankingResultにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetWeeklyUserRankingResult() {
        try {
            SGetRankingData weeklyUserRankingData = new SGetRankingData();
            weeklyUserRankingData.result = true;
            weeklyUserRankingData.retData = new SGetRankingResult();
            weeklyUserRankingData.retData.rankingList = new List<TblRanking>();
            // Forty-nine entries ranked 1234 to 1282 come first, then the player at 1284, then
            // fifty entries ranked 1285 to 1334.
            for (int i = 0; i < 49; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();
               
                user.user_name = "週全" + (i + 1234) + "さん";
                user.user_level = UnityEngine.Random.Range(1, 100);
                user.user_area = (i * i * 11) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 11) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - i * 1000;
                user.user_weekly_high_score = 55555555 - i;
                user.user_high_score = 99999999;

                ranking.rank = i + 1234;
                ranking.userData = user;
                weeklyUserRankingData.retData.rankingList.Add(ranking);
            }
            TblRanking myRanking = new TblRanking();
            MstUser myUser = new MstUser();
            ServerDataShareData sDataTable = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
            myUser = sDataTable.playerData;

            myRanking.userData = myUser;
            myRanking.rank = 1284; 
            weeklyUserRankingData.retData.rankingList.Add(myRanking);
            for (int i = 0; i < 50; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
				user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();
                user.user_name = "週全" + (i + 1234 + 51) + "さん";
                user.user_level = UnityEngine.Random.Range(1, 100);
                user.user_area = (i * i * 11) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 11) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 99999000 - (i + 51) * 1000;
                user.user_weekly_high_score = 55555555 - (i + 51);
                user.user_high_score = 99999999;

                ranking.rank = i + 1234 + 51;
                ranking.userData = user;
                weeklyUserRankingData.retData.rankingList.Add(ranking);
            }
            setSGetWeeklyUserRankingData(weeklyUserRankingData);
            Debug.Log("週間ユーザセットしました");
        } catch {
            Debug.LogError("CreateGetWeeklyNationalRankingResultにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetMonthlyFriendRankingResult() {
        try {
            SGetRankingData monthlyFriendRankingData = new SGetRankingData();
            monthlyFriendRankingData.result = true;
            monthlyFriendRankingData.retData = new SGetRankingResult();
            monthlyFriendRankingData.retData.rankingList = new List<TblRanking>();
            // Twenty-five entries ranked 1 to 25, monthly scores from 77777000 falling by 1000 per
            // rank.
            for (int i = 0; i < 25; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();

                user.user_name = "月友" + (i + 1) + "さん";
                user.user_level = 50;
                user.user_area = (i * i * 7) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 7) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 77777000 - i * 1000;
                user.user_high_score = 99999999;
                ranking.rank = i + 1;
                ranking.userData = user;
                monthlyFriendRankingData.retData.rankingList.Add(ranking);
            }
            setSGetMonthlyFriendRankingData(monthlyFriendRankingData);
        } catch {
            Debug.LogError("CreateGetMonthlyFriendRankingResultにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// テスト用ランキング作成メソッド
    /// </summary>
    private void CreateGetWeeklyFriendRankingResult() {
        try {
            SGetRankingData weeklyFriendRankingData = new SGetRankingData();
            weeklyFriendRankingData.result = true;
            weeklyFriendRankingData.retData = new SGetRankingResult();
            weeklyFriendRankingData.retData.rankingList = new List<TblRanking>();
            // Same shape as the monthly friend list, with area and chara patterns using a factor
            // of 3.
            for (int i = 0; i < 25; i++) {
                TblRanking ranking = new TblRanking();
                MstUser user = new MstUser();
                user.user_id = UnityEngine.Random.Range(0, 99999999).ToString();

                user.user_name = "週友" + (i + 1) + "さん";
                user.user_level = 50;
                user.user_area = (i * i * 3) % 47;
                user.user_introduce = "こんにちは!";
                user.user_invitation_id = "999999999";
                user.user_invitation_count = 10;
                user.user_chara_id = (i * i * 3) % 25;
                user.user_chara_gender = i % 2;
                user.user_equip_attribution = 0;
                user.user_purchase_gold = 100;
                user.user_present_gold = 50;
                user.user_possess_cp = 9999999;
                user.user_possession_limit = 80;
                user.user_monthly_high_score = 77777000 - i * 1000;
                user.user_high_score = 99999999;
                ranking.rank = i + 1;
                ranking.userData = user;
                weeklyFriendRankingData.retData.rankingList.Add(ranking);
            }
            setSGetWeeklyFriendRankingData(weeklyFriendRankingData);
        } catch {
            Debug.LogError("CreateGetWeeklyFriendRankingResultにてエラー発生!");
            throw;
        }
    }

    private void CreateGetGoldShopDataResult() {
        try {
            SGetGoldShopData goldShopData = new SGetGoldShopData();
            goldShopData.result = true;
            goldShopData.retData = new SGetGoldShopDataResult();
            goldShopData.retData.goldShopList = new List<SGetGoldShopList>();
            // Six products numbered 1 to 6; product 3, for example, costs 3000 for 1500 with a
            // bonus of 60, and its name is built from the price.
            for (int i = 0; i < 6; i++) {
                SGetGoldShopList goldShopList = new SGetGoldShopList();
                goldShopList.product_id = i + 1;
                goldShopList.store_kind_id = 0;
                goldShopList.product_name = 1000 * (i + 1) + "円セット";
                goldShopList.product_price = 1000 * (i + 1);
                goldShopList.product_quantity = 500 * (i + 1);
                goldShopList.product_bonus_quantity = 30 * i;
                goldShopList.product_campaign_flg = 0;
                goldShopData.retData.goldShopList.Add(goldShopList);
            }
            setSGetGoldShopData(goldShopData);
        } catch {
            Debug.LogError("CreateGetGoldShopDataResultにてエラー発生!");
            throw;
        }
    }

    private void CreateGetCPShopDataResult() {
        try {
            SGetCPShopData cpShopData = new SGetCPShopData();
            cpShopData.result = true;
            cpShopData.retData = new SGetCPShopDataResult();
            cpShopData.retData.CPShopList = new List<SGetCPShopList>();
            // Six CP products: price 10 times the number, quantity 5000 times the number, bonus 30
            // times the index.
            for (int i = 0; i < 6; i++) {
                SGetCPShopList cpShopList = new SGetCPShopList();
                cpShopList.product_id = i + 1;
                cpShopList.product_price = 10 * (i + 1);
                cpShopList.product_quantity = 5000 * (i + 1);
                cpShopList.product_bonus_quantity = 30 * i;
                cpShopList.product_campaign_flg = 0;
                cpShopData.retData.CPShopList.Add(cpShopList);
            }
            setSGetCpShopData(cpShopData);
        } catch {
            Debug.LogError("CreateGetCPShopDataResultにてエラー発生!");
            throw;
        }
    }

	private void CreateGetGutsShopDataResult() {
		try {
			SGetGutsShopData gutsShopData = new SGetGutsShopData();
			gutsShopData.result = true;
			gutsShopData.retData = new SGetGutsShopDataResult();
			gutsShopData.retData.gutsShopList = new List<SGetGutsShopList>();
			// Six guts products: price 10 times the number, quantity 5 times the number, bonus 3
			// times the index.
			for (int i = 0; i < 6; i++) {
				SGetGutsShopList gutsShopList = new SGetGutsShopList();
				gutsShopList.product_id = i + 1;
				gutsShopList.product_price = 10 * (i + 1);
				gutsShopList.product_quantity = 5 * (i + 1);
				gutsShopList.product_bonus_quantity = 3 * i;
				gutsShopList.product_campaign_flg = 0;
				gutsShopData.retData.gutsShopList.Add(gutsShopList);
			}
			setSGetGutsShopData(gutsShopData);
		} catch {
			Debug.LogError("CreateGetCPShopDataResultにてエラー発生!");
			throw;
		}
	}

	private void CreateGetItemShopDataResult() {
        try {
            SGetItemShopData itemShopData = new SGetItemShopData();
            itemShopData.result = true;
            itemShopData.retData = new SGetItemShopDataResult();
            itemShopData.retData.itemShopList = new List<SGetItemShopList>();
            // Six item products, each priced 10 with item kind 5 and item id equal to the index.
            for (int i = 0; i < 6; i++) {
                SGetItemShopList itemShopList = new SGetItemShopList();
                itemShopList.product_id = i + 1;
                itemShopList.product_price = 10;
                itemShopList.product_item_kind_id = 5;
                itemShopList.product_item_id = i;
                itemShopList.product_bonus_quantity = 3 * i;
                itemShopList.product_campaign_flg = 0;
                itemShopData.retData.itemShopList.Add(itemShopList);
            }
            setSGetItemShopData(itemShopData);
        } catch {
            Debug.LogError("CreateGetItemShopDataResultにてエラー発生!");
            throw;
        }
    }
    
    /// <summary>
    /// Builds nothing, so sBuyGoldData keeps its previous value.
    /// </summary>
    private void CreateBuyGoldResult() {
    }

    private void CreateBuyCPResult() {
        try {
            SBuyCPData buyData = new SBuyCPData();
            buyData.result = true;
            buyData.retData = new SBuyCPDataResult();
            //ブラックボードにあるデータ全般を取得。
            ServerDataShareData sserverdatsharedata = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
            // データを取得
            MstUser mstUserData = sserverdatsharedata.playerData;

            ShopShareData shopShareData = GameObject.Find("Common/BlackBoard").GetComponent<ShopShareData>();
            int productId = getSGetBuyCpDataArgs().product_id;
            SGetCPShopList CPShopData = shopShareData.shopCPList.Find(key => key.product_id == productId);
            // When the product id is not in the shop list, a product priced 10 for 1000 CP is used
            // instead.
            if (CPShopData == null) {
                Debug.LogWarning("データが見つかりませんでした!仮データで実行を行います...");
                CPShopData = new SGetCPShopList();
                CPShopData.product_price = 10;
                CPShopData.product_quantity = 1000;
            }

            // Present gold pays first and any shortfall comes from purchased gold. For example,
            // present 50, purchased 100 and price 60 leave present 0 and purchased 90.
            mstUserData.user_present_gold -= CPShopData.product_price;
            if(mstUserData.user_present_gold < 0){
                mstUserData.user_purchase_gold += mstUserData.user_present_gold;
                mstUserData.user_present_gold = 0;
            }
            // playerData is the shared record, so these balance changes apply to scene data as
            // well as to the result.
            mstUserData.user_possess_cp = mstUserData.user_possess_cp + CPShopData.product_quantity;

            buyData.retData.buy_cp = CPShopData.product_quantity;
            buyData.retData.user_purchase_gold = mstUserData.user_purchase_gold;
            buyData.retData.user_present_gold = mstUserData.user_present_gold;
            buyData.retData.user_possess_cp = mstUserData.user_possess_cp;
            setSBuyCPData(buyData);
        } catch {
            Debug.LogError("CreateBuyCPResultにてエラー発生!");
            throw;
        }
    }

	private void CreateBuyGutsResult() {
		try {
			SBuyGutsData buyData = new SBuyGutsData();
            buyData.result = true;
			buyData.retData = new SBuyGutsDataResult();
			//ブラックボードにあるデータ全般を取得。
			ServerDataShareData sserverdatsharedata = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
			// データを取得
			MstUser mstUserData = sserverdatsharedata.playerData;

			ShopShareData shopShareData = GameObject.Find("Common/BlackBoard").GetComponent<ShopShareData>();
			int productId = getSGetBuyGutsDataArgs().product_id;
			SGetGutsShopList GutsShopData = shopShareData.shopGutsList.Find(key => key.product_id == productId);
			// When the product id is not in the guts list, a product priced 1 for 5 guts is used
			// instead.
			if (GutsShopData == null) {
				Debug.LogWarning("データが見つかりませんでした!仮データで実行を行います...");
				GutsShopData = new SGetGutsShopList();
				GutsShopData.product_price = 1;
				GutsShopData.product_quantity = 5;
			}

			// Same payment order as the CP purchase: present gold first, the shortfall from
			// purchased gold.
			mstUserData.user_present_gold -= GutsShopData.product_price;
			if (mstUserData.user_present_gold < 0) {
				mstUserData.user_purchase_gold += mstUserData.user_present_gold;
				mstUserData.user_present_gold = 0;
			}
			mstUserData.user_guts = mstUserData.user_guts + GutsShopData.product_quantity;

			buyData.retData.buy_guts = GutsShopData.product_quantity;
			buyData.retData.user_purchase_gold = mstUserData.user_purchase_gold;
			buyData.retData.user_present_gold = mstUserData.user_present_gold;
			buyData.retData.user_guts = mstUserData.user_guts;
			setSBuyGutsData(buyData);
		} catch {
			Debug.LogError("CreateBuyGutsResultにてエラー発生!");
			throw;
		}
	}

	/// <summary>
	/// 初回レビュー行動報酬のデータを作る
	/// </summary>
	private void CreateFirstReviewDataResult() {
		try {
			SFirstReviewData sFirstReviewData = new SFirstReviewData();
			sFirstReviewData.result = true;

			sFirstReviewData.retData = new SFirstReviewDataResult();
			//ブラックボードにあるデータ全般を取得。
			ServerDataShareData sserverdatsharedata = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();
			// Adds 30000 to the shared CP in the result only; playerData itself is not changed
			// here.
			sFirstReviewData.retData.user_possess_cp = sserverdatsharedata.playerData.user_possess_cp + 30000;

			setSFirstReviewData(sFirstReviewData);
		} catch {
			Debug.LogError("CreateFirstReviewDataResultにてエラー発生!");
			throw;
		}
	}

    private void CreateChangeCharaResult() {
        try {
            SChangeUserChara sChangeUserChara = new SChangeUserChara();
            ServerDataShareData sserverdatsharedata = GameObject.Find("BlackBoard").GetComponent<ServerDataShareData>();
            sChangeUserChara.result = true;
            sChangeUserChara.retData = new SChangeUserCharaResult();

            //ここでcharaPossessionListと変更したユーザキャラクタ
            //を比較し、キャラクタの所有状態を一致させてあげること!
            List<MstCharaPossesion> backCharaList = new List<MstCharaPossesion>();
            // backCharaList is the shared list itself, so adding to it changes scene data
            // directly.
            backCharaList = sserverdatsharedata.charaPossessionList;

            MstCharaPossesion cpd = new MstCharaPossesion();

            cpd.chara_id = sserverdatsharedata.playerData.user_chara_id;
            cpd.chara_level = 1;
            cpd.chara_state = 0;
            cpd.chara_exp = 10;

            // If the current chara id already appears, the list is stored back unchanged and
            // nothing is added; otherwise a level-1 entry with exp 10 is appended. retData is left
            // without the chara id or level the live parser fills.
            for (int i = 0; i < backCharaList.Count; i++) {
                if(sserverdatsharedata.playerData.user_chara_id == backCharaList[i].chara_id){
                    sserverdatsharedata.charaPossessionList = backCharaList;
                    setSChangeUserChara(sChangeUserChara);
                    return;
                }
            }
            backCharaList.Add(cpd);
            sserverdatsharedata.charaPossessionList = backCharaList;
            setSChangeUserChara(sChangeUserChara);
        } catch {
            Debug.LogError("CreateChangeCharaResultにてエラー発生!");
            throw;
        }
    }

    private void CreateExtendItem() {
        try {
            SExtendItemBoxData sExtendItemBoxData = new SExtendItemBoxData();
            //ブラックボードにあるデータ全般を取得。
            //各ダイアログが破棄されるたびに、ブラックボードは破棄されずにいるはずなので、
            //値を変更しても安心して使う。
            ServerDataShareData sserverdatsharedata = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
            // データを取得
            MstUser mstUserData = sserverdatsharedata.playerData;

            // Costs 10 gold, present gold first. For example, present 4 and purchased 100 give
            // present 0 and purchased 94.
            mstUserData.user_present_gold -= 10;
            if (mstUserData.user_present_gold < 0)
            {
                mstUserData.user_purchase_gold += mstUserData.user_present_gold;
                mstUserData.user_present_gold = 0;
            }
            sExtendItemBoxData.retData.user_present_gold = mstUserData.user_present_gold;
            sExtendItemBoxData.retData.user_purchase_gold = mstUserData.user_purchase_gold;
            // The limit grows by 10 in the result only; playerData.user_possession_limit is not
            // changed here.
            sExtendItemBoxData.retData.user_possession_limit = mstUserData.user_possession_limit + 10;
            setSExtendItemBox(sExtendItemBoxData);
        } catch {
            Debug.LogError("CreateExtendItemにてエラー発生!");
            throw;
        }
    }

    private void CreateExtendFriend() {
        try {
            SExtendFriendBoxData sExtendFriendBoxData = new SExtendFriendBoxData();
            //ブラックボードにあるデータ全般を取得。
            //各ダイアログが破棄されるたびに、ブラックボードは破棄されずにいるはずなので、
            //値を変更しても安心して使う。
            ServerDataShareData sserverdatsharedata = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
            // データを取得
            MstUser mstUserData = sserverdatsharedata.playerData;

            mstUserData.user_present_gold -= 10;
            if (mstUserData.user_present_gold < 0)
            {
                mstUserData.user_purchase_gold += mstUserData.user_present_gold;
                mstUserData.user_present_gold = 0;
            }
            sExtendFriendBoxData.retData.user_present_gold = mstUserData.user_present_gold;
            sExtendFriendBoxData.retData.user_purchase_gold = mstUserData.user_purchase_gold;
            // The friend limit grows by 1 in the result only; the shared record keeps its old
            // limit.
            sExtendFriendBoxData.retData.user_friend_limit = mstUserData.user_friend_limit + 1;
            setSExtendFriendBox(sExtendFriendBoxData);
        } catch {
            Debug.LogError("CreateExtendFriendにてエラー発生!");
            throw;
        }
    }

    /// <summary>
    /// 装備アイテム変更コールバック
    /// </summary>
    private void CreateChangeItem() {
        SChangeEquipData sChangeEquipData = new SChangeEquipData();
        SChangeEquipResult sChangeEquipResult = new SChangeEquipResult();

        // A new list over the same item objects, so state changes below also show on
        // scServerDataShareData's items.
        List<MstItemPossession> backItemList = new List<MstItemPossession>(scServerDataShareData.itemPossessionList);

        List<int> beforeEquip = new List<int>();
        List<int> afterEquip = new List<int>();


        // With null or empty change_item_data no state changes, and the result holds the unchanged
        // copy.
        if (!string.IsNullOrEmpty(sChangeEquipArgs.change_item_data)) {
            string old_change_itemdata = sChangeEquipArgs.change_item_data;
            string[] old_splitDataArray = old_change_itemdata.Split(new char[] { ',' });

            // Each pair is before_after; for example 12_40,13_41 unequips possessions 12 and 13
            // and equips 40 and 41.
            for (int i = 0; i < old_splitDataArray.Length; ++i) {
                string[] old_currentSplitArray = old_splitDataArray[i].Split(new char[] { '_' });
                beforeEquip.Add(int.Parse(old_currentSplitArray[0]));
                afterEquip.Add(int.Parse(old_currentSplitArray[1]));
                Debug.Log("変更前に" + old_currentSplitArray[0] + "を、変更後に" + old_currentSplitArray[1] + "を追加!");
            }

            for (int i = 0; i < beforeEquip.Count; ++i) {
                // An id not in the list makes Find return null and this line throw, which is not
                // caught in this method.
                backItemList.Find(key => key.item_possession_id == beforeEquip[i]).item_state = 1;
                Debug.Log(beforeEquip[i].ToString() + "の状態を1(非装備状態)にしました!");
            }
            for (int i = 0; i < afterEquip.Count; ++i) {
                backItemList.Find(key => key.item_possession_id == afterEquip[i]).item_state = 2;
                Debug.Log(afterEquip[i].ToString() + "の状態を2(装備状態)にしました!");
            }
        }


        sChangeEquipResult.itemPossessionList = new List<MstItemPossession>(backItemList);

        // The attribution in the result is taken from the request Args, not from the items.
        sChangeEquipResult.user_attribution = sChangeEquipArgs.change_attribution;
        sChangeEquipData.retData = sChangeEquipResult;
        setSChangeEquipData(sChangeEquipData);
    }
}
