using System;
using System.Collections;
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
/// The host's part the fishing tests share: the start (Scenes.Install) with the server stand-in,
/// requests the test sends itself (an object receiving CommCallBack, as a scene script does), a
/// player registered and signed in as TitleScene leaves it, the content as a finished download,
/// the masters loaded, scenes opened, and popups waited for and answered as the player taps them.
/// </summary>
public abstract class FishingHarness : GameTest
{
    sealed class Caller : MonoBehaviour
    {
        public bool? result;
        void CommCallBack(bool commResult) => result = commResult;
    }

    protected FishingHarness()
    {
        ServerFixture.Start();
    }

    protected static GameObject Camera => GameObject.Find("Main Camera");
    protected static CommunicateIF Comm => GameObject.Find("Common/Network").GetComponent<CommunicateIF>();
    protected static ServerDataShareData Shared => GameObject.Find("Common/BlackBoard").GetComponent<ServerDataShareData>();
    protected static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    protected static string TextOf(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

    /// <summary>The start: the kept "Common" set, the prefabs and the scene loader; the first scene built.</summary>
    protected static void Start()
    {
        Scenes.Install("fishing");
        Host.Frame();
    }

    /// <summary>The start's kept "Common" set alone, without a scene; extra adds to it before it is switched on.</summary>
    protected static GameObject CommonSet(Action<SceneBuild> extra = null)
    {
        var b = new SceneBuild();
        Scenes.FishingCommon(b);
        extra?.Invoke(b);
        b.Done(true);
        return GameObject.Find("Common");
    }

    /// <summary>Loads the scene as the start builds it and runs its Start; its "Main Camera".</summary>
    protected static GameObject Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frames(2);
        return Camera;
    }

    /// <summary>Runs frames until the scene is loaded and its scene change (the curtain's fade) has ended.</summary>
    protected static bool UntilScene(string scene, int frames = 600) =>
        Host.RunUntil(() => Active == scene && !GameObject.Find("Common/BlackBoard").GetComponent<SceneChangeBlackBoard>().isChanging, frames);

    /// <summary>Sends the request the test makes itself and runs frames until CommCallBack; returns its value.</summary>
    protected static bool Send(K kind)
    {
        var caller = GameObject.Find("Caller")?.GetComponent<Caller>();
        if (caller == null)
        {
            caller = new GameObject("Caller", typeof(Caller)).GetComponent<Caller>();
            UnityEngine.Object.DontDestroyOnLoad(caller.gameObject);
        }
        caller.result = null;
        Comm.StartCommunicateServer(kind, caller.gameObject);
        Assert.True(Host.RunUntil(() => caller.result != null, 600), kind + ": no CommCallBack");
        return caller.result.Value;
    }

    /// <summary>A user on the server (ADD_USER_DATA as Entry sends it), saved as the player's id; returns the id.</summary>
    protected static string NewUser(string name = "釣り人", int gender = 1)
    {
        Comm.setSAddUserDataArgs(new SAddUserDataArgs { user_name = name, user_area = 12, user_invitation_id = "0", user_chara_gender = gender });
        Assert.True(Send(K.ADD_USER_DATA));
        string id = Comm.getSAddUserData().retData.user_id;
        PlayerPrefs.SetString("Setting_UserId", id);
        return id;
    }

    /// <summary>The signed-in state TitleScene leaves: the saved id and the user's data in ServerDataShareData.</summary>
    protected static SGetUserDataTable SignIn(string id)
    {
        PlayerPrefs.SetString("Setting_UserId", id);
        Comm.setSGetUserDataArgs(new SGetUserDataArgs { user_id = id });
        Assert.True(Send(K.GET_USER_DATA));
        var data = Comm.getSGetUserData().retData;
        var share = Shared;
        share.playerData = data.user_info;
        share.friendList = data.friendList;
        share.requestList = data.requestFriendList;
        share.approvalList = data.approvalFriendList;
        share.itemPossessionList = data.itemPossessionList;
        share.charaPossessionList = data.charaPossessionList;
        share.materialList = data.materialList;
        share.mailList = data.mailList;
        share.tblFishing = data.fishingList;
        return data;
    }

    /// <summary>The content as a finished download leaves it in persistentDataPath: the files and the version lists.</summary>
    protected void Downloaded()
    {
        string from = Path.Combine(ServerFixture.ContentDir, "DownloadFile");
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(DataDir, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to, true);
        }
        Directory.CreateDirectory(Path.Combine(DataDir, "UserData"));
        foreach (string list in Directory.GetFiles(Path.Combine(ServerFixture.ContentDir, "DownloadList")))
            File.Copy(list, Path.Combine(DataDir, "UserData", Path.GetFileName(list)), true);
    }

    /// <summary>The downloaded master files read into MasterTable (InitMaster.LoadMaster).</summary>
    protected static void LoadMasters()
    {
        var init = GameObject.Find("Common/Master").GetComponent<InitMaster>();
        Assert.True(RunToEnd(init, init.LoadMaster()) && init.succeededFlg);
    }

    /// <summary>InitGame's sprite loading (LoadSprites, the step StartInitGame runs after the masters), run to its end; whether it succeeded.</summary>
    protected static bool LoadSprites(int frames = 600)
    {
        const BindingFlags inside = BindingFlags.NonPublic | BindingFlags.Instance;
        var init = GameObject.Find("Common/Init").GetComponent<InitGame>();
        Assert.True(RunToEnd(init, (IEnumerator)typeof(InitGame).GetMethod("LoadSprites", inside).Invoke(init, null), frames));
        return (bool)typeof(InitGame).GetField("succeededLoadSpriteFlg", inside).GetValue(init);
    }

    /// <summary>Runs the coroutine on owner to its end; whether it ended within the frames.</summary>
    protected static bool RunToEnd(MonoBehaviour owner, IEnumerator job, int frames = 600)
    {
        bool done = false;
        owner.StartCoroutine(Then(owner, job, () => done = true));
        return Host.RunUntil(() => done, frames);
    }

    static IEnumerator Then(MonoBehaviour owner, IEnumerator job, Action after)
    {
        yield return owner.StartCoroutine(job);
        after();
    }

    /// <summary>The open special popup with script T, once its opening has ended (taps before are dropped).</summary>
    protected static T Shown<T>() where T : Component
    {
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null, 120), typeof(T).Name + " not shown");
        Host.Frames(20);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Taps the button of that kind on the open simple popup once it has opened; returns the popup's text.</summary>
    protected static string Answer(PopupDefine.POPUP_BUTTON kind)
    {
        PopupButton Find() => UnityEngine.Object.FindObjectsOfType<PopupButton>().FirstOrDefault(b => b.popupButton == kind);
        Assert.True(Host.RunUntil(() => Find() != null, 120), kind + " not shown");
        Host.Frames(20);
        var button = Find();
        string text = button.transform.parent.Find("PopupText").GetComponent<Text>().text;
        button.TapButton();
        return text;
    }
}
