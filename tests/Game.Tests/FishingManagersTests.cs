using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The fishing game's managers (MakePopupData, SEManager, BGMManager, LoadAssets) as their callers use them.
/// </summary>
public class FishingManagersTests : FishingHarness
{
    // A 1x1 PNG, as DownloadManager leaves in persistentDataPath.
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    [Fact]
    public void RetryPopupOfInitGameShowsYesNoAndNoGoesToTitleKeepingCommon()
    {
        var loaded = new System.Collections.Generic.List<string>();
        // The loader hook records each requested scene name, so the test can wait until a load has
        // been asked for.
        Host.SceneLoader = name => loaded.Add(name);
        CommonSet();
        var sceneObject = new GameObject("Canvas");
        Host.Frame();

        GameObject.Find("Common/Init").GetComponent<InitGame>().OpenRetryPopup();
        // Thirty frames give the popup time to be built and to run its opening.
        Host.Frames(30);

        var popup = GameObject.Find("Popup").GetComponentsInChildren<Popup>().Single();
        Assert.Equal("データの取得に失敗しました。\nもう一度試しますか?", popup.transform.Find("Board/PopupText").GetComponent<Text>().text);
        var buttons = popup.GetComponentsInChildren<PopupButton>();
        Assert.Equal(new[] { "はい", "いいえ" }, buttons.Select(b => b.transform.Find("Text").GetComponent<Text>().text));

        // Pressing NO should give up the retry and head back to the title scene.
        buttons.Single(b => b.popupButton == PopupDefine.POPUP_BUTTON.NO).TapButton();
        Assert.True(Host.RunUntil(() => loaded.Count > 0, 120));
        // A few more frames let the new scene become active and the old one be torn down.
        Host.Frames(3);

        Assert.Equal(new[] { "Title" }, loaded);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // shows the old scene's object went with it.
        Assert.True(sceneObject == null);
        var common = GameObject.Find("Common");
        Assert.NotNull(common);
        // The Common root outlives the change, and its state and black board must be back at rest.
        Assert.Equal(SceneDefine.SCENE_CHANGE_STATE.NONE, common.transform.Find("State").GetComponent<SceneChangeState>().getState());
        Assert.False(common.transform.Find("BlackBoard").GetComponent<SceneChangeBlackBoard>().isChanging);
    }

    [Fact]
    public void VolumeSetInSettingPopupReachesManagersAndIsKeptForNextStart()
    {
        CommonSet();
        var popup = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Common/Popup/SpecialFrame/SpecialPopup_Setting")).GetComponent<SettingPopup>();
        Host.Frame();

        popup.ChangeBGMVolume(0.25f);
        popup.ChangeSEVolume(0.5f);
        Assert.Equal(0.25f, GameObject.Find("BGMFish").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, GameObject.Find("SEFish").GetComponent<AudioSource>().volume);
        popup.TapOkBtn();
        // Only the background volume's saved value is checked here.
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("Setting_BGMVolume"));

        Host.Reset();
        CommonSet();
        Assert.Equal(0.25f, GameObject.Find("BGMFish").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, GameObject.Find("SEFish").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void LoadSpritesFailsWhileAFishImageIsMissingAndFillsTheTablesOnceFound()
    {
        var common = CommonSet();
        Host.Frame();
        var master = common.transform.Find("Master").GetComponent<MasterTable>();
        master.setMstItemTable(new MstItemTable { recs = new() { new MstItem { item_kind_id = 2, item_id = 15 } } });
        master.setMstFishTable(new MstFishTable { recs = new() { new MstFish { fish_id = 7 } } });
        Directory.CreateDirectory(Path.Combine(DataDir, "Items/Icons/2"));
        File.WriteAllBytes(Path.Combine(DataDir, "Items/Icons/2/15.png"), Png);

        // Loading must report failure while fish 7's image is missing, even though the item icon
        // already loaded.
        Assert.False(LoadSprites(300));
        var sprites = common.transform.Find("BlackBoard").GetComponent<SpriteBlackBoard>();
        Assert.NotNull(sprites.item_sprites[2].recs.Find(r => r.data_id == 15).sprite_data);

        Directory.CreateDirectory(Path.Combine(DataDir, "Fishes/7"));
        File.WriteAllBytes(Path.Combine(DataDir, "Fishes/7/0.png"), Png);
        Assert.True(LoadSprites(300));
        Assert.NotNull(sprites.fish_sprites[0].recs.Find(r => r.data_id == 7).sprite_data);
        // A second load must not add the item's record a second time.
        Assert.Single(sprites.item_sprites[2].recs);
    }
}
