using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The game's requests as CommunicateIF sends them, answered by the server stand-in, one test per
/// action family; the download path (CheckDownloadList, DownloadManager, InitMaster); the escape
/// game's stats (httpManager).
/// </summary>
public class ServerTests : GameTest
{
    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    sealed class CheckDone : MonoBehaviour
    {
        public bool? newContent;
        void FinishedCheckDownload(bool exist) => newContent = exist;
    }

    readonly CommunicateIF comm;
    readonly Caller caller;

    public ServerTests()
    {
        ServerFixture.Start();
        // The "Common" set (notes/survey.md 4.1) as the start makes it, and an object that asks.
        var b = new SceneBuild();
        Scenes.FishingCommon(b);
        b.Obj("Common/Init", typeof(CheckDone));
        b.Obj("Caller", typeof(Caller));
        b.Done(true);
        Host.Frame();
        comm = GameObject.Find("Common/Network").GetComponent<CommunicateIF>();
        caller = GameObject.Find("Caller").GetComponent<Caller>();
    }

    /// <summary>Sends the request and runs frames until CommCallBack; returns its value.</summary>
    bool Send(K kind)
    {
        caller.result = null;
        comm.StartCommunicateServer(kind, caller.gameObject);
        Assert.True(Host.RunUntil(() => caller.result != null, 600), kind + ": no CommCallBack");
        return caller.result.Value;
    }

