using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fishing round: from Home through the board to time-up and the
/// results back to Home, the chain rule, the paid extension, and pause / quit. The start boots the
/// program (Title, login, download) to Home; the popups come from the prefabs the scripts load.
/// </summary>
public class RoundJobsTests : FishingHarness
{
    /// <summary>A registered user, then the program from the title to Home (login, download, init).</summary>
    void BootToHome()
    {
        Start();
        string id = NewUser();
        Comm.setSDrawGachaFirstArgs(new SDrawGachaFirstArgs { user_id = id });
        Assert.True(Send(CommunicateDefine.ACTION_KIND.DRAW_GACHA_FIRST));
        PlayerPrefs.SetInt("Entry_Stage", 2);
        Assert.True(Host.RunUntil(() => Active == "Title", 60 * 12));
        Host.Frames(30);
        Host.Tap(Vector3.zero);
        Assert.True(UntilScene("Home", 60 * 120), Output.ToString());
    }

    /// <summary>Home: play, normal event, start with the equipment shown and this item: GAME_START, then the Game scene.</summary>
    void PlayFromHome(int item = 1)
    {
        Camera.GetComponent<HomeScene>().TapPlayButton();
        Shown<HomeSelectEvent>().TapNormalButton();
        var select = Shown<HomeSelectItem>();
        select.TapItem(item); // item 1: +5 s, 1000 CP
        select.TapStartButton();
        Assert.True(UntilScene("Game"), Output.ToString());
    }

    string Tail() { var s = Output.ToString(); return s.Substring(Math.Max(0, s.Length - 3000)); }

    /// <summary>The board once the balls are made and the countdown is over: the balls can be chosen.</summary>
    GameBlackBoard UntilPlaying()
    {
        var board = Find<GameBlackBoard>("Common/BlackBoard");
        Assert.True(Host.RunUntil(() => !board.cantSelectBall, 60 * 10), Tail());
        return board;
    }

    /// <summary>The first result popup (GAME_END sent and answered), then the second, then Home.</summary>
    void ResultsLeadHome()
    {
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameResultPopup1>() != null, 60 * 20), Tail());
        Assert.True(Host.RunUntil(() => GameObject.Find("Board/UserName").GetComponent<Text>().text == "釣り人", 120), Tail());
        Host.Frames(60 * 10);
        GameObject.FindObjectOfType<GameResultPopup1>().TapButton();
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameResultPopup2>() != null, 120), Tail());
        Host.Frames(60 * 3);
        GameObject.FindObjectOfType<GameResultPopup2>().TapBackButton();
        Assert.True(Host.RunUntil(() => Active == "Home", 600), Tail());
        Assert.Equal(1, Shared.playerData.user_total_play); // GAME_END's user data applied
    }

    [Fact]
    public void ARoundFromHomeRunsToTimeUpAndNoLeadsThroughTheResultsHome()
    {
        BootToHome();
        PlayFromHome();
        Assert.Equal((4, 29000), (Shared.playerData.user_guts, Shared.playerData.user_possess_cp));
        Assert.Equal(1, PlayerPrefs.GetInt("Use_Game_Item_1"));
        var board = UntilPlaying();
        Assert.True(board.itemFlg[1]);
        Assert.Equal(Shared.itemPossessionList.Single(i => i.item_kind_id == 0 && i.item_state == 2).item_id, board.rodId);
        Assert.NotNull(board.spBallSprite[0, 1]);
        Assert.NotNull(board.spCharaStanding);
        Assert.Equal(GameDefine.INI_BALL_NUM, GameObject.Find("BallContainer").transform.childCount);
        Assert.Equal("65", Text("Canvas/GameMaster/trTimer")); // 60 s and the item's 5

        // The timer runs out, the time-up panel shows, then the extension is offered.
        Assert.True(Host.RunUntil(() => GameObject.FindObjectOfType<GameExtend>() != null, 60 * 75), Tail());
        Assert.Equal("0", Text("Canvas/GameMaster/trTimer"));
        Assert.True(board.cantSelectBall);
        Shown<GameExtend>().TapNo();
        ResultsLeadHome();
        Assert.Equal(50, Shared.playerData.user_present_gold);
    }

    [Fact]
    public void ADragChainsThreeBallsOfOneKindWithinReachAndScoresThem()
    {
        BootToHome();
        PlayFromHome();
        var board = UntilPlaying();
        var maker = Find<BallMakerManager>("BallMakerContainer");
        // Balls of these kinds in a row at height y, placed by the game's ball makers, far from the rest.
        Transform[] Row(float y, params (int kind, float x)[] balls)
        {
            foreach (var (kind, x) in balls) maker.MakeSingleBall(kind, new Vector3(x, y, 0f));
            Host.Frame();
            var made = GameObject.Find("BallContainer").transform.Cast<Transform>().Where(t => t.position.y == y).ToArray();
            Program.Drag(Array.ConvertAll(made, t => t.position));
            Host.Frames(60);
            return made;
        }

        var twoKinds = Row(-6f, (0, -1f), (1, 0f), (0, 1f));
        var apart = Row(-3f, (0, -1.5f), (0, 0f), (0, 1.5f));
        Assert.All(twoKinds.Concat(apart), t => Assert.True(t != null));
        Assert.Equal(0, board.gameScore);

        var chain = Row(0f, (0, -1f), (0, 0f), (0, 1f));
        Assert.All(chain, t => Assert.True(t == null));
        Assert.True(board.gameScore > 0);
    }

    [Fact]
    public void ABallMadeForAnAttributionIsOfThatKindWhenItemThreeTookAFishOffTheList()
    {
        BootToHome();
        PlayFromHome(3); // item 3: one fish leaves the round
        UntilPlaying();
        Assert.Equal(GameDefine.BALL_VARIETY + 1, Shared.fishList.Count);

        // What the rod rush does to turn a ball into one of an attribution. Whichever fish left, no fish of
        // the last basic attribution (blue) stands at its index 4 in the list any more.
        Find<BallMakerManager>("BallMakerContainer").MakeSingleBall(4, 0f, new Vector3(0f, -6f, 0f));
        Host.Frame();
        var made = GameObject.Find("BallContainer").transform.Cast<Transform>().Single(t => t.position.y == -6f);
        Assert.Equal(GameDefine.BALL_KIND.Blue, made.GetComponent<BallScript>().GetKind());
    }

    [Fact]
    public void PauseSetsTheVolumesAndQuitGoesBackHome()
    {
        BootToHome();
        PlayFromHome();
        var stream = Find<GameStreamMaster>("GameMaster");
        stream.TapStop();
        Assert.Equal(0f, Time.timeScale);
        var stop = Shown<StopPopup>();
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
        Find<GameStreamMaster>("GameMaster").ContinuePurchase();
        var extend = Shown<GameExtend>();
        Assert.Equal("50", TextOf(extend, "Board/GoldPossession"));
        extend.TapYes();
        Assert.True(Host.RunUntil(() => Shared.playerData.user_present_gold == 45, 120), Tail());

        // Countdown, ten seconds, time up, then the first result popup sends GAME_END.
        ResultsLeadHome();
        Assert.Equal(45, Shared.playerData.user_present_gold);
    }
}
