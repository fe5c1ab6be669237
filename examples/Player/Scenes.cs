using System;
using System.Collections.Generic;
using Kender.uGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// The scenes of both games in their plainest form: for each scene name the code loads, "Main
/// Camera" with that scene's script and the named objects its scripts look up at start; before the
/// first scene, the objects that live across scenes. What is not made here is absent, and the
/// game's own handling applies. No art; prefabs only where a script cannot run without one.
/// </summary>
public static class Scenes
{
	/// <summary>The first scene of each game.</summary>
	public static string FirstScene(string game) => game == "fishing" ? "TITLE" : "logo";

	/// <summary>
	/// Registers the scene loader of "fishing" or "escape", makes the objects that live across
	/// scenes and asks for the first scene (built at the end of the next frame).
	/// </summary>
	public static void Install(string game)
	{
		Dictionary<string, Action<SceneBuild>> scenes;
		var keep = new SceneBuild();
		switch (game)
		{
		case "fishing": scenes = Fishing(); FishingCommon(keep); break;
		case "escape": scenes = Escape(); EscapeCommon(keep); break;
		default: throw new ArgumentException("unknown game: " + game);
		}
		keep.Done(true);
		Host.SceneLoader = name =>
		{
			var b = new SceneBuild();
			if (scenes.TryGetValue(name, out var build)) build(b);
			else Debug.LogError("Scene '" + name + "' couldn't be loaded");
			b.Done();
		};
		SceneManager.LoadScene(FirstScene(game));
	}

	// ---------------------------------------------------------------- fishing

	/// <summary>The "Common" manager set (BaseScene.GetObjects), kept across scenes.</summary>
	public static void FishingCommon(SceneBuild b)
	{
		b.Obj("Common", typeof(InitCommon));
		BlackBoardAndAudio(b, "Common/");
		b.Obj("Common/Master", typeof(MasterTable), typeof(InitMaster));
		b.Obj("Common/UserData", typeof(UserDataTable), typeof(LoadUserData), typeof(SaveUserData));
		b.Obj("Common/Network", typeof(CommunicateIF));
		b.Obj("Common/SceneChange", typeof(SceneChangeManager), typeof(SceneChangeEffect));
		b.Obj("Common/Popup", typeof(PopupManager), typeof(MakePopupData), typeof(SpecialPopupManager), typeof(MakeSpecialPopupData));
		b.Obj("Common/Load", typeof(LoadAssets));
		b.Obj("Common/Shop", typeof(ShopManager));
		b.Obj("Common/Init", typeof(InitGame), typeof(CheckDownloadList));
		b.Obj("Common/SelectFish", typeof(SelectFish));
		// The popup frames and buttons PopupManager and Popup instantiate (Resources "Common/Popup/...").
		foreach (var size in new[] { "Small", "Middle", "Big" })
		{
			var frame = new SceneBuild();
			frame.Obj("Popup_" + size, typeof(Popup));
			frame.Obj("Popup_" + size + "/Board/PopupText", typeof(Text));
			for (int i = 1; i <= 5; i++) frame.Obj("Popup_" + size + "/Board/ButtonPosition/Position" + i);
			frame.Prefab("Common/Popup/Frame/Popup_" + size);
		}
		foreach (var name in new[] { "Button", "BlueButton" })
		{
			var button = new SceneBuild();
			button.Obj(name, typeof(Button), typeof(PopupButton));
			button.Obj(name + "/Text", typeof(Text));
			button.Prefab("Common/Popup/Button/" + name);
		}
	}

	/// <summary>The first groups BaseScene looks up: the blackboards, the scene-change state, SE and BGM.</summary>
	static void BlackBoardAndAudio(SceneBuild b, string at)
	{
		b.Obj(at + "BlackBoard", typeof(GameBlackBoard), typeof(NetworkBlackBoard), typeof(SceneChangeBlackBoard),
			typeof(ServerDataShareData), typeof(SelectItemBlackBoard), typeof(RankingShareData), typeof(SpriteBlackBoard),
			typeof(ShopShareData), typeof(DownloadShareData));
		b.Obj(at + "State", typeof(SceneChangeState));
		b.Obj(at + "SEFish", typeof(AudioSource), typeof(SEManager));
		b.Obj(at + "BGMFish", typeof(AudioSource), typeof(BGMManager));
	}

