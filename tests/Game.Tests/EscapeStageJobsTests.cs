using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The escape game in a stage (notes/survey.md 3.2 E10-E15, E17): a room solved with an item, a quiz
/// special, the ball-play special in the "Game" scene, a hint after a rewarded ad, the in-stage menu,
/// interstitials and the debug progress panel. The start builds the scenes; the test adds only the
/// room prefabs and the few objects the start does not make (see the report).
/// </summary>
public class EscapeStageJobsTests : GameTest
{
    public EscapeStageJobsTests() { ServerFixture.Start(); }

    static string Active => SceneManager.GetActiveScene().name;
    static T Find<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>The start, stage n chosen on the stage select, then the fade into scene.</summary>
    static fadeScript Enter(string scene, int stage)
    {
        Scenes.Install("escape");
        Host.Frame();
        var build = Host.SceneLoader;
        Host.SceneLoader = name => { build(name); Missing(name); };
        var fade = Find<fadeScript>("FadeManager");
        fade.stageNumber = stage;
        fade.FadeStart(scene, 2);
        Assert.True(Host.RunUntil(() => Active == scene && !fade.fadeNow(), 300));
        return fade;
    }

    /// <summary>Objects the scripts look up that the start does not make yet.</summary>
    static void Missing(string scene)
    {
        if (scene == "stage1")
        {
            var stage = Find<senceManager>("EventSystem");
            stage.GetItemWindow.SetActive(true); // shown by its scale (itemImage and itemName are found by name)
            stage.Effects.transform.Find("clearNoTouch").gameObject.AddComponent<Animator>();
            Make("clear", stage.ClearWindow.transform, typeof(Animator));
            Make("over", stage.GameOverWindow.transform, typeof(Animator));
            GameObject.Find("Canvas/popUp").transform.Find("HintWindow").gameObject.AddComponent<hintSystem>();
            Make("itemPoints", GameObject.Find("Canvas").transform);
            var drag = Make("dragImage", null, typeof(Image));
            Host.RegisterPrefab("test/dragImage", drag);
            foreach (var icon in UnityEngine.Object.FindObjectsOfType<itemIcon>()) icon.dragImage = drag;
        }
        else if (scene == "Game")
        {
            var back = GameObject.Find("Canvas/popUp").transform.Find("StartWait/back");
            Make("StartText", back).SetActive(false);
            Make("start", back, typeof(Button)).GetComponent<Button>().interactable = false;
            var timeUp = GameObject.Find("Canvas").transform.Find("TimeUpPanel");
            Make("cat", timeUp);
            Make("catOver", timeUp).SetActive(false);
            Make("catClear", timeUp).SetActive(false);
            Make("NEXT", GameObject.Find("Canvas/stageClear/clear").transform, typeof(Button));
        }
    }

    static Sprite Item(string name) => new Sprite { name = name };

    /// <summary>A room object the player taps (toutchObjecter with its Inspector event).</summary>
    static toutchObjecter Toucher(string name, Transform parent, toutchObjecter.TouchEvent kind, string ifAction = "")
    {
        var t = Make(name, parent).AddComponent<toutchObjecter>();
        SceneBuild.Set(t, "toutchEvent", kind);
        t.ifActionItemName = ifAction;
        t.plusObject = new GameObject[0];
        return t;
    }

