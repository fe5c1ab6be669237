using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The gacha, the shops (gold, CP, guts, items, box extensions), the settings popup and the
/// first-visit explanations (notes/survey.md 3.1: F9, F10, F11, F25, F27), driven from the scene
/// scripts with the server stand-in answering.
/// </summary>
public class ShopJobsTests : GameTest
{
    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    readonly CommunicateIF comm;
    readonly ServerDataShareData share;

    /// <summary>The Common set, the master files, and a registered user signed in as TitleScene does.</summary>
    public ShopJobsTests()
    {
        ServerFixture.Start();
        var b = new SceneBuild();
        Scenes.FishingCommon(b);
        b.Done(true);
        Host.Frame();
        comm = GameObject.Find("Common/Network").GetComponent<CommunicateIF>();
        share = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();

        Directory.CreateDirectory(Path.Combine(DataDir, "Master"));
        foreach (var f in Directory.GetFiles(Path.Combine(ServerFixture.ContentDir, "DownloadFile", "Master")))
            File.Copy(f, Path.Combine(DataDir, "Master", Path.GetFileName(f)));
        var init = GameObject.Find("Common/Master").GetComponent<InitMaster>();
        bool loaded = false;
        init.StartCoroutine(Then(init, init.LoadMaster(), () => loaded = true));
        Assert.True(Host.RunUntil(() => loaded, 600) && init.succeededFlg);

        var caller = new GameObject("Caller", typeof(Caller)).GetComponent<Caller>();
        bool Send(K kind)
        {
            caller.result = null;
            comm.StartCommunicateServer(kind, caller.gameObject);
            Assert.True(Host.RunUntil(() => caller.result != null, 600));
            return caller.result.Value;
        }
        comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = "釣り人", user_area = 12, user_invitation_id = "0", user_chara_gender = 1 });
        Assert.True(Send(K.ADD_USER_DATA));
        string id = comm.getSAddUserData().retData.user_id;
        PlayerPrefs.SetString("Setting_UserId", id);
        comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = id });
        Assert.True(Send(K.GET_USER_DATA));
        var data = comm.getSGetUserData().retData;
        share.playerData = data.user_info;
        share.itemPossessionList = data.itemPossessionList;
        share.charaPossessionList = data.charaPossessionList;
        share.materialList = data.materialList;
        share.mailList = data.mailList;
        UnityEngine.Object.Destroy(caller.gameObject);
    }

    static IEnumerator Then(MonoBehaviour owner, IEnumerator job, Action after)
    {
        yield return owner.StartCoroutine(job);
        after();
    }

    /// <summary>Registers an active prefab built by build (root "P") at a Resources path.</summary>
    static GameObject Prefab(string path, Action<SceneBuild> build)
    {
        var b = new SceneBuild();
        build(b);
        var root = b.Obj("P");
        Host.RegisterPrefab(path, root);
        root.SetActive(true);
        return root;
    }

    /// <summary>A special popup prefab: SpecialPopup and the given script on a root with a Board, and labelled buttons.</summary>
    static GameObject SpecialPopup(string path, Type script, params string[] texts) => Prefab(path, b =>
    {
        b.Obj("P", typeof(SpecialPopup), script);
        b.Obj("P/Board");
        foreach (var t in texts) b.Obj("P/" + t, typeof(Text), typeof(Button));
    });

    /// <summary>The status header (SetUserInfo on "UserInfoBoard") as the menu scenes hold it.</summary>
    static void UserInfoBoard(SceneBuild b)
    {
        b.Obj("UserInfoBoard", typeof(SetUserInfo));
        b.Each(typeof(Text), "UserInfoBoard/Level/Lv_Value", "UserInfoBoard/CP/CP_Value", "UserInfoBoard/Gold/Gold_Value",
            "UserInfoBoard/UserName/UserName_Value", "UserInfoBoard/Guts/GutsTime_Value");
        b.Obj("UserInfoBoard/Level/Gauge_Value", typeof(Image));
        for (int i = 1; i <= 5; i++) b.Obj("UserInfoBoard/Guts/Guts_Icons/Guts_Icon_" + i, typeof(Image));
        b.Obj("UserInfoBoard/News/News_Exclamation", typeof(Image));
    }

    static string Board(string path) => GameObject.Find("UserInfoBoard/" + path).GetComponent<Text>().text;

    /// <summary>The open special popup with script T, once its opening animation has ended (taps before are dropped).</summary>
    static T OpenPopup<T>() where T : Component
    {
        T popup = null;
        Assert.True(Host.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<T>()) != null, 120), typeof(T).Name + " not shown");
        Host.Frames(20);
        return popup;
    }

    /// <summary>Taps the button of kind on the open simple popup (PopupManager) and returns the popup's text.</summary>
    static string Answer(PopupDefine.POPUP_BUTTON kind)
    {
        PopupButton button = null;
        Assert.True(Host.RunUntil(() => (button = UnityEngine.Object.FindObjectsOfType<PopupButton>().FirstOrDefault(x => x.popupButton == kind)) != null, 120), kind + " not shown");
        Host.Frames(20);
        string text = button.GetComponentInParent<Popup>().transform.Find("Board/PopupText").GetComponent<Text>().text;
        button.TapButton();
        Host.Frames(40);
        return text;
    }

    // ---------------------------------------------------------------- F9 gacha

    /// <summary>The Gacha scene: its screens, the list with its row prefab, the draw popups, the result slots.</summary>
    GachaScene GachaScene()
    {
        Prefab("Scenes/Gacha/GachaListBase", b =>
        {
            b.Obj("P", typeof(GachaListSet));
            b.Each(typeof(Text), "P/GachaName", "P/label1", "P/label2", "P/label3", "P/label4");
            b.Each(typeof(Image), "P/CPImage1", "P/CPImage2");
        });
        SpecialPopup("Scenes/Gacha/NormalGachaPopup", typeof(SpecialGachaPopup));
        SpecialPopup("Scenes/Gacha/LoginGachaPopup", typeof(SpecialGachaPopup), "Board/NextTime", "Board/Special1");
        SpecialPopup("Scenes/Gacha/SpecialGachaPopup", typeof(SpecialGachaPopup), "Board/Special1CP", "Board/Special10CP");
        SpecialPopup("Common/Popup/SpecialFrame/FirstGacha", typeof(FirstScenePopup));

        var b = new SceneBuild();
        var scene = b.Camera(typeof(GachaScene)).GetComponent<GachaScene>();
        SceneBuild.Set(scene, "gmBlackOut", b.Off("Canvas/BlackOut", typeof(Image)));
        UserInfoBoard(b);
        b.Obj("Canvas/SelectGachaScene/List/ScrollView/Content");
        b.Obj("Canvas/SelectGachaScene/List/ScrollView", typeof(MakeListData), typeof(ListManager), typeof(EachListManager));
        b.Each(typeof(RectTransform), "Canvas/GachaResult1", "Canvas/GachaResult10");
        foreach (var slot in new[] { "GachaResult1/Result1_0" }.Concat(Enumerable.Range(0, 10).Select(i => "GachaResult10/Result10_" + i)))
        {
            b.Obj("Canvas/" + slot, typeof(SetBigIcon), typeof(ItemInformationButton));
            b.Each(typeof(Image), "Canvas/" + slot + "/IconBack", "Canvas/" + slot + "/IconFore");
        }
        b.Obj("GachaAnimation", typeof(Canvas));
        b.Each(typeof(Image), "GachaAnimation/AnimationObject/Dolphin", "GachaAnimation/AnimationObject/Gift");
        b.Add<GachaAnimation>("GachaAnimation");
        b.Done();
        return scene;
    }

    static GachaListSet Row(string name)
    {
        GachaListSet row = null;
        Assert.True(Host.RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<GachaListSet>()
            .FirstOrDefault(r => r.transform.Find("GachaName").GetComponent<Text>().text == name)) != null, 120), name + " row not shown");
        return row;
    }

    [Fact]
    public void NormalGachaDrawsOneItemForItsCPAndShowsItInTheSingleResult()
    {
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        GachaScene();
        int before = share.itemPossessionList.Count;

        Row("ノーマルガチャ").TapGachaButton();
        OpenPopup<SpecialGachaPopup>().TapNormal();
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10), Output.ToString());

        Assert.Equal(20000, share.playerData.user_possess_cp);
        Assert.Equal("20,000", Board("CP/CP_Value"));
        Assert.Equal(before + 1, share.itemPossessionList.Count);
        var drawn = share.itemPossessionList.Last();
        Assert.Equal(drawn.item_possession_id, GameObject.Find("Result1_0").GetComponent<ItemInformationButton>().argsInt);
        Assert.Equal(SceneDefine.SCREEN_POSITION_OUT, GameObject.Find("Canvas/SelectGachaScene").transform.localPosition);
    }

    [Fact]
    public void LoginGachaIsClosedUntilTheEndOfTheWindowOfItsLastDrawAndDrawsFree()
    {
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        PlayerPrefs.SetString("Draw_Login_Gacha", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        GachaScene();
        Row("ログインガチャ").TapGachaButton();
        var popup = OpenPopup<SpecialGachaPopup>();
        Assert.False(popup.transform.Find("Board/Special1").GetComponent<Button>().interactable);
        Assert.Matches("^※次にガチャができるのは (6|15|18):00 からです$", popup.transform.Find("Board/NextTime").GetComponent<Text>().text);
        popup.TapBackButton();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SpecialGachaPopup>());

        // A draw before the current window (or none) leaves the button on; the draw costs nothing.
        PlayerPrefs.SetString("Draw_Login_Gacha", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        Row("ログインガチャ").TapGachaButton();
        popup = OpenPopup<SpecialGachaPopup>();
        Assert.True(popup.transform.Find("Board/Special1").GetComponent<Button>().interactable);
        Assert.Equal("", popup.transform.Find("Board/NextTime").GetComponent<Text>().text);
        popup.TapLogin();
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10));
        Assert.Equal(30000, share.playerData.user_possess_cp);
        var last = DateTime.ParseExact(PlayerPrefs.GetString("Draw_Login_Gacha"), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(DateTime.Now - last, TimeSpan.Zero, TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void SpecialGachaShowsBothPricesAndRefusesTenDrawsBeyondTheCPHeld()
    {
        PlayerPrefs.SetInt("FirstAccess_Gacha", 1);
        GachaScene();
        Row("ロッドガチャ").TapGachaButton();
        var popup = OpenPopup<SpecialGachaPopup>();
        Assert.Equal("消費CP:30,000", popup.transform.Find("Board/Special1CP").GetComponent<Text>().text);
        Assert.Equal("消費CP:240,000", popup.transform.Find("Board/Special10CP").GetComponent<Text>().text);
        popup.TapSpecial10();
        Assert.Equal("240000CPを消費して\nガチャを引きますか?", Answer(PopupDefine.POPUP_BUTTON.YES));
        Answer(PopupDefine.POPUP_BUTTON.OK);   // the CP shortage notice; nothing is sent
        Assert.Equal(30000, share.playerData.user_possess_cp);
        Assert.Equal(SceneDefine.SCREEN_POSITION_IN, GameObject.Find("Canvas/SelectGachaScene").transform.localPosition);

        // One draw costs exactly the CP held.
        Row("ロッドガチャ").TapGachaButton();
        OpenPopup<SpecialGachaPopup>().TapSpecial1();
        Answer(PopupDefine.POPUP_BUTTON.YES);
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/GachaResult1").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 10));
        Assert.Equal("0", Board("CP/CP_Value"));
        Assert.Equal(0, share.itemPossessionList.Last().item_kind_id);
    }

    // ---------------------------------------------------------------- F27 first visit

    [Fact]
    public void FirstVisitToTheGachaShowsTheExplanationOnce()
    {
        GachaScene();
        var popup = OpenPopup<FirstScenePopup>();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstAccess_Gacha"));
        popup.TapOkBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FirstScenePopup>());

        foreach (var root in new[] { "Main Camera", "Canvas", "UserInfoBoard", "GachaAnimation" }) UnityEngine.Object.Destroy(GameObject.Find(root));
        Host.Frame();
        GachaScene();
        Row("ノーマルガチャ");
        Host.Frames(30);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FirstScenePopup>());
    }

    // ---------------------------------------------------------------- F25 settings

    [Fact]
    public void SettingsFromHomeShowTheSavedVolumesAndTheGoldHeldByKind()
    {
        Prefab("Common/Popup/SpecialFrame/SpecialPopup_Setting", b =>
        {
            b.Obj("P", typeof(SpecialPopup), typeof(SettingPopup));
            b.Each(typeof(Slider), "P/Board/BGMSlider", "P/Board/SESlider");
        });
        SpecialPopup("Common/Popup/SpecialFrame/SpecialPopup_PurchaseInfo", typeof(PurchaseInfoPopup), "Board/Text_Purchase", "Board/Text_Present");
        PlayerPrefs.SetFloat("Setting_BGMVolume", 0.25f);
        var b = new SceneBuild();
        var home = b.Camera(typeof(HomeScene)).GetComponent<HomeScene>();
        UserInfoBoard(b);
        b.Obj("Canvas/Character", typeof(Image));
        b.Obj("Canvas/UnderButtons/Play/Fishshadow", typeof(Image), typeof(FishShadowEffect));
        b.Obj("Canvas/Debug_GetAllDataButton", typeof(Button));
        b.Done();
        Host.Frame();

        home.TapOtherButton();
        var setting = OpenPopup<SettingPopup>();
        Assert.Equal(0.75f, setting.transform.Find("Board/BGMSlider").GetComponent<Slider>().value);
        Assert.Equal(1f, setting.transform.Find("Board/SESlider").GetComponent<Slider>().value);

        setting.TapPurchaseInfoBtn();
        var info = OpenPopup<PurchaseInfoPopup>();
        Assert.Equal("購入分 : 0個", info.transform.Find("Board/Text_Purchase").GetComponent<Text>().text);
        Assert.Equal("無料配布分 : 50個", info.transform.Find("Board/Text_Present").GetComponent<Text>().text);
        info.TapCloseBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<PurchaseInfoPopup>());

        setting.TapOkBtn();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SettingPopup>());
        Assert.Contains("設定ポップアップからのコールバックがありました。", Output.ToString());
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Setting_BGMVolume"));
    }

    // ---------------------------------------------------------------- F10, F11 shops

    /// <summary>A shop list popup (ShopPopUp of kind on a scroll view) and its row prefab.</summary>
    static void ShopListPopup(string popup, ShopPopUp.SHOP_POPUP_KIND kind, string row, Type rowScript, params string[] labels)
    {
        Prefab("Scenes/Shop/Popup/" + popup, b =>
        {
            b.Obj("P", typeof(SpecialPopup));
            b.Add<ShopPopUp>("P").shopKind = kind;
            b.Obj("P/Board/ScrollView/Content");
            b.Obj("P/Board/ScrollView", typeof(MakeListData), typeof(ListManager), typeof(EachListManager));
        });
        if (row != null)
            Prefab("Scenes/Shop/ListBase/" + row, b =>
            {
                b.Obj("P", rowScript);
                b.Obj("P/S_icon", typeof(Image));
                foreach (var l in labels) b.Obj("P/" + l, typeof(Text));
            });
    }

    static void ConfirmPopup(string path, ShopConfirmPopup.SHOP_POPUP_KIND kind) => Prefab(path, b =>
    {
        b.Obj("P", typeof(SpecialPopup));
        b.Add<ShopConfirmPopup>("P").shopKind = kind;
        b.Each(typeof(Text), "P/Board/LeftText", "P/Board/RightText");
    });

    SetUserInfo Header()
    {
        var b = new SceneBuild();
        UserInfoBoard(b);
        b.Done();
        Host.Frame();
        return GameObject.Find("UserInfoBoard").GetComponent<SetUserInfo>();
    }

    [Fact]
    public void CPBoughtFromTheHeaderIsPaidInGoldAndShownWithAThanks()
    {
        ShopListPopup("TradeCP", ShopPopUp.SHOP_POPUP_KIND.CP, "TradeCPListBase", typeof(SetShopCPList), "txtCP", "txtGold");
        ConfirmPopup("Scenes/Shop/Popup/ConfirmCP", ShopConfirmPopup.SHOP_POPUP_KIND.CP);
        var header = Header();
        Assert.Equal(("30,000", "50"), (Board("CP/CP_Value"), Board("Gold/Gold_Value")));

        header.TapCPButton();
        OpenPopup<ShopPopUp>();
        SetShopCPList[] rows = null;
        Assert.True(Host.RunUntil(() => (rows = UnityEngine.Object.FindObjectsOfType<SetShopCPList>()).Length > 0, 120));
        Assert.Equal(new[] { "x10,000", "x50,000" }, rows.Select(r => r.transform.Find("txtCP").GetComponent<Text>().text));
        Assert.False(rows[0].transform.Find("S_icon").gameObject.activeSelf);
        rows[0].TapCPButton();

        var confirm = OpenPopup<ShopConfirmPopup>();
        Assert.Equal(("x10000", "x10"), (confirm.transform.Find("Board/LeftText").GetComponent<Text>().text, confirm.transform.Find("Board/RightText").GetComponent<Text>().text));
        confirm.TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);

        Assert.Equal(("40,000", "40"), (Board("CP/CP_Value"), Board("Gold/Gold_Value")));
        Assert.Equal(40000, share.playerData.user_possess_cp);
        Assert.False(GameObject.Find("BlackBoard").GetComponent<NetworkBlackBoard>().cantTapButton);
    }

    [Fact]
    public void BoxExtensionsCostTenGoldAndNeedIt()
    {
        ConfirmPopup("Scenes/Shop/Popup/ExtendItemBox", ShopConfirmPopup.SHOP_POPUP_KIND.EXTEND_ITEM);
        ConfirmPopup("Scenes/Shop/Popup/ExtendFriendBox", ShopConfirmPopup.SHOP_POPUP_KIND.EXTEND_FRIEND);
        ConfirmPopup("Scenes/Shop/Popup/GoldShortage", ShopConfirmPopup.SHOP_POPUP_KIND.SHORTAGE);
        Header();
        var shop = GameObject.Find("Common/Shop").GetComponent<ShopManager>();
        int items = share.playerData.user_possession_limit, friends = share.playerData.user_friend_limit;

        shop.StartExtendItemShop();
        OpenPopup<ShopConfirmPopup>().TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        shop.StartExtendFriendShop();
        OpenPopup<ShopConfirmPopup>().TapOKButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        Assert.Equal((items + 10, friends + 5, "30"), (share.playerData.user_possession_limit, share.playerData.user_friend_limit, Board("Gold/Gold_Value")));

        // With less than 10 gold the shortage notice opens instead, and its cancel ends there.
        share.playerData.user_present_gold = 9;
        shop.StartExtendItemShop();
        OpenPopup<ShopConfirmPopup>().TapOKButton();
        Host.Frames(40);
        var shortage = OpenPopup<ShopConfirmPopup>();
        Assert.Equal(ShopConfirmPopup.SHOP_POPUP_KIND.SHORTAGE, shortage.shopKind);
        shortage.TapCancelButton();
        Host.Frames(40);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ShopConfirmPopup>());
        Assert.Equal(items + 10, share.playerData.user_possession_limit);
    }

    [Fact]
    public void GoldShopWaitsForTheStoreWhichNeverAnswersSoNoGoldIsCredited()
    {
        ShopListPopup("BuyGold", ShopPopUp.SHOP_POPUP_KIND.GOLD, null, null);
        Host.RegisterPrefab("Common/Loading/LoadingTransparent", new GameObject("LoadingTransparent"));
        var header = Header();

        header.TapGoldButton();
        var popup = OpenPopup<ShopPopUp>();
        Host.Frames(60);
        Assert.Equal(0, popup.transform.Find("Board/ScrollView/Content").childCount);   // no product is offered
        Assert.NotNull(GameObject.Find("LoadingTransparent"));                         // waiting for the store
        Assert.Equal("50", Board("Gold/Gold_Value"));
        Assert.Equal(0, share.playerData.user_purchase_gold);
        Assert.Equal("", PlayerPrefs.GetString("TEMP_RECEIPT_SAVE"));
    }
}