	static Dictionary<string, Action<SceneBuild>> Fishing() => new Dictionary<string, Action<SceneBuild>>
	{
		["TITLE"] = b =>
		{
			b.Camera(typeof(OpeningScene));
			b.Each(typeof(Image), "Canvas/Image", "Canvas/Image1");
			b.Obj("Canvas/Text", typeof(Text));
			b.Obj("Canvas/BlackPanel", typeof(Image));
		},
		["Title"] = b =>
		{
			b.Camera(typeof(TitleScene));
			b.Each(typeof(Text), "Canvas/UserIdText", "Canvas/UserId");
		},
		["Entry"] = b =>
		{
			var entry = b.Camera(typeof(EntryScript)).GetComponent<EntryScript>();
			SceneBuild.Set(entry, "actionKind", CommunicateDefine.ACTION_KIND.ADD_USER_DATA);
			SceneBuild.Set(entry, "gmBlackOut", b.Off("Canvas/BlackOut", typeof(Image)));
			b.Each(typeof(RectTransform), "Canvas/Agreement", "Canvas/UserEntry", "Canvas/SelectGender",
				"Canvas/Confirmation", "Canvas/FirstGacha", "Canvas/GachaResult");
			b.Obj("Canvas/UserEntry/InputName", typeof(InputField));
			b.Obj("Canvas/UserEntry/InputName/Text", typeof(Text));
			b.Obj("Canvas/UserEntry/InputId", typeof(InputField));
			var combo = b.Add<AComboBox>("Canvas/UserEntry/AreaBox");
			b.Add<AreaComboBox>("Canvas/UserEntry/AreaBox").comboBox = combo;
			b.Obj("Canvas/UserEntry/AreaBox/Button/ComboButton/Text", typeof(Text));
			b.Each(typeof(Text), "Canvas/UserEntry/AttentionNameText", "Canvas/UserEntry/I_Text",
				"Canvas/Confirmation/NameText", "Canvas/Confirmation/AreaText", "Canvas/Confirmation/GenderText");
			for (int i = 0; i < 10; i++) b.Obj("Canvas/GachaResult/Result" + i, typeof(Image));
			GachaAnimation(b);
			b.Obj("Canvas/BlackPanel", typeof(Image));
		},
		["MENU_HOME"] = b =>
		{
			b.Camera(typeof(DownloadScene), typeof(DownloadManager));
			b.Obj("Canvas/ProgressBar", typeof(Image));
			b.Each(typeof(Text), "Canvas/PercentageText", "Canvas/DownloadText", "Canvas/Text1", "Canvas/Text2", "Canvas/Text3");
			b.Obj("Canvas/SkipButton", typeof(Button));
			for (int i = 1; i <= 3; i++) b.Obj("Canvas/ChangeImage/ImageGroup" + i + "/Image", typeof(Image));
		},
		["Home"] = b =>
		{
			// Made before the camera: the shadow has started when HomeScene.Start sends to it.
			b.Obj("Canvas/UnderButtons/Play/Fishshadow", typeof(Image), typeof(FishShadowEffect));
			b.Obj("Canvas/Character", typeof(Image));
			b.Obj("Canvas/Debug_GetAllDataButton", typeof(Button));
			UserInfoBoard(b);
			b.Camera(typeof(HomeScene));
		},
		["Gacha"] = b =>
		{
			var gacha = b.Camera(typeof(GachaScene)).GetComponent<GachaScene>();
			SceneBuild.Set(gacha, "gmBlackOut", b.Off("Canvas/BlackOut", typeof(Image)));
			UserInfoBoard(b);
			List(b, "Canvas/SelectGachaScene/List/ScrollView");
			b.Each(typeof(RectTransform), "Canvas/GachaResult1", "Canvas/GachaResult10");
			GachaAnimation(b);
		},
		["PictureBook"] = b =>
		{
			b.Camera(typeof(PictureBookScene));
			UserInfoBoard(b);
			List(b, "Canvas/ScrollView");
		},
		["Community"] = b =>
		{
			b.Camera(typeof(CommunityScene));
			UserInfoBoard(b);
			b.Each(typeof(RectTransform), "Canvas/Home", "Canvas/FriendList", "Canvas/Approval", "Canvas/Request",
				"Canvas/Board", "Canvas/Invite", "Canvas/Mail", "Canvas/Shop");
			foreach (var list in new[] { "List", "Request", "Approval", "Mail" }) List(b, "Canvas/" + list + "/ScrollView");
			b.Obj("Canvas/Mail/Button", typeof(Button));
			b.Obj("Canvas/BlackPanel", typeof(Image));
		},
		["MyStatus"] = b =>
		{
			b.Camera(typeof(MyStatusScene));
			UserInfoBoard(b);
			b.Each(typeof(RectTransform), "Canvas/MyStatus", "Canvas/Evolution", "Canvas/BoyScrollView", "Canvas/GirlScrollView", "Canvas/MaterialList");
			b.Each(typeof(Text), "Canvas/MyStatus/Name", "Canvas/MyStatus/LevelText", "Canvas/MyStatus/AreaText",
				"Canvas/MyStatus/NowFriend", "Canvas/MyStatus/MaxFriend", "Canvas/MyStatus/SaoLevel", "Canvas/MyStatus/ReelLevel",
				"Canvas/MyStatus/LineLevel", "Canvas/MyStatus/UkiLevel", "Canvas/MyStatus/HariLevel", "Canvas/MyStatus/TitleText",
				"Canvas/MyStatus/GutsShotText", "Canvas/MyStatus/RodRushText", "Canvas/MyStatus/Tsurigu/ATKText");
			b.Each(typeof(Image), "Canvas/MyStatus/CharacterIcon", "Canvas/MyStatus/AttributionColor",
				"Canvas/SelectSeibetsu/BoyTexture", "Canvas/SelectSeibetsu/GirlTexture");
			var kinds = new[] { "Sao", "Reel", "Line", "Uki", "Hari" };
			for (int i = 0; i < kinds.Length; i++)
				Icon(b, "Canvas/MyStatus/Tsurigu/" + kinds[i] + "Button", typeof(EquipIcon)).GetComponent<EquipIcon>().kindId = (ConstDBValue.ITEM_KIND_ID)i;
			foreach (var a in new[] { "Hot", "Cute", "Charisma", "Genius", "Cool" })
				for (int i = 1; i <= 2; i++)
					b.Each(typeof(Image), "Canvas/Evolution/Evolution" + a + i + "Boy", "Canvas/Evolution/Evolution" + a + i + "Girl");
		},
		["ItemList"] = b =>
		{
			var list = b.Camera(typeof(ItemListScene)).GetComponent<ItemListScene>();
			list.actionKind = CommunicateDefine.ACTION_KIND.SELL_ITEM;
			list.actionKind2 = CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM;
			list.actionKind3 = CommunicateDefine.ACTION_KIND.ENFORCE_ITEM;
			b.Obj("Main Camera", typeof(CreateItemList));
			UserInfoBoard(b);
			ItemListObjects(b);
		},
		["Ranking"] = b =>
		{
			b.Camera(typeof(RankingScene));
			UserInfoBoard(b);
			b.Each(typeof(Button), "Canvas/pageTop/Target/btnFriend", "Canvas/pageTop/Target/btnNational", "Canvas/pageTop/Target/btnUser",
				"Canvas/pageTop/Term/btnMonthly", "Canvas/pageTop/Term/btnWeekly");
			b.Obj("Canvas/pageTop/LeftTime/txtTime", typeof(Text));
			List(b, "Canvas/pageNational/ScrollView");
			List(b, "Canvas/pageFriend/ScrollView");
		},
		["Game"] = b => GameScene(b, false),
	};