    [Fact]
    public void RoomSolvedWithTheKeyDraggedOntoTheDoorSavesTheClear()
    {
        var room = Make("stage7", null);
        var key = Make("key", room.transform, typeof(Image));
        key.GetComponent<Image>().sprite = Item("kagi");
        Toucher("+TouchEvent", key.transform, toutchObjecter.TouchEvent.getItem);
        var door = Make("door", room.transform).AddComponent<itemDropIcon>();
        door.actionName = "open";
        var slot = Make("kagi", door.transform, typeof(Image), typeof(SEcontroller));
        slot.GetComponent<Image>().sprite = Item("UIMask");
        slot.GetComponent<SEcontroller>().enabled = false;
        Toucher("exit", room.transform, toutchObjecter.TouchEvent.stageClear, "open");
        Host.RegisterPrefab("Stage/stage7", room);
        Enter("stage1", 7);

        GameObject.Find("key/+TouchEvent").GetComponent<toutchObjecter>().objectDisplay();
        var item1 = Find<itemIcon>("Item1");
        Assert.Equal("kagi", item1.GetComponent<Image>().sprite.name);
        var drag = new PointerEventData { pointerDrag = item1.gameObject };
        item1.OnBeginDrag(drag);
        Find<itemDropIcon>("door").OnDrop(drag);
        item1.OnEndDrag(drag);
        Assert.Null(item1.GetComponent<Image>().sprite);
        Assert.Contains("Action open", senceManager.Actions);

        Find<toutchObjecter>("exit").objectDisplay();
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("clearStageNumber") == 1, 60 * 5), Output.ToString());
        Assert.Equal(1 << 2, PlayerPrefs.GetInt("stageClear"));
        Assert.Equal(1, PlayerPrefs.GetInt("howToPlay"));
        Assert.Equal(1f, Find<senceManager>("EventSystem").ClearWindow.transform.Find("clear").GetComponent<Animator>().speed);
    }

    [Fact]
    public void HintBoughtWithARewardedAdShowsInTheHintWindow()
    {
        Host.RegisterPrefab("StageHint/stage7_1", Make("stage7_1", null));
        var fade = Enter("stage1", 7);
        var stage = Find<senceManager>("EventSystem");
        Assert.True(stage.adLoaded); // AdApplovin loaded a rewarded ad at the scene's start

        stage.openHintPopUp();
        var window = GameObject.Find("HintWindow");
        Assert.NotNull(window);
        stage.openHint();
        Host.Frames(3);

        Assert.NotNull(window.transform.Find("stage7_1(Clone)"));
        Assert.False(PlayerPrefs.HasKey("Special-27")); // no special stage unlocked instead
        Assert.Equal(1, PlayerPrefs.GetInt("adRewardShowCount"));
        Assert.False(fade.IAPnow);
    }

    [Fact]
    public void MenuGiveUpEndsTheStageAndReplayOffersTheHint()
    {
        var fade = Enter("stage1", 7);
        var stage = Find<senceManager>("EventSystem");
        Assert.Null(GameObject.Find("Canvas/hintPopButton"));

        stage.menuButton();
        Host.Frames(40);
        Assert.Equal("ステージ２", Find<Text>("Canvas/MenuWindow/stageTitle").text);
        Assert.NotNull(GameObject.Find("Canvas/Effects/black"));

        stage.endStage();
        var over = stage.GameOverWindow.transform.Find("over").GetComponent<Animator>();
        Assert.True(Host.RunUntil(() => over.speed == 5 && !stage.MenuWindow.activeSelf, 120), Output.ToString());
        Assert.NotNull(GameObject.Find("Canvas/Effects/noTouch"));
        Assert.True(fade.gameoverPopHint);

        stage.replay();
        Assert.True(Host.RunUntil(() => stage == null && !fade.fadeNow(), 300));
        Assert.Equal("stage1", Active);
        Assert.Equal(7, fade.stageNumber);
        Assert.NotNull(GameObject.Find("Canvas/hintPopButton"));
    }

    [Fact]
    public void LeavingAStageAfterEnoughPlaysShowsAnInterstitial()
    {
        PlayerPrefs.SetInt("playCount", 7); // entering makes 8; stage 12 shows one every 5 to 7 plays
        var fade = Enter("stage1", 12);

        Find<senceManager>("EventSystem").select();
        Assert.True(Host.RunUntil(() => Active == "stageSelect" && !fade.fadeNow(), 300));

        Assert.Equal(1, PlayerPrefs.GetInt("adInterShowCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("playCount"));
        Assert.False(fade.IAPnow); // shown and closed
    }

    [Fact]
    public void DebugAdRemovalHidesTheBannerAndOpensTheSpecials()
    {
        Scenes.Install("escape");
        Host.Frames(2);
        PlayerPrefs.SetInt("Special1", 1);

        Make("debug", null, typeof(playerPrefsController)).SendMessage("adDelete_ON");

        Assert.Equal(1, PlayerPrefs.GetInt("adDelete"));
        Assert.Contains("BannerView.Hide", Output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Special1")); // a cleared special stays cleared
        Assert.All(Enumerable.Range(2, 12), n => Assert.Equal(2, PlayerPrefs.GetInt("Special" + n)));
    }

    /// <summary>A quiz question prefab (makeAnswer: four buttons, the right answer and three wrong ones).</summary>
    static GameObject Question(string name)
    {
        var q = Make(name, null, typeof(Animator));
        q.SetActive(false); // filled in first, as a prefab is
        var answer = q.AddComponent<makeAnswer>();
        answer.CorrectText = name + " right";
        answer.MissingText = new[] { "a", "b", "c" };
        answer.AnswerTextObj = Enumerable.Range(0, 4).Select(i => Make("Button" + i, q.transform, typeof(Image), typeof(Text)).GetComponent<Text>()).ToArray();
        answer.CorrectTextObje = Make("correctText", q.transform);
        answer.CorrectObj = answer.MissingObj = Make("mark", q.transform);
        foreach (var se in new[] { "CorrectSE", "MissingSE" }) Make(se, q.transform).AddComponent<SEcontroller>().enabled = false;
        Host.RegisterPrefab("test/" + name, q);
        q.SetActive(true);
        return q;
    }

    [Fact]
    public void QuizStageAnsweredRightClearsTheSpecial()
    {
        var room = Make("stage36", null);
        var quiz = Make("quizSystem", room.transform).AddComponent<quizSystem>();
        quiz.quizObj = new[] { Question("q0"), Question("q1") };
        quiz.CorrectCount = 2;
        quiz.questionBoard = Make("board", room.transform, typeof(Animator));
        Make("text", quiz.questionBoard.transform, typeof(Text));
        Toucher("food", room.transform, toutchObjecter.TouchEvent.stageClear, "clear");
        Host.RegisterPrefab("Stage/stage36", room);
        Enter("stage1", 36);
        Assert.NotNull(GameObject.Find("SpecialHowToPlay1(Clone)")); // the first quiz explains itself

        Find<quizSystem>("quizSystem").startQuiz();
        for (int n = 1; n <= 2; n++)
        {
            Assert.Equal("問題\n" + (char)('０' + n), Find<Text>("board/text").text);
            var q = UnityEngine.Object.FindObjectsOfType<makeAnswer>().Single(a => !a.CorrectTextObje.activeSelf); // the one not answered yet
            int right = Array.FindIndex(q.AnswerTextObj, t => t.text == q.CorrectText);
            q.onButtonAnswer(right);
            Host.Frames(60 * 4);
        }
        Assert.Contains("Action clear", senceManager.Actions);

        Find<toutchObjecter>("food").objectDisplay();
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Special1") == 1, 60 * 3), Output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("stageClear"));
    }

    [Fact]
    public void LastBallPlayStageAboveTheTargetClearsTheSpecial()
    {
        Enter("Game", 48);
        Assert.Contains("BannerView.Hide", Output.ToString()); // no banner over the board
        UnityEngine.Object.FindObjectOfType<howToManager>().cancel();
        var start = GameObject.Find("Canvas/popUp/StartWait/back/start").GetComponent<Button>();
        Assert.True(Host.RunUntil(() => start.interactable, 60 * 11), Output.ToString());

        Find<startWait>("Canvas/popUp/StartWait").startButton();
        var board = Find<GameBlackBoard>("Common/BlackBoard");
        Assert.True(Host.RunUntil(() => !board.cantSelectBall, 60 * 10), Output.ToString());
        board.gameScore = 175000; // what the player's chains scored
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Special13") == 1, 60 * 90), Output.ToString());

        Assert.Equal(1, PlayerPrefs.GetInt("howToPlay"));
        Assert.True(GameObject.Find("Canvas/TimeUpPanel/catClear").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("clearStageNumber"));
        Assert.False(GameObject.Find("Canvas/stageClear/clear/NEXT").GetComponent<Button>().interactable); // no stage after 48
    }
}
