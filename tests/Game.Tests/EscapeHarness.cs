using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

/// <summary>
/// What the escape tests share (use with `using static EscapeHarness;`): the start's scenes opened
/// at a chosen stage, the fade manager and the objects the player taps.
/// </summary>
public static class EscapeHarness
{
    public static fadeScript Fade => GameObject.Find("FadeManager").GetComponent<fadeScript>();

    /// <summary>
    /// The start's kept objects and scene loader, then the named scene with the stage chosen (as
    /// on the stage select). The player has a stats id already: a first launch would insert the id
    /// Random(0) gives, which an earlier test took, and the retry would reset the stats counters
    /// when its reply comes.
    /// </summary>
    public static void Open(string scene, int stage = 0)
    {
        PlayerPrefs.SetString("userId", "player0001");
        Scenes.Install("escape");
        Fade.stageNumber = stage;
        SceneManager.LoadScene(scene);
        Host.Frames(2);
    }

    /// <summary>A room object the player taps (toutchObjecter with its Inspector event).</summary>
    public static toutchObjecter Toucher(string name, Transform parent, toutchObjecter.TouchEvent kind, string ifAction = "")
    {
        var t = GameTest.Make(name, parent).AddComponent<toutchObjecter>();
        SceneBuild.Set(t, "toutchEvent", kind);
        t.ifActionItemName = ifAction;
        t.plusObject = new GameObject[0];
        return t;
    }
}