    string NewUser(string name = "釣り人")
    {
        comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = name, user_area = 12, user_invitation_id = "0", user_chara_gender = 1 });
        Assert.True(Send(K.ADD_USER_DATA));
        string id = comm.getSAddUserData().retData.user_id;
        PlayerPrefs.SetString("Setting_UserId", id);
        return id;
    }

    MstUser Login(string id)
    {
        comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = id });
        Assert.True(Send(K.GET_USER_DATA));
        return comm.getSGetUserData().retData.user_info;
    }

    void FirstGacha(string id)
    {
        comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Assert.True(Send(K.DRAW_GACHA_FIRST));
    }

    void GameEnd(string id, int score, string fish = "1-3", int rare = -1)
    {
        comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs
        {
            user_id = id, chara_id = 1, chara_level = 2, chara_exp = 40, get_score = score, get_cp = 300,
            user_chain = 7, user_combo = 3, fish_del_info = fish, rare_delete_flag = rare
        });
        Assert.True(Send(K.GAME_END));
    }

    [Fact]
    public void RegisteringGivesANineDigitIdThatLogsInWithTheFirstGachaItemsEquipped()
    {
        string id = NewUser("太郎");
        Assert.Matches("^[1-9][0-9]{8}$", id);
        Assert.Equal("太郎", comm.getSAddUserData().retData.user_info.user_name);

        FirstGacha(id);
        var drawn = comm.getSDrawGachaFirstData().retData.itemPossessionList;
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, drawn.Select(i => i.item_kind_id));
        Assert.All(drawn, i => Assert.Equal(2, i.item_state));

        MstUser user = Login(id);
        Assert.Equal(id, user.user_id);
        Assert.Equal(1, user.user_chara_gender);
        Assert.Equal(drawn[0].item_id, user.user_equip_id);
        var data = comm.getSGetUserData().retData;
        Assert.Equal(drawn.Select(i => i.item_possession_id), data.itemPossessionList.Select(i => i.item_possession_id));
        Assert.Single(data.charaPossessionList);
    }

    [Fact]
    public void ProfileCharacterAndGenderChangesAreKept()
    {
        string id = NewUser();
        comm.setSAddUserDataIntroduceDataArgs(new SAddUserDataIntroduceArgs { user_id = id, user_introduce = "よろしく" });
        Assert.True(Send(K.UPDATE_USER_INTRODUCE));
        Assert.True(comm.getSAddIntroduceData().retData.result);

        comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
        Assert.True(Send(K.DEBUG_GETALLITEM));
        Assert.Equal(2, comm.getSDebugGetAllData().retData.charaPossessionList.Count);
        comm.setSChangeUserCharaArgs(new SChangeUserCharaArgs { user_id = id, user_chara_id = 2 });
        Assert.True(Send(K.CHANGE_USER_CHARA));
        Assert.Equal(2, comm.getSChangeUserChara().retData.user_chara_id);

        comm.setSGetUserGenderArgs(new SGetUserGenderArgs { user_id = id, user_chara_gender = 0 });
        Assert.True(Send(K.CHANGE_USER_GENDER));
        Assert.Equal(20000, comm.getChangeUserGender().retData.user_possess_cp);

        MstUser user = Login(id);
        Assert.Equal("よろしく", user.user_introduce);
        Assert.Equal(2, user.user_chara_id);
        Assert.Equal(0, user.user_chara_gender);
    }

    [Fact]
    public void EquipEnforceEvolveAndSellChangeThePossessions()
    {
        string id = NewUser();
        FirstGacha(id);
        comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
        Assert.True(Send(K.DEBUG_GETALLITEM));
        var items = comm.getSDebugGetAllData().retData.itemPossessionList;
        MstItemPossession rod = items.Last(i => i.item_kind_id == 0 && i.item_id == 1), reel = items[1];
        var spares = items.Skip(5).Where(i => i != rod).Take(2).Select(i => i.item_possession_id).ToList();

        comm.setSChangeEquipArgs(new SChangeEquipArgs { user_id = id, change_item_data = items[0].item_possession_id + "_" + rod.item_possession_id, change_attribution = 0, user_equip_id = 1 });
        Assert.True(Send(K.CHANGE_ITEM));
        var equipped = comm.getSChangeEquipData().retData.itemPossessionList.Where(i => i.item_state == 2 && i.item_kind_id == 0);
        Assert.Equal(new[] { rod.item_possession_id }, equipped.Select(i => i.item_possession_id));

        comm.setSEnforceItemDataArgs(new SEnforceItemDataArgs { user_id = id, item_possession_id = reel.item_possession_id, item_enforce_material = string.Join(",", spares), item_level = 3, item_exp = 50, expend_cp = 1000 });
        Assert.True(Send(K.ENFORCE_ITEM));
        var enforced = comm.getSEnforceItemData().retData;
        Assert.Equal(29000, enforced.user_possess_cp);
        Assert.Equal(items.Count - 2, enforced.itemPossessionList.Count);
        Assert.Equal(3, enforced.itemPossessionList.Find(i => i.item_possession_id == reel.item_possession_id).item_level);

        comm.setSEvoluteItemDataArgs(new SEvoluteItemDataArgs { user_id = id, item_possession_id = rod.item_possession_id, item_same_possession_id = -1, item_enforce_material = "0-5,5-3", item_kind_id = 0, item_rarity = 0, item_evolution_id = 2 });
        Assert.True(Send(K.EVOLUTE_ITEM));
        var evolved = comm.getSEvoluteItemData().retData;
        Assert.Equal((rod.item_possession_id, 2), (evolved.item_data.Last().item_possession_id, evolved.item_data.Last().item_id));
        Assert.Equal(new[] { 5, 7 }, new[] { 0, 5 }.Select(m => evolved.material_data.Find(x => x.material_id == m).material_count));

        comm.setSSellItemDataArgs(new SSellItemDataArgs { user_id = id, item_possession_id = reel.item_possession_id, item_rarity = 0 });
        Assert.True(Send(K.SELL_ITEM));
        var sold = comm.getSSellItemData().retData;
        Assert.Equal(29500, sold.user_possess_cp);
        Assert.DoesNotContain(sold.mstItemPossession, i => i.item_possession_id == reel.item_possession_id);
    }

    [Fact]
    public void ARequestPermittedMakesFriendsUntilBreached()
    {
        string a = NewUser("A"), b = NewUser("B");
        comm.setSFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.REQUEST_FRIEND));
        Assert.Equal(b, comm.getSFriendData().retData.friend_request_list.Single().user_id);

        comm.setSApprovalFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.PERMIT_FRIEND));
        var lists = comm.getSFriendData().retData;
        Assert.Equal(a, lists.friend_list.Single().user_id);
        Assert.Empty(lists.friend_approval_waiting_list);
        Login(a);
        Assert.Equal(b, comm.getSGetUserData().retData.friendList.Single().user_id);

        comm.setSBreachFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.BREACH_FRIEND));
        Assert.Empty(comm.getSFriendData().retData.friend_list);
    }

    [Fact]
    public void GutsSentAsMailAreReceivedByTheFriend()
    {
        string a = NewUser("A"), b = NewUser("B");
        comm.setSSendGutsDataArgs(new SSendGutsDataArgs { user_id = b, sender_user_id = a });
        Assert.True(Send(K.SEND_MAIL_GUTS));
        Assert.True(comm.getSSendGutsData().retData.result);

        Login(b);
        MstMail mail = comm.getSGetUserData().retData.mailList.Single();
        Assert.Equal(a, mail.sender_user_id);
        comm.setSReceiveSingleGuts(new SReceiveSingleGutsArgs { user_id = b, mail_id = mail.mail_id });
        Assert.True(Send(K.RECEIVE_SINGLE_GUTS));
        var received = comm.getSGetMailListData().retData;
        Assert.Equal(6, received.playerInfo.user_guts);
        Assert.Empty(received.mailList);
    }

    [Fact]
    public void ShopListsAndPurchasesMoveGoldByTheProductPrice()
    {
        string id = NewUser();
        Assert.True(Send(K.GET_CP_LIST));
        SGetCPShopList cp = comm.getSGetCpShopData().retData.CPShopList[0];
        comm.setSGetBuyCpArgs(new SGetBuyDataArgs { user_id = id, product_id = cp.product_id });
        Assert.True(Send(K.BUY_CP));
        var boughtCp = comm.getSBuyCPData().retData;
        Assert.Equal((50 - cp.product_price, 30000 + cp.product_quantity), (boughtCp.user_present_gold, boughtCp.user_possess_cp));

        Assert.True(Send(K.GET_ITEM_LIST));
        SGetItemShopList material = comm.getSGetItemShopData().retData.itemShopList[0];
        comm.setSGetBuyItemArgs(new SGetBuyDataArgs { user_id = id, product_id = material.product_id });
        Assert.True(Send(K.BUY_ITEM));
        Assert.Equal(material.product_item_id, comm.getSGetBuyItemData().retData.possession_item_list.Single().material_id);

        comm.setSBuyItemStrageArgs(new SBuyItemStrageArgs { user_id = id });
        Assert.True(Send(K.BUY_ITEM_STRAGE));
        var extended = comm.getSExtendItemBox().retData;
        Assert.Equal((60, 50 - cp.product_price - material.product_price - 10), (extended.user_possession_limit, extended.user_present_gold));
    }

    [Fact]
    public void AGoldPurchaseIsNeverPaid()
    {
        string id = NewUser();
        Assert.True(Send(K.GET_GOLD_LIST));
        SGetGoldShopList gold = comm.getSGetGoldShopData().retData.goldShopList[0];
        comm.setSPurchaseGoldArgs(new SPurchaseGoldArgs { user_id = id, product_name = gold.product_name, receipt = "{}", os_kind = 1, payload = "p" });
        Assert.True(Send(K.BUY_GOLD));
        SBuyGoldData reply = comm.getSBuyGoldData();
        Assert.False(reply.result);
        Assert.Equal((0, 0, 50), (reply.retData.buy_gold, reply.retData.user_purchase_gold, reply.retData.user_present_gold));
        Assert.Equal(0, Login(id).user_purchase_gold);
    }

    [Fact]
    public void GachaDrawsMasterItemsForItsPrice()
    {
        string id = NewUser();
        Assert.True(Send(K.GET_GACHA_LIST));
        MstGachaEvent normal = comm.getSGetGachaEventData().retData.gacha_event_list.Find(g => g.gacha_kind_id == 1);

        comm.setSDrawGachaArgs(new SDrawGachaArgs { user_id = id, gacha_id = normal.gacha_id, gacha_num = 0 });
        Assert.True(Send(K.GET_GACHA_RESULT));
        var one = comm.getSDrawGachaData().retData;
        Assert.Equal(30000 - normal.gacha_spent_cp, one.user_possess_cp);
        Assert.Single(one.item_possess_list);

        comm.setSDrawGachaArgs(new SDrawGachaArgs { user_id = id, gacha_id = normal.gacha_id, gacha_num = 1 });
        Assert.True(Send(K.GET_GACHA_RESULT));
        var ten = comm.getSDrawGachaData();
        Assert.False(ten.result); // ten draws cost 8 x 10000 CP
        Assert.Single(ten.retData.item_possess_list);
    }

    [Fact]
    public void AGameTakesGutsCPAndGoldAndItsEndIsRecorded()
    {
        string id = NewUser();
        comm.setSGetStartGameDataArgs(new SGetStartGameDataArgs { user_id = id, consumed_cp = 1500 });
        Assert.True(Send(K.GAME_START));
        var start = comm.getSGetStartGameData().retData;
        Assert.Equal((4, 28500), (start.user_guts, start.user_possess_cp));
        Assert.NotEqual(default, start.user_last_use_guts);

        comm.setSGetAddGameTimeDataArgs(new SGetAddGameTimeDataArgs { user_id = id });
        Assert.True(Send(K.GAME_EXTENSION));
        Assert.Equal((10, 45), (comm.getSGetAddGameTimeData().retData.extension_time, comm.getSGetAddGameTimeData().retData.user_present_gold));

        GameEnd(id, 1234, "1-3,2-0", rare: 2);
        var end = comm.getSGetEndGameData().retData;
        Assert.Equal((1234, 28800, 2), (end.user_Data.user_high_score, end.user_Data.user_possess_cp, end.user_Data.user_level));
        Assert.Equal(3, end.fish_list.Single().fish_count);
        Assert.True(end.rewardData.rare_reward_flag);
        Assert.False(end.rewardData.score_reward_flag);
        Assert.Equal(1, end.material_list.Single(m => m.material_id == end.rewardData.mstRareReward.get_material_id).material_count);
    }

    [Fact]
    public void RankingsOrderUsersByTheirHighScore()
    {
        ServerFixture.Restart();   // only this test's users in the rankings
        string low = NewUser("low");
        GameEnd(low, 100);
        string high = NewUser("high");
        GameEnd(high, 900000000);
        comm.setSFriendDataArgs(new SFriendDataArgs { user_1_id = low, user_2_id = high });
        Assert.True(Send(K.REQUEST_FRIEND));
        comm.setSApprovalFriendDataArgs(new SFriendDataArgs { user_1_id = low, user_2_id = high });
        Assert.True(Send(K.PERMIT_FRIEND));

        Assert.True(Send(K.GET_MNRANKING));
        var national = comm.getSGetMonthlyNationalRankingData().retData.rankingList;
        Assert.Equal((1, high), (national[0].rank, national[0].userData.user_id));
        Assert.True(national.FindIndex(r => r.userData.user_id == high) < national.FindIndex(r => r.userData.user_id == low));

        PlayerPrefs.SetString("Setting_UserId", low);
        Assert.True(Send(K.GET_MURANKING));
        var around = comm.getSGetMonthlyUserRankingData().retData.rankingList;
        TblRanking mine = around.Find(r => r.userData.user_id == low);
        Assert.Equal(national.FindIndex(r => r.userData.user_id == low) + 1, mine.rank);

        Assert.True(Send(K.GET_WFRANKING));
        Assert.Equal(new[] { high, low }, comm.getSGetWeeklyFriendRankingData().retData.rankingList.Select(r => r.userData.user_id));
    }

    [Fact]
    public void NewContentIsFoundDownloadedAndLoaded()
    {
        var check = GameObject.Find("Common/Init");
        var share = GameObject.Find("Common/BlackBoard").GetComponent<DownloadShareData>();
        check.GetComponent<CheckDownloadList>().StartCheckDownload();
        Assert.True(Host.RunUntil(() => check.GetComponent<CheckDone>().newContent != null, 600));
        Assert.True(check.GetComponent<CheckDone>().newContent);
        Assert.Equal((4, 7, 7, 8), (share.downloadCharaList.recs.Count, share.downloadItemList.recs.Count, share.downloadFishList.recs.Count, share.downloadMasterList.recs.Count));

        var download = new GameObject("Main Camera").AddComponent<DownloadManager>();
        Host.Frame();
        Assert.True(RunToEnd(download, download.StartExecuteDownload()));
        Assert.True(share.succeededDownload);
        foreach (string file in new[] { "Master/ItemData.txt", "Characters/Gutsuri/2/1.png", "Items/Details/4/1.png", "Fishes/7/2.png" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(ServerFixture.ContentDir, "DownloadFile", file)), File.ReadAllBytes(Path.Combine(DataDir, file)));

        var master = GameObject.Find("Common/Master");
        var init = master.GetComponent<InitMaster>();
        Assert.True(RunToEnd(init, init.LoadMaster()));
        Assert.True(init.succeededFlg);
        var table = master.GetComponent<MasterTable>();
        Assert.Equal((7, 2, 7, 10), (table.getMstItemTable().recs.Count, table.getMstCharacterTable().recs.Count, table.getMstFishTable().recs.Count, table.getMstMaterialTable().recs.Count));
        Assert.Equal(1.5f, table.getMstItemTable().recs[0].item_status_max);
        Assert.Contains(table.getMstItemExp().recs, r => r.rarity_id == 0 && r.level_id == ConstDBValue.ITEM_MAX_LEVEL[0] && r.exp_rate == -1);

        // The saved version lists now match the server's: nothing new.
        check.GetComponent<CheckDone>().newContent = null;
        check.GetComponent<CheckDownloadList>().StartCheckDownload();
        Assert.True(Host.RunUntil(() => check.GetComponent<CheckDone>().newContent != null, 600));
        Assert.False(check.GetComponent<CheckDone>().newContent);
    }

    static bool RunToEnd(MonoBehaviour owner, IEnumerator job)
    {
        bool done = false;
        owner.StartCoroutine(Then(owner, job, () => done = true));
        return Host.RunUntil(() => done, 6000);
    }

    static IEnumerator Then(MonoBehaviour owner, IEnumerator job, Action after)
    {
        yield return owner.StartCoroutine(job);
        after();
    }

    [Fact]
    public void EscapeStatsAreInsertedThenUpdatedWithThePayDate()
    {
        ServerFixture.Restart(); // no rows yet: the engine's Random makes the same userId in every test
        var b = new SceneBuild();
        b.Obj("httpManager", typeof(httpManager), typeof(updateUserData));
        Text debug = b.Add<Text>("httpManager/adCanvas/adDebugText");
        b.Done();
        Assert.True(RunWhileWaiting(() => debug.text.StartsWith("insert:")));
        string userId = PlayerPrefs.GetString("userId");
        Assert.Equal("insert:" + userId, debug.text);

        PlayerPrefs.SetString("payDate", "2020-05-06 07:08:09");
        GameObject.Find("httpManager").SendMessage("OnApplicationPause", true);
        Assert.True(RunWhileWaiting(() => debug.text.StartsWith("payDate:")));
        Assert.Equal("payDate:2020-05-06 07:08:09", debug.text);
        Assert.Equal("2020-05-06 07:08:09", PlayerPrefs.GetString("payDate"));
    }

    /// <summary>httpManager answers on a thread-pool callback, so frames run while the answer is on its way.</summary>
    static bool RunWhileWaiting(Func<bool> condition)
    {
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Host.Frame();
            Thread.Sleep(10);
        }
        Host.Frame();
        return condition();
    }
}
