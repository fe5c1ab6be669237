/*
 * Plays whole escape stages in the scenes that EscapeHarness.Open builds. Each test first
 * registers only the room prefabs it needs. The stages are a key dragged onto a door, a quiz
 * answered right, the ball-play game scored past its target, a hint bought with a rewarded ad, the
 * menu's give-up and replay, and an interstitial on leaving. Results are read back from
 * PlayerPrefs, the recorded senceManager actions and the output log, and Host.RunUntil caps each
 * wait at a frame count.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static EscapeHarness;

/// <summary>
/// The escape game in a stage: a room solved with an item, a quiz
/// special, the ball-play special in the "Game" scene, a hint after a rewarded ad, the in-stage menu,
/// interstitials. The start builds the scenes; a test adds only its room prefabs.
/// </summary>
public class EscapeStageJobsTests : GameTest
{
    /// <summary>
    /// Item sprites here carry only a name, which is what the room and item checks compare.
    /// </summary>
    static Sprite Item(string name) => new Sprite { name = name };

    [Fact]
    public void RoomSolvedWithTheKeyDraggedOntoTheDoorSavesTheClear()
    {
        var room = Make("stage7", null);
        var key = Make("key", room.transform, typeof(Image));
        key.GetComponent<Image>().sprite = Item("kagi");
        Toucher("+TouchEvent", key.transform, toutchObjecter.TouchEvent.getItem);
        var door = Make("door", room.transform).AddComponent<itemDropIcon>();
        door.actionName = "open";
        // The door's slot child has the key sprite's name, kagi. Its SEcontroller is disabled, so
        // Unity calls neither its Start nor its Update while the test runs.
        var slot = Make("kagi", door.transform, typeof(Image), typeof(SEcontroller));
        slot.GetComponent<Image>().sprite = Item("UIMask");
        slot.GetComponent<SEcontroller>().enabled = false;
        // The exit clears the stage only after the drop below has recorded the open action.
        Toucher("exit", room.transform, toutchObjecter.TouchEvent.stageClear, "open");
        Host.RegisterPrefab("Stage/stage7", room);
        Open("stage1", 7);

        GameObject.Find("key/+TouchEvent").GetComponent<toutchObjecter>().objectDisplay();
        var item1 = Find<itemIcon>("Item1");
        Assert.Equal("kagi", item1.GetComponent<Image>().sprite.name);
        // One PointerEventData serves the whole drag, so OnDrop sees item1 as the object being
        // dragged.
        var drag = new PointerEventData { pointerDrag = item1.gameObject };
        item1.OnBeginDrag(drag);
        Find<itemDropIcon>("door").OnDrop(drag);
        item1.OnEndDrag(drag);
        // After a matching drop the slot's sprite is cleared, so the key is used up.
        Assert.Null(item1.GetComponent<Image>().sprite);
        Assert.Contains("Action open", senceManager.Actions);

        Find<toutchObjecter>("exit").objectDisplay();
        // The clear is saved after its animation; 60 * 5 is five seconds at 60 frames, and the
        // output is shown if the wait fails.
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("clearStageNumber") == 1, 60 * 5), Output.ToString());
        // Stage 7 maps to bit 7 - 5 = 2, which is the value 4.
        Assert.Equal(1 << 2, PlayerPrefs.GetInt("stageClear"));
        Assert.Equal(1, PlayerPrefs.GetInt("howToPlay"));
        Assert.Equal(1f, Find<senceManager>("EventSystem").ClearWindow.transform.Find("clear").GetComponent<Animator>().speed);
    }

    [Fact]
    public void HintBoughtWithARewardedAdShowsInTheHintWindow()
    {
        Open("stage1", 7);
        var stage = Find<senceManager>("EventSystem");
        Assert.True(stage.adLoaded); // AdApplovin loaded a rewarded ad at the scene's start

        stage.openHintPopUp();
        var window = GameObject.Find("HintWindow");
        Assert.NotNull(window);
        // Runs the hint step after the popup has opened; three frames give the window time to hold
        // the stage7_1 clone.
        stage.openHint();
        Host.Frames(3);

        Assert.NotNull(window.transform.Find("stage7_1(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("Special-27")); // no special stage unlocked instead
        Assert.Equal(1, PlayerPrefs.GetInt("adRewardShowCount"));
        Assert.False(Fade.IAPnow);
    }

    [Fact]
    public void MenuGiveUpEndsTheStageAndReplayOffersTheHint()
    {
        Open("stage1", 7);
        var stage = Find<senceManager>("EventSystem");
        // The hint button is absent on a first entry; it should appear only after a give-up
        // followed by a replay, as checked at the end.
        Assert.Null(GameObject.Find("Canvas/hintPopButton"));

        stage.menuButton();
        Host.Frames(40);
        Assert.Equal("ステージ２", Find<Text>("Canvas/MenuWindow/stageTitle").text);
        Assert.NotNull(GameObject.Find("Canvas/Effects/black"));

        stage.endStage();
        var over = stage.GameOverWindow.transform.Find("over").GetComponent<Animator>();
        Assert.True(Host.RunUntil(() => over.speed == 5 && !stage.MenuWindow.activeSelf, 120), Output.ToString());
        Assert.NotNull(GameObject.Find("Canvas/Effects/noTouch"));
        Assert.True(Fade.gameoverPopHint);

        stage.replay();
        // Unity's == makes stage null once the reloaded scene has destroyed the old senceManager,
        // so this waits for both the reload and its fade.
        Assert.True(Host.RunUntil(() => stage == null && !Fade.fadeNow(), 300));
        Assert.Equal("stage1", Active);
        Assert.Equal(7, Fade.stageNumber);
        Assert.NotNull(GameObject.Find("Canvas/hintPopButton"));
    }

    [Fact]
    public void LeavingAStageAfterEnoughPlaysShowsAnInterstitial()
    {
        PlayerPrefs.SetInt("playCount", 7); // entering makes 8; stage 12 shows one every 5 to 7 plays
        Open("stage1", 12);

        Find<senceManager>("EventSystem").select();
        Assert.True(Host.RunUntil(() => Active == "stageSelect" && !Fade.fadeNow(), 300));

        Assert.Equal(1, PlayerPrefs.GetInt("adInterShowCount"));
        // The play count restarts from zero once the interstitial has shown.
        Assert.Equal(0, PlayerPrefs.GetInt("playCount"));
        Assert.False(Fade.IAPnow); // shown and closed
    }

    /// <summary>A quiz question prefab (makeAnswer: four buttons, the right answer and three wrong ones).</summary>
    static GameObject Question(string name)
    {
        var q = Make(name, null, typeof(Animator));
        q.SetActive(false); // filled in first, as a prefab is
        var answer = q.AddComponent<makeAnswer>();
        answer.CorrectText = name + " right";
        answer.MissingText = new[] { "a", "b", "c" };
        // Four Text buttons, one of which receives CorrectText; the quiz test finds the right one
        // by its text, not by a fixed index.
        answer.AnswerTextObj = Enumerable.Range(0, 4).Select(i => Make("Button" + i, q.transform, typeof(Image), typeof(Text)).GetComponent<Text>()).ToArray();
        answer.CorrectTextObje = Make("correctText", q.transform);
        // The right and wrong marks share one object.
        answer.CorrectObj = answer.MissingObj = Make("mark", q.transform);
        foreach (var se in new[] { "CorrectSE", "MissingSE" }) Make(se, q.transform).AddComponent<SEcontroller>().enabled = false;
        Host.RegisterPrefab("test/" + name, q);
        // Activating after the fields are set means Awake runs with every field above already
        // filled in, as it would for a prefab instance.
        q.SetActive(true);
        return q;
    }

    [Fact]
    public void QuizStageAnsweredRightClearsTheSpecial()
    {
        var room = Make("stage36", null);
        var quiz = Make("quizSystem", room.transform).AddComponent<quizSystem>();
        quiz.quizObj = new[] { Question("q0"), Question("q1") };
        // Two right answers are needed, one per question.
        quiz.CorrectCount = 2;
        quiz.questionBoard = Make("board", room.transform, typeof(Animator));
        Make("text", quiz.questionBoard.transform, typeof(Text));
        Toucher("food", room.transform, toutchObjecter.TouchEvent.stageClear, "clear");
        Host.RegisterPrefab("Stage/stage36", room);
        Open("stage1", 36);
        Assert.NotNull(GameObject.Find("SpecialHowToPlay1(Clone)")); // the first quiz explains itself

        Find<quizSystem>("quizSystem").startQuiz();
        for (int n = 1; n <= 2; n++)
        {
            // The board shows the question number as a full-width digit: '０' + 1 gives '１' for the
            // first question.
            Assert.Equal("問題\n" + (char)('０' + n), Find<Text>("board/text").text);
            // Single fails unless exactly one question still hides its correctText, so each
            // answered question must leave it shown.
            var q = UnityEngine.Object.FindObjectsOfType<makeAnswer>().Single(a => !a.CorrectTextObje.activeSelf); // the one not answered yet
            int right = Array.FindIndex(q.AnswerTextObj, t => t.text == q.CorrectText);
            q.onButtonAnswer(right);
            // Four seconds at 60 frames let the answer play out before the next question.
            Host.Frames(60 * 4);
        }
        Assert.Contains("Action clear", senceManager.Actions);

        Find<toutchObjecter>("food").objectDisplay();
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Special1") == 1, 60 * 3), Output.ToString());
        // Stage 36 clears Special1 and leaves the normal clear mask untouched.
        Assert.Equal(0, PlayerPrefs.GetInt("stageClear"));
    }

    [Fact]
    public void LastBallPlayStageAboveTheTargetClearsTheSpecial()
    {
        Open("Game", 48);
        Assert.Contains("BannerView.Hide", Output.ToString()); // no banner over the board
        UnityEngine.Object.FindObjectOfType<howToManager>().cancel();
        var start = GameObject.Find("Canvas/popUp/StartWait/back/start").GetComponent<Button>();
        // Cancelling the how-to-play starts StartWait, and its start button should become tappable
        // within eleven seconds.
        Assert.True(Host.RunUntil(() => start.interactable, 60 * 11), Output.ToString());

        Find<startWait>("Canvas/popUp/StartWait").startButton();
        var board = Find<GameBlackBoard>("Common/BlackBoard");
        Assert.True(Host.RunUntil(() => !board.cantSelectBall, 60 * 10), Output.ToString());
        // The score goes straight onto the board instead of being earned by chains; the 90-second
        // wait covers the time running out and the clear being saved.
        board.gameScore = 175000; // what the player's chains scored
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Special13") == 1, 60 * 90), Output.ToString());

        Assert.Equal(1, PlayerPrefs.GetInt("howToPlay"));
        Assert.True(GameObject.Find("Canvas/TimeUpPanel/catClear").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("clearStageNumber"));
        Assert.False(GameObject.Find("Canvas/stageClear/clear/NEXT").GetComponent<Button>().interactable); // no stage after 48
    }
}
