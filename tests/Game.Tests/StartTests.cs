using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The start as the README runs it: Scenes.Install with the server stand-in in-process, then frames
/// until each game reaches its second scene.
/// </summary>
public class StartTests : GameTest
{
    public StartTests()
    {
        ServerFixture.Start();
    }

    [Fact]
    public void FishingOpeningLeadsToTitleWithTheCommonSetKept()
    {
        Scenes.Install("fishing");
        Host.Frame();
        Assert.Equal("TITLE", Active);
        Assert.NotNull(GameObject.Find("Main Camera").GetComponent<OpeningScene>());

        // Logo until 4 s, notices until 8 s, then the scene change to Title.
        Assert.True(Host.RunUntil(() => Active == "Title", 60 * 12), Output.ToString());
        Host.Frames(2);
        Assert.NotNull(GameObject.Find("Main Camera").GetComponent<TitleScene>());
        Assert.NotNull(GameObject.Find("Common/SceneChange").GetComponent<SceneChangeManager>());
        Assert.Single(Object.FindObjectsOfType<CommunicateIF>());
    }

    [Fact]
    public void SceneChangeSamplesStartedByNameGoRoundByTheirButtons()
    {
        Scenes.Install("fishing", "AScene");
        Host.Frames(2);
        Assert.Equal("AScene", Active);
        foreach (var (button, next) in new[] { ("ToB", "BScene"), ("ToC", "CScene"), ("ToA", "AScene") })
        {
            GameObject.Find("Canvas/" + button).GetComponent<SampleButton>().TapButton();
            Assert.True(Host.RunUntil(() => Active == next && !GameObject.Find("Common/BlackBoard").GetComponent<SceneChangeBlackBoard>().isChanging, 600), Output.ToString());
        }
    }

    [Fact]
    public void EscapeLogoLeadsToTitle()
    {
        Scenes.Install("escape");
        Host.Frame();
        Assert.Equal("logo", Active);

        // LogoScript waits 5 s of fixed updates, then fadeScript fades to "title".
        Assert.True(Host.RunUntil(() => Active == "title", 60 * 8), Output.ToString());
        Host.Frames(2);
        Assert.NotNull(GameObject.Find("Main Camera").GetComponent<igaworks>());
        Assert.NotNull(GameObject.Find("FadeManager").GetComponent<fadeScript>());
        Assert.Equal(1, PlayerPrefs.GetInt("opening"));
    }
}
