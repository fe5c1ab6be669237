using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fishing round (notes/survey.md 3.1 F6-F8): from Home into the "Game" scene, the paid
/// extension with the result chain back to Home, and pause / quit. The start boots the program
/// (Title, login, download) to Home; the popups come from the prefabs the scripts load.
/// </summary>
public class RoundJobsTests : GameTest
{
    public RoundJobsTests() { ServerFixture.Start(); }

    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    static string Active => SceneManager.GetActiveScene().name;
    static T Find<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();
    static ServerDataShareData Shared => Find<ServerDataShareData>("Common/BlackBoard");

    /// <summary>A popup prefab: root with SpecialPopup and the script, a Board, and children (path, component).</summary>
    static GameObject Prefab(string resource, Type script, params (string path, Type type)[] children)
    {
        var root = new GameObject(resource.Split('/').Last(), typeof(SpecialPopup));
        if (script != null) root.AddComponent(script);
        new GameObject("Board").transform.SetParent(root.transform, false);
        foreach (var (path, type) in children)
        {
            Transform at = root.transform;
            foreach (var name in path.Split('/'))
            {
                var next = at.Find(name);
                if (next == null) { next = new GameObject(name).transform; next.SetParent(at, false); }
                at = next;
            }
            if (type != null && at.GetComponent(type) == null) at.gameObject.AddComponent(type);
        }
        Host.RegisterPrefab(resource, root);
        return root;
    }

