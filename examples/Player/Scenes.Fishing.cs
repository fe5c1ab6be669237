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
		// LeaveProcess: back from the background, the header is refreshed.
		b.Obj("Common", typeof(InitCommon), typeof(LeaveProcess));
		// The blackboards, the scene-change state and the SE and BGM objects are made before the
		// other managers, as BaseScene looks these up first.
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
		// The prefabs are built together with the Common set, so every build of Common also brings
		// the popups, rows and loading screens the managers instantiate.
		FishingPrefabs();
	}

	/// <summary>The first groups BaseScene looks up: the blackboards, the scene-change state, SE and BGM.</summary>
	static void BlackBoardAndAudio(SceneBuild b, string at)
	{
		b.Obj(at + "BlackBoard", typeof(GameBlackBoard), typeof(NetworkBlackBoard), typeof(SceneChangeBlackBoard),
			typeof(ServerDataShareData), typeof(SelectItemBlackBoard), typeof(RankingShareData), typeof(SpriteBlackBoard),
			typeof(ShopShareData), typeof(DownloadShareData));
		b.Obj(at + "State", typeof(SceneChangeState));
		// The clips of each kind, in the kinds' order (blank placeholders).
		b.Obj(at + "SEFish", typeof(AudioSource), typeof(SEManager)).GetComponent<SEManager>().seClips = Clips<AudioDefine.SE_KIND>("SE/");
		b.Obj(at + "BGMFish", typeof(AudioSource), typeof(BGMManager)).GetComponent<BGMManager>().bgmClips = Clips<AudioDefine.BGM_KIND>("BGM/");
	}

	/// <summary>
	/// One clip per enum name, loaded from folder + name, in the enum's value order, so clip i
	/// matches kind i only while the kinds run 0, 1, 2... without gaps. A kind named X in BGM_KIND
	/// loads "BGM/X". A name with no resource leaves a null entry, and PlayBGM warns and plays
	/// nothing for it.
	/// </summary>
	static AudioClip[] Clips<T>(string folder) where T : Enum => Array.ConvertAll(Enum.GetNames(typeof(T)), n => Resources.Load<AudioClip>(folder + n));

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
			// The field is named by a string, so renaming it in EntryScript must be matched here;
			// the compiler will not catch it.
			SceneBuild.Set(entry, "actionKind", CommunicateDefine.ACTION_KIND.ADD_USER_DATA);
			// The BlackOut image is handed to the script as gmBlackOut.
			SceneBuild.Set(entry, "gmBlackOut", b.Off("Canvas/BlackOut", typeof(Image)));
			b.Each(typeof(RectTransform), "Canvas/Agreement", "Canvas/UserEntry", "Canvas/SelectGender",
				"Canvas/Confirmation", "Canvas/FirstGacha", "Canvas/GachaResult");
			b.Obj("Canvas/UserEntry/InputName", typeof(InputField));
			b.Obj("Canvas/UserEntry/InputName/Text", typeof(Text));
			b.Obj("Canvas/UserEntry/InputId", typeof(InputField));
			// The combo box is added first so AreaComboBox on the same object can be given it on
			// the next line.
			var combo = b.Add<AComboBox>("Canvas/UserEntry/AreaBox");
			b.Add<AreaComboBox>("Canvas/UserEntry/AreaBox").comboBox = combo;
			b.Obj("Canvas/UserEntry/AreaBox/Button/ComboButton/Text", typeof(Text));
			b.Each(typeof(Text), "Canvas/UserEntry/AttentionNameText", "Canvas/UserEntry/I_Text",
				"Canvas/Confirmation/NameText", "Canvas/Confirmation/AreaText", "Canvas/Confirmation/GenderText");
			// Five first-gacha slots, Result0 to Result4.
			for (int i = 0; i < 5; i++) ResultSlot(b, "Canvas/GachaResult/Result" + i);
			GachaAnimation(b);
			b.Obj("Canvas/BlackPanel", typeof(Image));
		},
		["MENU_HOME"] = b =>
		{
			b.Camera(typeof(DownloadScene), typeof(DownloadManager));
			b.Obj("Canvas/ProgressBar", typeof(Image));
			b.Each(typeof(Text), "Canvas/PercentageText", "Canvas/DownloadText", "Canvas/Text1", "Canvas/Text2", "Canvas/Text3");
			b.Obj("Canvas/SkipButton", typeof(Button));
			// ImageGroup1 to ImageGroup3, counted from 1.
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
			// One slot for a single pull (Result1_0) and ten for a ten pull (Result10_0 to
			// Result10_9).
			ResultSlot(b, "Canvas/GachaResult1/Result1_0");
			for (int i = 0; i < 10; i++) ResultSlot(b, "Canvas/GachaResult10/Result10_" + i);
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
			// Five attributes, two stages and a boy and a girl image each: 5 × 2 × 2 = 20 images.
			foreach (var a in new[] { "Hot", "Cute", "Charisma", "Genius", "Cool" })
				for (int i = 1; i <= 2; i++)
					b.Each(typeof(Image), "Canvas/Evolution/Evolution" + a + i + "Boy", "Canvas/Evolution/Evolution" + a + i + "Girl");
			// A button a character of the content's MstCharacter (ids 1 and 2), as boy and as girl.
			foreach (var view in new[] { "Boy", "Girl" })
				for (int id = 1; id <= 2; id++)
					b.Obj("Canvas/" + view + "ScrollView/Chara" + id, typeof(Button), typeof(EvolutionCharacterButton))
						.GetComponent<EvolutionCharacterButton>().button_charaId = id;
			b.Obj("Canvas/MaterialList/ItemStatus/MaterialFore", typeof(Image));
			Parts(b, "Canvas/MaterialList/ItemStatus/", typeof(Text), "ItemNameText", "InfoText", "PossesionText");
			// Material_Scale0 to 4 and Material_Fin0 to 4, ten counters in all.
			foreach (var m in new[] { "Scale", "Fin" })
				for (int i = 0; i < 5; i++) b.Obj("Canvas/MaterialList/Material/Material_" + m + i + "/P_Count", typeof(Text));
			// Added after the counters and the item status labels above exist.
			b.Add<MyStatusMaterialList>("Canvas/MaterialList");
		},
		["ItemList"] = b =>
		{
			var list = b.Camera(typeof(ItemListScene)).GetComponent<ItemListScene>();
			// The three requests the scene sends: selling, evolving and enhancing an item.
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
		// The framework's samples: the scene's script and its buttons.
		["AScene"] = b => SampleScene(b, typeof(ASceneChangeSample), "B", "C"),
		["BScene"] = b => SampleScene(b, typeof(BSceneChangeSample), "A", "C"),
		["CScene"] = b => SampleScene(b, typeof(CSceneChangeSample), "A", "B"),
		["PopupSampleScene"] = b =>
		{
			b.Camera(typeof(PopupSampleScene));
			b.Obj("Canvas/Button", typeof(Button), typeof(PopupSampleButton));
		},
		["NetworkSampleScene"] = b =>
		{
			// The sample sends the add-user request.
			b.Camera(typeof(NetworkSampleScene)).GetComponent<NetworkSampleScene>().actionKind = CommunicateDefine.ACTION_KIND.ADD_USER_DATA;
			b.Obj("Canvas/Button", typeof(Button), typeof(NetworkSampleButton));
		},
		["phpTestScene"] = b => b.Camera(typeof(phpTestScene)).GetComponent<phpTestScene>().actionKind = CommunicateDefine.ACTION_KIND.ADD_USER_DATA,
	};

	/// <summary>A scene-change sample: its script, and a SampleButton to each other scene ("ToB" sends TapSceneChangeButtonToB).</summary>
	static void SampleScene(SceneBuild b, Type script, params string[] to)
	{
		b.Camera(script);
		// With "B" this makes Canvas/ToB, whose SampleButton sends "TapSceneChangeButtonToB".
		foreach (var s in to) b.Obj("Canvas/To" + s, typeof(Button)).AddComponent<SampleButton>().targetMessage = "TapSceneChangeButtonTo" + s;
	}

	/// <summary>A scroll list (MakeListData builds the rows' data, ListManager and EachListManager the rows).</summary>
	static GameObject List(SceneBuild b, string path)
	{
		// The rows' parent, made before the list scripts go on the scroll view.
		b.Obj(path + "/Content");
		// Returns the scroll view root, not Content, so callers can add their own list scripts to
		// it.
		return b.Obj(path, typeof(MakeListData), typeof(ListManager), typeof(EachListManager));
	}

	/// <summary>An item icon (BaseIcon: IconBack and IconFore images).</summary>
	static GameObject Icon(SceneBuild b, string path, Type icon)
	{
		// The icon script's two images are children; the root holds its own Image and the script.
		b.Each(typeof(Image), path + "/IconBack", path + "/IconFore");
		return b.Obj(path, typeof(Image), icon);
	}

	/// <summary>A gacha result slot: the item's big icon; a tap opens the item's details.</summary>
	static void ResultSlot(SceneBuild b, string path)
	{
		Icon(b, path, typeof(SetBigIcon));
		b.Add<ItemInformationButton>(path).targetMessege = "SpecialItemInformationPopup";
	}

	/// <summary>The item list, enhance and evolve panels ItemListScene.ObjectSetting looks up.</summary>
	static void ItemListObjects(SceneBuild b)
	{
		b.Obj("Canvas", typeof(Canvas));
		b.Each(typeof(RectTransform), "Canvas/ItemList", "Canvas/UpItem", "Canvas/UpItemAnimation/ShineEffectContainer",
			"Canvas/EvolutionAnimation/Wave", "Canvas/UpItemAnimation/PitchSource");
		// CreateUpItemList gets the scroll view root that List returns as its gmScrollView.
		SceneBuild.Set(b.Add<CreateUpItemList>("Canvas/SelectUpItemList"), "gmScrollView", List(b, "Canvas/SelectUpItemList/UpItemScrollView"));
		b.Obj("Canvas/EvolutionItemList", typeof(CreateEvolutionItemList));
		// The rows find their list through these scripts on the scroll views.
		b.Add<UpItemScrollView>("Canvas/SelectUpItemList/UpItemScrollView");
		List(b, "Canvas/ItemList/ListScrollView").AddComponent<ItemListScrollScript>();
		List(b, "Canvas/EvolutionItemList/EvolutionScrollView").AddComponent<EvolutionScrollView>();
		// EAMaterial0 to EAMaterial9, counted from 0; the enhance materials below run 1 to 10.
		for (int i = 0; i < 10; i++) Icon(b, "Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i, typeof(SetBigIcon));
		// Material1 and Material2 each hold an Icon child.
		for (int i = 1; i <= 2; i++) Icon(b, "Canvas/EvolutionItem/SozaiItem/Material" + i + "/Icon", typeof(SetMaterialIcon));
		b.Each(typeof(Image), "Canvas/UpItem/ItemStatus/LvBar", "Canvas/UpItem/ItemStatus/LvAfterBar",
			"Canvas/UpItemAnimation/UpAnimationImage", "Canvas/UpItemResult/ResultItemStatus/UpResultImage",
			"Canvas/UpItemResult/ResultItemStatus/LvBar", "Canvas/EvolutionAnimation/MaterialImages/EvolutionAnimationImage",
			"Canvas/EvolutionResult/ResultItemStatus/EvolutionResultImage", "Canvas/EvolutionResult/ResultItemStatus/LvBar",
			"Canvas/EvolutionAnimation/MaterialImages/SameItemImage");
		foreach (var icon in new[] { "ItemList/ItemStatus/BigIcon", "UpItem/ItemStatus/BigIcon", "EvolutionItem/BaseItem/BigIcon",
			"EvolutionItem/BaseItem/SozaiBigIcon", "EvolutionItem/AfterItem/AfterIcon" })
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
		// Both result panels carry the same four labels under ResultItemStatus.
		foreach (var result in new[] { "EvolutionResult", "UpItemResult" })
			b.Each(typeof(Text), "Canvas/" + result + "/ResultItemStatus/UpNowLv", "Canvas/" + result + "/ResultItemStatus/UpMaxLv",
				"Canvas/" + result + "/ResultItemStatus/NextLvText", "Canvas/" + result + "/ResultItemStatus/UpRareText");
		b.Each(typeof(Text), "Canvas/EvolutionResult/ResultItemStatus/ResultItemName", "Canvas/EvolutionResult/ResultItemStatus/EvolutionRareText");
		b.Each(typeof(Button), "Canvas/ItemList/SellButton", "Canvas/ItemList/UpButton", "Canvas/ItemList/EvolutionButton",
			"Canvas/EvolutionItem/StartButton", "Canvas/UpItem/UpOkButton");
		b.Obj("Canvas/ItemList/ItemInformationButton", typeof(Button), typeof(ItemInformationButton));
		// EnforceMaterial1 to EnforceMaterial10, each with only the two icon images.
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
		// Guts_Icon_1 to Guts_Icon_5, counted from 1.
		for (int i = 1; i <= 5; i++) b.Obj("UserInfoBoard/Guts/Guts_Icons/Guts_Icon_" + i, typeof(Image));
		b.Obj("UserInfoBoard/News", typeof(Button));
		b.Obj("UserInfoBoard/News/News_Exclamation", typeof(Image));
	}

	/// <summary>The gacha animation canvas (GachaAnimation looks up its dolphin and gift).</summary>
	static void GachaAnimation(SceneBuild b)
	{
		b.Obj("GachaAnimation", typeof(Canvas));
		b.Each(typeof(Image), "GachaAnimation/AnimationObject/Dolphin", "GachaAnimation/AnimationObject/Gift");
		// Added after the dolphin and gift exist under it.
		b.Add<GachaAnimation>("GachaAnimation");
	}

	// ---------------------------------------------------------------- fishing prefabs

	/// <summary>The prefabs the fishing scripts load: popup frames, loading screens, list rows, special popups.</summary>
	static void FishingPrefabs()
	{
		// The popup frames and buttons PopupManager and Popup instantiate.
		foreach (var size in new[] { "Small", "Middle", "Big" })
			Prefab("Common/Popup/Frame/Popup_" + size, new[] { typeof(Popup) }, (p, at) =>
			{
				p.Obj(at + "Board/PopupText", typeof(Text));
				// Position1 to Position5 mark where the popup's buttons go.
				for (int i = 1; i <= 5; i++) p.Obj(at + "Board/ButtonPosition/Position" + i);
			});
		foreach (var name in new[] { "Button", "BlueButton" })
			Prefab("Common/Popup/Button/" + name, new[] { typeof(Button), typeof(PopupButton) }, (p, at) => p.Obj(at + "Text", typeof(Text)));
		Prefab("Common/Loading/LoadingTransparent", new[] { typeof(Image) });
		Prefab("Common/Loading/LoadingBlackout", new[] { typeof(Image) });
		Prefab("Common/Other/SimpleBlack", new[] { typeof(Image) });
		Prefab("Common/Other/BlackoutCurtainCanvas", new[] { typeof(Canvas), typeof(BlackoutCurtain) }, (p, at) =>
		{
			p.Obj(at + "Image", typeof(Image));
			p.Obj(at + "Panel/Message", typeof(Text));
		});

		// List rows: the labels MakeListData names, the icons and buttons the row scripts look up.
		foreach (var row in new[] { "FriendListBase", "FriendRequestListBase", "FriendApprovalListBase" })
			Prefab("Scenes/Community/Friend/" + row, new[] { typeof(FriendListSet) }, (p, at) =>
			{
				p.Obj(at + "txtName", typeof(Text));
				p.Obj(at + "CharaIcon", typeof(Image), typeof(Button));
				p.Obj(at + "GutsButton", typeof(Button));
			});
		Prefab("Scenes/Community/Mail/MailBase", new[] { typeof(MailListSet) },
			(p, at) => Parts(p, at, typeof(Text), "Title", "Mail", "ReceivedDate", "PlusBonusText"));
		Prefab("Scenes/Ranking/NationalRankingBase", new[] { typeof(SetRankingList) }, (p, at) =>
		{
			Parts(p, at, typeof(Text), "txtName", "RankBase/txtRank", "AreaBack/txtArea", "txtScore");
			p.Obj(at + "CharaIcon", typeof(Image), typeof(Button));
		});
		Prefab("Scenes/Gacha/GachaListBase", new[] { typeof(GachaListSet) }, (p, at) =>
		{
			Parts(p, at, typeof(Text), "GachaName", "label1", "label2", "label3", "label4");
			Parts(p, at, typeof(Image), "CPImage1", "CPImage2");
		});
		// The shops, in the order of ShopPopUp.SHOP_POPUP_KIND, and ShopConfirmPopup.SHOP_POPUP_KIND.
		var shops = new[] { ("Gold", "BuyGold", typeof(SetShopGoldList), "txtPrice"), ("CP", "TradeCP", typeof(SetShopCPList), "txtCP"),
			("Guts", "TradeGuts", typeof(SetShopGutsList), "txtGuts"), ("Item", "TradeItem", typeof(SetShopItemList), "txtItem") };
		for (int i = 0; i < shops.Length; i++)
		{
			var (kind, popup, script, label) = shops[i];
			Prefab("Scenes/Shop/ListBase/Trade" + kind + "ListBase", new[] { script }, (p, at) =>
			{
				Parts(p, at, typeof(Text), label, "txtGold");
				Parts(p, at, typeof(Image), "S_icon", "imgGuts");
			});
			// The loop index becomes shopKind, so each entry's place must equal its
			// SHOP_POPUP_KIND value.
			Popup("Scenes/Shop/Popup/" + popup, typeof(ShopPopUp), (p, at) => List(p, at + "Board/ScrollView"))
				.GetComponent<ShopPopUp>().shopKind = (ShopPopUp.SHOP_POPUP_KIND)i;
		}
		// The index becomes ShopConfirmPopup's shopKind: ConfirmGold is 0, ConfirmItem 3,
		// GoldShortage 6.
		var confirms = new[] { "ConfirmGold", "ConfirmCP", "ConfirmGuts", "ConfirmItem", "ExtendItemBox", "ExtendFriendBox", "GoldShortage" };
		for (int i = 0; i < confirms.Length; i++)
			Popup("Scenes/Shop/Popup/" + confirms[i], typeof(ShopConfirmPopup), (p, at) =>
			{
				Parts(p, at, typeof(Text), "Board/LeftText", "Board/RightText");
				Icon(p, at + "Board/MaterialIcon", typeof(SetMaterialIcon));
			}).GetComponent<ShopConfirmPopup>().shopKind = (ShopConfirmPopup.SHOP_POPUP_KIND)i;

		// Special popups (MakeSpecialPopupData's paths) with the parts their scripts look up.
		// A friend's detail, and the search result FriendDetailPopup shows the same way.
		foreach (var path in new[] { "Common/Other/FriendDetail", "Scenes/Community/Friend/SpecialPopup_SearchResult" })
			Popup(path, typeof(FriendDetailPopup), (p, at) =>
			{
				Parts(p, at + "Board/StatusText/", typeof(Text), "NameText", "ScoreText", "LvText", "AreaText", "EquipText", "ShogoText", "IntroduceText");
				p.Obj(at + "Board/CharaIcon", typeof(Image));
				p.Obj(at + "Board/DeleteFriendButton", typeof(Button));
			});
		Popup("Scenes/Community/Friend/SpecialPopup_SearchFriend", typeof(SearchFriendPopup), (p, at) => Parts(p, at + "Board/", typeof(Text),
			"Text_YourID2", "Input_Search/Text_Hide", "Input_Search/Text_Disp", "Text_Coution"));
		Popup("Scenes/Gacha/NormalGachaPopup", typeof(SpecialGachaPopup));
		Popup("Scenes/Gacha/LoginGachaPopup", typeof(SpecialGachaPopup), (p, at) =>
		{
			p.Obj(at + "Board/NextTime", typeof(Text));
			p.Obj(at + "Board/Special1", typeof(Button));
		});
		Popup("Scenes/Gacha/SpecialGachaPopup", typeof(SpecialGachaPopup), (p, at) => Parts(p, at + "Board/", typeof(Text), "Special1CP", "Special10CP"));
		// One first-visit popup per scene, from FirstCommunity to FirstPlay.
		foreach (var scene in new[] { "Community", "PictureBook", "Gacha", "MyStatus", "ItemList", "Ranking", "Play" })
			Popup("Common/Popup/SpecialFrame/First" + scene, typeof(FirstScenePopup));
		Popup("Common/Popup/SpecialFrame/SpecialPopup_Setting", typeof(SettingPopup), (p, at) => Parts(p, at + "Board/", typeof(Slider), "BGMSlider", "SESlider"));
		Popup("Common/Popup/SpecialFrame/SpecialPopup_PurchaseInfo", typeof(PurchaseInfoPopup), (p, at) => Parts(p, at + "Board/", typeof(Text), "Text_Purchase", "Text_Present"));
		Popup("Common/Popup/SpecialFrame/ItemInformation", typeof(ItemInformationPopup), (p, at) =>
		{
			Parts(p, at + "Board/EditText/", typeof(Text), "ItemName", "LevelNow", "LevelMax", "AttackNum", "SkillName", "SkillDiscription", "SkillLevelNow", "SkillLevelMax");
			Parts(p, at, typeof(Image), "Board", "Board/EditImage/Rarity", "Board/EditImage/Fish", "Board/EditImage/ItemDetail");
		});
		Popup("Scenes/Home/HomeSelectEventPopup", typeof(HomeSelectEvent));
		Popup("Scenes/Home/HomeSelectItemPopup", typeof(HomeSelectItem), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "Element", "TextCantSelectStart", "TextCPOver");
			p.Obj(at + "Board/AttributionColor", typeof(Image));
			p.Obj(at + "Board/Buttons/Start", typeof(Button));
			for (int i = 0; i < 5; i++)
			{
				p.Obj(at + "Board/Item " + i, typeof(Button));
				// change0 to change4 get kinds 0 to 4, the same order as the MyStatus equip
				// buttons; the "Item 0" to "Item 4" names keep their space.
				Icon(p, at + "Board/Buttons/change" + i, typeof(HomeSelectItemIcon)).GetComponent<HomeSelectItemIcon>().kindId = (ConstDBValue.ITEM_KIND_ID)i;
			}
		});
		// Item list rows and the enhance and evolve messages.
		Prefab("Scenes/ItemList/ItemListBase", new[] { typeof(ItemListBaseSet) }, (p, at) => Row(p, at, "Status"));
		// Each row gets the two icon images plus one Text per label, here Status and Level.
		Prefab("Scenes/ItemList/UpBase", new[] { typeof(Button), typeof(UpBase) }, (p, at) => Row(p, at, "Status", "Level"));
		Prefab("Scenes/ItemList/EvolutionBase", new[] { typeof(Button), typeof(EvolutionBase) }, (p, at) => Row(p, at, "Status", "Level"));
		Prefab("Scenes/ItemList/ItemEnforce", new[] { typeof(Image) });
		Prefab("Scenes/ItemList/ItemEvolutiom", new[] { typeof(Image) });
		Popup("Scenes/Mystatus/SelfPopup", typeof(MyStatusPopup), (p, at) =>
		{
			// The InputField draws its text with the SetIntroduce child.
			p.Add<InputField>(at + "Board/InputField").textComponent = p.Add<Text>(at + "Board/InputField/SetIntroduce");
		}).GetComponent<MyStatusPopup>().actionKind = CommunicateDefine.ACTION_KIND.UPDATE_USER_INTRODUCE;
		Popup("Scenes/Mystatus/StatusPopup", typeof(StatusPopup), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "CharaStageText", "AttributionText", "SpecialFormText", "KindText", "NameText",
				"DescriptionText", "SupplementationText", "NoText");
			p.Obj(at + "Board/CharaImage", typeof(Image));
			p.Obj(at + "Board/SelectButton", typeof(Button));
		});
		Popup("Scenes/Mystatus/StatusNoPopup", typeof(StatusNoPopup), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "CharaStageData", "AttributionData", "Image/Material1Count", "Image/Material1Need",
				"Image/Material2Count", "Image/Material2Need", "Image/NeedCP", "Image/Exception");
			Parts(p, at + "Board/", typeof(Image), "CharaImageData", "Image/MaterialIcon1", "Image/MaterialIcon2");
			p.Obj(at + "Board/Image/OkButton", typeof(Button));
		});
		Prefab("Scenes/ListBook/PictureBookListBase", new[] { typeof(PictureSet), typeof(PopupPictureBookButton) }, (p, at) =>
		{
			Parts(p, at, typeof(Image), "FishIcon", "FishFrame");
			p.Obj(at + "Label1", typeof(Text));
		});
		Popup("Scenes/ListBook/SpecialPopup_Picture", typeof(PictureBookPopup), (p, at) =>
		{
			p.Obj(at + "Board/Image", typeof(Image));
			Parts(p, at + "Board/", typeof(Text), "nameText", "attributeText", "getpointText");
		});
		Popup("Scenes/Game/StopPopup", typeof(StopPopup), (p, at) => Parts(p, at + "Board/", typeof(Slider), "BGMSlider", "SESlider"));
		Popup("Scenes/Game/Extend", typeof(GameExtend), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "N_ScoreText", "W_ScoreText", "GoldPossession", "PlayerName");
			p.Obj(at + "Board/CharaImage", typeof(Image));
		});
		Popup("Scenes/Game/GameResult1", typeof(GameResultPopup1), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "PointNum", "ScoreNum", "PlusNum", "UserName", "GetItemName", "GetItemNum");
			p.Obj(at + "Board/GetItemImage", typeof(Image));
		});
		Popup("Scenes/Game/GameHighScore", typeof(GameHighScorePopup), (p, at) =>
		{
			p.Obj(at + "Board/Result/GUTSURIImage", typeof(Image));
			p.Obj(at + "Board/Result/ScoreText", typeof(Text));
		});
		Popup("Scenes/Game/GameResult2", typeof(GameResultPopup2), (p, at) =>
		{
			Parts(p, at + "Board/", typeof(Text), "CharacterLevel/Now", "CharacterLevel/Max", "CharacterLevelUp", "RodSkillLevel/Now", "RodSkillLevel/Max", "SkillLevelUp");
			Parts(p, at + "Board/", typeof(Image), "CharaExpGuage", "RodExpGuage", "CharacterIcon");
			Icon(p, at + "Board/Rod/RodIcon", typeof(SetBigIcon));
		});
	}

	/// <summary>
	/// A prefab Resources.Load(path) returns: a root named after the path's last part with these
	/// components; parts(build, "Root/") makes its children.
	/// </summary>
	static GameObject Prefab(string path, Type[] root, Action<SceneBuild, string> parts = null)
	{
		var p = new SceneBuild();
		// The part after the last '/', e.g. "Common/Popup/Frame/Popup_Small" gives "Popup_Small".
		// A path with no '/' gives -1 + 1 = 0, so the whole path is the name.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		// The root is made first, so the parts' paths, which all start with name + "/", fall under
		// it.
		var g = p.Obj(name, root);
		// The parts run before p.Prefab(path), so they are in place when the prefab is registered.
		parts?.Invoke(p, name + "/");
		p.Prefab(path);
		return g;
	}

	/// <summary>A special popup: SpecialPopup and its script on the root, a Board, and the parts.</summary>
	static GameObject Popup(string path, Type script, Action<SceneBuild, string> parts = null) =>
		Prefab(path, new[] { typeof(SpecialPopup), script }, (p, at) => { p.Obj(at + "Board"); parts?.Invoke(p, at); });

	/// <summary>An item list row: the item's icon and these labels.</summary>
	static void Row(SceneBuild p, string at, params string[] labels)
	{
		Parts(p, at, typeof(Image), "IconBack", "IconFore");
		Parts(p, at, typeof(Text), labels);
	}

	/// <summary>Objects under at with one component each.</summary>
	static void Parts(SceneBuild b, string at, Type component, params string[] names)
	{
		// An empty names list adds nothing.
		foreach (var n in names) b.Obj(at + n, component);
	}
}
