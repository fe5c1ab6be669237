using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The fishing game's item and status jobs as the player drives them, with the server stand-in
/// answering: manage items (ItemList), equipment and attribution (MyStatus), gender and character,
/// self-introduction, materials, picture book.
/// </summary>
public class ItemJobsTests : FishingHarness
{
    /// <summary>
    /// The start with the content downloaded and the masters loaded, and a player registered on the
    /// server (a boy, after the first draw) and signed in, the sprites loaded as InitGame leaves them.
    /// </summary>
    ServerDataShareData Player(int allItems = 0, bool buyMaterials = false, string caught = null)
    {
        Start();
        foreach (var name in new[] { "ItemList", "MyStatus", "PictureBook" }) PlayerPrefs.SetInt("FirstAccess_" + name, 1);
        Downloaded();
        LoadMasters();
        string id = NewUser(gender: 0);
        Comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Assert.True(Send(K.DRAW_GACHA_FIRST));
        for (int i = 0; i < allItems; i++) // the debug "get all" button: one of every item, every character, ten of every material
        {
            Comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
            Assert.True(Send(K.DEBUG_GETALLITEM));
        }
        // Five "hot scales" and three "hot fins" from the item shop: what the first character release takes.
        for (int i = 0; buyMaterials && i < 8; i++)
        {
            Comm.setSGetBuyItemArgs(new SGetBuyDataArgs { user_id = id, product_id = i < 5 ? 1 : 2 });
            Assert.True(Send(K.BUY_ITEM));
        }
        if (caught != null)
        {
            Comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs { user_id = id, chara_id = 1, chara_level = 1, get_score = 100, fish_del_info = caught, rare_delete_flag = -1 });
            Assert.True(Send(K.GAME_END));
        }
        SignIn(id);
        GameObject.Find("Common/BlackBoard").GetComponent<NetworkBlackBoard>().cantTapButton = false; // as the scene change after login leaves it
        LoadSprites();
        return Shared;
    }

    /// <summary>The player's record as the server now keeps it.</summary>
    static MstUser ServerUser()
    {
        Comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = PlayerPrefs.GetString("Setting_UserId") });
        Assert.True(Send(K.GET_USER_DATA));
        return Comm.getSGetUserData().retData.user_info;
    }

    [Fact]
    public void AutoEquipForCuteIsSavedByMyRodSetAndLeadsHome()
    {
        var share = Player(allItems: 1);
        var status = Open("MyStatus").GetComponent<MyStatusScene>();
        Assert.Equal("1", Text("Canvas/MyStatus/HariLevel"));
        int hotRod = share.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2).item_possession_id;

        status.TapCuteButton();
        Assert.Equal("-", Text("Canvas/MyStatus/SaoLevel"));
        status.TapAutoEquip();
        Assert.Equal("1", Text("Canvas/MyStatus/SaoLevel")); // the cute rod; no cute reel, line, float or hook
        Assert.Equal("-", Text("Canvas/MyStatus/ReelLevel"));
        status.TapMyRodSetButton();

        Assert.True(Host.RunUntil(() => Active == "Home", 600), Output.ToString());
        Assert.Equal(1, share.playerData.user_equip_attribution);
        var rods = share.itemPossessionList.Where(i => i.item_kind_id == 0 && i.item_state == 2).ToList();
        Assert.Equal(2, rods.Count);
        Assert.Equal(hotRod, rods[0].item_possession_id); // the hot set stays equipped for its attribution
        Assert.Equal(3, rods[1].item_id);                 // the cute rod
    }

    [Fact]
    public void ChangingToAGirlCostsTenThousandCPAndReloadsMyStatus()
    {
        var share = Player();
        var camera = Open("MyStatus");
        camera.SendMessage("TapChangeSelectSeibetsu");
        Assert.True(Host.RunUntil(() => GameObject.Find("Canvas/SelectSeibetsu/GirlTexture").GetComponent<Image>().sprite != null, 120));

        camera.GetComponent<MyStatusScene>().TapSelectGirlButton();
        Answer(PopupDefine.POPUP_BUTTON.YES);

        Assert.True(Host.RunUntil(() => GameObject.Find("Main Camera") != camera && Active == "MyStatus", 600), Output.ToString());
        Assert.Equal((1, 20000), (share.playerData.user_chara_gender, share.playerData.user_possess_cp));
    }

    [Fact]
    public void ACharacterReleasedForMaterialsAndCPCanThenBeChosen()
    {
        var share = Player(buyMaterials: true);
        var camera = Open("MyStatus");

        // Not owned yet: the detail popup's select answers "not selected", which opens the release popup.
        // (StatusPopup enables select for a stage-1 character whose id - 5 is owned at top level; the
        // content's ids 1 and 2 do not follow that, so the select method is called as the button would.)
        GameObject.Find("Chara2").GetComponent<EvolutionCharacterButton>().TapStatusImage();
        Shown<StatusPopup>().TapSelectButton();
        Shown<StatusNoPopup>().OkselectButton();
        Answer(PopupDefine.POPUP_BUTTON.OK); // "set as your character?" after the release
        Assert.True(Host.RunUntil(() => GameObject.Find("Main Camera") != camera && Active == "MyStatus", 600), Output.ToString());
        Assert.Contains(share.charaPossessionList, c => c.chara_id == 2);
        Assert.Equal(20000, share.playerData.user_possess_cp);
        Assert.Equal(new[] { 0, 0 }, new[] { 0, 5 }.Select(m => share.materialList.Find(x => x.material_id == m).material_count));

        // Owned now: selecting it makes it the player's character.
        Assert.True(UntilScene("MyStatus"));
        GameObject.Find("Chara2").GetComponent<EvolutionCharacterButton>().TapStatusImage();
        Shown<StatusPopup>().TapSelectButton();
        Answer(PopupDefine.POPUP_BUTTON.OK);
        Assert.Equal(2, share.playerData.user_chara_id);
        Assert.Equal(2, ServerUser().user_chara_id);
    }

    [Fact]
    public void SelfIntroductionIsSentAndKeptWhenTheServerAgrees()
    {
        var share = Player();
        var status = Open("MyStatus").GetComponent<MyStatusScene>();
        status.PushSelfButton();
        var popup = Shown<MyStatusPopup>();

        Type("よろしく\nお願いします");
        popup.TapOkBtn();

        Assert.True(Host.RunUntil(() => popup == null, 600), Output.ToString());
        Assert.Equal("よろしく\nお願いします", share.playerData.user_introduce);
        Assert.Equal("よろしく\nお願いします", ServerUser().user_introduce);
    }

    /// <summary>Typing into the self-introduction field: the field and its text component, then the field's change event.</summary>
    static void Type(string text)
    {
        GameObject.Find("InputField").GetComponent<InputField>().text = text;
        GameObject.Find("SetIntroduce").GetComponent<Text>().text = text;
        UnityEngine.Object.FindObjectOfType<MyStatusPopup>().CheckInputField();
    }

    [Fact]
    public void SelfIntroductionKeepsAtMostThreeLines()
    {
        Player();
        Open("MyStatus").GetComponent<MyStatusScene>().PushSelfButton();
        Shown<MyStatusPopup>();
        var field = GameObject.Find("InputField").GetComponent<InputField>();
        Type("a\nb\nc");
        Assert.Equal("a\nb\nc", field.text);
        Type("a\nb\nc\nd");
        Assert.Equal("a\nb\nc", field.text);
    }

    [Fact]
    public void AGenderChangeWithoutTenThousandCPOnlyShowsTheShortage()
    {
        var share = Player();
        share.playerData.user_possess_cp = 9999; // spent elsewhere since login
        var status = Open("MyStatus").GetComponent<MyStatusScene>();
        status.TapSelectGirlButton();
        Answer(PopupDefine.POPUP_BUTTON.YES);
        Assert.Equal("CPが足りません。", Answer(PopupDefine.POPUP_BUTTON.OK));
        Host.Frames(60);
        Assert.Equal((0, "MyStatus"), (share.playerData.user_chara_gender, Active));
        Assert.Equal((0, 30000), (ServerUser().user_chara_gender, ServerUser().user_possess_cp)); // nothing was sent
    }

    [Fact]
    public void MaterialListShowsTheCountsOfTheLoggedInPlayer()
    {
        Player(buyMaterials: true);
        var camera = Open("MyStatus");

        camera.SendMessage("TapChangeMaterialList");
        Assert.Equal(("5", "0", "3"), (Text("Material_Scale0/P_Count"), Text("Material_Scale1/P_Count"), Text("Material_Fin0/P_Count")));
        GameObject.Find("Canvas/MaterialList").GetComponent<MyStatusMaterialList>().TapMaterial(5);
        Assert.Equal(("ホットのヒレ", "3"), (Text("ItemStatus/ItemNameText"), Text("ItemStatus/PossesionText")));
    }

    [Fact]
    public void PictureBookDetailShowsACaughtFishAndHidesAnUncaughtOne()
    {
        var share = Player(caught: "2-2");
        Open("PictureBook");
        var rows = GameObject.Find("Canvas/ScrollView/Content").transform;
        Assert.True(Host.RunUntil(() => rows.childCount == 7, 60)); // one row a fish of the master
        Host.Frame();

        PictureBookPopup Detail(int fishId)
        {
            rows.GetChild(fishId).GetComponent<PopupPictureBookButton>().OnClickButton();
            return Shown<PictureBookPopup>();
        }
        var popup = Detail(2);
        Assert.Equal(("イワシ", "カリスマ", "300"), (Text("Board/nameText"), Text("Board/attributeText"), Text("Board/getpointText")));
        var image = popup.transform.Find("Board/Image").GetComponent<Image>();
        Assert.NotNull(image.sprite);
        Assert.Equal(Color.white, image.color);
        popup.TapBackButton();
        Assert.True(Host.RunUntil(() => popup == null, 120));

        popup = Detail(1);
        Assert.Equal(("???", "キュート", "???"), (Text("Board/nameText"), Text("Board/attributeText"), Text("Board/getpointText")));
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1f), popup.transform.Find("Board/Image").GetComponent<Image>().color);
        popup.TapBackButton();
        Assert.True(Host.RunUntil(() => popup == null, 120));

        // The last fish too: ids run 0 to the master count - 1; attribution 6 is the special one.
        Assert.NotNull(Detail(6).transform.Find("Board/Image").GetComponent<Image>().sprite);
        Assert.Equal("特殊", Text("Board/attributeText"));
    }

    /// <summary>The item list as MyStatus's rod button opens it, its fade ended; its "Main Camera".</summary>
    static GameObject RodList()
    {
        Open("MyStatus").GetComponent<MyStatusScene>().TapSaoButton();
        Assert.True(UntilScene("ItemList"));
        return Camera;
    }

    /// <summary>The item list's rows once built; a row tap selects its item (ItemListBaseSet.TapItemIcon).</summary>
    static List<ItemListBaseSet> Rows()
    {
        Assert.True(Host.RunUntil(() => GameObject.Find("ListScrollView/Content")?.transform.childCount > 0, 60));
        Host.Frame();
        return GameObject.Find("ListScrollView/Content").GetComponentsInChildren<ItemListBaseSet>().ToList();
    }

    static MstItemPossession Tap(ItemListBaseSet row)
    {
        row.TapItemIcon();
        return GameObject.Find("Common/BlackBoard").GetComponent<SelectItemBlackBoard>().selectItemList.mstItemPossession;
    }

    [Fact]
    public void ARodChosenInTheListOpenedFromHomeIsEquippedAndHomeReturns()
    {
        var share = Player(allItems: 1);
        Open("Home");
        // What HomeSelectItem leaves when the player taps the rod slot of the play popup.
        var board = GameObject.Find("Common/BlackBoard");
        board.GetComponent<SelectItemBlackBoard>().ItemKindId = 0;
        board.GetComponent<SceneChangeBlackBoard>().prepareEquipment = true;
        GameObject.Find("Common/SceneChange").GetComponent<SceneChangeManager>().StartChangeScene(SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.ItemList);
        Assert.True(UntilScene("ItemList"));

        var rows = Rows();
        Assert.Equal(3, rows.Count); // the hot rods: the first draw's and the two of "get all"
        var equipped = rows.Select(r => r.transform.Find("Status").GetComponent<Text>().text).ToList();
        Assert.Equal(1, equipped.Count(t => t == "装備中"));
        var old = share.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2);
        var chosen = Tap(rows[equipped.FindIndex(t => t == "")]);
        GameObject.Find("Main Camera").SendMessage("TapSetItem");

        Assert.True(Host.RunUntil(() => Active == "Home", 600), Output.ToString());
        Assert.Equal(2, share.itemPossessionList.Find(i => i.item_possession_id == chosen.item_possession_id).item_state);
        Assert.Equal(1, share.itemPossessionList.Find(i => i.item_possession_id == old.item_possession_id).item_state);
    }

    [Fact]
    public void SellingAnUnequippedRodPaysByRarityAndReloadsTheList()
    {
        var share = Player(allItems: 1);
        var camera = RodList();
        var rows = Rows();
        Tap(rows.First(r => r.transform.Find("Status").GetComponent<Text>().text == "装備中"));
        Assert.False(GameObject.Find("SellButton").GetComponent<Button>().interactable); // an equipped item cannot be sold
        var sold = Tap(rows.First(r => r.transform.Find("Status").GetComponent<Text>().text == ""));
        int rarity = GameObject.Find("Common/BlackBoard").GetComponent<SelectItemBlackBoard>().selectItemList.mstItem.item_rarity;
        Assert.True(GameObject.Find("SellButton").GetComponent<Button>().interactable);

        camera.GetComponent<ItemListScene>().TapSell();
        Assert.Equal("このアイテムを" + 500 * (rarity + 1) + "CPで\n売却しますか?", Answer(PopupDefine.POPUP_BUTTON.YES));

        Assert.True(Host.RunUntil(() => GameObject.Find("Main Camera") != camera && Active == "ItemList", 600), Output.ToString());
        Assert.Equal(30000 + 500 * (rarity + 1), share.playerData.user_possess_cp);
        Assert.DoesNotContain(share.itemPossessionList, i => i.item_possession_id == sold.item_possession_id);
        Assert.Equal(2, Rows().Count);
    }

    [Fact]
    public void EnhancingTheEquippedRodWithTwoSpareRodsRaisesItsLevelForCP()
    {
        var share = Player(allItems: 1);
        var camera = RodList();
        var rod = Tap(Rows().Single(r => r.transform.Find("Status").GetComponent<Text>().text == "装備中"));

        camera.SendMessage("TapChangeUpItem");          // 強化
        Host.Frames(60);
        camera.SendMessage("TapChangeUpSelectUpItemList"); // 素材選択
        Assert.True(Host.RunUntil(() => GameObject.Find("UpItemScrollView/Content").transform.childCount > 0, 120));
        Host.Frames(2);
        var spares = GameObject.Find("UpItemScrollView/Content").GetComponentsInChildren<UpBase>().Where(r => r.GetComponent<Button>().interactable).Take(2).ToList();
        spares.ForEach(r => r.TapOkButton());
        Assert.Equal("300", Text("ListEPText"));
        camera.SendMessage("TapUpOkButton");            // 決定
        Host.Frames(60);
        Assert.Equal(("100", "300"), (Text("UpItem/Material/AfterStatus/CPText"), Text("UpItem/Material/AfterStatus/EPText")));
        camera.SendMessage("TapUpStartButton");
        Answer(PopupDefine.POPUP_BUTTON.YES);

        Assert.True(Host.RunUntil(() => GameObject.Find("ItemEnforce(Clone)") != null, 600), Output.ToString());
        Host.Frames(60);
        Host.Tap(Vector3.zero);
        Host.Frames(3);
        Assert.Equal("3", Text("UpItemResult/ResultItemStatus/UpNowLv")); // 100 to level 2, then exactly 200 to level 3
        var enhanced = share.itemPossessionList.Find(i => i.item_possession_id == rod.item_possession_id);
        Assert.Equal((3, 0), (enhanced.item_level, enhanced.item_exp));
        Assert.Equal(29900, share.playerData.user_possess_cp);
        Assert.Equal(12 - 2, share.itemPossessionList.Count);
    }

    /// <summary>A beginner rod evolved in the list with its twin, as the player taps through to the confirmation's YES; the rod and its twin.</summary>
    static List<MstItemPossession> EvolveABeginnerRod(ServerDataShareData share)
    {
        // A beginner rod the player has enhanced to its top level (10 for rarity 0); the server does not check levels.
        var rods = share.itemPossessionList.Where(i => i.item_kind_id == 0 && i.item_id == 1 && i.item_state == 1).ToList();
        rods[0].item_level = 10;
        var camera = RodList();
        Rows().First(r => Tap(r).item_possession_id == rods[0].item_possession_id);
        Assert.True(GameObject.Find("EvolutionButton").GetComponent<Button>().interactable);

        camera.SendMessage("TapChangeUpEvolutionItem");   // 進化
        Host.Frames(60);
        Assert.Equal(("(20)", "5", "(20)", "3"), (Text("Material1Possess"), Text("Material1Num"), Text("Material2Possess"), Text("Material2Num")));
        Assert.Equal("30,000", Text("EvolutionItem/SozaiItem/CPText"));
        camera.SendMessage("TapChangeEvolutionItem");     // the twin to use up
        Assert.True(Host.RunUntil(() => GameObject.Find("EvolutionScrollView/Content").transform.childCount > 0, 120));
        Host.Frames(2);
        var twins = GameObject.Find("EvolutionScrollView/Content").GetComponentsInChildren<EvolutionBase>();
        twins.Single(r => r.item_possession_id == rods[1].item_possession_id).TapOkButton();
        camera.SendMessage("TapEvolutionOkButton");
        Host.Frames(60);
        Assert.True(GameObject.Find("StartButton").GetComponent<Button>().interactable);
        camera.GetComponent<ItemListScene>().TapStartEvolution();
        Answer(PopupDefine.POPUP_BUTTON.YES);
        return rods;
    }

    [Fact]
    public void ATopLevelRodEvolvesWithItsTwinAndMaterialsIntoTheNextRod()
    {
        var share = Player(allItems: 2);
        var rods = EvolveABeginnerRod(share);

        Assert.True(Host.RunUntil(() => GameObject.Find("ItemEvolutiom(Clone)") != null, 1200), Output.ToString());
        Host.Frames(60);
        Host.Tap(Vector3.zero);
        Host.Frames(60);
        Assert.Equal("ビギナーロッド改", Text("EvolutionResult/ResultItemStatus/ResultItemName"));
        var evolved = share.itemPossessionList.Find(i => i.item_possession_id == rods[0].item_possession_id);
        Assert.Equal((2, 1), (evolved.item_id, evolved.item_level));
        Assert.DoesNotContain(share.itemPossessionList, i => i.item_possession_id == rods[1].item_possession_id);
        Assert.Equal((15, 17), (share.materialList.Find(m => m.material_id == 0).material_count, share.materialList.Find(m => m.material_id == 5).material_count));
        Assert.Equal((0, 0), (share.playerData.user_possess_cp, ServerUser().user_possess_cp));
    }

    [Fact]
    public void AnEvolveIsRefusedWhenTheServerHoldsLessCpThanItTakes()
    {
        var share = Player(allItems: 2);
        // 10000 CP spent on a round since the list read the player's 30000.
        Comm.setSGetStartGameDataArgs(new SGetStartGameDataArgs { user_id = share.playerData.user_id, consumed_cp = 10000 });
        Assert.True(Send(K.GAME_START));
        var rods = EvolveABeginnerRod(share);

        Answer(PopupDefine.POPUP_BUTTON.CANCEL);   // the client reads the refusal as a failed request
        Host.Frames(60);
        Assert.Null(GameObject.Find("ItemEvolutiom(Clone)"));
        Assert.Equal(20000, ServerUser().user_possess_cp);
        var kept = Comm.getSGetUserData().retData;
        Assert.Equal(1, kept.itemPossessionList.Find(i => i.item_possession_id == rods[0].item_possession_id).item_id);
        Assert.Contains(kept.itemPossessionList, i => i.item_possession_id == rods[1].item_possession_id);
        Assert.Equal(20, kept.materialList.Find(m => m.material_id == 0).material_count);
    }

    [Fact]
    public void ARodChosenInTheListOpenedFromMyStatusIsOnlyPlannedUntilMyRodSet()
    {
        var share = Player(allItems: 1);
        RodList();
        var old = share.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2);
        var chosen = Tap(Rows().First(r => r.transform.Find("Status").GetComponent<Text>().text == ""));
        GameObject.Find("Main Camera").SendMessage("TapSetItem");

        Assert.True(UntilScene("MyStatus"));
        Assert.Equal(2, share.itemPossessionList.Find(i => i.item_possession_id == old.item_possession_id).item_state); // nothing sent yet
        GameObject.Find("Main Camera").GetComponent<MyStatusScene>().TapMyRodSetButton();

        Assert.True(Host.RunUntil(() => Active == "Home", 600), Output.ToString());
        Assert.Equal(2, share.itemPossessionList.Find(i => i.item_possession_id == chosen.item_possession_id).item_state);
        Assert.Equal(1, share.itemPossessionList.Find(i => i.item_possession_id == old.item_possession_id).item_state);
    }
}