    /// <summary>A registered user, then the program from the title to Home (login, download, init).</summary>
    void BootToHome()
    {
        Scenes.Install("fishing");
        // The start's "Game" scene has a bare "Main Camera": SceneChangeManager's StartScene then
        // finds no receiver, the entry never finishes and every later scene change is dropped.
        var load = Host.SceneLoader;
        Host.SceneLoader = name => { load(name); if (name == "Game") GameObject.Find("Main Camera").AddComponent<BaseScene>(); };
        Host.Frame();
        var comm = Find<CommunicateIF>("Common/Network");
        var caller = new GameObject("Caller", typeof(Caller)).GetComponent<Caller>();
        void Send(CommunicateDefine.ACTION_KIND kind)
        {
            caller.result = null;
            comm.StartCommunicateServer(kind, caller.gameObject);
            Assert.True(Host.RunUntil(() => caller.result != null, 600));
        }
        comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = "釣り人", user_area = 12, user_invitation_id = "0", user_chara_gender = 1 });
        Send(CommunicateDefine.ACTION_KIND.ADD_USER_DATA);
        string id = comm.getSAddUserData().retData.user_id;
        comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Send(CommunicateDefine.ACTION_KIND.DRAW_GACHA_FIRST);
        PlayerPrefs.SetString("Setting_UserId", id);
        PlayerPrefs.SetInt("Entry_Stage", 2);
        Assert.True(Host.RunUntil(() => Active == "Title", 60 * 12));
        Host.Frames(30);
        Host.Tap(Vector3.zero);
        Assert.True(Host.RunUntil(() => Active == "Home", 60 * 120), Output.ToString());
        Host.Frames(5);
    }

    /// <summary>Home: play, normal event, start with the equipment shown: GAME_START, then the Game scene.</summary>
    void PlayFromHome()
    {
        Prefab("Scenes/Home/HomeSelectEventPopup", typeof(HomeSelectEvent));
        // The engine stand-in's Instantiate fails on HomeSelectItem (its MstItemPossession[5, 5]
        // field: Engine.Remap reads arrays with Array.GetValue(int)), so the script is added to
        // the copy, before its first frame.
        var item = Prefab("Scenes/Home/HomeSelectItemPopup", null,
            ("Board/Element", typeof(Text)), ("Board/AttributionColor", typeof(Image)), ("Board/Buttons/Start", typeof(Button)),
            ("Board/TextCantSelectStart", typeof(Text)), ("Board/TextCPOver", typeof(Text)));
        for (int i = 0; i < 5; i++)
        {
            var change = new GameObject("change" + i, typeof(HomeSelectItemIcon));
            change.GetComponent<HomeSelectItemIcon>().kindId = (ConstDBValue.ITEM_KIND_ID)i;
            change.transform.SetParent(item.transform.Find("Board/Buttons"), false);
            new GameObject("IconFore", typeof(Image)).transform.SetParent(change.transform, false);
            new GameObject("IconBack", typeof(Image)).transform.SetParent(change.transform, false);
            new GameObject("Item " + i, typeof(Button)).transform.SetParent(item.transform.Find("Board"), false);
        }

        GameObject.Find("Main Camera").GetComponent<HomeScene>().TapPlayButton();
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<HomeSelectEvent>() != null, 60), Tail());
        Host.Frames(30);
        GameObject.FindObjectOfType<HomeSelectEvent>().TapNormalButton();
        Assert.True(Host.RunUntil(() => GameObject.Find("HomeSelectItemPopup(Clone)") != null, 120), Tail());
        GameObject.Find("HomeSelectItemPopup(Clone)").AddComponent<HomeSelectItem>();
        Host.Frames(30);
        var select = GameObject.FindObjectOfType<HomeSelectItem>();
        select.TapItem1(); // +5 s, 1000 CP
        select.TapStartButton();
        Assert.True(Host.RunUntil(() => Active == "Game", 60 * 20), Output.ToString());
        Host.Frames(10);
    }

    string Tail() { var s = Output.ToString(); return s.Substring(Math.Max(0, s.Length - 3000)); }

    [Fact]
    public void PlayFromHomeStartsAChargedRoundInTheGameScene()
    {
        BootToHome();
        PlayFromHome();
        Assert.Equal((4, 29000), (Shared.playerData.user_guts, Shared.playerData.user_possess_cp));
        Assert.Equal(1, PlayerPrefs.GetInt("Use_Game_Item_1"));
        var board = Find<GameBlackBoard>("Common/BlackBoard");
        Assert.True(board.itemFlg[1]);
        Assert.Equal(Shared.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2).item_id, board.rodId);
        Assert.NotNull(board.spBallSprite[0, 1]);
        Assert.NotNull(board.spCharaStanding);
    }

    [Fact]
    public void PauseSetsTheVolumesAndQuitGoesBackHome()
    {
        BootToHome();
        PlayFromHome();
        Prefab("Scenes/Game/StopPopup", typeof(StopPopup), ("Board/BGMSlider", typeof(Slider)), ("Board/SESlider", typeof(Slider)));
        var stream = Find<GameStreamMaster>("GameMaster");
        stream.TapStop();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<StopPopup>() != null, 60), Tail());
        Host.Frames(30);
        var stop = GameObject.FindObjectOfType<StopPopup>();
        stop.ChangeBGMVolume(0.25f);
        stop.TapExit();
        Assert.True(Host.RunUntil(() => Active == "Home", 600), Tail());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("Setting_BGMVolume"));
        Assert.Equal(0.25f, Find<AudioSource>("Common/BGMFish").volume);
    }

    [Fact]
    public void PaidExtensionPlaysTenSecondsMoreThenTheResultsLeadHome()
    {
        BootToHome();
        PlayFromHome();
        Prefab("Scenes/Game/Extend", typeof(GameExtend), ("Board/CharaImage", typeof(Image)), ("Board/N_ScoreText", typeof(Text)),
            ("Board/W_ScoreText", typeof(Text)), ("Board/GoldPossession", typeof(Text)), ("Board/PlayerName", typeof(Text)));
        Prefab("Scenes/Game/GameResult1", typeof(GameResultPopup1), ("Board/PointNum", typeof(Text)), ("Board/ScoreNum", typeof(Text)),
            ("Board/PlusNum", typeof(Text)), ("Board/UserName", typeof(Text)), ("Board/GetItemName", typeof(Text)),
            ("Board/GetItemNum", typeof(Text)), ("Board/GetItemImage", typeof(Image)));
        Prefab("Scenes/Game/GameResult2", typeof(GameResultPopup2), ("Board/CharacterLevel/Now", typeof(Text)),
            ("Board/CharacterLevel/Max", typeof(Text)), ("Board/CharaExpGuage", typeof(Image)), ("Board/CharacterLevelUp", typeof(Text)),
            ("Board/RodExpGuage", typeof(Image)), ("Board/RodSkillLevel/Now", typeof(Text)), ("Board/RodSkillLevel/Max", typeof(Text)),
            ("Board/SkillLevelUp", typeof(Text)), ("Board/CharacterIcon", typeof(Image)), ("Board/Rod/RodIcon", typeof(SetBigIcon)),
            ("Board/Rod/RodIcon/IconBack", typeof(Image)), ("Board/Rod/RodIcon/IconFore", typeof(Image)));
        // The countdown prefab (GameStreamMaster.trCountDown) shows its number in "Icon".
        new GameObject("Icon", typeof(Text)).transform.SetParent(GameObject.Find("Canvas/GameMaster/trCountDown").transform, false);

        Find<GameStreamMaster>("GameMaster").ContinuePurchase();
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameExtend>() != null, 60), Tail());
        Host.Frames(30);
        Assert.Equal("50", GameObject.Find("Board/GoldPossession").GetComponent<Text>().text);
        GameObject.FindObjectOfType<GameExtend>().TapYes();
        Assert.True(Host.RunUntil(() => Shared.playerData.user_present_gold == 45, 120), Tail());

        // Countdown, ten seconds, time up, then the first result popup sends GAME_END.
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameResultPopup1>() != null, 60 * 20), Tail());
        Assert.True(Host.RunUntil(() => GameObject.Find("Board/UserName").GetComponent<Text>().text == "釣り人", 120), Tail());
        Host.Frames(60 * 10);
        GameObject.FindObjectOfType<GameResultPopup1>().TapButton();
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameResultPopup2>() != null, 120), Tail());
        Host.Frames(60 * 3);
        GameObject.FindObjectOfType<GameResultPopup2>().TapBackButton();
        Assert.True(Host.RunUntil(() => Active == "Home", 600), Tail());
        Assert.Equal(45, Shared.playerData.user_present_gold);
        Assert.Equal(1, Shared.playerData.user_total_play); // GAME_END's user data applied
    }
}
