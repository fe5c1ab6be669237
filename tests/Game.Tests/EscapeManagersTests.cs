using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The escape game's managers: fadeScript (scene change, kept state, single copy, stage-unlock count),
/// itemDatabase (room items), hintSystem (hint after a reward).
/// </summary>
public class EscapeManagersTests : GameTest
{
    static fadeScript MakeFadeManager(out Image curtain)
    {
        GameObject fadeManager = new GameObject("FadeManager");
        GameObject child = new GameObject("curtain");
        curtain = child.AddComponent<Image>();
        child.transform.SetParent(fadeManager.transform);
        return fadeManager.AddComponent<fadeScript>();
    }

    static void MakeSoundManager()
    {
        GameObject soundManager = new GameObject("SoundManager");
        foreach (string name in new[] { "BGM", "SE" })
        {
            GameObject source = new GameObject(name);
            source.AddComponent<AudioSource>();
            source.transform.SetParent(soundManager.transform);
        }
        soundManager.AddComponent<SoundManager>();
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent);
        }
        return g;
    }

    [Fact]
    public void StartFromStageSelectFadesIntoStageAndKeepsStageNumber()
    {
        List<string> loaded = new List<string>();
        Host.SceneLoader = loaded.Add;
        fadeScript fade = MakeFadeManager(out Image curtain);
        MakeSoundManager();
        GameObject icon = Make("stageicon7");
        touchLoadScene start = Make("+SceneLoad", icon.transform).AddComponent<touchLoadScene>();
        start.sceneName = "stage1";
        start.sceneType = 2;
        start.canTouch = true;
        Host.Frame();
        fade.stageNumber = 7; // the first tap on the icon selected stage 7

        start.loadSceneTV();
        start.loadSceneTV(); // a double tap starts one change only
        Assert.True(fade.fadeNow());
        Assert.True(Host.RunUntil(() => loaded.Count > 0, 120));
        Assert.Equal(1f, curtain.color.a);
        Assert.Equal("stage1", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("stageicon7"));
        Assert.True(Host.RunUntil(() => !fade.fadeNow(), 240));

        Assert.Equal(0f, curtain.color.a);
        Assert.Equal(new[] { "stage1" }, loaded);
        Assert.Equal(7, GameObject.Find("FadeManager").GetComponent<fadeScript>().stageNumber);
    }

    [Fact]
    public void CopyOfFadeManagerInNewSceneDestroysItself()
    {
        fadeScript copy = null;
        Host.SceneLoader = name => copy = Make("FadeManager").AddComponent<fadeScript>();
        fadeScript fade = MakeFadeManager(out Image curtain);
        fade.stageNumber = 12;

        fade.FadeStart("title", 3);
        Assert.True(Host.RunUntil(() => !fade.fadeNow(), 240));

        Assert.False(ReferenceEquals(copy, null)); // the scene brought its own copy
        Assert.True(copy == null); // and it destroyed itself
        Assert.Same(fade, GameObject.Find("FadeManager").GetComponent<fadeScript>());
        Assert.Equal(12, fade.stageNumber);
    }

    [Fact]
    public void Stage34NextButtonNeedsEveryStageBefore35Cleared()
    {
        fadeScript fade = MakeFadeManager(out Image curtain);
        fade.stageNumber = 34;
        PlayerPrefs.SetInt("howToPlay", 1);
        int before35 = 1; // stages 1 to 5 share bit 1
        for (int s = 6; s <= 34; s++)
        {
            before35 |= 1 << (s - 5);
        }
        GameObject holder = Make("rules");
        holder.SetActive(false);
        senceManager stage = holder.AddComponent<senceManager>();
        stageSelectManager select = holder.AddComponent<stageSelectManager>();

        foreach (int cleared in new[] { before35, (before35 & ~1) | (1 << 30) })
        {
            PlayerPrefs.SetInt("stageClear", cleared);
            Assert.Equal(stage.stageClearLock(), fade.stageClearLock());
            Assert.Equal(select.stageClearLock(), fade.stageClearLock());

            GameObject next = Make("next");
            next.SetActive(false);
            next.AddComponent<Button>();
            GameObject text = Make("text", next.transform);
            text.SetActive(false);
            next.AddComponent<specialStageButton>().text = text;
            next.SetActive(true);

            bool all = cleared == before35; // the tutorial bit missing, stage 35's own bit does not count
            Assert.Equal(all, next.GetComponent<Button>().interactable);
            Assert.Equal(!all, text.activeSelf);
        }
    }

    [Fact]
    public void RoomItemIsNamedOnPickUpAndOpensByNameWhenUsed()
    {
        senceManager.Actions.Clear();
        senceManager.flickNow = false;
        MakeSoundManager();
        Make("Canvas");
        for (int i = 1; i <= 5; i++)
        {
            GameObject slot = Make("Item" + i);
            slot.AddComponent<Image>();
            slot.AddComponent<itemIcon>();
        }
        Make("itemImage").AddComponent<Image>();
        Text itemName = Make("itemName").AddComponent<Text>();
        FieldInfo touchEvent = typeof(toutchObjecter).GetField("toutchEvent", BindingFlags.NonPublic | BindingFlags.Instance);

        Sprite sword = new Sprite { name = "ken_aka" };
        GameObject swordOnFloor = Make("ken");
        swordOnFloor.AddComponent<Image>().sprite = sword;
        toutchObjecter pickUp = Make("+TouchEvent", swordOnFloor.transform).AddComponent<toutchObjecter>();
        touchEvent.SetValue(pickUp, toutchObjecter.TouchEvent.getItem);
        pickUp.plusObject = new GameObject[0];

        GameObject box = Make("box");
        GameObject inside = Make("inside", box.transform);
        inside.SetActive(false);
        toutchObjecter lid = box.AddComponent<toutchObjecter>();
        lid.ifActionItemName = "赤い剣";
        lid.actionName = "open";
        lid.NgActionName = "locked";
        lid.plusObject = new GameObject[0];
        Host.Frame();

        pickUp.objectDisplay();
        Assert.Equal("赤い剣", itemName.text);
        Assert.Same(sword, GameObject.Find("Item1").GetComponent<Image>().sprite);

        lid.objectDisplay();
        Assert.Contains("Action locked", senceManager.Actions);
        Assert.False(inside.activeSelf);

        senceManager.addActions("Use", sword, null); // what itemDropIcon records when the sword is dropped on the box
        lid.objectDisplay();
        Assert.Contains("Action open", senceManager.Actions);
        Assert.True(inside.activeSelf);
    }

    [Fact]
    public void RewardShowsTheStageHintInHintWindow()
    {
        GameObject hintWindow = null;
        AdListener listener = null;
        Host.SceneLoader = name =>
        {
            GameObject popUp = Make("popUp");
            hintWindow = Make("HintWindow", popUp.transform);
            hintWindow.AddComponent<hintSystem>();
            listener = Make("AdListener").AddComponent<AdListener>();
        };
        Host.RegisterPrefab("StageHint/stage7_1", Make("stage7_1"));
        fadeScript fade = MakeFadeManager(out Image curtain);
        fade.stageNumber = 7;
        fade.FadeStart("stage1", 2);
        Assert.True(Host.RunUntil(() => !fade.fadeNow(), 240));

        listener.KindOder = 2; // the hint order (senceManager.openHint)
        listener.gameObject.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");

        Assert.NotNull(hintWindow.transform.Find("stage7_1(Clone)"));
        Assert.False(fade.IAPnow);
    }
}
