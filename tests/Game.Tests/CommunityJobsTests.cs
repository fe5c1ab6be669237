/*
 * Each community job is driven the way a player would drive it, and every step goes through the
 * scene's own handlers. Users and their links are seeded on the server first, with Request or
 * Send. Then SignIn and Open load the scene, and Tap or a row's method fires a handler, while
 * Answer closes the popup that handler raises. The checks read four places: the shared data the
 * scene fills (Shared), the rows under a scroll view's Content, PlayerPrefs, and the Output log.
 * Each request's "actionkind" line and each "OpenURL:" line lands in that log.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using B = PopupDefine.POPUP_BUTTON;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The fishing game's community jobs (friends, guts, mail, review, invite), rankings and Home's debug
/// buttons, driven through the scenes' own handlers as the player taps them, the server stand-in answering.
/// </summary>
public class CommunityJobsTests : FishingHarness
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every test: the
    /// harness's Start, then the FirstAccess_ flag for Community and Ranking set to 1.
    /// </summary>
    public CommunityJobsTests()
    {
        // Start comes from the harness; every test in this class relies on it having run before
        // any other call.
        Start();
        foreach (var scene in new[] { "Community", "Ranking" }) PlayerPrefs.SetInt("FirstAccess_" + scene, 1);
    }

    /// <summary>
    /// Asks the server directly, without any scene, for a friend request from `from` to `to`. Both
    /// ids must already exist through NewUser, and each Send must return true.
    /// </summary>
    void Request(string from, string to, bool permit = false)
    {
        // The request's arguments are set on Comm before Send, which reads them for
        // REQUEST_FRIEND.
        Comm.setSFriendDataArgs(new SFriendDataArgs { user_1_id = from, user_2_id = to });
        Assert.True(Send(K.REQUEST_FRIEND));
        // Without permit, the request is left pending, so it shows in `to`'s approval list and in
        // `from`'s request list.
        if (!permit) return;
        // PERMIT_FRIEND takes the same from/to pair as the request, which makes the two users
        // friends on the server.
        Comm.setSApprovalFriendDataArgs(new SFriendDataArgs { user_1_id = from, user_2_id = to });
        Assert.True(Send(K.PERMIT_FRIEND));
    }

    // ------------------------------------------------------------ the player's part

    /// <summary>What a Button's onClick does: the handler on "Main Camera" by name.</summary>
    void Tap(string method)
    {
        // SendMessage calls the handler with that name on the camera, as a button's onClick would.
        // The two frames let work the handler starts on later frames run before the test looks.
        Camera.SendMessage(method);
        Host.Frames(2);
    }

    /// <summary>
    /// Returns every T under the Content object at that path. Tests index these rows as the list's
    /// order on screen, so row 0 is the first row shown.
    /// </summary>
    static T[] Rows<T>(string content) where T : Component => GameObject.Find(content).GetComponentsInChildren<T>();

    /// <summary>
    /// The trailing newline makes the whole kind name match, so a kind whose name begins another
    /// kind's name is not counted.
    /// </summary>
    bool Sent(K kind) => Output.ToString().Contains("actionkind = " + kind + Environment.NewLine);

    /// <summary>
    /// Runs frames until the condition holds, giving up after 600; the result tells which.
    /// </summary>
    bool Until(Func<bool> condition) => Host.RunUntil(condition, 600);

    // ------------------------------------------------------------ friends, mail, review, invite, rankings, debug buttons

    [Fact]
    public void FriendRequestsAreAcceptedDeniedAndCancelledAndAFriendIsRemovedFromTheirDetail()
    {
        // A and D ask B, and B asks C, so B starts with two to approve and one pending request of
        // its own.
        string a = NewUser("A"), b = NewUser("B"), c = NewUser("C"), d = NewUser("D");
        Request(a, b);
        Request(d, b);
        Request(b, c);
        SignIn(b);
        Open("Community");

        Tap("TapChangeApproval");
        const string approval = "Canvas/Approval/ScrollView/Content";
        // The approval rows list the requesters in the order A, D, so row 0 is A.
        Assert.Equal(new[] { "A", "D" }, Rows<FriendListSet>(approval).Select(r => TextOf(r, "txtName")));
        // Approving row 0 (A) with YES must leave A as B's only friend and D as the only row still
        // waiting.
        Rows<FriendListSet>(approval)[0].TapApprovalButton();
        Answer(B.YES);
        Assert.True(Until(() => Shared.friendList.Count == 1), Output.ToString());
        Assert.Equal(a, Shared.friendList[0].user_id);
        Assert.Equal(new[] { "D" }, Rows<FriendListSet>(approval).Select(r => TextOf(r, "txtName")));

        // Denying D empties the approval list both in the shared data and on screen.
        Rows<FriendListSet>(approval)[0].TapDeniedButton();
        Answer(B.YES);
        Assert.True(Until(() => Shared.approvalList.Count == 0));
        Assert.Empty(Rows<FriendListSet>(approval));

        Tap("TapChangeRequest");
        // B's own request to C is the one row under Request; cancelling it empties requestList.
        Rows<FriendListSet>("Canvas/Request/ScrollView/Content").Single().TapCancelButton();
        Answer(B.YES);
        Assert.True(Until(() => Shared.requestList.Count == 0));

        Tap("TapList");
        // Tapping the friend's icon opens the detail popup, which shows A at level 1.
        Rows<FriendListSet>("Canvas/List/ScrollView/Content").Single().TapCharaIcon();
        var detail = Shown<FriendDetailPopup>();
        Assert.Equal(("A", "1"), (TextOf(detail, "Board/StatusText/NameText"), TextOf(detail, "Board/StatusText/LvText")));
        // The delete is asked for from inside the detail popup, and YES confirms it.
        detail.TapFriendButton("TapDeleteFriend");
        Assert.Equal("この釣り友を削除しますか?", Answer(B.YES));
        Assert.True(Until(() => Shared.friendList.Count == 0), Output.ToString());
        // The popup goes away a frame or more after friendList empties. `detail == null` then uses
        // Unity's == for a destroyed object.
        Host.Frames(2);
        Assert.True(detail == null);
        Assert.Empty(Rows<FriendListSet>("Canvas/List/ScrollView/Content"));

        // Everyone's side as the server keeps it.
        Assert.Empty(SignIn(a).friendList);
        Assert.Empty(SignIn(d).requestFriendList);
        Assert.Empty(SignIn(c).approvalFriendList);
    }

    [Fact]
    public void SearchShowsTheUserFoundAndSendsThemARequest()
    {
        string a = NewUser("A"), b = NewUser("B");
        SignIn(b);
        Open("Community");

        Tap("TapChangeSearch");
        var search = Shown<SearchFriendPopup>();
        // The search popup shows the player's own id, here B's.
        Assert.Equal(b, TextOf(search, "Board/Text_YourID2"));
        var input = search.transform.Find("Board/Input_Search/Text_Hide").GetComponent<Text>();
        // Searching for one's own id is refused with a caution line and no request goes out.
        input.text = b;
        search.TapSearchBtn();
        Assert.Equal("※自分のIDを検索することはできません", TextOf(search, "Board/Text_Coution"));
        // A five-digit id is cleared from the input when editing ends, and the caution asks for
        // nine digits.
        input.text = "12345";
        search.EndEditText();
        Assert.Equal(("", "※9桁の数字を入力してください"), (input.text, TextOf(search, "Board/Text_Coution")));

        // An id of no one: the player is told so, and OK goes back to the search.
        input.text = "000000000";
        search.TapSearchBtn();
        Assert.Equal("該当するユーザーが見つかりませんでした。", Answer(B.OK));
        search = Shown<SearchFriendPopup>();
        input = search.transform.Find("Board/Input_Search/Text_Hide").GetComponent<Text>();
        input.text = a;
        search.EndEditText();
        // Once editing ends, the display field shows the id grouped in threes, e.g. 123456789
        // becomes "123,456,789".
        Assert.Equal(long.Parse(a).ToString("N0", System.Globalization.CultureInfo.InvariantCulture), TextOf(search, "Board/Input_Search/Text_Disp"));
        search.TapSearchBtn();
        var result = Shown<FriendDetailPopup>();
        Assert.Equal("A", TextOf(result, "Board/StatusText/NameText"));
        // The request is sent from the found user's detail popup. B's request tab then lists A.
        result.TapFriendButton("TapRequestFriend");
        Assert.True(Until(() => Shared.requestList.Count == 1), Output.ToString());
        Host.Frames(2);
        Assert.Equal(new[] { "A" }, Rows<FriendListSet>("Canvas/Request/ScrollView/Content").Select(r => TextOf(r, "txtName")));

        // A sees B's request to approve.
        SignIn(a);
        Open("Community");
        Tap("TapChangeApproval");
        Assert.Equal(new[] { "B" }, Rows<FriendListSet>("Canvas/Approval/ScrollView/Content").Select(r => TextOf(r, "txtName")));
    }

    [Fact]
    public void GutsSentToAFriendLockTheirButtonAndArriveAsMail()
    {
        string a = NewUser("A"), b = NewUser("B");
        // The pair is made friends on the server before B opens the friend list.
        Request(a, b, permit: true);
        SignIn(b);
        Open("Community");

        Tap("TapList");
        const string list = "Canvas/List/ScrollView/Content";
        var row = Rows<FriendListSet>(list).Single();
        Assert.True(row.transform.Find("GutsButton").GetComponent<Button>().interactable);
        // After guts are sent with YES, PlayerPrefs holds a send time under Community_PresentGuts_
        // plus the friend's id, and that row's guts button turns off.
        row.TapGutsButton();
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetString("Community_PresentGuts_" + a) != ""), Output.ToString());
        Assert.False(row.transform.Find("GutsButton").GetComponent<Button>().interactable);

        // A rebuilt list keeps the button locked from the stored send time.
        Tap("TapList");
        Assert.False(Rows<FriendListSet>(list).Single().transform.Find("GutsButton").GetComponent<Button>().interactable);
        // After 60 frames, A's mail holds exactly one item, sent by B.
        Host.Frames(60);
        Assert.Equal(b, SignIn(a).mailList.Single().sender_user_id);
    }

    [Fact]
    public void MailGutsAreReceivedOneAndThenAll()
    {
        string a = NewUser("A"), b = NewUser("B");
        // Three guts mails from B to A are put straight on the server.
        for (int i = 0; i < 3; i++)
        {
            Comm.setSSendGutsDataArgs(new SSendGutsDataArgs { user_id = a, sender_user_id = b });
            Assert.True(Send(K.SEND_MAIL_GUTS));
        }
        SignIn(a);
        Open("Community");

        Tap("TapChangeMail");
        const string mail = "Canvas/Mail/ScrollView/Content";
        var button = GameObject.Find("Canvas/Mail/Button").GetComponent<Button>();
        Assert.Equal(3, Rows<MailListSet>(mail).Length);
        Assert.True(button.interactable);
        // Receiving one mail adds one guts: one takes the total to 6 and the two left take it to
        // 8. Each time the list and its rows shrink to match.
        Rows<MailListSet>(mail)[0].TapCheckButton();
        Answer(B.YES);
        Assert.True(Until(() => Shared.playerData.user_guts == 6), Output.ToString());
        Assert.Equal(2, Shared.mailList.Count);
        Host.Frames(2);
        Assert.Equal(2, Rows<MailListSet>(mail).Length);

        // The wait gives the scene time after the first receipt before the receive-all tap.
        Host.Frames(60);
        Tap("TapMailAllCheckButton");
        Answer(B.YES);
        Assert.True(Until(() => Shared.playerData.user_guts == 8), Output.ToString());
        Host.Frames(2);
        Assert.Empty(Shared.mailList);
        Assert.Empty(Rows<MailListSet>(mail));
        // Once no mail is left, the receive-all button is turned off.
        Assert.False(button.interactable);
    }

    [Fact]
    public void TheReviewRewardIsClaimedOnceThenTheStoreOnlyOpens()
    {
        SignIn(NewUser("A"));
        Open("Community");

        // The first claim through TapReview with YES sets Community_Review to 1, pays the CP and
        // gold asserted next, and opens the store page.
        Tap("TapReview");
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetInt("Community_Review") == 1), Output.ToString());
        Assert.Equal((60000, 50), (Shared.playerData.user_possess_cp, Shared.playerData.user_present_gold));
        Assert.Contains("OpenURL: https://www.google.co.jp", Output.ToString());

        // While the flag is set, a second tap opens the page again but sends no FIRST_REVIEW.
        Host.Frames(60);
        Tap("TapReview");
        Answer(B.YES);
        Host.Frames(60);
        Assert.Equal(2, Regex.Matches(Output.ToString(), "OpenURL: https://www.google.co.jp").Count);
        Assert.Single(Regex.Matches(Output.ToString(), "actionkind = FIRST_REVIEW"));

        // The same user reviewing again from another install (its flag unset) is not paid twice.
        PlayerPrefs.SetInt("Community_Review", 0);
        Host.Frames(60);
        Tap("TapReview");
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetInt("Community_Review") == 1), Output.ToString());
        Assert.Equal(2, Regex.Matches(Output.ToString(), "actionkind = FIRST_REVIEW").Count);
        Assert.Equal(60000, Shared.playerData.user_possess_cp);
    }

    [Fact]
    public void InviteAndInquiryOpenLineAndTheMailApp()
    {
        // Each of the three taps logs one OpenURL line, in tap order.
        Open("Community");
        Tap("TapInviteLineButton");
        Tap("TapInviteMailButton");
        Tap("TapInquiry");
        // Substring(9) drops the "OpenURL: " prefix of each log line.
        var urls = Output.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9)).ToArray();
        Assert.Equal(3, urls.Length);
        Assert.StartsWith("http://line.naver.jp/R/msg/text/?", urls[0]);
        // The message link's text after its 33-character prefix is form-encoded; with '+' turned
        // back into spaces and unescaped, it carries the store link.
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.app&hl=ja",
            Uri.UnescapeDataString(urls[0].Substring(33).Replace('+', ' ')));
        // The invite mail's subject is URL-escaped, so it is compared in escaped form.
        Assert.StartsWith("mailto:?subject=" + Uri.EscapeDataString("無料アプリ『がっ釣り』で遊ぼう!") + "&body=", urls[1]);
        Assert.Contains(Uri.EscapeDataString("https://itunes.apple.com/jp/app/example-app/id000000000"), urls[1]);
        // The inquiry mail goes to a fixed address, and its unescaped text names the platform
        // ("StandIn").
        Assert.StartsWith("mailto:abc@sample.cooooom?subject=", urls[2]);
        Assert.Contains("StandIn", Uri.UnescapeDataString(urls[2]));
    }

    [Fact]
    public void RankingsFollowTheChosenTargetAndTermAndOpenAPlayersDetail()
    {
        string low = NewUser("low"), high = NewUser("high");
        // Two finished rounds put scores of 100 and 900000000 on the server, so "high" ranks
        // first.
        foreach (var (id, score) in new[] { (low, 100), (high, 900000000) })
        {
            Comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs
            {
                user_id = id, chara_id = 1, chara_level = 2, chara_exp = 40, get_score = score, get_cp = 300,
                user_chain = 7, user_combo = 3, fish_del_info = "0-3", rare_delete_flag = -1
            });
            Assert.True(Send(K.GAME_END));
        }
        // The two players are friends, so the friend rankings hold both of them.
        Request(low, high, permit: true);
        SignIn(low);
        Open("Ranking");

        const string list = "Canvas/pageNational/ScrollView/Content";
        // The Ranking scene first asks for the national monthly list (GET_MNRANKING).
        Assert.True(Until(() => Rows<SetRankingList>(list).Length > 0), Output.ToString());
        Assert.True(Sent(K.GET_MNRANKING));
        var first = Rows<SetRankingList>(list)[0];
        // The score is shown comma-grouped: 900000000 becomes "900,000,000".
        Assert.Equal(("high", "1", "900,000,000"), (TextOf(first, "txtName"), TextOf(first, "RankBase/txtRank"), TextOf(first, "txtScore")));
        // The time left reads either a day count from 1 to 6 or a hh:mm:ss clock.
        Assert.Matches(@"^(あと[1-6]日|\d\d:\d\d:\d\d)$", GameObject.Find("Canvas/pageTop/LeftTime/txtTime").GetComponent<Text>().text);

        // Each target and term sends its own request.
        foreach (var (tap, kind) in new[] { ("TapWeeklyButton", K.GET_WNRANKING), ("TapUserButton", K.GET_WURANKING),
            ("TapTermButton", K.GET_MURANKING), ("TapFriendButton", K.GET_MFRANKING), ("TapWeeklyButton", K.GET_WFRANKING) })
        {
            Tap(tap);
            Assert.True(Until(() => Sent(kind)), tap + " -> " + kind);
            // The 120 frames let each answer land before the next tap.
            Host.Frames(120);
        }
        // The friend weekly list holds both friends, higher score first.
        Assert.Equal(new[] { "high", "low" }, Rows<SetRankingList>(list).Select(r => TextOf(r, "txtName")));
        // The target button already chosen (friend) is turned off.
        Assert.False(GameObject.Find("Canvas/pageTop/Target/btnFriend").GetComponent<Button>().interactable);

        // Row 1 is the player's own row, and its icon opens the detail for "low".
        Rows<SetRankingList>(list)[1].TapCharaIcon();
        Assert.Equal("low", TextOf(Shown<FriendDetailPopup>(), "Board/StatusText/NameText"));
    }

    [Fact]
    public void DebugButtonsGetEveryItemOnceSwitchTheSpecialFlagAndDeleteTheId()
    {
        string a = NewUser("A");
        int items = SignIn(a).itemPossessionList.Count;
        Open("Home");
        var button = GameObject.Find("Debug_GetAllDataButton").GetComponent<Button>();
        Assert.True(button.interactable);

        // TapGetAllData sets Debug_GetAllItem to 1 and reloads Home. The old button is then
        // destroyed (== null) while a new one exists.
        Tap("TapGetAllData");
        Assert.Equal(1, PlayerPrefs.GetInt("Debug_GetAllItem"));
        Assert.True(Until(() => button == null && GameObject.Find("Debug_GetAllDataButton") != null), Output.ToString());
        Host.Frames(2);
        Assert.Equal("Home", Active);
        // After the reload the button is off, the player owns 7 more items than before, and 2
        // characters.
        Assert.False(GameObject.Find("Debug_GetAllDataButton").GetComponent<Button>().interactable);
        Assert.Equal(items + 7, Shared.itemPossessionList.Count);
        Assert.Equal(2, Shared.charaPossessionList.Count);

        var board = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>();
        // The special on/off buttons set and clear debugSpecialFlg on the game blackboard.
        Tap("TapSpecialOn");
        Assert.True(board.debugSpecialFlg);
        Tap("TapSpecialOff");
        Assert.False(board.debugSpecialFlg);

        // Once YES clears Setting_UserId, a second popup follows. Its OK loads Title and asks the
        // app to quit.
        Tap("TapDeleteID");
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetString("Setting_UserId") == ""));
        Host.Frames(30);
        Answer(B.OK);
        Assert.True(Until(() => Active == "Title"), Output.ToString());
        Assert.True(Host.QuitRequested);
    }
}
