using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The fishing game's item and status jobs as the player drives them, with the server stand-in
/// answering: manage items (ItemList), equipment and attribution (MyStatus), gender and character,
/// self-introduction, materials, picture book.
/// </summary>
public class ItemJobsTests : GameTest
{
    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    static string Active => SceneManager.GetActiveScene().name;

    public ItemJobsTests()
    {
        ServerFixture.Start();
    }

    /// <summary>
    /// The start's objects and scene loader, the master files as the download leaves them, and a
    /// player registered on the server and logged in (ServerDataShareData as TitleScene fills it).
    /// </summary>
    ServerDataShareData Player(int allItems = 0, bool buyMaterials = false, string caught = null)
    {
        Scenes.Install("fishing");
        Host.Frame();
        foreach (var name in new[] { "ItemList", "MyStatus", "PictureBook" }) PlayerPrefs.SetInt("FirstAccess_" + name, 1);
        CopyContent("Master");
        var init = GameObject.Find("Common/Master").GetComponent<InitMaster>();
        Assert.True(RunToEnd(init, init.LoadMaster()));

        var comm = Comm;
        comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = "釣り人", user_area = 12, user_invitation_id = "0", user_chara_gender = 0 });
        Send(K.ADD_USER_DATA);
        string id = comm.getSAddUserData().retData.user_id;
        PlayerPrefs.SetString("Setting_UserId", id);
        comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Send(K.DRAW_GACHA_FIRST);
        for (int i = 0; i < allItems; i++) // the debug "get all" button: one of every item, every character, ten of every material
        {
            comm.setSDebugGetAllDataArgs(new SDebugGetAllDataArgs { user_id = id });
            Send(K.DEBUG_GETALLITEM);
        }
        // Five "hot scales" and three "hot fins" from the item shop: what the first character release takes.
        for (int i = 0; buyMaterials && i < 8; i++)
        {
            comm.setSGetBuyItemArgs(new SGetBuyDataArgs { user_id = id, product_id = i < 5 ? 1 : 2 });
            Send(K.BUY_ITEM);
        }
        if (caught != null)
        {
            comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs { user_id = id, chara_id = 1, chara_level = 1, get_score = 100, fish_del_info = caught, rare_delete_flag = -1 });
            Send(K.GAME_END);
        }
        comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = id });
        Send(K.GET_USER_DATA);
        var data = comm.getSGetUserData().retData;
        var share = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
        share.playerData = data.user_info;
        share.friendList = data.friendList;
        share.itemPossessionList = data.itemPossessionList;
        share.charaPossessionList = data.charaPossessionList;
        share.materialList = data.materialList;
        share.mailList = data.mailList;
        share.tblFishing = data.fishingList;
        GameObject.Find("Common/BlackBoard").GetComponent<NetworkBlackBoard>().cantTapButton = false; // as the scene change after login leaves it

        // The sprites InitGame loads from the downloaded files before the first menu scene.
        foreach (var dir in new[] { "Items", "Fishes", "Characters" }) CopyContent(dir);
        var initGame = GameObject.Find("Common/Init").GetComponent<InitGame>();
        Assert.True(RunToEnd(initGame, (IEnumerator)typeof(InitGame).GetMethod("LoadSprites", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(initGame, null)));
        return share;
    }

    static CommunicateIF Comm => GameObject.Find("Common/Network").GetComponent<CommunicateIF>();

    /// <summary>A request made by the test itself (as the start's host would), answered before it returns.</summary>
    static void Send(K kind)
    {
        var caller = GameObject.Find("Caller")?.GetComponent<Caller>();
        if (caller == null)
        {
            caller = new GameObject("Caller", typeof(Caller)).GetComponent<Caller>();
            UnityEngine.Object.DontDestroyOnLoad(caller.gameObject);
        }
        caller.result = null;
        Comm.StartCommunicateServer(kind, caller.gameObject);
        Assert.True(Host.RunUntil(() => caller.result != null, 600) && caller.result.Value, kind.ToString());
    }

    /// <summary>The player's record as the server now keeps it.</summary>
    static MstUser ServerUser()
    {
        Comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = PlayerPrefs.GetString("Setting_UserId") });
        Send(K.GET_USER_DATA);
        return Comm.getSGetUserData().retData.user_info;
    }

    /// <summary>Loads the start's scene, then adds what its scripts look up that the start does not make.</summary>
    static GameObject Open(string scene, Action extra = null)
    {
        if (extra != null) AddTo(scene, extra);
        SceneManager.LoadScene(scene);
        Host.Frames(4);
        Assert.Equal(scene, Active);
        return GameObject.Find("Main Camera");
    }

    /// <summary>Each time the start's loader builds the scene, adds what its scripts look up that the start does not make.</summary>
    static void AddTo(string scene, Action extra)
    {
        var load = Host.SceneLoader;
        Host.SceneLoader = name => { load(name); if (name == scene) extra(); };
    }

    /// <summary>The scene object at path "Root/A/B" (made where missing) with these components (where missing).</summary>
    static GameObject At(string path, params Type[] components)
    {
        var names = path.Split('/');
        var g = GameObject.Find("/" + names[0]) ?? new GameObject(names[0]);
        foreach (string name in names.Skip(1))
        {
            var child = g.transform.Find(name) ?? new GameObject(name).transform;
            child.SetParent(g.transform, false);
            g = child.gameObject;
        }
        foreach (var c in components) if (g.GetComponent(c) == null) g.AddComponent(c);
        return g;
    }

    void CopyContent(string dir)
    {
        string from = Path.Combine(ServerFixture.ContentDir, "DownloadFile", dir);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(DataDir, dir, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to, true);
        }
    }

    static bool RunToEnd(MonoBehaviour owner, IEnumerator job)
    {
        bool done = false;
        owner.StartCoroutine(Then(owner, job, () => done = true));
        return Host.RunUntil(() => done, 600);
    }

    static IEnumerator Then(MonoBehaviour owner, IEnumerator job, Action after)
    {
        yield return owner.StartCoroutine(job);
        after();
    }

    /// <summary>Answers the open yes/no popup as the player taps one of its buttons; returns the popup's text.</summary>
    static string Answer(PopupDefine.POPUP_BUTTON button)
    {
        PopupButton Find() => GameObject.Find("Common/Popup").GetComponentsInChildren<PopupButton>().FirstOrDefault(b => b.popupButton == button);
        Assert.True(Host.RunUntil(() => Find() != null, 120), "no " + button + " button");
        Host.Frames(30); // a tap while the board still opens is dropped
        string text = GameObject.Find("Common/Popup").GetComponentInChildren<Popup>().transform.Find("Board/PopupText").GetComponent<Text>().text;
        Find().TapButton();
        return text;
    }

    /// <summary>A special popup (Resources path) with its scripts and the named parts its scripts look up.</summary>
    static GameObject Popup(string resource, Type[] scripts, params (string path, Type part)[] parts)
    {
        var root = new GameObject(resource.Substring(resource.LastIndexOf('/') + 1), typeof(SpecialPopup));
        foreach (var s in scripts) root.AddComponent(s);
        foreach (var (path, part) in parts.Prepend(("Board", null)))
        {
            var parent = root.transform;
            foreach (string name in path.Split('/'))
            {
                var child = parent.Find(name) ?? new GameObject(name).transform;
                child.SetParent(parent, false);
                parent = child;
            }
            if (part != null) parent.gameObject.AddComponent(part);
        }
        Host.RegisterPrefab(resource, root);
        return root;
    }

    static T Shown<T>() where T : Component
    {
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null, 120), typeof(T).Name + " not shown");
        Host.Frames(30); // opening animation
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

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
        var parts = new[] { "CharaStageText", "AttributionText", "SpecialFormText", "KindText", "NameText", "DescriptionText",
            "SupplementationText", "NoText" }.Select(n => ("Board/" + n, typeof(Text)))
            .Concat(new[] { ("Board/CharaImage", typeof(Image)), ("Board/SelectButton", typeof(Button)) });
        Popup("Scenes/Mystatus/StatusPopup", new[] { typeof(StatusPopup) }, parts.ToArray());
        Popup("Scenes/Mystatus/StatusNoPopup", new[] { typeof(StatusNoPopup) },
            new[] { "CharaStageData", "AttributionData", "Image/Material1Count", "Image/Material1Need", "Image/Material2Count",
                "Image/Material2Need", "Image/NeedCP", "Image/Exception" }.Select(n => ("Board/" + n, typeof(Text)))
            .Concat(new[] { "CharaImageData", "Image/MaterialIcon1", "Image/MaterialIcon2" }.Select(n => ("Board/" + n, typeof(Image))))
            .Append(("Board/Image/OkButton", typeof(Button))).ToArray());
        EvolutionCharacterButton Chara2()
        {
            var button = At("Canvas/BoyScrollView/Chara2", typeof(Button)).AddComponent<EvolutionCharacterButton>();
            button.button_charaId = 2;
            return button;
        }
        EvolutionCharacterButton chara = null;
        var camera = Open("MyStatus", () => chara = Chara2());

        // Not owned yet: the detail popup's select answers "not selected", which opens the release popup.
        // (StatusPopup enables select for a stage-1 character whose id - 5 is owned at top level; the
        // content's ids 1 and 2 do not follow that, so the select method is called as the button would.)
        chara.TapStatusImage();
        Shown<StatusPopup>().TapSelectButton();
        Shown<StatusNoPopup>().OkselectButton();
        Answer(PopupDefine.POPUP_BUTTON.OK); // "set as your character?" after the release
        Assert.True(Host.RunUntil(() => GameObject.Find("Main Camera") != camera && Active == "MyStatus", 600), Output.ToString());
        Assert.Contains(share.charaPossessionList, c => c.chara_id == 2);
        Assert.Equal(20000, share.playerData.user_possess_cp);
        Assert.Equal(new[] { 0, 0 }, new[] { 0, 5 }.Select(m => share.materialList.Find(x => x.material_id == m).material_count));

        // Owned now: selecting it makes it the player's character.
        Host.Frames(2);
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
        Popup("Scenes/Mystatus/SelfPopup", new[] { typeof(MyStatusPopup) }, ("Board/InputField", typeof(InputField)), ("Board/InputField/SetIntroduce", typeof(Text)))
            .GetComponent<MyStatusPopup>().actionKind = K.UPDATE_USER_INTRODUCE; // Inspector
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
        Popup("Scenes/Mystatus/SelfPopup", new[] { typeof(MyStatusPopup) }, ("Board/InputField", typeof(InputField)), ("Board/InputField/SetIntroduce", typeof(Text)));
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
        var camera = Open("MyStatus", () =>
        {
            At("Canvas/MaterialList/ItemStatus/MaterialFore", typeof(Image));
            foreach (var t in new[] { "ItemNameText", "InfoText", "PossesionText" }) At("Canvas/MaterialList/ItemStatus/" + t, typeof(Text));
            foreach (var m in new[] { "Scale", "Fin" })
                for (int i = 0; i < 5; i++) At("Canvas/MaterialList/Material/Material_" + m + i + "/P_Count", typeof(Text));
            At("Canvas/MaterialList", typeof(MyStatusMaterialList));
        });

        camera.SendMessage("TapChangeMaterialList");
        Assert.Equal(("5", "0", "3"), (Text("Material_Scale0/P_Count"), Text("Material_Scale1/P_Count"), Text("Material_Fin0/P_Count")));
        GameObject.Find("Canvas/MaterialList").GetComponent<MyStatusMaterialList>().TapMaterial(5);
        Assert.Equal(("ホットのヒレ", "3"), (Text("ItemStatus/ItemNameText"), Text("ItemStatus/PossesionText")));
    }

    [Fact]
    public void PictureBookDetailShowsACaughtFishAndHidesAnUncaughtOne()
    {
        var share = Player(caught: "3-2");
        var row = new GameObject("PictureBookListBase", typeof(PictureSet), typeof(PopupPictureBookButton));
        foreach (var part in new[] { "FishIcon", "FishFrame" }) new GameObject(part, typeof(Image)).transform.SetParent(row.transform, false);
        new GameObject("Label1", typeof(Text)).transform.SetParent(row.transform, false);
        Host.RegisterPrefab("Scenes/ListBook/PictureBookListBase", row);
        Popup("Scenes/ListBook/SpecialPopup_Picture", new[] { typeof(PictureBookPopup) }, ("Board/Image", typeof(Image)),
            ("Board/nameText", typeof(Text)), ("Board/attributeText", typeof(Text)), ("Board/getpointText", typeof(Text)));
        Open("PictureBook");
        var rows = GameObject.Find("Canvas/ScrollView/Content").transform;
        Assert.True(Host.RunUntil(() => rows.childCount == 7, 60)); // one row a fish of the master
        Host.Frame();

        PictureBookPopup Detail(int fishId)
        {
            rows.GetChild(fishId - 1).GetComponent<PopupPictureBookButton>().OnClickButton();
            return Shown<PictureBookPopup>();
        }
        var popup = Detail(3);
        Assert.Equal(("イワシ", "カリスマ", "300"), (Text("Board/nameText"), Text("Board/attributeText"), Text("Board/getpointText")));
        var image = popup.transform.Find("Board/Image").GetComponent<Image>();
        Assert.NotNull(image.sprite);
        Assert.Equal(Color.white, image.color);
        popup.TapBackButton();
        Assert.True(Host.RunUntil(() => popup == null, 120));

        popup = Detail(2);
        Assert.Equal(("???", "キュート", "???"), (Text("Board/nameText"), Text("Board/attributeText"), Text("Board/getpointText")));
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1f), popup.transform.Find("Board/Image").GetComponent<Image>().color);
    }

    /// <summary>
    /// What ItemListScene's animations and lists look up that the start's ItemList lacks (the
    /// canvas, the animations' pitch source and material images, the scroll views' forwarding
    /// scripts, the evolution material icons), and the list row prefab.
    /// </summary>
    static void ItemListScene()
    {
        var row = new GameObject("ItemListBase", typeof(ItemListBaseSet));
        foreach (var (name, part) in new[] { ("IconBack", typeof(Image)), ("IconFore", typeof(Image)), ("Status", typeof(Text)) })
            new GameObject(name, part).transform.SetParent(row.transform, false);
        Host.RegisterPrefab("Scenes/ItemList/ItemListBase", row);
        AddTo("ItemList", () =>
        {
            At("Canvas", typeof(Canvas));
            At("Canvas/UpItemAnimation/PitchSource");
            At("Canvas/EvolutionAnimation/MaterialImages/SameItemImage", typeof(Image)); // the twin flying into the base
            for (int i = 0; i < 10; i++)
            {
                At("Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i + "/IconBack", typeof(Image));
                At("Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i + "/IconFore", typeof(Image));
                At("Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i, typeof(SetBigIcon));
            }
            for (int i = 1; i <= 2; i++) At("Canvas/EvolutionItem/SozaiItem/Material" + i + "/Icon", typeof(SetMaterialIcon));
            At("Canvas/ItemList/ListScrollView", typeof(ItemListScrollScript));
            At("Canvas/SelectUpItemList/UpItemScrollView", typeof(UpItemScrollView));
            At("Canvas/EvolutionItemList/EvolutionScrollView", typeof(EvolutionScrollView));
        });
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
        ItemListScene();
        Open("Home");
        // What HomeSelectItem leaves when the player taps the rod slot of the play popup.
        var board = GameObject.Find("Common/BlackBoard");
        board.GetComponent<SelectItemBlackBoard>().ItemKindId = 0;
        board.GetComponent<SceneChangeBlackBoard>().prepareEquipment = true;
        GameObject.Find("Common/SceneChange").GetComponent<SceneChangeManager>().StartChangeScene(SceneDefine.SCENE_NAME.Home, SceneDefine.SCENE_NAME.ItemList);
        Assert.True(Host.RunUntil(() => Active == "ItemList", 600));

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
        ItemListScene();
        var status = Open("MyStatus").GetComponent<MyStatusScene>();
        status.TapSaoButton();
        Assert.True(Host.RunUntil(() => Active == "ItemList", 600));
        var camera = GameObject.Find("Main Camera");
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
        ItemListScene();
        var up = new GameObject("UpBase", typeof(Button), typeof(UpBase));
        foreach (var (name, part) in new[] { ("IconBack", typeof(Image)), ("IconFore", typeof(Image)), ("Status", typeof(Text)), ("Level", typeof(Text)) })
            new GameObject(name, part).transform.SetParent(up.transform, false);
        Host.RegisterPrefab("Scenes/ItemList/UpBase", up);
        Host.RegisterPrefab("Scenes/ItemList/ItemEnforce", new GameObject("ItemEnforce", typeof(Image)));
        Open("MyStatus").GetComponent<MyStatusScene>().TapSaoButton();
        Assert.True(Host.RunUntil(() => Active == "ItemList", 600));
        var camera = GameObject.Find("Main Camera");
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
        Assert.Equal("2", Text("UpItemResult/ResultItemStatus/UpNowLv"));
        var enhanced = share.itemPossessionList.Find(i => i.item_possession_id == rod.item_possession_id);
        Assert.Equal((2, 200), (enhanced.item_level, enhanced.item_exp));
        Assert.Equal(29900, share.playerData.user_possess_cp);
        Assert.Equal(12 - 2, share.itemPossessionList.Count);
    }

    [Fact]
    public void ATopLevelRodEvolvesWithItsTwinAndMaterialsIntoTheNextRod()
    {
        var share = Player(allItems: 2);
        // A beginner rod the player has enhanced to its top level (10 for rarity 0); the server does not check levels.
        var rods = share.itemPossessionList.Where(i => i.item_kind_id == 0 && i.item_id == 1 && i.item_state == 1).ToList();
        rods[0].item_level = 10;
        ItemListScene();
        var evolutionRow = new GameObject("EvolutionBase", typeof(Button), typeof(EvolutionBase));
        foreach (var (name, part) in new[] { ("IconBack", typeof(Image)), ("IconFore", typeof(Image)), ("Status", typeof(Text)), ("Level", typeof(Text)) })
            new GameObject(name, part).transform.SetParent(evolutionRow.transform, false);
        Host.RegisterPrefab("Scenes/ItemList/EvolutionBase", evolutionRow);
        Host.RegisterPrefab("Scenes/ItemList/ItemEvolutiom", new GameObject("ItemEvolutiom", typeof(Image)));
        Open("MyStatus").GetComponent<MyStatusScene>().TapSaoButton();
        Assert.True(Host.RunUntil(() => Active == "ItemList", 600));
        var camera = GameObject.Find("Main Camera");
        Rows().First(r => Tap(r).item_possession_id == rods[0].item_possession_id);
        Assert.True(GameObject.Find("EvolutionButton").GetComponent<Button>().interactable);

        camera.SendMessage("TapChangeUpEvolutionItem");   // 進化
        Host.Frames(60);
        Assert.Equal(("(20)", "5", "(20)", "3"), (Text("Material1Possess"), Text("Material1Num"), Text("Material2Possess"), Text("Material2Num")));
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

        Assert.True(Host.RunUntil(() => GameObject.Find("ItemEvolutiom(Clone)") != null, 1200), Output.ToString());
        Host.Frames(60);
        Host.Tap(Vector3.zero);
        Host.Frames(60);
        Assert.Equal("ビギナーロッド改", Text("EvolutionResult/ResultItemStatus/ResultItemName"));
        var evolved = share.itemPossessionList.Find(i => i.item_possession_id == rods[0].item_possession_id);
        Assert.Equal((2, 1), (evolved.item_id, evolved.item_level));
        Assert.DoesNotContain(share.itemPossessionList, i => i.item_possession_id == rods[1].item_possession_id);
        Assert.Equal((15, 17), (share.materialList.Find(m => m.material_id == 0).material_count, share.materialList.Find(m => m.material_id == 5).material_count));
    }

    [Fact]
    public void ARodChosenInTheListOpenedFromMyStatusIsOnlyPlannedUntilMyRodSet()
    {
        var share = Player(allItems: 1);
        ItemListScene();
        Open("MyStatus").GetComponent<MyStatusScene>().TapSaoButton();
        Assert.True(Host.RunUntil(() => Active == "ItemList", 600));
        var old = share.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2);
        var chosen = Tap(Rows().First(r => r.transform.Find("Status").GetComponent<Text>().text == ""));
        GameObject.Find("Main Camera").SendMessage("TapSetItem");

        Assert.True(Host.RunUntil(() => Active == "MyStatus", 600));
        Host.Frames(2);
        Assert.Equal(2, share.itemPossessionList.Find(i => i.item_possession_id == old.item_possession_id).item_state); // nothing sent yet
        GameObject.Find("Main Camera").GetComponent<MyStatusScene>().TapMyRodSetButton();

        Assert.True(Host.RunUntil(() => Active == "Home", 600), Output.ToString());
        Assert.Equal(2, share.itemPossessionList.Find(i => i.item_possession_id == chosen.item_possession_id).item_state);
        Assert.Equal(1, share.itemPossessionList.Find(i => i.item_possession_id == old.item_possession_id).item_state);
    }
}
