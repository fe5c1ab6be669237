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
		var fade = FadeAndSound(b);
		b.Obj("FadeManager/Curtain", typeof(Image));
		// Inspector data: a title for each stage and the hint thumbnails (named "loadDescript": none).
		var none = new GameObject("loadDescript");
		Host.RegisterPrefab("FadeManager/loadDescript", none);
		fade.titles = new string[49];
		fade.loadDescript = new GameObject[49];
		for (int i = 0; i < 49; i++) { fade.titles[i] = string.Empty; fade.loadDescript[i] = none; }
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

	/// <summary>"FadeManager" (fadeScript) and "SoundManager" with its BGM and SE, which the Game scene looks up in both games.</summary>
	static fadeScript FadeAndSound(SceneBuild b)
	{
		var fade = b.Add<fadeScript>("FadeManager");
		b.Obj("SoundManager/BGM", typeof(AudioSource));
		b.Obj("SoundManager/SE", typeof(AudioSource));
		b.Add<SoundManager>("SoundManager");
		return fade;
	}

	/// <summary>The per-scene ad objects (AdListener starts with the scene's managers).</summary>
	static void Ads(SceneBuild b)
	{
		b.Obj("ADManager", typeof(AdApplovin), typeof(MaioInitializer));
		b.Obj("AdListener", typeof(AdListener), typeof(AdApplovin), typeof(MaioInitializer));
		b.Obj("AdFullScreen", typeof(AdFullScreen));
	}

	/// <summary>The popups the escape scenes open from "popUp".</summary>
	static void PopUp(SceneBuild b, string at)
	{
		foreach (var p in new[] { "specialAdPopup", "AdLoadFail", "Taro", "Review", "StartWait", "specialPopup" })
			b.Off(at + "/" + p);
		// The flyer's button: its ad (showAd) or close.
		b.Obj(at + "/Taro/ad", typeof(Button), typeof(taroAdTouch));
	}

	/// <summary>
	/// What stage1 and Game share: ads, the popups with the hint window, the clear and game-over
	/// windows (Animators, share buttons, "canShare"), the effects that block touches.
	/// </summary>
	static void PlayScene(SceneBuild b)
	{
		Ads(b);
		PopUp(b, "Canvas/popUp");
		b.Off("Canvas/popUp/HintWindow", typeof(hintSystem));
		b.Obj("Canvas/MenuWindow/miniHint");
		b.Obj("Canvas/stageClear/clear", typeof(Animator));
		b.Obj("Canvas/gameOver/over", typeof(Animator));
		b.Obj("Canvas/canShare", typeof(canShare));
		foreach (var w in new[] { "Canvas/stageClear/share", "Canvas/gameOver/share" })
			b.Add<Share>(w).shareImage = new[] { "hanako", "clear", "over", "allClear" };
		b.Obj("Canvas/Effects");
		foreach (var e in new[] { "black", "allBlack", "noTouch", "backGraundMoveNoTouch" }) b.Off("Canvas/Effects/" + e);
		b.Off("Canvas/Effects/clearNoTouch", typeof(Animator));
	}

	static Dictionary<string, Action<SceneBuild>> Escape() => new Dictionary<string, Action<SceneBuild>>
	{
		["logo"] = b => b.Camera(typeof(LogoScript)),
		["title"] = b =>
		{
			b.Camera(typeof(igaworks));
			b.Add<ReviewManager>("EventSystem");
			b.Obj("Canvas", typeof(Canvas), typeof(touchScript));
			var start = b.Obj("Canvas/Start", typeof(Button)).AddComponent<touchLoadScene>();
			start.sceneName = "stageSelect";
			start.sceneType = 3;
			start.canTouch = true;
			// The opening (igaworks hides its two exit buttons on first launch): its clip waits
			// (opening) until the cat is tapped three times (moguAnime: tapCat), then plays to its
			// end; the eating cats (openingManager) wait for the clip's events; openingTouch jumps to a part.
			var o = new SceneBuild();
			o.Obj("opening", typeof(Animator), typeof(opening), typeof(openingManager));
			o.Obj("opening/exitButtonBack");
			o.Obj("opening/board/exitButton");
			o.Obj("opening/cat", typeof(Image), typeof(Button), typeof(moguAnime));
			o.Obj("opening/cat/tapText");
			o.Off("opening/cat/moguCat", typeof(Animator));
			o.Off("opening/cat/fadeCat", typeof(Animator));
			foreach (var cat in new[] { "cat", "cat2", "cat3" }) o.Add<Animator>("opening/board/back/" + cat).enabled = false;
			foreach (var cat in new[] { "cat2", "cat3", "catFat" }) o.Off("opening/board/back/" + cat);
			o.Off("opening/board/back/catSit", typeof(Animator));
			for (int i = 1; i <= 6; i++) o.Obj("opening/board/back/food" + i);
			o.Obj("opening/part", typeof(Button), typeof(openingTouch));
			o.Prefab("Prefabs/title/opening");
			// The settings panel: the platform's background (configManage), the on/off buttons and
			// cancel (configScript), the hands (configHand), the ad-removal button (ADbuy).
			b.Off("Canvas/Config", typeof(configManage));
			foreach (var platform in new[] { "/BackGroundAndroid", "/BackGroundIOS" })
			{
				var back = "Canvas/Config" + platform;
				b.Off(back, typeof(Animator), typeof(configHand));
				foreach (var button in new[] { "bgmOn", "bgmOff", "bgmOnWhite", "bgmOffWhite", "seOn", "seOff", "seOnWhite", "seOffWhite", "cancel" })
					b.Obj(back + "/" + button, typeof(Image), typeof(Button), typeof(configScript));
				b.Each(typeof(Image), back + "/BGM/handRight", back + "/BGM/handLeft", back + "/SE/handRight", back + "/SE/handLeft");
				b.Obj(back + "/adDelete/purchase", typeof(Button), typeof(ADbuy));
				b.Off(back + "/adDelete/adDeleteText", typeof(Text));
			}
			b.Off("Canvas/Ask", typeof(wantReview));
			b.Off("Canvas/Ask/review");
			b.Off("Canvas/Ask/thanks");
			b.Off("Canvas/Credit", typeof(Animator), typeof(windowSystem));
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
				b.Obj("Canvas/BackGround/stageicon" + i, typeof(Image), typeof(Animator));
				var load = b.Obj("Canvas/BackGround/stageicon" + i + "/+SceneLoad", typeof(Button)).AddComponent<touchLoadScene>();
				load.sceneName = i >= 46 ? "Game" : "stage1"; // the ball-play stages
				load.sceneType = 2;
			}
			// The special page's toggle (hidden until allClear; it fades the stage icons under
			// BackGround and the stage text), and the special page.
			b.Obj("Canvas/BackGround/special", typeof(Button), typeof(Animator), typeof(special));
			b.Obj("Canvas/BackGround/stageSelectText", typeof(Animator));
			b.Off("Canvas/SpecialBackGround", typeof(Animator));
			var back = b.Obj("Canvas/BackGround/return", typeof(Button)).AddComponent<touchLoadScene>();
			back.sceneName = "title";
			back.sceneType = 3;
			back.canTouch = true;
			foreach (var m in new[] { "Monitor", "Monitor2" })
			{
				var monitor = b.Add<selectMonitor>("Canvas/BackGround/" + m);
				monitor.noise = b.Obj("Canvas/BackGround/" + m + "/noise", typeof(Image));
				monitor.changeNoise = b.Obj("Canvas/BackGround/" + m + "/changeNoise", typeof(Animator));
				// A preview per stage (none: no art) but slot 0, shown for an uncleared stage.
				monitor.monitor = new GameObject[49];
				monitor.monitor[0] = b.Off("Canvas/BackGround/" + m + "/monitor", typeof(Image));
				monitor.text = b.Add<Text>("Canvas/BackGround/" + m + "/text");
			}
		},
		["stage1"] = b =>
		{
			b.Camera();
			PlayScene(b);
			var scene = b.Add<senceManager>("EventSystem");
			b.Add<ReviewManager>("EventSystem");
			scene.backGraund = b.Obj("Canvas/backGraund");
			scene.MenuWindow = b.Obj("Canvas/MenuWindow");
			b.Obj("Canvas/MenuWindow/stageTitle", typeof(Text));
			b.Off("Canvas/MenuWindow/dog");
			scene.ClearWindow = b.Obj("Canvas/stageClear", typeof(Animator));
			scene.GameOverWindow = b.Obj("Canvas/gameOver", typeof(Animator));
			// Active, hidden by its scale: itemImage and itemName are found by name.
			scene.GetItemWindow = b.Obj("Canvas/GetItemWindow", typeof(Animator));
			scene.GetItemWindow.transform.localScale = Vector3.zero;
			b.Each(typeof(Image), "Canvas/GetItemWindow/itemImage");
			b.Each(typeof(Text), "Canvas/GetItemWindow/itemName");
			scene.Effects = b.Obj("Canvas/Effects");
			b.Each(typeof(Image), "Canvas/LeftButton", "Canvas/RightButton", "Canvas/MenuButton", "Canvas/hintPopButton");
			// The copy an item icon drags (Inspector prefab itemIcon.dragImage).
			var drag = new GameObject("dragImage", typeof(Image));
			Host.RegisterPrefab("Canvas/ItemBox/dragImage", drag);
			for (int i = 1; i <= 5; i++) b.Obj("Canvas/ItemBox/Item" + i, typeof(Image), typeof(itemIcon)).GetComponent<itemIcon>().dragImage = drag;
			b.Each(typeof(RectTransform), "Canvas/action", "Canvas/stageHint", "Canvas/itemPoints");
			// Room 29's one-stroke timer (oneStrokeTimerManage).
			if (Resources.Load<GameObject>("Stage/stage29") == null)
			{
				var room = new SceneBuild();
				room.Obj("stage29/object/Center/timerBack/gameTimer", typeof(Text), typeof(timer));
				room.Prefab("Stage/stage29");
			}
			// Inspector data: the room prefab for each stage ("Stage/stage" + stageNumberData[n]);
			// a blank room and a blank hint ("StageHint/stage{n}_1") where none is registered.
			scene.stageNumberData = new int[49];
			for (int i = 0; i < 49; i++)
			{
				scene.stageNumberData[i] = i;
				foreach (var path in new[] { "Stage/stage" + i, "StageHint/stage" + i + "_1" })
					if (Resources.Load<GameObject>(path) == null) Host.RegisterPrefab(path, new GameObject(path.Substring(path.IndexOf('/') + 1)));
			}
		},
		["Game"] = b => GameScene(b, true),
	};
}
