/*
 * Drives the title and stage select as a player would, through EscapeHarness.Open and taps on the
 * start's objects. It checks PlayerPrefs, active objects, sound volumes and the output log. Stage
 * progress is set as the stageClear mask that Bits builds. Stage 36 is Special1 and so on up to
 * stage 48 as Special13, and these tests read 0 as locked, 2 as unlocked and 1 as cleared.
 * Rewarded ads are driven by sending AppLovin event strings to AdListener, and AdSetting's static
 * flags pick the ad network.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static EscapeHarness;

/// <summary>
/// The escape game's title and stage select, as the player drives them through the start's scenes:
/// the opening, sound settings, credits, review, share, ad removal, choosing a stage and unlocking a
/// special stage with a rewarded ad.
/// </summary>
public class EscapeTitleJobsTests : GameTest
{
    /// <summary>
    /// Returns the Transform so that lookups chain with Transform.Find. GameObject.Find reaches
    /// only active objects, so inactive popups are reached through their parent.
    /// </summary>
    static Transform Find(string path) => GameObject.Find(path).transform;

    static AudioSource Sound(string name) => Find("SoundManager").Find(name).GetComponent<AudioSource>();

    /// <summary>The button of stage icon n (its "+SceneLoad" child).</summary>
    static touchLoadScene Icon(int n) => Find("stageicon" + n).Find("+SceneLoad").GetComponent<touchLoadScene>();

    /// <summary>
    /// stateImage carries the lock or clear icon; a null result means the icon shows no mark, as
    /// for an open, uncleared stage.
    /// </summary>
    static Transform Mark(int n) => Find("stageicon" + n).Find("+SceneLoad/stateImage");

    /// <summary>The title (the opening seen) with its settings panel opened.</summary>
    static GameObject OpenSettings()
    {
        // Setting opening to 1 keeps the first-launch opening from covering the title.
        PlayerPrefs.SetInt("opening", 1);
        Open("title");
        Find("Canvas").GetComponent<touchScript>().touchConfig();
        Host.Frames(2);
        return Find("Canvas").Find("Config").gameObject;
    }

    /// <summary>
    /// Stages 1 to 5 share the value 1, and stage s from 6 on takes bit s - 5. For example, Bits(1,
    /// 6) is 1 | 2 = 3 and Bits(7) is 4; duplicates change nothing.
    /// </summary>
    static int Bits(params int[] stages)
    {
        int bits = 0;
        foreach (int s in stages) bits |= s <= 5 ? 1 : 1 << (s - 5);
        return bits;
    }

    [Fact]
    public void ChooseStageShowsLocksAndClearMarksPreviewsOnFirstTapAndLoadsOnSecond()
    {
        PlayerPrefs.SetInt("howToPlay", 1);
        PlayerPrefs.SetInt("stageClear", Bits(1, 6)); // tutorial and stage 6 cleared: two clears, up to stage 11 open
        Open("stageSelect");
        // Sets stage 7's title after Open, so the monitor check below compares against a known
        // value.
        Fade.titles[7] = "ステージ２";

        Assert.Equal("clearIcon", Mark(6).GetComponent<Image>().sprite.name);
        Assert.Null(Mark(7));
        Assert.True(Icon(11).canTouch);
        Assert.False(Icon(12).canTouch);
        Assert.NotNull(Mark(12));
        Assert.Null(Mark(36)); // Special1 open from the first visit
        Assert.False(Icon(37).canTouch); // Special2 locked
        Assert.False(Icon(45).gameObject.activeSelf); // the random room waits for allClear

        Icon(12).loadScene(); // locked: nothing selected
        Assert.Equal(0, Fade.stageNumber);
        // The first tap on an open stage only selects it and shows its title on the monitor; the
        // scene stays stageSelect.
        Icon(7).loadScene();
        Assert.Equal(7, Fade.stageNumber);
        Assert.Equal("ステージ２", Find("Monitor").Find("text").GetComponent<Text>().text);
        Assert.False(Find("Monitor").Find("noise").gameObject.activeSelf);
        Assert.Equal("stageSelect", Active);

        int loads = 0;
        var load = Host.SceneLoader;
        // Counts every scene load and still passes it on to the original loader.
        Host.SceneLoader = name => { loads++; load(name); };
        Image curtain = Find("FadeManager/Curtain").GetComponent<Image>();
        Icon(7).loadScene();
        Icon(7).loadScene(); // a double tap starts one change only
        Assert.True(Host.RunUntil(() => Active == "stage1", 120), Output.ToString());
        // The curtain is fully opaque when the new scene becomes active and clear once the fade
        // ends.
        Assert.Equal(1f, curtain.color.a); // the new scene starts behind the curtain
        Assert.True(Host.RunUntil(() => !Fade.fadeNow(), 240));
        Assert.Equal(0f, curtain.color.a);
        // Two taps after the preview give one load, because the change already under way ignores
        // the second tap.
        Assert.Equal(1, loads);
        Assert.Equal(7, Fade.stageNumber);
    }

    [Fact]
    public void SwipesTurnPagesAndTheSpecialPageWaitsForAllClear()
    {
        // A drag from x 400 to x 200, pressed and then released one frame apart, counts as a swipe
        // to the next page; the 100 frames let the slide finish.
        void Swipe()
        {
            Host.SetMouse(new Vector3(400, 300, 0), true);
            Host.Frame();
            Host.SetMouse(new Vector3(200, 300, 0), false);
            Host.Frame();
            Host.Frames(100); // the page slides, then the arrows come back
        }
        PlayerPrefs.SetInt("howToPlay", 1);
        Open("stageSelect");
        Animator field = Find("selectField").GetComponent<Animator>();
        Host.Frames(5);
        Swipe();
        Swipe();
        // Without allClear, two swipes stop at window 2 and the right arrow turns off.
        Assert.Equal(2, field.GetInteger("window")); // page 3 is closed
        Assert.False(Find("right").GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("allClear", 1);
        // Reloading makes stage select read allClear again.
        SceneManager.LoadScene("stageSelect");
        Host.Frames(2);
        field = Find("selectField").GetComponent<Animator>();
        Assert.True(Find("popUp").Find("specialPopup").gameObject.activeSelf); // the all-clear reward, once
        // showPopup records that the all-clear popup has been shown, so it appears only once.
        Assert.Equal(1, PlayerPrefs.GetInt("showPopup"));
        Find("popUp").Find("specialPopup").gameObject.SetActive(false);
        Assert.True(Icon(45).gameObject.activeSelf);
        Host.Frames(5);
        Swipe();
        Swipe();
        // With allClear set, the same two swipes go one page further, to window 3.
        Assert.Equal(3, field.GetInteger("window"));
    }

    [Fact]
    public void WatchingRewardedAdUnlocksLockedSpecialStage()
    {
        Open("stageSelect");
        stageSelectManager select = Find("StageSelectManager").GetComponent<stageSelectManager>();
        Assert.True(Host.RunUntil(() => select.adLoaded, 10), Output.ToString()); // AppLovin's LOADEDREWARDED through AdListener
        Assert.Equal(0, PlayerPrefs.GetInt("Special2"));

        Icon(37).loadSpecialStage(); // locked: the ad popup asks
        GameObject popup = Find("popUp").Find("specialAdPopup").gameObject;
        Assert.True(popup.activeSelf);
        // touchShowAd closes the popup and shows the ad; the reward arrives through the ad
        // callbacks over the next frames.
        select.touchShowAd(); // "watch"
        Assert.False(popup.activeSelf);
        Host.Frames(2); // the ad is shown and hidden

        // The value 2 marks the special as unlocked, and icon 37's lock mark turns inactive.
        Assert.Equal(2, PlayerPrefs.GetInt("Special2"));
        Assert.False(Mark(37).gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("adRewardShowCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("specialReleaseNum")); // beyond the five open from the start
        Assert.False(Find("popUp").Find("AdLoadFail").gameObject.activeSelf);

        // A tap on the unlocked icon selects the stage instead of opening the ad popup.
        Icon(37).loadSpecialStage(); // now open: selects it
        Assert.Equal(37, Fade.stageNumber);
    }

    [Fact]
    public void OpeningPlaysOnFirstLaunchWithoutExitAndReplaysWithExitFromTitle()
    {
        // With no opening flag saved, the first launch shows the opening without its exit buttons.
        Open("title");
        Transform first = Find("Canvas").Find("opening(Clone)");
        Assert.NotNull(first);
        Assert.False(first.Find("exitButtonBack").gameObject.activeSelf);
        Assert.False(first.Find("board/exitButton").gameObject.activeSelf);
        Assert.Equal(1f, Sound("BGM").volume); // SoundManager read the unset settings as muted; the first launch turns both on
        Assert.Equal(1f, Sound("SE").volume);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("opening"), PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("SE") });

        Find("Canvas").GetComponent<touchScript>().touchOpening(); // the title's "opening" button
        Host.Frame();
        // The replayed opening is the Canvas's last child: a new instance that shows its exit
        // buttons.
        Transform replay = Find("Canvas").GetChild(Find("Canvas").childCount - 1);
        Assert.Equal("opening(Clone)", replay.name);
        Assert.NotSame(first, replay);
        Assert.True(replay.Find("exitButtonBack").gameObject.activeSelf);
        Assert.True(replay.Find("board/exitButton").gameObject.activeSelf);

        Host.Reset(); // the next launch: not forced again
        Open("title");
        // opening was saved as 1, so this launch shows no opening, and the BGM plays.
        Assert.Null(Find("Canvas").Find("opening(Clone)"));
        Assert.True(Sound("BGM").isPlaying);
    }

    [Fact]
    public void SoundSettingsSwitchBgmAndSeAndAreKeptForTheNextLaunch()
    {
        PlayerPrefs.SetInt("BGM", 1);
        PlayerPrefs.SetInt("SE", 1);
        GameObject config = OpenSettings();
        Transform back = config.transform.Find("BackGround"); // Android's, renamed by configManage
        Assert.True(back.gameObject.activeSelf);
        Assert.NotNull(config.transform.Find("BackGroundIOS"));
        bool Shown(string name) => back.Find(name).gameObject.activeSelf;
        // A setting that is on shows its "On" image and the white "Off" button; when off, it shows
        // the reverse.
        Assert.Equal(new[] { true, false, false, true }, new[] { Shown("bgmOn"), Shown("bgmOff"), Shown("bgmOnWhite"), Shown("bgmOffWhite") });

        // BGM is turned off, and SE is turned off and then on with a frame between, to check that
        // the last tap wins.
        back.Find("bgmOffWhite").GetComponent<configScript>().touchBgmOff();
        back.Find("seOffWhite").GetComponent<configScript>().touchSeOff();
        Host.Frame();
        back.Find("seOnWhite").GetComponent<configScript>().touchSeOn();
        Assert.Equal(0f, Sound("BGM").volume);
        Assert.Equal(1f, Sound("SE").volume);
        Assert.Equal(new[] { false, true, true, false }, new[] { Shown("bgmOn"), Shown("bgmOff"), Shown("bgmOnWhite"), Shown("bgmOffWhite") });
        Assert.Equal(new[] { true, false }, new[] { Shown("seOn"), Shown("seOnWhite") });
        Host.Frames(40); // the hands point at the settings that are on
        Assert.False(back.Find("BGM/handRight").gameObject.activeSelf);
        Assert.True(back.Find("SE/handRight").gameObject.activeSelf);

        configScript cancel = back.Find("cancel").GetComponent<configScript>();
        Host.Frames(60); // the panel has opened
        cancel.touchCancel();
        // After cancel the panel closes once its animation ends, within 120 frames.
        Assert.True(Host.RunUntil(() => !config.activeSelf, 120));

        // The saved settings survive Host.Reset, so the title afterwards plays BGM at volume 0 and
        // SE at 1.
        Host.Reset();
        Open("title");
        Assert.Equal(0f, Sound("BGM").volume);
        Assert.Equal(1f, Sound("SE").volume);
    }

    [Fact]
    public void CreditsOpenFromTitleAndCloseAfterTheirAnimation()
    {
        PlayerPrefs.SetInt("opening", 1);
        Open("title");
        GameObject credit = Find("Canvas").Find("Credit").gameObject;

        Find("Canvas").GetComponent<touchScript>().touchCredit();
        Assert.True(credit.activeSelf);
        Host.Frames(60);
        credit.GetComponent<windowSystem>().closeWindw(); // its close button
        Assert.True(Host.RunUntil(() => !credit.activeSelf, 120));
        // The credits window is only hidden, so it is still found under the Canvas.
        Assert.NotNull(Find("Canvas").Find("Credit")); // hidden, not destroyed: it opens again
    }

    [Fact]
    public void QuestionnaireAnswerIsKeptAndReviewGoesToTheStoreReview()
    {
        PlayerPrefs.SetInt("opening", 1);
        Open("title");
        GameObject ask = Find("Canvas").Find("Ask").gameObject;
        GameObject review = ask.transform.Find("review").gameObject;
        GameObject thanks = ask.transform.Find("thanks").gameObject;

        Find("Canvas").GetComponent<touchScript>().touchReview();
        Assert.True(ask.activeSelf);
        ask.GetComponent<wantReview>().ankert(1); // "I like it"
        Assert.True(review.activeSelf);
        Assert.False(thanks.activeSelf);
        // questionResult keeps the chosen answer: 1 shows the review prompt and any other value
        // shows thanks.
        Assert.Equal(1, PlayerPrefs.GetInt("questionResult"));
        ask.GetComponent<wantReview>().Review();
        // Review requests the store review, which shows in the output, and saves pushReview as 1.
        Assert.Contains("ReviewManager.RequestReview", Output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("pushReview"));

        ask.GetComponent<wantReview>().ankert(2); // any other answer thanks
        Assert.True(thanks.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("questionResult"));
    }

    [Fact]
    public void ShareFromTitleAndFromStageClearPostsTheClearText()
    {
        PlayerPrefs.SetInt("opening", 1);
        Open("title");
        Find("Canvas").GetComponent<touchScript>().touchShare();
        Assert.Contains("SocialWorker.CreateChooser(猫の「はなこ」として", Output.ToString());
        Assert.EndsWith("#はらぺこ猫, )\nSuccess\n", Output.ToString()); // the chooser's line, then its callback's

        // Set before loading stage1, as the stage select would, so the clear text belongs to this
        // stage.
        Fade.stageNumber = 7; // chosen on the stage select
        SceneManager.LoadScene("stage1");
        Host.Frames(2);
        senceManager.shareKind = 2; // the last room ended in a game over
        senceManager.addActions("stageClear"); // this room's last touch
        // One frame lets the clear window open so its share child can be found.
        Host.Frame();
        Share share = Find("EventSystem").GetComponent<senceManager>().ClearWindow.transform.Find("share").GetComponent<Share>();

        // The expected clear text for stage number 7 and the clear image; Twitter and LINE post
        // it, and Facebook goes through the chooser.
        string clear = "ステージ2 クリア！【はらぺこ猫のえさ探し】";
        string image = Application.streamingAssetsPath + "/clear.png";
        share.twitterButton();
        Assert.Contains("SocialWorker.PostTwitter(" + clear, Output.ToString());
        Assert.Contains(image + ")", Output.ToString());
        share.lineButton();
        Assert.Contains("SocialWorker.PostLine(" + clear, Output.ToString());
        share.facebookButton();
        Assert.Contains("SocialWorker.CreateChooser(" + clear, Output.ToString());
    }

    [Fact]
    public void ShareAfterGivingUpBallPlayPostsTheGameOverText()
    {
        Open("Game", 46);
        Share share = Find("Canvas/gameOver/share").GetComponent<Share>();
        // Starts from the cleared kind so the give-up below must switch the share to the game-over
        // text and image.
        senceManager.shareKind = 1; // the last room was cleared

        Find("SystemManager").GetComponent<systemManager>().endStage(); // the menu's give-up
        Host.Frames(2);
        share.twitterButton();
        Assert.Contains("SocialWorker.PostTwitter(ゲームオーバー！", Output.ToString());
        Assert.Contains(Application.streamingAssetsPath + "/over.png)", Output.ToString());
    }

    [Fact]
    public void RemoveAdsHasNoPurchaseOnlyTheDebugSwitchTurnsAdsOff()
    {
        // Special1 is cleared beforehand to check that the debug switch keeps it at 1.
        PlayerPrefs.SetInt("Special1", 1);
        GameObject config = OpenSettings();
        Assert.False(config.transform.Find("BackGround/adDelete/purchase").gameObject.activeSelf); // ADbuy hides the buy button
        Assert.Contains("BannerView.Show", Output.ToString());

        SceneManager.LoadScene("stageSelect");
        Host.Frames(2);
        Assert.Equal(0, PlayerPrefs.GetInt("adDelete")); // no purchase anywhere on the way
        // No purchase has been made, so Special2 stays locked.
        Assert.False(Icon(37).canTouch);

        // The output length is noted so the banner check reads only what the switch logged.
        int before = Output.ToString().Length;
        new GameObject("debug").AddComponent<playerPrefsController>().adDelete_ON(); // the debug panel's switch
        Assert.Equal(1, PlayerPrefs.GetInt("adDelete"));
        Assert.Contains("BannerView.Hide", Output.ToString().Substring(before));
        Assert.Equal(1, PlayerPrefs.GetInt("Special1")); // a cleared special stays cleared
        // Range(2, 12) covers Special2 to Special13, and each should become 2 while Special1 keeps
        // 1.
        Assert.All(Enumerable.Range(2, 12), n => Assert.Equal(2, PlayerPrefs.GetInt("Special" + n)));
        Icon(37).loadSpecialStage(); // the specials are open without an ad
        Assert.Equal(37, Fade.stageNumber);
        Assert.False(Find("popUp").Find("specialAdPopup").gameObject.activeSelf);
    }

    [Fact]
    public void RewardedAdNotLoadedOrClosedEarlyUnlocksNothing()
    {
        Open("stageSelect");
        stageSelectManager select = Find("StageSelectManager").GetComponent<stageSelectManager>();
        GameObject adListener = Find("AdListener").gameObject;
        GameObject fail = Find("popUp").Find("AdLoadFail").gameObject;
        // Two frames let the scene's Start run before the events are sent.
        Host.Frames(2);

        // SendMessage hands AdListener the failed-load event. touchShowAd should then show
        // AdLoadFail instead of the ad and close the ad popup.
        adListener.SendMessage("onAppLovinEventReceived", "LOADREWARDEDFAILED");
        Icon(37).loadSpecialStage();
        select.touchShowAd();
        Assert.True(fail.activeSelf);
        Assert.False(Find("popUp").Find("specialAdPopup").gameObject.activeSelf);

        fail.SetActive(false); // its OK button
        adListener.SendMessage("onAppLovinEventReceived", "LOADEDREWARDED");
        Icon(37).loadSpecialStage();
        select.touchShowAd();
        adListener.SendMessage("onAppLovinEventReceived", "USERCLOSEDEARLY"); // the player closes the ad
        Host.Frames(2);
        // Closing the ad early grants nothing: the failure popup shows, Special2 stays 0 and the
        // lock mark stays on.
        Assert.True(fail.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Special2"));
        Assert.True(Mark(37).gameObject.activeSelf);
    }

    [Fact]
    public void MaioRewardUnlocksSpecialStageWhenAdSettingChoosesIt()
    {
        // AdSetting's flags are static and outlive this test, so the finally block puts AppLovin
        // back on and iMobile off for the other tests.
        AdSetting.AppLovin = false;
        AdSetting.iMobile = true;
        try
        {
            Open("stageSelect");
            Icon(40).loadSpecialStage(); // Special5
            Find("StageSelectManager").GetComponent<stageSelectManager>().touchShowAd();
            // The reward through the other network unlocks Special5 the same way, as 2, and counts
            // one rewarded show.
            Assert.Equal(2, PlayerPrefs.GetInt("Special5"));
            Assert.False(Mark(40).gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("adRewardShowCount"));
        }
        finally
        {
            AdSetting.AppLovin = true;
            AdSetting.iMobile = false;
        }
    }
}
