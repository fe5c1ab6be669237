/*
 * The way into the game is driven through its scenes with the server answering. The Title is
 * tapped, then the Entry and download scenes follow through EntryScript methods and SendMessage,
 * ending on Home. The helpers seed a server user saved with an Entry_Stage, step past the title,
 * and check which Entry panel slid on. The checks read Shared, the header's texts, PlayerPrefs,
 * the files under DataDir, and the Output log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Kender.uGUI;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The fishing game's way in, as the player drives it through the start's scenes with the server
/// stand-in answering: log in, register, first gacha, download, the status header, purchase recovery.
/// </summary>
public class EntryJobsTests : FishingHarness
{
    /// <summary>
    /// Runs before each test.
    /// </summary>
    public EntryJobsTests()
    {
        Start();
    }

    /// <summary>A user on the server, saved as the player's id with this entry stage.</summary>
    static string Registered(int entryStage)
    {
        // The stage picks where the title leads: tests using 2 end on Home, and tests using 1 stop
        // at the Entry scene's FirstGacha panel.
        string id = NewUser();
        PlayerPrefs.SetInt("Entry_Stage", entryStage);
        return id;
    }

    /// <summary>Title: the player taps, and the game goes on until the next scene is loaded.</summary>
    static void TapTitle()
    {
        // Runs up to an hour of frames at 60 per second after the tap, until the title gives way;
        // the two extra frames let the new scene start.
        Open("Title");
        Host.Tap(Vector3.zero);
        Assert.True(Host.RunUntil(() => Active != "Title", 60 * 60));
        Host.Frames(2);
    }

    /// <summary>Only this panel of the Entry scene is on screen.</summary>
    static void AssertPanel(string shown)
    {
        // A panel counts as shown only at SCREEN_POSITION_IN, and exactly the named panel must be
        // there. The message names the panel that failed.
        foreach (string panel in new[] { "Agreement", "UserEntry", "SelectGender", "Confirmation", "FirstGacha", "GachaResult" })
            Assert.True((GameObject.Find(panel).transform.localPosition == SceneDefine.SCREEN_POSITION_IN) == (panel == shown), panel);
    }

    /// <summary>A new player past the title and the terms, on the entry panel; the Entry scene's script.</summary>
    EntryScript AgreedToTheTerms()
    {
        // No id is saved here, so the title leads to the Entry scene's terms.
        Downloaded();
        TapTitle();
        Host.Frames(60);
        AssertPanel("Agreement");
        var entry = Camera.GetComponent<EntryScript>();

        entry.TapOkAgreement();
        Host.Frames(30);
        // Agreeing raises a popup whose YES moves on, and the panels need about 130 frames to
        // slide.
        Answer(PopupDefine.POPUP_BUTTON.YES);
        Host.Frames(130);
        AssertPanel("UserEntry");
        return entry;
    }

    [Fact]
    public void AReturningUserLogsInToHomeWithTheHeaderFilled()
    {
        // A stage-2 user with the files already there goes straight to Home.
        Downloaded();
        string id = Registered(2);

        TapTitle();
        Host.Frames(60);

        Assert.Equal("Home", Active);
        Assert.Equal(id, Shared.playerData.user_id);
        Assert.NotNull(Shared.charaPossessionList);
        // The header shows the name, the CP comma-grouped and the gold.
        Assert.Equal(("釣り人", "30,000", "50"), (Text("UserInfoBoard/UserName/UserName_Value"),
            Text("UserInfoBoard/CP/CP_Value"), Text("UserInfoBoard/Gold/Gold_Value")));
        Assert.Null(GameObject.Find("UserInfoBoard/News/News_Exclamation")); // no mail: the badge is hidden
    }

    [Fact]
    public void AReturningUserIsKnownWhenTheServerStartsAgainOnItsFolderWithTheGutsRefilled()
    {
        Downloaded();
        // The server runs on DataDir, so users persist in users.json across restarts.
        ServerFixture.Restart(DataDir);
        try
        {
            string id = Registered(2);
            // Each GAME_START uses one guts.
            for (int round = 0; round < 3; round++)
            {
                Comm.setSGetStartGameDataArgs(new SGetStartGameDataArgs { user_id = id });
                Assert.True(Send(K.GAME_START));
            }
            // The last of three rounds began 25 minutes before this start: two guts have come back, the next is 5 minutes on.
            string file = Path.Combine(DataDir, "users.json"), used = DateTime.Now.AddMinutes(-25).ToString("yyyy-MM-dd HH:mm:ss");
            // The regex rewrites every user_last_use_guts stamp in the file, and the restart makes
            // the server read the edited value.
            File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "\"user_last_use_guts\":\"[^\"]*\"", "\"user_last_use_guts\":\"" + used + "\""));
            ServerFixture.Restart(DataDir);

            TapTitle();
            Host.Frames(60);

            Assert.Equal("Home", Active);
            Assert.Equal(id, Shared.playerData.user_id);
            // Three rounds leave two guts, and 25 minutes at one per ten minutes brings back two
            // more: 4 on the server and 4 in the header.
            Assert.Equal((4, 4), (Shared.playerData.user_guts, GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>().userLocalGuts));
        }
        finally
        {
            // The server goes back to its default folder whether the test passed or not.
            ServerFixture.Restart();
        }
    }

    [Fact]
    public void ANewUserAgreesEntersNameAreaAndGenderAndIsRegistered()
    {
        var entry = AgreedToTheTerms();
        GameObject.Find("InputName/Text").GetComponent<Text>().text = "太郎";
        GameObject.Find("AreaBox").GetComponent<AComboBox>().SelectedIndex = 12;   // 東京都
        Camera.SendMessage("TapGenderButton");
        Host.Frames(150);
        AssertPanel("SelectGender");
        Camera.SendMessage("TapGirlButton");
        Host.Frames(150);
        AssertPanel("Confirmation");
        Assert.Equal(("太郎", "女の子"), (Text("NameText"), Text("GenderText")));

        // Registering sets Entry_Stage to 1, then a new EntryScript takes over on the reloaded
        // Entry scene, which opens at the first gacha.
        entry.TapOkButton();
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Entry_Stage") == 1, 600));
        Assert.True(Host.RunUntil(() => Camera != null && Camera.GetComponent<EntryScript>() != entry, 60 * 60));
        Host.Frames(120);

        Assert.Equal("Entry", Active);
        AssertPanel("FirstGacha");
        MstUser user = Shared.playerData;
        Assert.Equal(PlayerPrefs.GetString("Setting_UserId"), user.user_id);
        // The new id is nine digits, saved under Setting_UserId; the girl choice is stored as
        // gender 1.
        Assert.Matches("^[0-9]{9}$", user.user_id);
        Assert.Equal(("太郎", 12, 1), (user.user_name, user.user_area, user.user_chara_gender));
    }

    [Fact]
    public void AnEntryResetAfterChoosingAPrefectureRegistersTheFirstPrefectureItShows()
    {
        var entry = AgreedToTheTerms();
        GameObject.Find("AreaBox").GetComponent<AComboBox>().SelectedIndex = 12;   // 東京都
        // The reset returns to the entry panel, and the area text then shows the first prefecture,
        // which is the area saved: 0, not 12.
        Camera.SendMessage("TapResetUserEntry");
        Host.Frames(150);
        AssertPanel("UserEntry");
        GameObject.Find("InputName/Text").GetComponent<Text>().text = "太郎";
        Camera.SendMessage("TapGenderButton");
        Host.Frames(150);
        Camera.SendMessage("TapBoyButton");
        Host.Frames(150);
        Assert.Equal("北海道", Text("AreaText"));

        entry.TapOkButton();
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Entry_Stage") == 1, 600));
        Assert.Equal(0, Shared.playerData.user_area);
    }

    [Fact]
    public void TheFirstGachaGivesFiveItemsAndLeadsHome()
    {
        Downloaded();
        Registered(1);
        TapTitle();
        Host.Frames(60);
        Assert.Equal("Entry", Active);
        AssertPanel("FirstGacha");

        Camera.GetComponent<EntryScript>().TapGachaButton();
        // The gacha sets Entry_Stage to 2 and gives item kinds 0 to 4 in order.
        Assert.True(Host.RunUntil(() => GameObject.Find("GachaResult").transform.localPosition == SceneDefine.SCREEN_POSITION_IN, 60 * 30));
        AssertPanel("GachaResult");
        Assert.Equal(2, PlayerPrefs.GetInt("Entry_Stage"));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Shared.itemPossessionList.Select(i => i.item_kind_id));
        MstItemPossession first = Shared.itemPossessionList[0];
        // The first result button carries the first item's possession id, and its icon is the very
        // sprite the sprite blackboard holds for that item.
        Assert.Equal(first.item_possession_id, GameObject.Find("GachaResult/Result0").GetComponent<ItemInformationButton>().argsInt);
        Assert.Same(GameObject.Find("Common/BlackBoard").GetComponent<SpriteBlackBoard>().item_sprites[0].recs.Find(r => r.data_id == first.item_id).sprite_data,
            GameObject.Find("GachaResult/Result0/IconFore").GetComponent<Image>().sprite);

        Camera.SendMessage("ChangeHomeScene");
        Assert.True(Host.RunUntil(() => Active == "Home", 600));
    }

    [Fact]
    public void NewContentIsDownloadedOnTheWayHome()
    {
        // With no Downloaded call, the title leads into MENU_HOME to fetch the content.
        Registered(2);

        TapTitle();
        Assert.Equal("MENU_HOME", Active);
        Camera.SendMessage("TapSkipButton");   // the art turns to its second page while the files come
        Host.Frames(15);
        Assert.Equal((false, true), (GameObject.Find("Canvas/Text1") != null, GameObject.Find("Canvas/Text2") != null));
        string shown = null;
        // `shown` keeps the last percentage read so a failure can report it.
        Assert.True(Host.RunUntil(() => Active != "MENU_HOME" || (shown = Text("PercentageText")) == "ダウンロード中・・100%", 60 * 60), shown);
        Assert.True(Host.RunUntil(() => Active == "Home", 60 * 60));

        // The files land under DataDir, and the fish master loads 7 rows from them.
        foreach (string file in new[] { "Master/MstFish.txt", "Characters/Standing/1/1.png", "Items/Icons/0/1.png", "Fishes/6/0.png", "UserData/DownloadFishList.txt" })
            Assert.True(File.Exists(Path.Combine(DataDir, file)), file);
        Assert.Equal(7, GameObject.Find("Common/Master").GetComponent<MasterTable>().getMstFishTable().recs.Count);
    }

    [Fact]
    public void TheHeaderGivesBackAGutsEveryTenMinutes()
    {
        Downloaded();
        Registered(2);
        TapTitle();
        Host.Frames(60);
        // Counts the guts icons on screen, 1 to 5.
        int Icons() => Enumerable.Range(1, 5).Count(i => GameObject.Find("UserInfoBoard/Guts/Guts_Icons/Guts_Icon_" + i) != null);

        // Two left after a round 30 minutes less a second ago: two came back, the third is a second away.
        Shared.playerData.user_guts = 2;
        // With 2 guts and the last use 30 minutes less a second ago, two ten-minute steps have
        // passed, making 4. The third step is under a second away, so the timer reads 00:00.
        Shared.playerData.user_last_use_guts = DateTime.Now.AddMinutes(-30).AddSeconds(1);
        // Coming back from the background makes the header recount guts from the clock.
        GameObject.Find("Common").SendMessage("OnApplicationPause", false);   // back from the background
        Host.Frame();
        Assert.Equal(4, Icons());
        Assert.Equal("00:00", Text("UserInfoBoard/Guts/GutsTime_Value"));

        System.Threading.Thread.Sleep(1100);   // the game reckons guts by the clock, the timer by frames
        Host.Frames(70);
        // After 1.1 s and 70 frames the third step is reached: 5 icons, and 5 local guts.
        Assert.Equal(5, Icons());
        Assert.Equal(5, GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>().userLocalGuts);
    }

    [Fact]
    public void TheHeaderCapsLargeBalancesAndShowsGutsAboveFiveAsAPlus()
    {
        Downloaded();
        Registered(2);
        TapTitle();
        Host.Frames(60);

        MstUser user = Shared.playerData;
        (user.user_possess_cp, user.user_purchase_gold, user.user_present_gold, user.user_guts) = (12345678, 9000, 1000, 7);
        GameObject.Find("UserInfoBoard").SendMessage("ReloadPlayerData");
        Assert.Equal(("9,999,999", "9,999", "+2"), (Text("UserInfoBoard/CP/CP_Value"), Text("UserInfoBoard/Gold/Gold_Value"),
            Text("UserInfoBoard/Guts/GutsTime_Value")));
    }

    [Fact]
    public void AReceiptLeftUnconsumedIsSentAtHomeAndTheServerPaysNothing()
    {
        Downloaded();
        Registered(2);
        // A receipt, a product and a payload left in PlayerPrefs are sent as a gold purchase once
        // Home is reached.
        PlayerPrefs.SetString("TEMP_RECEIPT_SAVE", "token-1");
        PlayerPrefs.SetString("TEMP_PRODUCTID_SAVE", "gold_100");
        PlayerPrefs.SetString("TEMP_PAYLOAD_SAVE", "payload-1");

        TapTitle();
        var comm = GameObject.Find("Common/Network").GetComponent<CommunicateIF>();
        // The reply counts as arrived once getSBuyGoldData is not null.
        Assert.True(Host.RunUntil(() => comm.getSBuyGoldData() != null, 600));
        Host.Frames(60);

        Assert.Equal("Home", Active);
        Assert.Contains("sPurchaseGoldArgs.receipt : token-1", Output.ToString());
        Assert.Contains("sPurchaseGoldArgs.product_name :gold_100", Output.ToString());
        SBuyGoldData reply = comm.getSBuyGoldData();
        Assert.False(reply.result);
        // The server answers false and pays nothing, so the gold stays at the present 50 and the
        // header shows 50.
        Assert.Equal((0, 0, 50), (reply.retData.buy_gold, reply.retData.user_purchase_gold, reply.retData.user_present_gold));
        Assert.Equal("50", Text("UserInfoBoard/Gold/Gold_Value"));
        Assert.Equal("", PlayerPrefs.GetString("TEMP_RECEIPT_SAVE"));   // the game drops the receipt whatever the answer
    }
}
