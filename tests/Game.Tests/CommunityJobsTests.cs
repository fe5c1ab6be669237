using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using B = PopupDefine.POPUP_BUTTON;
using K = CommunicateDefine.ACTION_KIND;

/// <summary>
/// The fishing game's community jobs (friends, guts, mail, review, invite), rankings and Home's debug
/// buttons, driven through the scenes' own handlers as the player taps them, the server stand-in answering.
/// </summary>
public class CommunityJobsTests : GameTest
{
    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    readonly CommunicateIF comm;
    readonly ServerDataShareData share;
    readonly Caller caller;

    public CommunityJobsTests()
    {
        ServerFixture.Start();
        Scenes.Install("fishing");
        Host.Frame();
        Prefabs();
        comm = GameObject.Find("Common/Network").GetComponent<CommunicateIF>();
        share = GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
        caller = new GameObject("Caller").AddComponent<Caller>();
        UnityEngine.Object.DontDestroyOnLoad(caller.gameObject);
    }

    // ------------------------------------------------------------ the host's part

    /// <summary>The object at path under parent (made where missing), with these components (where missing).</summary>
    static GameObject Under(GameObject parent, string path, params Type[] components)
    {
        var t = parent.transform;
        foreach (var name in path.Split('/'))
        {
            var c = t.Find(name);
            if (c == null) { c = new GameObject(name).transform; c.SetParent(t, false); }
            t = c;
        }
        foreach (var c in components) if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    static void Prefab(string path, Type[] root, params (string path, Type type)[] parts)
    {
        var g = new GameObject(path.Split('/').Last(), root);
        foreach (var p in parts) Under(g, p.path, p.type);
        Host.RegisterPrefab(path, g);
    }

    /// <summary>The popup frames and buttons, list rows and special popups these jobs open.</summary>
    static void Prefabs()
    {
        foreach (var size in new[] { "Small", "Middle", "Big" })
            Prefab("Common/Popup/Frame/Popup_" + size, new[] { typeof(Popup) }, ("Board/PopupText", typeof(Text)),
                ("Board/ButtonPosition/Position1", typeof(RectTransform)), ("Board/ButtonPosition/Position2", typeof(RectTransform)),
                ("Board/ButtonPosition/Position3", typeof(RectTransform)), ("Board/ButtonPosition/Position4", typeof(RectTransform)),
                ("Board/ButtonPosition/Position5", typeof(RectTransform)));
        foreach (var name in new[] { "Button", "BlueButton" })
            Prefab("Common/Popup/Button/" + name, new[] { typeof(PopupButton) }, ("Text", typeof(Text)));
        foreach (var row in new[] { "FriendListBase", "FriendRequestListBase", "FriendApprovalListBase" })
            Prefab("Scenes/Community/Friend/" + row, new[] { typeof(FriendListSet) }, ("txtName", typeof(Text)),
                ("CharaIcon", typeof(Image)), ("CharaIcon", typeof(Button)), ("GutsButton", typeof(Button)));
        Prefab("Scenes/Community/Mail/MailBase", new[] { typeof(MailListSet) }, ("Title", typeof(Text)), ("Mail", typeof(Text)),
            ("ReceivedDate", typeof(Text)), ("PlusBonusText", typeof(Text)));
        Prefab("Scenes/Ranking/NationalRankingBase", new[] { typeof(SetRankingList) }, ("txtName", typeof(Text)),
            ("RankBase/txtRank", typeof(Text)), ("AreaBack/txtArea", typeof(Text)), ("txtScore", typeof(Text)),
            ("CharaIcon", typeof(Image)), ("CharaIcon", typeof(Button)));
        Prefab("Common/Other/FriendDetail", new[] { typeof(SpecialPopup), typeof(FriendDetailPopup) },
            new[] { "NameText", "ScoreText", "LvText", "AreaText", "EquipText", "ShogoText", "IntroduceText" }
                .Select(t => ("Board/StatusText/" + t, typeof(Text)))
                .Append(("Board/CharaIcon", typeof(Image))).Append(("Board/DeleteFriendButton", typeof(Button))).ToArray());
        Prefab("Scenes/Community/Friend/SpecialPopup_SearchFriend", new[] { typeof(SpecialPopup), typeof(SearchFriendPopup) },
            ("Board/Text_YourID2", typeof(Text)), ("Board/Input_Search/Text_Hide", typeof(Text)),
            ("Board/Input_Search/Text_Disp", typeof(Text)), ("Board/Text_Coution", typeof(Text)));
    }

    /// <summary>What CommunityScene and RankingScene look up that the start's scenes do not make yet.</summary>
    static void Missing(string scene, GameObject canvas)
    {
        if (scene == "Community")
            foreach (var screen in new[] { "List", "Request", "Approval", "Mail" })
                Under(Under(canvas, screen + "/ScrollView", typeof(MakeListData), typeof(ListManager), typeof(EachListManager)), "Content");
        if (scene != "Ranking") return;
        foreach (var button in new[] { "Target/btnFriend", "Target/btnNational", "Target/btnUser", "Term/btnMonthly", "Term/btnWeekly" })
            Under(canvas, "pageTop/" + button, typeof(Button));
        Under(canvas, "pageTop/LeftTime/txtTime", typeof(Text));
        Under(Under(canvas, "pageNational/ScrollView", typeof(EachListManager)), "Content");
    }

    /// <summary>Loads the scene as the start builds it and runs its Start.</summary>
    void Open(string scene)
    {
        var build = Host.SceneLoader;
        Host.SceneLoader = name => { build(name); Missing(name, GameObject.Find("Canvas")); };
        SceneManager.LoadScene(scene);
        Host.Frames(2);
    }

    bool Send(K kind)
    {
        caller.result = null;
        comm.StartCommunicateServer(kind, caller.gameObject);
        Assert.True(Host.RunUntil(() => caller.result != null, 600), kind + ": no CommCallBack");
        return caller.result.Value;
    }

    string NewUser(string name)
    {
        comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = name, user_area = 12, user_invitation_id = "0", user_chara_gender = 1 });
        Assert.True(Send(K.ADD_USER_DATA));
        return comm.getSAddUserData().retData.user_id;
    }

    void Request(string from, string to, bool permit = false)
    {
        comm.setSFriendDataArgs(new SFriendDataArgs { user_1_id = from, user_2_id = to });
        Assert.True(Send(K.REQUEST_FRIEND));
        if (!permit) return;
        comm.setSApprovalFriendDataArgs(new SFriendDataArgs { user_1_id = from, user_2_id = to });
        Assert.True(Send(K.PERMIT_FRIEND));
    }

    /// <summary>The logged-in state Title leaves behind (TitleScene.CommCallBack).</summary>
    SGetUserDataTable LogIn(string id)
    {
        PlayerPrefs.SetString("Setting_UserId", id);
        comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = id });
        Assert.True(Send(K.GET_USER_DATA));
        var data = comm.getSGetUserData().retData;
        share.playerData = data.user_info;
        share.friendList = data.friendList;
        share.requestList = data.requestFriendList;
        share.approvalList = data.approvalFriendList;
        share.mailList = data.mailList;
        share.itemPossessionList = data.itemPossessionList;
        return data;
    }

    // ------------------------------------------------------------ the player's part

    static GameObject Camera => GameObject.Find("Main Camera");

    /// <summary>What a Button's onClick does: the handler on "Main Camera" by name.</summary>
    void Tap(string method)
    {
        Camera.SendMessage(method);
        Host.Frames(2);
    }

    /// <summary>Waits for the popup, then taps its button of that kind.</summary>
    void Answer(B button)
    {
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Popup>().Length > 0, 120), Output.ToString());
        Host.Frames(20);
        UnityEngine.Object.FindObjectsOfType<PopupButton>().Single(b => b.popupButton == button).TapButton();
    }

    /// <summary>Waits for the special popup with T, through its opening.</summary>
    T SpecialPopup<T>() where T : Component
    {
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<T>().Length > 0, 120), Output.ToString());
        Host.Frames(20);
        return UnityEngine.Object.FindObjectsOfType<T>().Single();
    }

    static T[] Rows<T>(string content) where T : Component => GameObject.Find(content).GetComponentsInChildren<T>();

    static string TextOf(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    bool Sent(K kind) => Output.ToString().Contains("actionkind = " + kind + Environment.NewLine);

    bool Until(Func<bool> condition) => Host.RunUntil(condition, 600);

    // ------------------------------------------------------------ jobs

    [Fact]
    public void F17_FriendRequestsAreAcceptedDeniedAndCancelledAndAFriendsDetailOpensFromTheList()
    {
        string a = NewUser("A"), b = NewUser("B"), c = NewUser("C"), d = NewUser("D");
        Request(a, b);
        Request(d, b);
        Request(b, c);
        LogIn(b);
        Open("Community");

        Tap("TapChangeApproval");
        const string approval = "Canvas/Approval/ScrollView/Content";
        Assert.Equal(new[] { "A", "D" }, Rows<FriendListSet>(approval).Select(r => TextOf(r, "txtName")));
        Rows<FriendListSet>(approval)[0].TapApprovalButton();
        Answer(B.YES);
        Assert.True(Until(() => share.friendList.Count == 1), Output.ToString());
        Assert.Equal(a, share.friendList[0].user_id);
        Assert.Equal(new[] { "D" }, Rows<FriendListSet>(approval).Select(r => TextOf(r, "txtName")));

        Rows<FriendListSet>(approval)[0].TapDeniedButton();
        Answer(B.YES);
        Assert.True(Until(() => share.approvalList.Count == 0));
        Assert.Empty(Rows<FriendListSet>(approval));

        Tap("TapChangeRequest");
        Rows<FriendListSet>("Canvas/Request/ScrollView/Content").Single().TapCancelButton();
        Answer(B.YES);
        Assert.True(Until(() => share.requestList.Count == 0));

        Tap("TapList");
        Rows<FriendListSet>("Canvas/List/ScrollView/Content").Single().TapCharaIcon();
        var detail = SpecialPopup<FriendDetailPopup>();
        Assert.Equal(("A", "1"), (TextOf(detail, "Board/StatusText/NameText"), TextOf(detail, "Board/StatusText/LvText")));
        detail.TapCloseButton();
        Assert.True(Until(() => detail == null));

        // Everyone's side as the server keeps it.
        Assert.Equal(b, LogIn(a).friendList.Single().user_id);
        Assert.Empty(LogIn(d).requestFriendList);
        Assert.Empty(LogIn(c).approvalFriendList);
    }

    [Fact]
    public void F18_SearchRejectsTheOwnIdAndSendsANineDigitOneButNoRequestFollows()
    {
        string a = NewUser("A"), b = NewUser("B");
        LogIn(b);
        Open("Community");

        Tap("TapChangeSearch");
        var search = SpecialPopup<SearchFriendPopup>();
        Assert.Equal(b, TextOf(search, "Board/Text_YourID2"));
        var input = search.transform.Find("Board/Input_Search/Text_Hide").GetComponent<Text>();
        input.text = b;
        search.TapSearchBtn();
        Assert.Equal("※自分のIDを検索することはできません", TextOf(search, "Board/Text_Coution"));
        input.text = "12345";
        search.EndEditText();
        Assert.Equal(("", "※9桁の数字を入力してください"), (input.text, TextOf(search, "Board/Text_Coution")));

        input.text = a;
        search.EndEditText();
        Assert.Equal(long.Parse(a).ToString("N0", System.Globalization.CultureInfo.InvariantCulture), TextOf(search, "Board/Input_Search/Text_Disp"));
        search.TapSearchBtn();
        Assert.True(Until(() => Sent(K.SEARCH_FRIEND) && comm.getSFriendData() != null), Output.ToString());
        Host.Frames(60);
        Assert.Equal(a, comm.getSFriendData().retData.friend_list.Single().user_id);

        // The result goes nowhere: no result popup, and REQUEST_FRIEND is never sent (unfinished).
        Assert.Empty(share.requestList);
        Assert.False(Sent(K.REQUEST_FRIEND));
        Assert.Empty(LogIn(a).approvalFriendList);
    }

    [Fact]
    public void F19_GutsSentToAFriendLockTheirButtonAndArriveAsMail()
    {
        string a = NewUser("A"), b = NewUser("B");
        Request(a, b, permit: true);
        LogIn(b);
        Open("Community");

        Tap("TapList");
        const string list = "Canvas/List/ScrollView/Content";
        var row = Rows<FriendListSet>(list).Single();
        Assert.True(row.transform.Find("GutsButton").GetComponent<Button>().interactable);
        row.TapGutsButton();
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetString("Community_PresentGuts_" + a) != ""), Output.ToString());
        Assert.False(row.transform.Find("GutsButton").GetComponent<Button>().interactable);

        // A rebuilt list keeps the button locked from the stored send time.
        Tap("TapList");
        Assert.False(Rows<FriendListSet>(list).Single().transform.Find("GutsButton").GetComponent<Button>().interactable);
        Host.Frames(60);
        Assert.Equal(b, LogIn(a).mailList.Single().sender_user_id);
    }

    [Fact]
    public void F20_MailGutsAreReceivedOneAndThenAll()
    {
        string a = NewUser("A"), b = NewUser("B");
        for (int i = 0; i < 3; i++)
        {
            comm.setSSendGutsDataArgs(new SSendGutsDataArgs { user_id = a, sender_user_id = b });
            Assert.True(Send(K.SEND_MAIL_GUTS));
        }
        LogIn(a);
        Open("Community");

        Tap("TapChangeMail");
        const string mail = "Canvas/Mail/ScrollView/Content";
        var button = GameObject.Find("Canvas/Mail/Button").GetComponent<Button>();
        Assert.Equal(3, Rows<MailListSet>(mail).Length);
        Assert.True(button.interactable);
        Rows<MailListSet>(mail)[0].TapCheckButton();
        Answer(B.YES);
        Assert.True(Until(() => share.playerData.user_guts == 6), Output.ToString());
        Assert.Equal(2, share.mailList.Count);
        Host.Frames(2);
        Assert.Equal(2, Rows<MailListSet>(mail).Length);

        Host.Frames(60);
        Tap("TapMailAllCheckButton");
        Answer(B.YES);
        Assert.True(Until(() => share.playerData.user_guts == 8), Output.ToString());
        Host.Frames(2);
        Assert.Empty(share.mailList);
        Assert.Empty(Rows<MailListSet>(mail));
        Assert.False(button.interactable);
    }

    [Fact]
    public void F21_TheReviewRewardIsClaimedOnceThenTheStoreOnlyOpens()
    {
        LogIn(NewUser("A"));
        share.playerData.user_possess_cp = 0;
        Open("Community");

        Tap("TapReview");
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetInt("Community_Review") == 1), Output.ToString());
        Assert.Equal((30000, 50), (share.playerData.user_possess_cp, share.playerData.user_present_gold));
        Assert.Contains("OpenURL: https://www.google.co.jp", Output.ToString());

        Host.Frames(60);
        Tap("TapReview");
        Answer(B.YES);
        Host.Frames(60);
        Assert.Equal(2, Regex.Matches(Output.ToString(), "OpenURL: https://www.google.co.jp").Count);
        Assert.Single(Regex.Matches(Output.ToString(), "actionkind = FIRST_REVIEW"));
    }

    [Fact]
    public void F22_InviteAndInquiryOpenLineAndTheMailApp()
    {
        Open("Community");
        Tap("TapInviteLineButton");
        Tap("TapInviteMailButton");
        Tap("TapInquiry");
        var urls = Output.ToString().Split(Environment.NewLine).Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9)).ToArray();
        Assert.Equal(3, urls.Length);
        Assert.StartsWith("http://line.naver.jp/R/msg/text/?", urls[0]);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.app&hl=ja",
            Uri.UnescapeDataString(urls[0].Substring(33).Replace('+', ' ')));
        Assert.StartsWith("mailto:?subject=" + Uri.EscapeDataString("無料アプリ『がっ釣り』で遊ぼう!") + "&body=", urls[1]);
        Assert.Contains(Uri.EscapeDataString("https://itunes.apple.com/jp/app/example-app/id000000000"), urls[1]);
        Assert.StartsWith("mailto:abc@sample.cooooom?subject=", urls[2]);
        Assert.Contains("StandIn", Uri.UnescapeDataString(urls[2]));
    }

    [Fact]
    public void F23_RankingsFollowTheChosenTargetAndTermAndOpenAPlayersDetail()
    {
        string low = NewUser("low"), high = NewUser("high");
        foreach (var (id, score) in new[] { (low, 100), (high, 900000000) })
        {
            comm.setSGetEndGameDataArgs(new SGetEndGameDataArgs
            {
                user_id = id, chara_id = 1, chara_level = 2, chara_exp = 40, get_score = score, get_cp = 300,
                user_chain = 7, user_combo = 3, fish_del_info = "1-3", rare_delete_flag = -1
            });
            Assert.True(Send(K.GAME_END));
        }
        Request(low, high, permit: true);
        LogIn(low);
        Open("Ranking");

        const string list = "Canvas/pageNational/ScrollView/Content";
        Assert.True(Until(() => Rows<SetRankingList>(list).Length > 0), Output.ToString());
        Assert.True(Sent(K.GET_MNRANKING));
        var first = Rows<SetRankingList>(list)[0];
        Assert.Equal(("high", "1", "900,000,000"), (TextOf(first, "txtName"), TextOf(first, "RankBase/txtRank"), TextOf(first, "txtScore")));
        Assert.Matches(@"^(あと[1-6]日|\d\d:\d\d:\d\d)$", GameObject.Find("Canvas/pageTop/LeftTime/txtTime").GetComponent<Text>().text);

        // Each target and term sends its own request.
        foreach (var (tap, kind) in new[] { ("TapWeeklyButton", K.GET_WNRANKING), ("TapUserButton", K.GET_WURANKING),
            ("TapTermButton", K.GET_MURANKING), ("TapFriendButton", K.GET_MFRANKING), ("TapWeeklyButton", K.GET_WFRANKING) })
        {
            Tap(tap);
            Assert.True(Until(() => Sent(kind)), tap + " -> " + kind);
            Host.Frames(120);
        }
        Assert.Equal(new[] { "high", "low" }, Rows<SetRankingList>(list).Select(r => TextOf(r, "txtName")));
        Assert.False(GameObject.Find("Canvas/pageTop/Target/btnFriend").GetComponent<Button>().interactable);

        Rows<SetRankingList>(list)[1].TapCharaIcon();
        Assert.Equal("low", TextOf(SpecialPopup<FriendDetailPopup>(), "Board/StatusText/NameText"));
    }

    [Fact]
    public void F29_DebugButtonsGetEveryItemOnceSwitchTheSpecialFlagAndDeleteTheId()
    {
        string a = NewUser("A");
        int items = LogIn(a).itemPossessionList.Count;
        Open("Home");
        var button = GameObject.Find("Debug_GetAllDataButton").GetComponent<Button>();
        Assert.True(button.interactable);

        Tap("TapGetAllData");
        Assert.Equal(1, PlayerPrefs.GetInt("Debug_GetAllItem"));
        Assert.True(Until(() => button == null && GameObject.Find("Debug_GetAllDataButton") != null), Output.ToString());
        Host.Frames(2);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.Find("Debug_GetAllDataButton").GetComponent<Button>().interactable);
        Assert.Equal(items + 7, share.itemPossessionList.Count);
        Assert.Equal(2, share.charaPossessionList.Count);

        var board = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>();
        Tap("TapSpecialOn");
        Assert.True(board.debugSpecialFlg);
        Tap("TapSpecialOff");
        Assert.False(board.debugSpecialFlg);

        Tap("TapDeleteID");
        Answer(B.YES);
        Assert.True(Until(() => PlayerPrefs.GetString("Setting_UserId") == ""));
        Host.Frames(30);
        Answer(B.OK);
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Title"), Output.ToString());
        Assert.True(Host.QuitRequested);
    }
}
