using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The gacha, the shops (gold, CP, guts, items, box extensions), the settings popup and the
/// first-visit explanations, driven from the scene
/// scripts with the server stand-in answering.
/// </summary>
public class ShopJobsTests : FishingHarness
{
    /// <summary>The start, the content downloaded and the masters loaded, and a registered user signed in.</summary>
    public ShopJobsTests()
    {
        // xUnit builds a new instance for each test, so every test gets this whole sequence and a
        // newly registered user rather than one shared with other tests.
        Start();
        Downloaded();
        LoadMasters();
        SignIn(NewUser());
    }

    /// <summary>
    /// Reads the status header's displayed text, such as CP/CP_Value, so a test can compare what is
    /// shown with the numbers in Shared.playerData.
    /// </summary>
    static string Board(string path) => GameObject.Find("UserInfoBoard/" + path).GetComponent<Text>().text;

    // ---------------------------------------------------------------- gacha

    static GachaListSet Row(string name)
    {
        // The lambda reassigns row on every poll, so after the wait it holds the matching row; the
        // message names the missing row if 120 frames pass without it.
        GachaListSet row = null;
        Assert.True(Host.RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<GachaListSet>()
            .FirstOrDefault(r => r.transform.Find("GachaName").GetComponent<Text>().text == name)) != null, 120), name + " row not shown");
        return row;
    }

    [Fact]
    public void NormalGachaDrawsOneItemForItsCPAndShowsItInTheSingleResult()
    {
        // Marking the gacha as already visited keeps the first-visit explanation from covering the
        // list; the first-visit test below covers that popup.
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        Open("Gacha");
        int before = Shared.itemPossessionList.Count;

        Row("ノーマルガチャ").TapGachaButton();
        Shown<SpecialGachaPopup>().TapNormal();
        // The result panel sliding to SCREEN_POSITION_IN is the sign that the draw was answered
        // and shown.
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10), Output.ToString());

        // 30,000 held minus 10,000 for one normal draw leaves 20,000, and the header formats it
        // with a thousands separator.
        Assert.Equal(20000, Shared.playerData.user_possess_cp);
        Assert.Equal("20,000", Board("CP/CP_Value"));
        Assert.Equal(before + 1, Shared.itemPossessionList.Count);
        var drawn = Shared.itemPossessionList.Last();
        // The result slot's info button carries the new possession id, which ties the item shown
        // to the entry appended to the list.
        Assert.Equal(drawn.item_possession_id, GameObject.Find("Result1_0").GetComponent<ItemInformationButton>().argsInt);
        Assert.Equal(SceneDefine.SCREEN_POSITION_OUT, GameObject.Find("Canvas/SelectGachaScene").transform.localPosition);
    }

    [Fact]
    public void LoginGachaIsClosedUntilTheEndOfTheWindowOfItsLastDrawAndDrawsFree()
    {
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        // A draw stamped now lies inside the current window, so the login draw must be refused
        // until the next window opens at 6, 15 or 18 o'clock.
        PlayerPrefs.SetString("Draw_Login_Gacha", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        Open("Gacha");
        Row("ログインガチャ").TapGachaButton();
        var popup = Shown<SpecialGachaPopup>();
        Assert.False(popup.transform.Find("Board/Special1").GetComponent<Button>().interactable);
        Assert.Matches("^※次にガチャができるのは (6|15|18):00 からです$", popup.transform.Find("Board/NextTime").GetComponent<Text>().text);
        popup.TapBackButton();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SpecialGachaPopup>());

        // A draw before the current window (or none) leaves the button on; the draw costs nothing.
        PlayerPrefs.SetString("Draw_Login_Gacha", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        // The list row is tapped again without reopening the scene; the popup reads the new stamp
        // when it opens.
        Row("ログインガチャ").TapGachaButton();
        popup = Shown<SpecialGachaPopup>();
        Assert.True(popup.transform.Find("Board/Special1").GetComponent<Button>().interactable);
        Assert.Equal("", popup.transform.Find("Board/NextTime").GetComponent<Text>().text);
        popup.TapLogin();
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10));
        // CP stays at 30,000, which shows the login draw is free.
        Assert.Equal(30000, Shared.playerData.user_possess_cp);
        // Parsed with the same format it was written in; a stamp under a minute old proves the
        // draw wrote a new time.
        var last = DateTime.ParseExact(PlayerPrefs.GetString("Draw_Login_Gacha"), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(DateTime.Now - last, TimeSpan.Zero, TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void SpecialGachaShowsBothPricesAndRefusesTenDrawsBeyondTheCPHeld()
    {
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        Open("Gacha");
        Row("ロッドガチャ").TapGachaButton();
        var popup = Shown<SpecialGachaPopup>();
        // Ten draws are priced at 240,000, below ten times the single price of 30,000, so both
        // labels are checked separately.
        Assert.Equal("消費CP:30,000", popup.transform.Find("Board/Special1CP").GetComponent<Text>().text);
        Assert.Equal("消費CP:240,000", popup.transform.Find("Board/Special10CP").GetComponent<Text>().text);
        popup.TapSpecial10();
        // The confirmation comes first; only after YES does the check against the 30,000 held open
        // the shortage notice.
        Assert.Equal("240000CPを消費して\nガチャを引きますか?", Answer(PopupDefine.POPUP_BUTTON.YES));
        Answer(PopupDefine.POPUP_BUTTON.OK);   // the CP shortage notice; nothing is sent
        // CP is untouched and the selection scene is still on screen, so the refusal kept the
        // player in the list.
        Assert.Equal(30000, Shared.playerData.user_possess_cp);
        Assert.Equal(SceneDefine.SCREEN_POSITION_IN, GameObject.Find("Canvas/SelectGachaScene").transform.localPosition);

        // One draw costs exactly the CP held.
        Row("ロッドガチャ").TapGachaButton();
        Shown<SpecialGachaPopup>().TapSpecial1();
        Answer(PopupDefine.POPUP_BUTTON.YES);
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10));
        // 30,000 held minus 30,000 for one draw shows as a plain "0".
        Assert.Equal("0", Board("CP/CP_Value"));
        Assert.Equal(0, Shared.itemPossessionList.Last().item_kind_id);
    }

    // ---------------------------------------------------------------- first visit

    [Fact]
    public void FirstVisitToTheGachaShowsTheExplanationOnce()
    {
        // With FirstAccess_Gacha unset, opening the scene shows the explanation, and the flag is
        // already saved before OK is tapped.
        Open("Gacha");
        var popup = Shown<FirstScenePopup>();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstAccess_Gacha"));
        popup.TapOkBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FirstScenePopup>());

        // Waiting for a row to be shown proves the scene has loaded before checking that no
        // explanation came up.
        Open("Gacha");
        Row("ノーマルガチャ");
        Host.Frames(30);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FirstScenePopup>());
    }

    // ---------------------------------------------------------------- settings

    [Fact]
    public void SettingsFromHomeShowTheSavedVolumesAndTheGoldHeldByKind()
    {
        // A saved BGM volume of 0.25 appears on the slider as 0.75, so the slider is 1 minus the
        // saved value; SE, with nothing saved here, shows 1.
        PlayerPrefs.SetFloat("Setting_BGMVolume", 0.25f);
        Open("Home");

        Camera.GetComponent<HomeScene>().TapOtherButton();
        var setting = Shown<SettingPopup>();
        Assert.Equal(0.75f, setting.transform.Find("Board/BGMSlider").GetComponent<Slider>().value);
        Assert.Equal(1f, setting.transform.Find("Board/SESlider").GetComponent<Slider>().value);

        setting.TapPurchaseInfoBtn();
        var info = Shown<PurchaseInfoPopup>();
        Assert.Equal("購入分 : 0個", info.transform.Find("Board/Text_Purchase").GetComponent<Text>().text);
        // The new user has 0 purchased gold and 50 free gold, matching the header's 50.
        Assert.Equal("無料配布分 : 50個", info.transform.Find("Board/Text_Present").GetComponent<Text>().text);
        info.TapCloseBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PurchaseInfoPopup>());

        setting.TapOkBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SettingPopup>());
        Assert.Contains("設定ポップアップからのコールバックがありました。", Output.ToString());
        // OK without moving the slider leaves the saved volume at 0.25.
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Setting_BGMVolume"));
    }

    // ---------------------------------------------------------------- shops

    /// <summary>A menu scene with the status header.</summary>
    static SetUserInfo Header()
    {
        Open("Home");
        return GameObject.Find("UserInfoBoard").GetComponent<SetUserInfo>();
    }

    [Fact]
    public void CPBoughtFromTheHeaderIsPaidInGoldAndShownWithAThanks()
    {
        var header = Header();
        // The starting balance, 30,000 CP and 50 gold, is the base for the sums below.
        Assert.Equal(("30,000", "50"), (Board("CP/CP_Value"), Board("Gold/Gold_Value")));

        header.TapCPButton();
        Shown<ShopPopUp>();
        SetShopCPList[] rows = null;
        Assert.True(Host.RunUntil(() => (rows = UnityEngine.Object.FindObjectsOfType<SetShopCPList>()).Length > 0, 120));
        Assert.Equal(new[] { "x10,000", "x50,000" }, rows.Select(r => r.transform.Find("txtCP").GetComponent<Text>().text));
        Assert.False(rows[0].transform.Find("S_icon").gameObject.activeSelf);
        rows[0].TapCPButton();

        var confirm = Shown<ShopConfirmPopup>();
        // The first product trades 10,000 CP for 10 gold.
        Assert.Equal(("x10000", "x10"), (confirm.transform.Find("Board/LeftText").GetComponent<Text>().text, confirm.transform.Find("Board/RightText").GetComponent<Text>().text));
        confirm.TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        Host.Frames(40);

        // 30,000 + 10,000 = 40,000 CP and 50 − 10 = 40 gold, checked both in the header and in the
        // player data.
        Assert.Equal(("40,000", "40"), (Board("CP/CP_Value"), Board("Gold/Gold_Value")));
        Assert.Equal(40000, Shared.playerData.user_possess_cp);
        // The network board's tap lock must be released once the exchange completes, or further
        // buttons would stay blocked.
        Assert.False(GameObject.Find("BlackBoard").GetComponent<NetworkBlackBoard>().cantTapButton);
    }

    [Fact]
    public void BoxExtensionsCostTenGoldAndNeedIt()
    {
        Header();
        var shop = GameObject.Find("Common/Shop").GetComponent<ShopManager>();
        // The limits are captured first because the test checks increments, not absolute values.
        int items = Shared.playerData.user_possession_limit, friends = Shared.playerData.user_friend_limit;

        shop.StartExtendItemShop();
        Shown<ShopConfirmPopup>().TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        shop.StartExtendFriendShop();
        Shown<ShopConfirmPopup>().TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        // The item box grows by 10 and the friend list by 5, each costing 10 gold: 50 − 10 − 10 =
        // 30.
        Assert.Equal((items + 10, friends + 5, "30"), (Shared.playerData.user_possession_limit, Shared.playerData.user_friend_limit, Board("Gold/Gold_Value")));

        // With less than 10 gold the shortage notice opens instead, and its cancel ends there.
        Shared.playerData.user_present_gold = 9;
        // With 9 gold the OK opens a second ShopConfirmPopup of kind SHORTAGE in place of a
        // request.
        shop.StartExtendItemShop();
        Shown<ShopConfirmPopup>().TapOKButton();
        Host.Frames(40);
        var shortage = Shown<ShopConfirmPopup>();
        Assert.Equal(ShopConfirmPopup.SHOP_POPUP_KIND.SHORTAGE, shortage.shopKind);
        shortage.TapCancelButton();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ShopConfirmPopup>());
        // The item limit still shows only the earlier extension, items + 10.
        Assert.Equal(items + 10, Shared.playerData.user_possession_limit);
    }

    [Fact]
    public void GoldShopListsTheServersProductsAndAPurchaseEndsUnpaid()
    {
        var header = Header();

        header.TapGoldButton();
        Shown<ShopPopUp>();
        SetShopGoldList[] rows = null;
        Assert.True(Host.RunUntil(() => (rows = UnityEngine.Object.FindObjectsOfType<SetShopGoldList>()).Length > 0, 120), Output.ToString());
        // The product names come from the server's list, not from the client.
        Assert.Equal(new[] { "gold_10", "gold_50" }, rows.Select(r => r.scShopGoldList.product_name));
        // The loading overlay is gone once the store has answered the product query.
        Assert.Null(GameObject.Find("LoadingTransparent"));   // the store has answered
        rows[1].TapGoldButton();

        var confirm = Shown<ShopConfirmPopup>();
        // The second product is 50 gold for 600.
        Assert.Equal(("x50", "600"), (TextOf(confirm, "Board/LeftText"), TextOf(confirm, "Board/RightText")));
        confirm.TapOKButton();
        Assert.True(Host.RunUntil(() => Output.ToString().Contains("購入処理に失敗しました!"), 120));   // the store's refusal, handled by the game

        // After the refused purchase the overlay is cleared, gold stays at 50, and no purchased
        // gold or receipt is recorded.
        Assert.Null(GameObject.Find("LoadingTransparent"));
        Assert.Equal("50", Board("Gold/Gold_Value"));
        Assert.Equal(0, Shared.playerData.user_purchase_gold);
        Assert.Equal("", PlayerPrefs.GetString("TEMP_RECEIPT_SAVE"));
    }
}