	/// <summary>A scroll list (MakeListData builds the rows' data, ListManager and EachListManager the rows).</summary>
	static GameObject List(SceneBuild b, string path)
	{
		b.Obj(path + "/Content");
		return b.Obj(path, typeof(MakeListData), typeof(ListManager), typeof(EachListManager));
	}

	/// <summary>An item icon (BaseIcon: IconBack and IconFore images).</summary>
	static GameObject Icon(SceneBuild b, string path, Type icon)
	{
		b.Each(typeof(Image), path + "/IconBack", path + "/IconFore");
		return b.Obj(path, typeof(Image), icon);
	}

	/// <summary>The item list, enhance and evolve panels ItemListScene.ObjectSetting looks up.</summary>
	static void ItemListObjects(SceneBuild b)
	{
		b.Each(typeof(RectTransform), "Canvas/ItemList", "Canvas/UpItem", "Canvas/UpItemAnimation/ShineEffectContainer",
			"Canvas/EvolutionAnimation/Wave");
		SceneBuild.Set(b.Add<CreateUpItemList>("Canvas/SelectUpItemList"), "gmScrollView", List(b, "Canvas/SelectUpItemList/UpItemScrollView"));
		b.Obj("Canvas/EvolutionItemList", typeof(CreateEvolutionItemList));
		List(b, "Canvas/ItemList/ListScrollView");
		List(b, "Canvas/EvolutionItemList/EvolutionScrollView");
		b.Each(typeof(Image), "Canvas/UpItem/ItemStatus/LvBar", "Canvas/UpItem/ItemStatus/LvAfterBar",
			"Canvas/UpItemAnimation/UpAnimationImage", "Canvas/UpItemResult/ResultItemStatus/UpResultImage",
			"Canvas/UpItemResult/ResultItemStatus/LvBar", "Canvas/EvolutionAnimation/MaterialImages/EvolutionAnimationImage",
			"Canvas/EvolutionResult/ResultItemStatus/EvolutionResultImage", "Canvas/EvolutionResult/ResultItemStatus/LvBar");
		foreach (var icon in new[] { "ItemList/ItemStatus/BigIcon", "UpItem/ItemStatus/BigIcon", "EvolutionItem/BaseItem/BigIcon",
			"EvolutionItem/BaseItem/SozaiBigIcon", "EvolutionItem/AfterItem/AfterIcon", "EvolutionItem/SozaiItem/Material1/Icon",
			"EvolutionItem/SozaiItem/Material2/Icon" })
			Icon(b, "Canvas/" + icon, typeof(SetBigIcon));
		b.Each(typeof(Text), "Canvas/ItemList/ItemStatus/ItemNameText", "Canvas/ItemList/ItemStatus/NowLevel",
			"Canvas/ItemList/ItemStatus/MaxLevel", "Canvas/ItemList/ItemStatus/StatusRareText", "Canvas/ItemList/ItemStatus/RushText",
			"Canvas/ItemList/ItemStatus/Attribution", "Canvas/ItemList/ItemStatus/Kind", "Canvas/ItemList/ItemStatus/RushName",
			"Canvas/ItemList/ListCPText", "Canvas/ItemList/ListEPText", "Canvas/ItemList/ListLevelText",
			"Canvas/EvolutionItem/BaseItem/BaseLvText", "Canvas/EvolutionItem/BaseItem/SozaiLvText",
			"Canvas/UpItem/ItemStatus/UpNowLv", "Canvas/UpItem/ItemStatus/UpRareText", "Canvas/UpItem/ItemStatus/UpMaxLv",
			"Canvas/UpItem/ItemStatus/NextLvText", "Canvas/UpItem/Material/AfterStatus/CPText", "Canvas/UpItem/Material/AfterStatus/EPText",
			"Canvas/EvolutionItem/SozaiItem/Material1/Material1Possess", "Canvas/EvolutionItem/SozaiItem/Material1/Material1Num",
			"Canvas/EvolutionItem/SozaiItem/Material2/Material2Possess", "Canvas/EvolutionItem/SozaiItem/Material2/Material2Num",
			"Canvas/EvolutionItem/SozaiItem/CPText");
		foreach (var result in new[] { "EvolutionResult", "UpItemResult" })
			b.Each(typeof(Text), "Canvas/" + result + "/ResultItemStatus/UpNowLv", "Canvas/" + result + "/ResultItemStatus/UpMaxLv",
				"Canvas/" + result + "/ResultItemStatus/NextLvText", "Canvas/" + result + "/ResultItemStatus/UpRareText");
		b.Each(typeof(Text), "Canvas/EvolutionResult/ResultItemStatus/ResultItemName", "Canvas/EvolutionResult/ResultItemStatus/EvolutionRareText");
		b.Each(typeof(Button), "Canvas/ItemList/SellButton", "Canvas/ItemList/UpButton", "Canvas/ItemList/EvolutionButton",
			"Canvas/EvolutionItem/StartButton", "Canvas/UpItem/UpOkButton");
		b.Obj("Canvas/ItemList/ItemInformationButton", typeof(Button), typeof(ItemInformationButton));
		for (int i = 1; i <= 10; i++)
			b.Each(typeof(Image), "Canvas/UpItem/Material/EnforceMaterial" + i + "/IconFore", "Canvas/UpItem/Material/EnforceMaterial" + i + "/IconBack");
	}

