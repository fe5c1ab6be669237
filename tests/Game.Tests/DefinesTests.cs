/*
 * Each define's rule is checked through the game code that uses it, and no scene file is loaded.
 * Each test builds only the objects that code looks up, with Make or new GameObject, and advances
 * a frame so they start. It then fills the blackboards and master tables by hand and calls a
 * handler or coroutine directly. Results are read from the components' fields, from UI text, and
 * from the Output log, where SEManager writes the name of each sound when it has no clips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Kender.uGUI;
using Xunit;

/// <summary>
/// The rules the define classes carry, each through the code that uses it: the chain sound order,
/// the area and attribution name tables, and the character popup's answer read back as a number.
/// (The scene names reaching LoadScene: StartTests, opening TITLE to Title.)
/// </summary>
public class DefinesTests : FishingHarness
{
    [Fact]
    public void ChainSoundsRiseToGameC20AndStayThere()
    {
        CommonSet();
        new GameObject("GameMaster");
        new GameObject("BallMakerContainer");
        new GameObject("ParticleContainer");
        var container = new GameObject("BallContainer");
        var canvas = new GameObject("Canvas");
        var chain = Make("Chain", canvas.transform);
        Make("ChainText", chain.transform, typeof(Text));
        Make("ChainHedder", chain.transform, typeof(Text));
        var balls = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            // Each fish carries a BallScript and a collider, and its four childSprite slots are
            // filled with sprite children.
            var ball = Make("fish" + i, container.transform, typeof(BallScript), typeof(CircleCollider2D));
            var script = ball.GetComponent<BallScript>();
            for (int j = 0; j < 4; j++)
            {
                script.childSprite[j] = Make("sprite" + j, ball.transform, typeof(SpriteRenderer)).transform;
            }
            balls.Add(ball.transform);
        }
        // One frame lets the new components start before their shared data is set.
        Host.Frame();
        var share = Find<ServerDataShareData>("BlackBoard");
        share.playerData.user_equip_attribution = -1;
        var game = Find<GameBlackBoard>("BlackBoard");
        game.charaAttribution = -1;
        // The chain count starts at 17, near the top of the sound range.
        game.chainSoundNum = 17;
        Find<SEManager>("SEFish").seClips = null;   // no clips: SEManager names each sound it is asked for

        // A normal chain, as GameMaster starts it on release.
        var animation = new GameObject("ChainAnimation", typeof(ChainAnimationScript)).GetComponent<ChainAnimationScript>();
        // A chain of the three fish, with the normal wait and delete method.
        animation.SetTransform(balls, GameDefine.CHAIN_WAIT, GameDefine.DELETE_METHOD.COMMON);
        animation.StartCoroutine(animation.DestroyAnimation());
        // Three fish starting from 17 log one GAME_C19 and two GAME_C20 sounds, and nothing past
        // GAME_C20. So the sound stops at GAME_C20 while chainSoundNum ends at 19 and comboCount
        // at 3.
        Assert.True(Host.RunUntil(() => game.chainSoundNum == 19 && game.comboCount == 3, 120), Output.ToString());

        string log = Output.ToString();
        Assert.Contains(": GAME_C19", log);
        // Splitting on the text and taking one off the piece count gives how many times it occurs.
        Assert.Equal(2, log.Split(": GAME_C20").Length - 1);
        // Adding 1 to GAME_C20 gives the next kind, so its name, or its number if it has none,
        // must never appear.
        Assert.DoesNotContain(": " + (AudioDefine.SE_KIND.GAME_C20 + 1), log);
        Assert.Equal(19, game.chainSoundNum);
    }

    [Fact]
    public void AreaPickedInTheEntryComboBoxShowsUnderTheSameNameInTheRanking()
    {
        CommonSet();
        // EntryScript on "Main Camera" reads the AreaComboBox's choice into areaId.
        var entry = new GameObject("Main Camera", typeof(EntryScript)).GetComponent<EntryScript>();
        var area = new GameObject("Area", typeof(AComboBox), typeof(AreaComboBox)).GetComponent<AreaComboBox>();
        // The combo box field is wired by hand to the AComboBox on the same object.
        area.comboBox = area.GetComponent<AComboBox>();
        Host.Frame();

        // The 13th caption, 東京都, then the last, 沖縄県.
        var names = new List<string>();
        foreach (int index in new[] { 12, 46 })
        {
            area.comboBox.SelectedIndex = index;
            // The ranking user takes its area from EntryScript, so whatever area the entry picks
            // is the one the ranking shows.
            var user = new MstUser { user_name = "u", user_area = entry.areaId };
            var ranking = Find<RankingShareData>("BlackBoard");
            ranking.rankingList = new List<TblRanking> { new TblRanking { rank = 1, userData = user } };
            // The row the ranking list builds for national monthly is read back, and its area
            // label is compared with the caption picked.
            var row = (RankingList)new GameObject("List", typeof(MakeListData)).GetComponent<MakeListData>()
                .MakeList(ListDefine.LIST_KIND.RANKING_NATIONAL_MONTHLY)[0];
            names.Add(row.labelList.Find(label => label.labelName == "AreaBack/txtArea").labelText);
        }

        Assert.Equal(new[] { "東京都", "沖縄県" }, names);
    }

    [Fact]
    public void MaterialDetailNamesTheAttributionAndThePart()
    {
        CommonSet();
        var list = new GameObject("MaterialList");
        var status = Make("ItemStatus", list.transform);
        Make("MaterialFore", status.transform, typeof(Image));
        Make("ItemNameText", status.transform, typeof(Text));
        var info = Make("InfoText", status.transform, typeof(Text)).GetComponent<Text>();
        Make("PossesionText", status.transform, typeof(Text));
        var screen = new GameObject("MyStatusMaterialList", typeof(MyStatusMaterialList)).GetComponent<MyStatusMaterialList>();
        Host.Frame();
        // Material 7 is the third fin (Material_Fin2): attribution 2, the one TapCharismaButton picks.
        var materials = new MstMaterialTable();
        // A single material row in the master table is enough for TapMaterial to find id 7.
        materials.recs.Add(new MstMaterial { material_id = 7, material_attribution = 2, material_stage = 1, material_name = "fin" });
        Find<MasterTable>("Master").setMstMaterialTable(materials);

        // The material's description text comes from its attribution and part.
        screen.TapMaterial(7);

        Assert.Equal("カリスマ属性の魚のヒレです。", info.text);
    }

    [Fact]
    public void CharacterPopupAnswerBoxedAsTheEnumIsReadAsChangeOrRelease()
    {
        CommonSet();
        // The character detail popup and the release popup, as MakeSpecialPopupData names them.
        var status = new GameObject("StatusPopup", typeof(SpecialPopup), typeof(StatusPopup));
        foreach (var name in new[] { "CharaStageText", "AttributionText", "SpecialFormText", "KindText", "NameText",
            "DescriptionText", "SupplementationText", "NoText" })
        {
            Make(name, status.transform, typeof(Text));
        }
        Make("CharaImage", status.transform, typeof(Image));
        Make("SelectButton", status.transform, typeof(Button));
        Host.RegisterPrefab("Scenes/Mystatus/StatusPopup", status);
        Host.RegisterPrefab("Scenes/Mystatus/StatusNoPopup", new GameObject("StatusNoPopup", typeof(SpecialPopup)));
        var owned = new GameObject("Chara3", typeof(Button), typeof(EvolutionCharacterButton)).GetComponent<EvolutionCharacterButton>();
        owned.button_charaId = 3;
        var notOwned = new GameObject("Chara8", typeof(Button), typeof(EvolutionCharacterButton)).GetComponent<EvolutionCharacterButton>();
        notOwned.button_charaId = 8;
        Host.Frame();
        var share = Find<ServerDataShareData>("BlackBoard");
        // Only character 3 is in the player's possession list; character 8 is in the master table
        // but not owned.
        share.charaPossessionList.Add(new MstCharaPossesion { user_id = "1", chara_id = 3 });
        var master = new MstCharacterTable();
        master.recs = new List<MstCharacter> {
            new MstCharacter { chara_id = 3, chara_stage = 0, chara_special_id = -1 },
            new MstCharacter { chara_id = 8, chara_stage = 1, chara_special_id = -1 } };
        Find<MasterTable>("Master").setMstCharacterTable(master);

        // Select on one not owned: NO_SELECT_CHARA leads on to the release popup.
        notOwned.TapStatusImage();
        // The detail popup opens a few frames after the image is tapped.
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<StatusPopup>() != null, 30));
        Host.Frames(2);
        UnityEngine.Object.FindObjectOfType<StatusPopup>().TapSelectButton();
        Assert.True(Host.RunUntil(() => GameObject.Find("StatusNoPopup(Clone)") != null, 120), Output.ToString());
        // For character 8, Select leads on to the release popup and leaves the player's character
        // at 0.
        Assert.Equal(0, share.playerData.user_chara_id);

        // Select on an owned character: StatusPopup answers OK_SELECT_CHARA (the enum itself).
        owned.TapStatusImage();
        Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<StatusPopup>() != null, 30));
        Host.Frames(2);
        UnityEngine.Object.FindObjectOfType<StatusPopup>().TapSelectButton();
        // For character 3, Select sets the player's character to 3.
        Assert.True(Host.RunUntil(() => share.playerData.user_chara_id == 3, 120), Output.ToString());
    }
}
