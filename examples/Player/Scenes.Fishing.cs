using System;
using System.Collections.Generic;
using Kender.uGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>The fishing game's scenes and the objects that live across them.</summary>
public static partial class Scenes
{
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
}