	/// <summary>The status header of the menu scenes (SetUserInfo on "UserInfoBoard").</summary>
	static void UserInfoBoard(SceneBuild b)
	{
		b.Obj("UserInfoBoard", typeof(SetUserInfo));
		b.Each(typeof(Text), "UserInfoBoard/Level/Lv_Value", "UserInfoBoard/CP/CP_Value", "UserInfoBoard/Gold/Gold_Value",
			"UserInfoBoard/UserName/UserName_Value", "UserInfoBoard/Guts/GutsTime_Value");
		b.Obj("UserInfoBoard/Level/Gauge_Value", typeof(Image));
		for (int i = 1; i <= 5; i++) b.Obj("UserInfoBoard/Guts/Guts_Icons/Guts_Icon_" + i, typeof(Image));
		b.Obj("UserInfoBoard/News", typeof(Button));
		b.Obj("UserInfoBoard/News/News_Exclamation", typeof(Image));
	}

	/// <summary>The gacha animation canvas (GachaAnimation looks up its dolphin and gift).</summary>
	static void GachaAnimation(SceneBuild b)
	{
		b.Obj("GachaAnimation", typeof(Canvas));
		b.Each(typeof(Image), "GachaAnimation/AnimationObject/Dolphin", "GachaAnimation/AnimationObject/Gift");
		b.Add<GachaAnimation>("GachaAnimation");
	}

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

