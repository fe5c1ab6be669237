using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The game's requests as CommunicateIF sends them, answered by the server stand-in: the action
/// families and server rules the job tests do not reach through a scene; the escape game's stats (httpManager).
/// </summary>
public class ServerTests : FishingHarness
{
    /// <summary>The "Common" set (notes/survey.md 4.1) as the start makes it.</summary>
    public ServerTests()
    {
        CommonSet();
        Host.Frame();
    }

    static void FirstGacha(string id)
    {
        Comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Assert.True(Send(K.DRAW_GACHA_FIRST));
    }

    [Fact]
    public void RegisteringGivesANineDigitIdThatLogsInWithTheFirstGachaItemsEquipped()
    {
        string id = NewUser("太郎");
        Assert.Matches("^[1-9][0-9]{8}$", id);
        Assert.Equal("太郎", Comm.getSAddUserData().retData.user_info.user_name);

        FirstGacha(id);
        var drawn = Comm.getSDrawGachaFirstData().retData.itemPossessionList;
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, drawn.Select(i => i.item_kind_id));
        Assert.All(drawn, i => Assert.Equal(2, i.item_state));

        MstUser user = SignIn(id).user_info;
        Assert.Equal(id, user.user_id);
        Assert.Equal(1, user.user_chara_gender);
        Assert.Equal(drawn[0].item_id, user.user_equip_id);
        var data = Comm.getSGetUserData().retData;
        Assert.Equal(drawn.Select(i => i.item_possession_id), data.itemPossessionList.Select(i => i.item_possession_id));
        Assert.Single(data.charaPossessionList);
    }

    [Fact]
    public void ProfileCharacterAndGenderChangesAreKept()
    {
        string id = NewUser();
        Comm.setSAddUserDataIntroduceDataArgs(new SAddUserDataIntroduceArgs { user_id = id, user_introduce = "よろしく" });
        Assert.True(Send(K.UPDATE_USER_INTRODUCE));
        Assert.True(Comm.getSAddIntroduceData().retData.result);

        Comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
        Assert.True(Send(K.DEBUG_GETALLITEM));
        Assert.Equal(2, Comm.getSDebugGetAllData().retData.charaPossessionList.Count);
        Comm.setSChangeUserCharaArgs(new SChangeUserCharaArgs { user_id = id, user_chara_id = 2 });
        Assert.True(Send(K.CHANGE_USER_CHARA));
        Assert.Equal(2, Comm.getSChangeUserChara().retData.user_chara_id);

        Comm.setSGetUserGenderArgs(new SGetUserGenderArgs { user_id = id, user_chara_gender = 0 });
        Assert.True(Send(K.CHANGE_USER_GENDER));
        Assert.Equal(20000, Comm.getChangeUserGender().retData.user_possess_cp);

        MstUser user = SignIn(id).user_info;
        Assert.Equal("よろしく", user.user_introduce);
        Assert.Equal(2, user.user_chara_id);
        Assert.Equal(0, user.user_chara_gender);
    }

    [Fact]
    public void EquipEnforceEvolveAndSellChangeThePossessions()
    {
        string id = NewUser();
        FirstGacha(id);
        Comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
        Assert.True(Send(K.DEBUG_GETALLITEM));
        var items = Comm.getSDebugGetAllData().retData.itemPossessionList;
        MstItemPossession rod = items.Last(i => i.item_kind_id == 0 && i.item_id == 1), reel = items[1];
        var spares = items.Skip(5).Where(i => i != rod).Take(2).Select(i => i.item_possession_id).ToList();

        Comm.setSChangeEquipArgs(new SChangeEquipArgs { user_id = id, change_item_data = items[0].item_possession_id + "_" + rod.item_possession_id, change_attribution = 0, user_equip_id = 1 });
        Assert.True(Send(K.CHANGE_ITEM));
        var equipped = Comm.getSChangeEquipData().retData.itemPossessionList.Where(i => i.item_state == 2 && i.item_kind_id == 0);
        Assert.Equal(new[] { rod.item_possession_id }, equipped.Select(i => i.item_possession_id));

        Comm.setSEnforceItemDataArgs(new SEnforceItemDataArgs { user_id = id, item_possession_id = reel.item_possession_id, item_enforce_material = string.Join(",", spares), item_level = 3, item_exp = 50, expend_cp = 1000 });
        Assert.True(Send(K.ENFORCE_ITEM));
        var enforced = Comm.getSEnforceItemData().retData;
        Assert.Equal(29000, enforced.user_possess_cp);
        Assert.Equal(items.Count - 2, enforced.itemPossessionList.Count);
        Assert.Equal(3, enforced.itemPossessionList.Find(i => i.item_possession_id == reel.item_possession_id).item_level);

        Comm.setSFirstReviewArgs(new SFirstReviewArgs { user_id = id }); // the 30000 CP the evolution takes
        Assert.True(Send(K.FIRST_REVIEW));
        Comm.setSEvoluteItemDataArgs(new SEvoluteItemDataArgs { user_id = id, item_possession_id = rod.item_possession_id, item_same_possession_id = -1, item_enforce_material = "0-5,5-3", item_kind_id = 0, item_rarity = 0, item_evolution_id = 2 });
        Assert.True(Send(K.EVOLUTE_ITEM));
        var evolved = Comm.getSEvoluteItemData().retData;
        Assert.Equal((rod.item_possession_id, 2), (evolved.item_data.Last().item_possession_id, evolved.item_data.Last().item_id));
        Assert.Equal(new[] { 5, 7 }, new[] { 0, 5 }.Select(m => evolved.material_data.Find(x => x.material_id == m).material_count));

        Comm.setSSellItemDataArgs(new SSellItemDataArgs { user_id = id, item_possession_id = reel.item_possession_id, item_rarity = 0 });
        Assert.True(Send(K.SELL_ITEM));
        var sold = Comm.getSSellItemData().retData;
        Assert.Equal(29500, sold.user_possess_cp);
        Assert.DoesNotContain(sold.mstItemPossession, i => i.item_possession_id == reel.item_possession_id);
    }

    [Fact]
    public void ARequestPermittedMakesFriendsUntilBreached()
    {
        string a = NewUser("A"), b = NewUser("B");
        Comm.setSFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.REQUEST_FRIEND));
        Assert.Equal(b, Comm.getSFriendData().retData.friend_request_list.Single().user_id);

        Comm.setSApprovalFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.PERMIT_FRIEND));
        var lists = Comm.getSFriendData().retData;
        Assert.Equal(a, lists.friend_list.Single().user_id);
        Assert.Empty(lists.friend_approval_waiting_list);
        SignIn(a);
        Assert.Equal(b, Comm.getSGetUserData().retData.friendList.Single().user_id);

        Comm.setSBreachFriendDataArgs(new SFriendDataArgs { user_1_id = a, user_2_id = b });
        Assert.True(Send(K.BREACH_FRIEND));
        Assert.Empty(Comm.getSFriendData().retData.friend_list);
    }

    [Fact]
    public void ShopListsAndPurchasesMoveGoldByTheProductPrice()
    {
        string id = NewUser();
        Assert.True(Send(K.GET_CP_LIST));
        SGetCPShopList cp = Comm.getSGetCpShopData().retData.CPShopList[0];
        Comm.setSGetBuyCpArgs(new SGetBuyDataArgs { user_id = id, product_id = cp.product_id });
        Assert.True(Send(K.BUY_CP));
        var boughtCp = Comm.getSBuyCPData().retData;
        Assert.Equal((50 - cp.product_price, 30000 + cp.product_quantity), (boughtCp.user_present_gold, boughtCp.user_possess_cp));

        Assert.True(Send(K.GET_ITEM_LIST));
        SGetItemShopList material = Comm.getSGetItemShopData().retData.itemShopList[0];
        Comm.setSGetBuyItemArgs(new SGetBuyDataArgs { user_id = id, product_id = material.product_id });
        Assert.True(Send(K.BUY_ITEM));
        Assert.Equal(material.product_item_id, Comm.getSGetBuyItemData().retData.possession_item_list.Single().material_id);

        Comm.setSBuyItemStrageArgs(new SBuyItemStrageArgs { user_id = id });
        Assert.True(Send(K.BUY_ITEM_STRAGE));
        var extended = Comm.getSExtendItemBox().retData;
        Assert.Equal((60, 50 - cp.product_price - material.product_price - 10), (extended.user_possession_limit, extended.user_present_gold));
    }

    [Fact]
    public void GachaDrawsMasterItemsForItsPrice()
    {
        string id = NewUser();
        Assert.True(Send(K.GET_GACHA_LIST));
        MstGachaEvent normal = Comm.getSGetGachaEventData().retData.gacha_event_list.Find(g => g.gacha_kind_id == 1);

        Comm.setSDrawGachaArgs(new SDrawGachaArgs { user_id = id, gacha_id = normal.gacha_id, gacha_num = 0 });
        Assert.True(Send(K.GET_GACHA_RESULT));
        var one = Comm.getSDrawGachaData().retData;
        Assert.Equal(30000 - normal.gacha_spent_cp, one.user_possess_cp);
        Assert.Single(one.item_possess_list);

        Comm.setSDrawGachaArgs(new SDrawGachaArgs { user_id = id, gacha_id = normal.gacha_id, gacha_num = 1 });
        Assert.True(Send(K.GET_GACHA_RESULT));
        var ten = Comm.getSDrawGachaData();
        Assert.False(ten.result); // ten draws cost 8 x 10000 CP
        Assert.Single(ten.retData.item_possess_list);
    }

    [Fact]
    public void AGameTakesGutsCPAndGoldAndItsEndIsRecorded()
    {
        string id = NewUser();
        Comm.setSGetStartGameDataArgs(new SGetStartGameDataArgs { user_id = id, consumed_cp = 1500 });
        Assert.True(Send(K.GAME_START));
        var start = Comm.getSGetStartGameData().retData;
        Assert.Equal((4, 28500), (start.user_guts, start.user_possess_cp));
        Assert.NotEqual(default, start.user_last_use_guts);

        Comm.setSGetAddGameTimeDataArgs(new SGetAddGameTimeDataArgs { user_id = id });
        Assert.True(Send(K.GAME_EXTENSION));
        Assert.Equal((10, 45), (Comm.getSGetAddGameTimeData().retData.extension_time, Comm.getSGetAddGameTimeData().retData.user_present_gold));

        Comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs
        {
            user_id = id, chara_id = 1, chara_level = 2, chara_exp = 40, get_score = 1234, get_cp = 300,
            user_chain = 7, user_combo = 3, fish_del_info = "0-3,1-0", rare_delete_flag = 2
        });
        Assert.True(Send(K.GAME_END));
        var end = Comm.getSGetEndGameData().retData;
        Assert.Equal((1234, 28800, 2), (end.user_Data.user_high_score, end.user_Data.user_possess_cp, end.user_Data.user_level));
        Assert.Equal(3, end.fish_list.Single().fish_count);
        Assert.True(end.rewardData.rare_reward_flag);
        Assert.False(end.rewardData.score_reward_flag);
        Assert.Equal(1, end.material_list.Single(m => m.material_id == end.rewardData.mstRareReward.get_material_id).material_count);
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
