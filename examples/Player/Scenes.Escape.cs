using System;
using System.Collections.Generic;
using Kender.uGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>The escape game's scenes and the objects that live across them.</summary>
public static partial class Scenes
{
	// ---------------------------------------------------------------- escape

	/// <summary>The objects the escape scenes expect to exist already, kept across scenes.</summary>
	public static void EscapeCommon(SceneBuild b)
	{
		var fade = b.Add<fadeScript>("FadeManager");
		b.Obj("FadeManager/Curtain", typeof(Image));
		// Inspector data: a title for each stage and the hint thumbnails (named "loadDescript": none).
		var none = new GameObject("loadDescript");
		Host.RegisterPrefab("FadeManager/loadDescript", none);
		fade.titles = new string[49];
		fade.loadDescript = new GameObject[49];
		for (int i = 0; i < 49; i++) { fade.titles[i] = string.Empty; fade.loadDescript[i] = none; }
		b.Obj("SoundManager/BGM", typeof(AudioSource));
		b.Obj("SoundManager/SE", typeof(AudioSource));
		b.Add<SoundManager>("SoundManager");
		b.Obj("httpManager/adCanvas/adDebugText", typeof(Text));
		b.Obj("httpManager", typeof(httpManager), typeof(updateUserData));
		b.Obj("AdBanner/adCanvas/adDebugText", typeof(Text));
		b.Obj("AdBanner", typeof(AdxBanner));
		// The how-to-play windows the stages open (howToManager: one page, arrows, backdrop button).
		foreach (var name in new[] { "HowToPlay", "SpecialHowToPlay1", "SpecialHowToPlay2", "SpecialHowToPlay3", "SpecialHowToPlay4" })
		{
			var howTo = new SceneBuild();
			var manager = howTo.Obj(name, typeof(Animator)).AddComponent<howToManager>();
			howTo.Each(typeof(Button), name + "/back/left", name + "/back/right", name + "/black");
			SceneBuild.Set(manager, "howToPanel", new[] { howTo.Obj(name + "/back/page", typeof(Animator)).transform });
			howTo.Prefab("Prefabs/stageHowTo/" + name);
		}
	}

	/// <summary>The per-scene ad objects (AdListener starts with the scene's managers).</summary>
	static void Ads(SceneBuild b)
	{
		b.Obj("ADManager", typeof(AdApplovin), typeof(MaioInitializer));
		b.Obj("AdListener", typeof(AdListener), typeof(AdApplovin));
		b.Obj("AdFullScreen", typeof(AdFullScreen));
	}

	/// <summary>The popups the escape scenes open from "popUp".</summary>
	static void PopUp(SceneBuild b, string at)
	{
		foreach (var p in new[] { "specialAdPopup", "AdLoadFail", "Taro", "Review", "StartWait", "specialPopup" })
			b.Off(at + "/" + p);
	}

	static Dictionary<string, Action<SceneBuild>> Escape() => new Dictionary<string, Action<SceneBuild>>
	{
		["logo"] = b => b.Camera(typeof(LogoScript)),
		["title"] = b =>
		{
			b.Camera(typeof(igaworks));
			b.Obj("Canvas", typeof(Canvas), typeof(touchScript));
			var start = b.Obj("Canvas/Start", typeof(Button)).AddComponent<touchLoadScene>();
			start.sceneName = "stageSelect";
			start.sceneType = 3;
			start.canTouch = true;
			// The first-launch opening: igaworks hides its two exit buttons.
			var opening = new GameObject("opening");
			new GameObject("exitButtonBack").transform.SetParent(opening.transform, false);
			new GameObject("board").transform.SetParent(opening.transform, false);
			new GameObject("exitButton").transform.SetParent(opening.transform.Find("board"), false);
			Host.RegisterPrefab("Prefabs/title/opening", opening);
		},
		["stageSelect"] = b =>
		{
			b.Camera();
			b.Obj("StageSelectManager", typeof(stageSelectManager));
			Ads(b);
			b.Obj("Canvas/BackGround/selectField", typeof(Animator));
			b.Each(typeof(Button), "Canvas/BackGround/left", "Canvas/BackGround/right");
			PopUp(b, "Canvas/BackGround/popUp");
			for (int i = 1; i <= 48; i++)
			{
				b.Obj("Canvas/BackGround/selectField/stageicon" + i, typeof(Image), typeof(Animator));
				var load = b.Obj("Canvas/BackGround/selectField/stageicon" + i + "/+SceneLoad", typeof(Button)).AddComponent<touchLoadScene>();
				load.sceneName = "stage1";
				load.sceneType = 2;
			}
			var back = b.Obj("Canvas/BackGround/return", typeof(Button)).AddComponent<touchLoadScene>();
			back.sceneName = "title";
			back.sceneType = 3;
			back.canTouch = true;
			foreach (var m in new[] { "Monitor", "Monitor2" })
			{
				var monitor = b.Add<selectMonitor>("Canvas/BackGround/" + m);
				monitor.noise = b.Obj("Canvas/BackGround/" + m + "/noise", typeof(Image));
				monitor.changeNoise = b.Obj("Canvas/BackGround/" + m + "/changeNoise", typeof(Animator));
				monitor.monitor = new[] { b.Off("Canvas/BackGround/" + m + "/monitor", typeof(Image)) };
				monitor.text = b.Add<Text>("Canvas/BackGround/" + m + "/text");
			}
		},
		["stage1"] = b =>
		{
			b.Camera();
			Ads(b);
			var scene = b.Add<senceManager>("EventSystem");
			b.Add<ReviewManager>("EventSystem");
			scene.backGraund = b.Obj("Canvas/backGraund");
			scene.MenuWindow = b.Obj("Canvas/MenuWindow");
			b.Obj("Canvas/MenuWindow/stageTitle", typeof(Text));
			b.Obj("Canvas/MenuWindow/miniHint");
			b.Off("Canvas/MenuWindow/dog");
			scene.ClearWindow = b.Off("Canvas/stageClear", typeof(Animator));
			scene.GameOverWindow = b.Off("Canvas/gameOver", typeof(Animator));
			scene.GetItemWindow = b.Off("Canvas/GetItemWindow", typeof(Animator));
			b.Each(typeof(Image), "Canvas/GetItemWindow/itemImage");
			b.Each(typeof(Text), "Canvas/GetItemWindow/itemName");
			scene.Effects = b.Obj("Canvas/Effects");
			foreach (var e in new[] { "black", "allBlack", "clearNoTouch", "noTouch", "backGraundMoveNoTouch" }) b.Off("Canvas/Effects/" + e);
			b.Each(typeof(Image), "Canvas/LeftButton", "Canvas/RightButton", "Canvas/MenuButton", "Canvas/hintPopButton");
			for (int i = 1; i <= 5; i++) b.Obj("Canvas/ItemBox/Item" + i, typeof(Image), typeof(itemIcon));
			b.Obj("Canvas/action");
			b.Obj("Canvas/stageHint");
			PopUp(b, "Canvas/popUp");
			b.Off("Canvas/popUp/HintWindow");
			// Inspector data: the room prefab for each stage ("Stage/stage" + stageNumberData[n]).
			scene.stageNumberData = new int[49];
			for (int i = 0; i < 49; i++)
			{
				scene.stageNumberData[i] = i;
				if (Resources.Load<GameObject>("Stage/stage" + i) == null) Host.RegisterPrefab("Stage/stage" + i, new GameObject("stage" + i));
			}
		},
		["Game"] = b => GameScene(b, true),
	};
}