	// ---------------------------------------------------------------- shared

	/// <summary>
	/// The ball-chain "Game" scene: the engine's objects, their Inspector references wired to plain
	/// objects; the escape build adds its systemManager, menu, result windows and popups.
	/// </summary>
	static void GameScene(SceneBuild b, bool escape)
	{
		b.Camera();
		// The escape build has no "Common" set: the engine's blackboard and audio live in its scene.
		if (escape)
		{
			b.Obj("Common", typeof(InitCommon));
			BlackBoardAndAudio(b, "Common/");
		}
		var maker = b.Obj("BallMakerContainer/BallMakerOrigin", typeof(BallMakerScript));
		SceneBuild.Set(b.Add<BallMakerManager>("BallMakerContainer"), "trBallMakerOrigin", maker.transform);
		var master = b.Obj("GameMaster", typeof(GameMaster), typeof(GameStreamMaster), typeof(GameRodRush), typeof(GameGutsShot), typeof(RodRushAnimation));
		foreach (var c in master.GetComponents<MonoBehaviour>()) b.Wire(c, "Canvas/GameMaster");
		b.Obj("Canvas/GameMaster/gmSpecialButton/ButtonChara", typeof(Image));
		b.Obj("Canvas/GameMaster/trCountDown/Icon", typeof(Text));
		b.Wire(b.Add<AnimationStocker>("AnimationStocker"), "Canvas/AnimationStocker");
		b.Obj("GameBlackoutCurtain", typeof(Image), typeof(GameBlackoutCurtain));
		b.Each(typeof(RectTransform), "BallContainer", "ParticleContainer", "floorB");
		b.Obj("SkillBlackout", typeof(SpriteRenderer));
		for (int i = 1; i <= 4; i++) b.Obj("background" + i + "_blackout", typeof(SpriteRenderer));
		// The ball and its fish sprite, as BallMakerManager loads them.
		var ball = new SceneBuild();
		var g = ball.Obj("BallBase", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D));
		g.tag = "Ball";
		ball.Wire(ball.Add<BallScript>("BallBase"), "BallBase");
		ball.Prefab("Scenes/Game/Ball/BallBase");
		var child = new SceneBuild();
		child.Obj("BallChildBase", typeof(SpriteRenderer));
		child.Prefab("Scenes/Game/Ball/BallChildBase");
		b.Each(typeof(Text), "Canvas/targetScoreText", "Canvas/Chain/ChainText", "Canvas/Chain/ChainHedder");
		b.Off("Canvas/TimeUpPanel");
		b.Obj("Canvas/TimeUpPanel/target/targetScoreText", typeof(Text));
		var face = b.Add<hanakoFaceSystem>("Canvas/face");
		face.face = new GameObject[5];
		for (int i = 0; i < 5; i++) face.face[i] = b.Obj("Canvas/face/face" + i, typeof(Image));
		if (!escape) return;
		Ads(b);
		b.Obj("SystemManager", typeof(systemManager));
		b.Obj("Canvas/MenuWindow/moveHint", typeof(Button));
		b.Obj("Canvas/MenuWindow/miniHint");
		b.Obj("Canvas/gameOver/over", typeof(Animator));
		b.Obj("Canvas/stageClear/clear", typeof(Animator));
		b.Obj("Canvas/Effects");
		foreach (var e in new[] { "black", "allBlack", "clearNoTouch", "noTouch" }) b.Off("Canvas/Effects/" + e);
		PopUp(b, "Canvas/popUp");
		b.Obj("Canvas/popUp/StartWait", typeof(startWait));
		b.Obj("Canvas/popUp/StartWait/back/SecondText", typeof(Text));
	}
}
