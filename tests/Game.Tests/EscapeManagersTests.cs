/*
 * Runs the escape game's managers in scenes opened by EscapeHarness.Open. A second FadeManager
 * brought in by a newly loaded scene removes itself, and the first one keeps its stage number. The
 * special stage's next button turns on only when each stage before 35 is cleared. An item picked
 * up in a room gets its name and icon and then lets a box run its action.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static EscapeHarness;

/// <summary>
/// The escape game's managers: fadeScript (single copy, stage-unlock count) and itemDatabase with
/// toutchObjecter (room items opened by name).
/// </summary>
public class EscapeManagersTests : GameTest
{
    [Fact]
    public void CopyOfFadeManagerInNewSceneDestroysItself()
    {
        Open("stageSelect", 12);
        fadeScript fade = Fade, copy = null;
        var load = Host.SceneLoader;
        // Wraps the scene loader so that each load runs the original and then adds a new
        // FadeManager, as a scene with its own copy would; copy holds the last one made.
        Host.SceneLoader = name => { load(name); copy = Make("FadeManager", null, typeof(fadeScript)).GetComponent<fadeScript>(); };

        fade.FadeStart("stage1", 2);
        Assert.True(Host.RunUntil(() => !fade.fadeNow(), 240));

        // ReferenceEquals checks the C# reference, while Unity's overloaded == on the next line
        // reports a destroyed object as null; together they tell "never made" from "made and
        // destroyed".
        Assert.False(ReferenceEquals(copy, null)); // the scene brought its own copy
        Assert.True(copy == null); // and it destroyed itself
        Assert.Same(fade, Fade);
        Assert.Equal(12, fade.stageNumber);
    }

    [Fact]
    public void Stage34NextButtonNeedsEveryStageBefore35Cleared()
    {
        Open("stage1", 34);
        int before35 = 1; // stages 1 to 5 share bit 1
        // Stage s takes bit s - 5, so stages 6 to 34 set bits 1 to 29; with the value 1 this gives
        // 0x3FFFFFFF.
        for (int s = 6; s <= 34; s++)
        {
            before35 |= 1 << (s - 5);
        }
        // The second mask drops the value 1 and adds bit 30, which is stage 35 (35 - 5). It has as
        // many set bits as the first but not the right ones, so only the first should enable the
        // button.
        foreach (int cleared in new[] { before35, (before35 & ~1) | (1 << 30) })
        {
            PlayerPrefs.SetInt("stageClear", cleared);

            GameObject next = Make("next", null, typeof(Button));
            next.SetActive(false);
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
        Sprite sword = new Sprite { name = "ken_aka" };
        GameObject room = Make("stage7", null);
        Make("ken", room.transform, typeof(Image)).GetComponent<Image>().sprite = sword;
        Toucher("+TouchEvent", room.transform.Find("ken"), toutchObjecter.TouchEvent.getItem);
        toutchObjecter box = Toucher("box", room.transform, toutchObjecter.TouchEvent.trueDisplay, "赤い剣");
        box.actionName = "open";
        box.NgActionName = "locked";
        Make("inside", box.transform).SetActive(false);
        Host.RegisterPrefab("Stage/stage7", room);
        Open("stage1", 7);
        toutchObjecter lid = Find<toutchObjecter>("box");
        GameObject inside = lid.transform.Find("inside").gameObject;

        Find<toutchObjecter>("ken/+TouchEvent").objectDisplay();
        Assert.Equal("赤い剣", Find<Text>("itemName").text);
        Assert.Same(sword, Find<Image>("Item1").sprite);

        // The sword has not been used yet, so the box's ifActionItemName check fails: NgActionName
        // is recorded and inside stays hidden.
        lid.objectDisplay();
        Assert.Contains("Action locked", senceManager.Actions);
        Assert.False(inside.activeSelf);

        senceManager.addActions("Use", sword, null); // what itemDropIcon records when the sword is dropped on the box
        lid.objectDisplay();
        Assert.Contains("Action open", senceManager.Actions);
        Assert.True(inside.activeSelf);
    }
}
