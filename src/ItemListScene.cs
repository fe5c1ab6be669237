/*
 * Runs an equipment screen built from nine UI panels: the item list, enhancement,
 * enhancement-material picking, the enhancement animation and its result, evolution,
 * evolution-material picking, and the evolution animation and its result. Each screen change calls
 * MoveScreenObject with true for one panel and false for the other eight, usually between
 * StartBlackAnimation and EndBlackAnimation. Buttons open popups; their callbacks fill request
 * arguments and start server communication, after storing a COM_STATE value in comStatus.
 * CommCallBack then goes through SelectGetCom, which uses comStatus to apply the reply and start
 * the matching animation coroutine, which ends on a result panel. Preview fields (afterLevel,
 * afterExp, enforceCP) and materialEnforceList hold state that the selection, preview and send
 * steps share, alongside the scSelectItemBlackBoard, scServerDataShareData and scSpriteBlackBoard
 * blackboards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// アイテム強化・進化画面呼び出しメソッド群を保管するクラス
/// </summary>
public class ItemListScene : BaseScene {

	/// <summary>
	/// Each request kind gets a value that is stored in comStatus as an int before its server call.
	/// SelectGetCom and CallBackShortage compare comStatus against these values to decide how to
	/// handle the reply. The label strings are the display names for EnumLabel.
	/// </summary>
	public enum COM_STATE{
		[EnumLabel("売却"						)]SELL				=  0	,
		[EnumLabel("強化"						)]UP				= 10	,
		[EnumLabel("進化"						)]EVOLUTION			= 20	,
		[EnumLabel("装備変更"					)]CHANGE_ITEM		= 30	,
	}

	/// <summary>
	/// Panel roots that ObjectSetting looks up by name. Every screen transition passes all nine of
	/// these panels to MoveScreenObject.
	/// </summary>
	GameObject		itemList					;		//	アイテムリストオブジェクト
	GameObject		upItem						;		//	強化画面オブジェクト
	GameObject		selectUpItemList			;		//	強化素材選択用リストオブジェクト
	GameObject		upItemAnimation				;		//	強化アニメーションシーンオブジェクト
	GameObject		upItemResult				;		//	強化結果オブジェクト
	GameObject		evolutionItem				;		//	進化画面オブジェクト
	GameObject		evolutionItemList			;		//	進化素材選択用リストオブジェクト
	GameObject		evolutionAnimation			;		//	進化アニメーションシーンオブジェクト
	GameObject		evolutionResult				;		//	進化結果オブジェクト

	/// <summary>
	/// These icon objects are driven only through SendMessage with "SetSprite", "SetNoSprite",
	/// "SetMaterialSprite" or "SetSpriteFromPossessionData". The components on them must therefore
	/// have receivers with those exact names.
	/// </summary>
	GameObject		gmBigIcon					;		//	アイテムリスト内の、選択中アイテムのアイコン
	GameObject		gmUpBigIcon					;		//	強化画面、選択中アイテムのアイコン
	GameObject		gmEvolBaseIcon				;		//	進化素材選択用リスト、進化ベースアイテムのアイコン
	GameObject		gmEvolSameItemIcon			;		//	進化素材選択用リスト、選択中進化素材のアイコン
	GameObject		gmEvolMaterial1Icon			;		//	進化画面、素材(ランダム)アイテムのアイコン
	GameObject		gmEvolMaterial2Icon			;		//	進化画面、素材(固定)アイテムのアイコン
	GameObject		gmEvolResultIcon			;		//	進化画面、進化後のアイテムのアイコン

	Text			itemNameText				;		//	アイテム名テキスト
	Text			nowLevel					;		//	アイテム所持レベル数値テキスト
	Text			statusMaxLevel				;		//	アイテムレベル上限テキスト
	Text			rareText					;		//	レアリティ数値テキストアイテムリスト
	Text			rushName					;		//	スキル名テキストアイテムリスト
	Text			rushText					;		//	スキル説明テキストアイテムリスト
	Text			attributionText				;		//	属性名テキストアイテムリスト
	Text			kindtext					;		//	種類(いと・ろふだーか)のテキストアイテムリスト
	Text			baseLvText					;		//	進化画面の、進化ベースアイテムのレベルのテキスト
	Text			sozaiLvText					;		//	進化画面の、進化素材アイテムのレベルのテキスト
	Text			evolutionCpText				;		//	進化画面の、進化時消費CP
	Text			evolutionResultLv			;		//	進化結果レベル
	Text			evolutionResultMax			;		//	進化結果レベル上限
	Text			evolutionResultRarity		;		//	進化結果レアリティ
	Text			evolutionResultNext			;		//	進化結果次レベルまで
	Text			evolutionResultName			;		//	進化結果名前
	Text			material1Possess			;		//	進化素材1所有数
	Text			material1Request			;		//	進化素材1必要数
	Text			material2Possess			;		//	進化素材2所有数
	Text			material2Request			;		//	進化素材2必要数
	Text			listEpText					;		//	アイテムリスト下部のEP表示テキスト
	Text			listCpText					;		//	アイテムリスト下部のCP表示テキスト
	Text			listLevelText				;		//	アイテムリスト下部のLV表示テキスト
	Text			upnowLv						;		//	強化画面アイテム情報レベル
	Text			upMaxLv						;		//	強化画面アイテム最大レベル
	Text			upNextLvText				;		//	強化画面アイテム次レベルまで
	Text			upRareText					;		//	強化画面アイテムレアリティ
	Text			enforceCpText				;		//	強化消費CP
	Text			enforceExpText				;		//	強化で得た経験値
	Text			enforceAnimationNowLv		;		//	強化アニメーションレベル
	Text			enforceAnimationMaxLv		;		//	強化アニメーションレベル上限
	Text			enforceAnimationNextLv		;		//	強化アニメーション次レベルまで
	Text			enforceResultLv				;		//	強化後レベル
	Text			enforceResultMaxLv			;		//	強化後レベル上限
	Text			enforceResultRarity			;		//	強化後レアリティ
	Text			enforceResultNextExp		;		//	強化後次レベルまで

	Button			sellbutton					;		//	売却ボタン
	Button			upButton					;		//	アイテム強化ページ遷移ボタン
	Button			evolutionButton				;		//	アイテム進化ページ遷移ボタン
	Button			startButton					;		//	進化の最終確認ボタン
	Button			upOkButton					;		//	強化の最終確認ボタン
	Button			itemInformationButton		;		//	スペシャルアイテム情報ボタン

	Image			Material1					;		//	進化画面素材1アイコン
	Image			Material2					;		//	進化画面素材2アイコン
	Image			Material3					;		//	進化画面素材3アイコン
	Image			Material4					;		//	進化画面素材4アイコン
	Image			Material5					;		//	進化画面素材5アイコン
	Image			resultImage					;
	Image			evolutionResultExpBar		;
	Image			itemImage					;		//	進化画面選択中アイテムの画像
	Image			itemBackImage				;
	Image			enforceImage				;		//	強化画面選択中アイテムの画像
	Image			enforceImageBack			;		//	強化画面選択中アイテムの背景画像
	Image			upLvBar						;		//	強化画面レベルバー
	Image			upLvAfterBar				;		//	強化画面レベルバー強化後
	Image			enforceAnimationLvBar		;		//	強化アニメーションレベルバー
	Image			enforceResultLvBar			;		//	強化結果レベルバー
	Image			upAnimationImage			;		//	強化アニメーション用選択中アイテムの画像
	Image			upResultImage				;		//	強化結果の選択中アイテムの画像
	Image			evolutionBeforeImage		;		//	進化のアニメーションの進化ベースアイテムの画像
	Image			evolutionAfterImage			;		//	進化の結果表示の進化後のアイテムの画像
	/// <summary>
	/// ObjectSetting assigns these ten fields twice: first to the IconFore images and then to the
	/// IconBack images. After ObjectSetting they refer to the back images. The fore images are
	/// reachable only through enforceMaterialImageList.
	/// </summary>
	Image			enforceMaterial1			;		//	強化画面の素材アイテム
	Image			enforceMaterial2			;		//	強化画面の素材アイテム
	Image			enforceMaterial3			;		//	強化画面の素材アイテム
	Image			enforceMaterial4			;		//	強化画面の素材アイテム
	Image			enforceMaterial5			;		//	強化画面の素材アイテム
	Image			enforceMaterial6			;		//	強化画面の素材アイテム
	Image			enforceMaterial7			;		//	強化画面の素材アイテム
	Image			enforceMaterial8			;		//	強化画面の素材アイテム
	Image			enforceMaterial9			;		//	強化画面の素材アイテム
	Image			enforceMaterial10			;		//	強化画面の素材アイテム

	/// <summary>
	/// Each child of this container gets its own sparkle coroutine from MakeShineEffect. The
	/// container is parked at local y 2000 when it is not in use.
	/// </summary>
	Transform		trShineEffectContainer		;
	Transform		trEnforceAnimationInfo		;
	/// <summary>
	/// The children of this root are the images moved by EvolutionItemAnimation. Their sibling
	/// order decides which two of them act as the orbiting materials.
	/// </summary>
	Transform		trEvolutionMaterialRoot		;
	Transform		trEvolutionWave				;

	/// <summary>
	/// Holds the handles of the sparkle coroutines that are running, so UpSelectUpItemAnimation can
	/// stop them once the player taps. MakeShineEffect replaces this list each time it runs.
	/// </summary>
	List<Coroutine> coShineEffect = new List<Coroutine>();
	public List<GameObject> upAnimationMaterial = new List<GameObject>();

	/// <summary>
	/// The fore and back image lists are filled in parallel, and slot i shows the i-th selected
	/// material. Every loop walks both lists using the fore list's count, so the two lists must
	/// stay the same length (ten).
	/// </summary>
	private List<Image> enforceMaterialImageList = new List<Image>();
	private List<Image>	enforceMaterialImageBackList = new List<Image>();
	/// <summary>
	/// ChangeEnforceMaterialImage rebuilds this list with the possession record of each confirmed
	/// material, in selectUpItem order. Selected ids with no possession record are skipped, so this
	/// list can end up shorter than selectUpItem. UpSelectUpItemAnimation reads it by the same
	/// index.
	/// </summary>
	private List<MstItemPossession> enforceMaterialData = new List<MstItemPossession>();

	CreateEvolutionItemList	createEvolutionItemList					;		//	進化用のアイテムリスト情報呼び出しメソッド群が格納されたスクリプト
	CreateUpItemList		createUpItemList						;		//	強化用のアイテムリスト情報呼び出しメソッド群が格納されたスクリプト
	CreateItemList			createItemList							;		//	アイテムリスト情報呼び出しメソッド群が格納されたスクリプト
	/// <summary>
	/// The item whose stats are on screen. SetEquipment and SelectSetItem assign it and also mirror
	/// it into scSelectItemBlackBoard.selectItemList. Almost every enhancement and evolution
	/// calculation reads its mstItem and mstItemPossession.
	/// </summary>
	ItemList				selectItem								;		//	選択されたアイテム

	/// <summary>
	/// SetMaterial builds this as "materialId-count,materialId-count", for example "3-5,4-2".
	/// </summary>
	public		static		string						evolutionMaterialNumber;	//	進化時に消費するアイテムの番号
	/// <summary>
	/// SendUpItemData rebuilds this from the confirmed material possession ids joined with commas.
	/// </summary>
	public		static		string						upMaterialNumber;			//	強化時に消費するアイテムの番号
	/// <summary>
	/// The same-item evolution material the player has confirmed. While it is null the evolution
	/// start button stays disabled, and the material level text is blank.
	/// </summary>
	public		static		MstItemPossession			evolutionSelectItem = null;
	/// <summary>
	/// Possession ids picked on the material selection screen. SetBlackBoardStatus caps the list at
	/// ten through itemCount. UpOkButton copies it into selectUpItem, and GetEnforceExp totals
	/// experience and CP from it.
	/// </summary>
	private		List<long>							materialEnforceList	= new List<long>();		//	強化素材リスト

	/// <summary>
	/// Resources.Load paths of the message prefabs that are instantiated and popped at the end of
	/// each animation.
	/// </summary>
	private		const	string	ENFORCE_MESSAGE_PATH			= "Scenes/ItemList/ItemEnforce";
	private		const	string  EVOLUTION_MESSAGE_PATH			= "Scenes/ItemList/ItemEvolutiom";
	private		bool		level_Flag							= false;		//	経験値が最大かどうか
	/// <summary>
	/// Controls upOkButton in ChangeUpItem. It becomes true only when at least one material is
	/// confirmed and the item is below its maximum level.
	/// </summary>
	private		bool		enforce_Flag						= false;		//	強化ボタンが押せるかどうか
	/// <summary>
	/// Set by UpOkButton and cleared by ChangeUpSelectUpItemList. While it is false, ChangeUpItem
	/// empties materialEnforceList, so picks that were never confirmed are dropped on returning to
	/// the enhancement page.
	/// </summary>
	private		bool		enforc_Ok_Flag						= false;		//	強化ボタンの最終確認が押されたかどうか
	/// <summary>
	/// CalculateEnforceResult sets this when the gained experience crosses the first level
	/// threshold. ChangeUpSelectUpItemResult plays the level-up sound and then clears it.
	/// </summary>
	private		bool		enforce_ItemLevelupFlag				= false;		//	進化ベースのアイテムのレベルが上がったかどうか
	private		float		alpha								= 0.0f;			//	不要アイテムアイコンのアルファ値
	/// <summary>
	/// CalculateEnforceResult writes these four fields as its preview. SendUpItemData sends
	/// afterLevel and afterExp to the server, and the result and enhancement screens display them.
	/// </summary>
	private		int			beforeLevel							= 0;			//	強化前レベル
	private		int			afterLevel							= 0;			//	強化後レベル
	private		int			beforeExp							= 0;			//	強化前経験値
	private		int			afterExp							= 0;			//	強化後経験値
	/// <summary>
	/// GetEnforceExp recomputes this from zero on every call. TapStartUp compares it with the
	/// player's CP, and SendUpItemData sends it as the cost.
	/// </summary>
	private		int			enforceCP							= 0;			//	強化必要CP
	/// <summary>
	/// SetMaterial fills both ids only when evolution is possible. ShowEvolutionResultInfo looks up
	/// the evolved item by afterItemId.
	/// </summary>
	private		int			beforeItemId						= 0;			//	進化前のアイテムID
	private		int			afterItemId							= 0;			//	進化後のアイテムID
	/// <summary>
	/// Set from MyStatusDefine.EVOLUTION_EXPEND_CP using the selected item's rarity when the
	/// evolution start button is pressed.
	/// </summary>
	private		int			evolutionCP							= 0;			//	進化必要CP
	/// <summary>
	/// Records the COM_STATE of the request last started, so the shared CommCallBack knows which
	/// reply it is handling.
	/// </summary>
	private		int			comStatus							= 0;			//	通信状態
	/// <summary>
	/// Counts the materials picked on the selection screen. SetBlackBoardStatus refuses a new pick
	/// once it reaches ten, and the reset paths set it back to zero.
	/// </summary>
	public		static	int	itemCount							= 0;			//	選択中アイテム数
	/// <summary>
	/// Increased once per filled slot in ChangeEnforceMaterialImage and set back to zero by the
	/// reset paths.
	/// </summary>
	private		int			imageCount							= 0;			//	選択強化素材数

	/// <summary>
	/// Communication action set in the inspector for selling. CallBackSellConfirmation uses it, and
	/// CallBackShortage retries with it.
	/// </summary>
	[EnumLabel("通信の種類")]
	public	CommunicateDefine.ACTION_KIND		actionKind					;

	/// <summary>
	/// Communication action that CallBackShortage uses to retry an evolution request.
	/// </summary>
	[EnumLabel("通信の種類")]
	public	CommunicateDefine.ACTION_KIND		actionKind2					;

	/// <summary>
	/// Communication action used by CallBackUpButton to send an enhancement request.
	/// </summary>
	[EnumLabel("通信の種類")]
	public	CommunicateDefine.ACTION_KIND		actionKind3					;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Start () {
		// The base scene's start must run before any scene-specific setup.
		base.Start()														;

		// Every later call uses the references found here. An object missing from the scene makes
		// a chained GetComponent throw, which stops Start at this point.
		ObjectSetting														();						//	オブジェクト情報を取得

		// Shows the item recorded for the current kind and attribution and assigns selectItem.
		// BtnCheck depends on that assignment.
		SetEquipment( scSelectItemBlackBoard.ItemKindId, scSelectItemBlackBoard.ItemAttribution )			;		//	アイテムをセット

		// Disables sell, enhance and evolve when SetEquipment found nothing to show.
		BtnCheck			 												();										//	ボタンの状態を確認

		SetItemStutas														();
		// Clears material and evolution selections held on the shared blackboard, so a new visit
		// does not start with picks from an earlier one.
		scSelectItemBlackBoard.selectUpItem.Clear							()										;		//	黒板の中身を削除
		scSelectItemBlackBoard.selectEvolutionItem = null					;
		gmEvolSameItemIcon.SendMessage( "SetNoSprite" )						;
		scSelectItemBlackBoard.tempSelectEvolutionItem						= null	;		//	生成しなおし
		// selectUpItem was just emptied, so this leaves materialEnforceList empty and sets every
		// preview value and counter to zero.
		StartDeleteItemList													()										;		//	黒板の中身を削除
		CreateEquipItemList													()										;		//	アイテム生成

		scSelectFish.PickUpFishes											();
		// Starts on the item list. The other eight panels are moved away only after ObjectSetting
		// has found them.
		MoveScreenObject( itemList				.transform, true  )							;
		MoveScreenObject( upItem				.transform, false )							;
		MoveScreenObject( selectUpItemList		.transform, false )							;
		MoveScreenObject( evolutionItem			.transform, false )							;
		MoveScreenObject( evolutionItemList		.transform, false )							;
		MoveScreenObject( upItemAnimation		.transform, false )							;
		MoveScreenObject( upItemResult			.transform, false )							;
		MoveScreenObject( evolutionAnimation	.transform, false )							;
		MoveScreenObject( evolutionResult		.transform, false )							;

		// GetInt returns 0 for a key that has never been stored, so the introduction popup appears
		// until the key is set to 1. If the popup data cannot be built, Start returns before
		// setting the key, and the popup is tried again on the next visit.
		if( PlayerPrefs.GetInt("FirstAccess_ItemList") == 0 ){
			var settingPopupArgs = new List<object>();
			SpecialPopupStatus settingPopup = scMakeSpecialPopupData.MakeData(
				PopupDefine.SPECIAL_POPUP_KIND.FIRST_ITEM_LIST , settingPopupArgs )			;
			if( settingPopup == null ){
				Debug.LogError( "作成に失敗!" )												;
				return																		;
			}

			settingPopup.returnObject		= null											;
			settingPopup.sendMessageText	= string.Empty									;
			CreateSpecialPopup( settingPopup )												;

			PlayerPrefs.SetInt( "FirstAccess_ItemList", 1 )									;

		}
	}

	/// <summary>
	/// Only the empty case is handled here. When an item is shown, SelectSetItem has already set
	/// each button's interactable state.
	/// </summary>
	void BtnCheck(){
		if(selectItem == null || selectItem.mstItem == null)
		{
			sellbutton	.interactable = false	;
			upButton	.interactable = false	;
			evolutionButton	.interactable = false	;
			return							;
		}
	}

	void CreateEquipItemList(){

	}

	/// <summary>
	/// オブジェクト情報を取得
	/// </summary>
	void ObjectSetting(){
		// GameObject.Find returns only active objects, so all panels must be active when Start
		// runs. They are moved out of view only after this lookup.
		itemList				= GameObject.Find( "ItemList"				)		;
		upItem					= GameObject.Find( "UpItem"					)		;
		selectUpItemList		= GameObject.Find( "SelectUpItemList"		)		;
		upItemAnimation			= GameObject.Find( "UpItemAnimation"		)		;
		upItemResult			= GameObject.Find( "UpItemResult"			)		;
		evolutionItem			= GameObject.Find( "EvolutionItem"			)		;
		evolutionItemList		= GameObject.Find( "EvolutionItemList"		)		;
		evolutionAnimation		= GameObject.Find( "EvolutionAnimation"		)		;
		evolutionResult			= GameObject.Find( "EvolutionResult"		)		;

		// Full hierarchy paths are used here, because each panel has its own object named BigIcon.
		gmBigIcon				= GameObject.Find( "Canvas/ItemList/ItemStatus/BigIcon"							)		;
		gmUpBigIcon				= GameObject.Find( "Canvas/UpItem/ItemStatus/BigIcon"							)		;
		gmEvolBaseIcon			= GameObject.Find( "Canvas/EvolutionItem/BaseItem/BigIcon"						)		;
		gmEvolSameItemIcon		= GameObject.Find( "Canvas/EvolutionItem/BaseItem/SozaiBigIcon"					)		;
		gmEvolResultIcon		= GameObject.Find( "Canvas/EvolutionItem/AfterItem/AfterIcon"					)		;
		gmEvolMaterial1Icon 	= GameObject.Find( "Canvas/EvolutionItem/SozaiItem/Material1/Icon"				)		;
		gmEvolMaterial2Icon 	= GameObject.Find( "Canvas/EvolutionItem/SozaiItem/Material2/Icon"				)		;

		// Each lookup chains GetComponent directly, so a renamed or missing object throws at that
		// line.
		itemNameText			= GameObject.Find( "ItemNameText"						)
							.GetComponent<Text>()																	;
		nowLevel				= GameObject.Find( "NowLevel"							)
	 						.GetComponent<Text>()															;
		statusMaxLevel			= GameObject.Find( "ItemList/ItemStatus/MaxLevel"		)
		 					.GetComponent<Text>()															;
		rareText				= GameObject.Find( "StatusRareText"						)
							.GetComponent<Text>()															;
		rushText				= GameObject.Find( "RushText"							)
							.GetComponent<Text>()															;
		attributionText			= GameObject.Find( "Attribution"						)
							.GetComponent<Text>()															;
		kindtext				= GameObject.Find( "Kind"								)
							.GetComponent<Text>()															;
		rushName				= GameObject.Find( "RushName"							)
								.GetComponent<Text>()														;
		sellbutton				= GameObject.Find( "SellButton"							)
							.GetComponent<Button>()															;
		upButton				= GameObject.Find( "UpButton"							)
							.GetComponent<Button>()															;
		evolutionButton			= GameObject.Find( "EvolutionButton"					)
							.GetComponent<Button>()															;
		itemInformationButton	= GameObject.Find( "ItemInformationButton"				)
							.GetComponent<Button>()															;
		baseLvText				= GameObject.Find( "BaseLvText"							)
							.GetComponent<Text>()															;
		startButton				= GameObject.Find( "StartButton"						)
							.GetComponent<Button>()															;
		// The three list builders sit on different objects, and the item list builder is attached
		// to "Main Camera".
		createEvolutionItemList	= GameObject.Find( "EvolutionItemList"					)
					.GetComponent<CreateEvolutionItemList>()												;
		createUpItemList		= GameObject.Find( "SelectUpItemList"					)
					.GetComponent<CreateUpItemList>()														;
		createItemList			= GameObject.Find( "Main Camera"						)
					.GetComponent<CreateItemList>()															;
		sozaiLvText				= GameObject.Find( "SozaiLvText"						)
						.GetComponent<Text>()																;
		listCpText				= GameObject.Find( "ListCPText"							)
						.GetComponent<Text>()																;
		listEpText				= GameObject.Find( "ListEPText"							)
							.GetComponent<Text>()															;
		listLevelText			= GameObject.Find( "ListLevelText"						)
							.GetComponent<Text>()															;
		upOkButton				= GameObject.Find( "UpOkButton"							)
							.GetComponent<Button>()															;
		upnowLv					= GameObject.Find( "UpItem/ItemStatus/UpNowLv"			)
						.GetComponent<Text>()																;
		upRareText				= GameObject.Find( "UpItem/ItemStatus/UpRareText"		)
						.GetComponent<Text>()																;
		enforceCpText			= GameObject.Find( "UpItem/Material/AfterStatus/CPText" )
						.GetComponent<Text>()																;
		enforceExpText			= GameObject.Find( "UpItem/Material/AfterStatus/EPText" )
						.GetComponent<Text>()																;
		upMaxLv					= GameObject.Find( "UpItem/ItemStatus/UpMaxLv"			)
							.GetComponent<Text>()															;
		material1Possess		= GameObject.Find(
			"EvolutionItem/SozaiItem/Material1/Material1Possess"									)
							.GetComponent<Text>()															;
		material1Request		= GameObject.Find(
			"EvolutionItem/SozaiItem/Material1/Material1Num"										)
						.GetComponent<Text>()																;
		material2Possess		= GameObject.Find(
			"EvolutionItem/SozaiItem/Material2/Material2Possess"									)
						.GetComponent<Text>()																;
		material2Request		= GameObject.Find(
				"EvolutionItem/SozaiItem/Material2/Material2Num"										)
						.GetComponent<Text>()																;
		upNextLvText			= GameObject.Find(
			"UpItem/ItemStatus/NextLvText"															)
						.GetComponent<Text>()																;
		evolutionCpText			= GameObject.Find(
			"EvolutionItem/SozaiItem/CPText"														)
						.GetComponent<Text>()																;
		evolutionResultLv		= GameObject.Find(
			"EvolutionResult/ResultItemStatus/UpNowLv"												)
						.GetComponent<Text>()																;
		evolutionResultMax		= GameObject.Find(
			"EvolutionResult/ResultItemStatus/UpMaxLv"												)
						.GetComponent<Text>()																;
		evolutionResultNext		= GameObject.Find(
			"EvolutionResult/ResultItemStatus/NextLvText"											)
						.GetComponent<Text>()																;
		evolutionResultName 	= GameObject.Find(
			"EvolutionResult/ResultItemStatus/ResultItemName"										)
						.GetComponent<Text>()																;
		evolutionResultRarity	= GameObject.Find(
			"EvolutionResult/ResultItemStatus/EvolutionRareText"									)
						.GetComponent<Text>()																;
		enforceResultLv			= GameObject.Find(
			"UpItemResult/ResultItemStatus/UpNowLv"													)
						.GetComponent<Text>()																;
		enforceResultMaxLv		= GameObject.Find(
			"UpItemResult/ResultItemStatus/UpMaxLv"													)
						.GetComponent<Text>()																;
		enforceResultRarity		= GameObject.Find(
			"UpItemResult/ResultItemStatus/UpRareText"												)
						.GetComponent<Text>()																;
		enforceResultNextExp	= GameObject.Find(
			"UpItemResult/ResultItemStatus/NextLvText"												)
						.GetComponent<Text>()																;
		evolutionResultExpBar	= GameObject.Find( "EvolutionResult/ResultItemStatus/LvBar"				)
							.GetComponent<Image>()															;
		upLvBar					= GameObject.Find( "UpItem/ItemStatus/LvBar"							)
							.GetComponent<Image>()															;
		upLvAfterBar			= GameObject.Find( "UpItem/ItemStatus/LvAfterBar"						)
							.GetComponent<Image>()															;
		enforceResultLvBar		= GameObject.Find( "UpItemResult/ResultItemStatus/LvBar"				)
							.GetComponent<Image>()															;
		upAnimationImage		= GameObject.Find(
			"Canvas/UpItemAnimation/UpAnimationImage"												)
						.GetComponent<Image>()																;
		upResultImage			= GameObject.Find(
			"Canvas/UpItemResult/ResultItemStatus/UpResultImage"									)
						.GetComponent<Image>()																;
		evolutionBeforeImage	= GameObject.Find(
			"Canvas/EvolutionAnimation/MaterialImages/EvolutionAnimationImage"						)
						.GetComponent<Image>()																;
		evolutionAfterImage		= GameObject.Find(
			"Canvas/EvolutionResult/ResultItemStatus/EvolutionResultImage"							)
						.GetComponent<Image>()																;
		// Fore images of the ten material slots, found by name under EnforceMaterial1 to
		// EnforceMaterial10.
		enforceMaterial1		= GameObject.Find( "EnforceMaterial1/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial2		= GameObject.Find( "EnforceMaterial2/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial3		= GameObject.Find( "EnforceMaterial3/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial4		= GameObject.Find( "EnforceMaterial4/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial5		= GameObject.Find( "EnforceMaterial5/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial6		= GameObject.Find( "EnforceMaterial6/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial7		= GameObject.Find( "EnforceMaterial7/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial8		= GameObject.Find( "EnforceMaterial8/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial9		= GameObject.Find( "EnforceMaterial9/IconFore" 							)
			.GetComponent<Image>()																			;
		enforceMaterial10		= GameObject.Find( "EnforceMaterial10/IconFore" 						)
			.GetComponent<Image>()																			;

		// The order of insertion fixes the mapping: slot index i shows EnforceMaterial(i+1).
		enforceMaterialImageList.Add( enforceMaterial1 )													;
		enforceMaterialImageList.Add( enforceMaterial2 )													;
		enforceMaterialImageList.Add( enforceMaterial3 )													;
		enforceMaterialImageList.Add( enforceMaterial4 )													;
		enforceMaterialImageList.Add( enforceMaterial5 )													;
		enforceMaterialImageList.Add( enforceMaterial6 )													;
		enforceMaterialImageList.Add( enforceMaterial7 )													;
		enforceMaterialImageList.Add( enforceMaterial8 )													;
		enforceMaterialImageList.Add( enforceMaterial9 )													;
		enforceMaterialImageList.Add( enforceMaterial10 )													;

		// The same ten fields are reused for the back images. From here on they refer to IconBack.
		enforceMaterial1		= GameObject.Find( "EnforceMaterial1/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial2		= GameObject.Find( "EnforceMaterial2/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial3		= GameObject.Find( "EnforceMaterial3/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial4		= GameObject.Find( "EnforceMaterial4/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial5		= GameObject.Find( "EnforceMaterial5/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial6		= GameObject.Find( "EnforceMaterial6/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial7		= GameObject.Find( "EnforceMaterial7/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial8		= GameObject.Find( "EnforceMaterial8/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial9		= GameObject.Find( "EnforceMaterial9/IconBack" 							)
			.GetComponent<Image>()																			;
		enforceMaterial10		= GameObject.Find( "EnforceMaterial10/IconBack" 						)
			.GetComponent<Image>()																			;

		enforceMaterialImageBackList.Add( enforceMaterial1 )												;
		enforceMaterialImageBackList.Add( enforceMaterial2 )												;
		enforceMaterialImageBackList.Add( enforceMaterial3 )												;
		enforceMaterialImageBackList.Add( enforceMaterial4 )												;
		enforceMaterialImageBackList.Add( enforceMaterial5 )												;
		enforceMaterialImageBackList.Add( enforceMaterial6 )												;
		enforceMaterialImageBackList.Add( enforceMaterial7 )												;
		enforceMaterialImageBackList.Add( enforceMaterial8 )												;
		enforceMaterialImageBackList.Add( enforceMaterial9 )												;
		enforceMaterialImageBackList.Add( enforceMaterial10 )												;

		// The sparkle container and the evolution animation roots are kept as transforms, because
		// the animations move and reparent their children.
		trShineEffectContainer	= GameObject.Find(
			"UpItemAnimation/ShineEffectContainer"													)
			.transform																						;
		trEvolutionMaterialRoot	= GameObject.Find(
			"EvolutionAnimation/MaterialImages")
			.transform																						;
		trEvolutionWave			= GameObject.Find(
			"EvolutionAnimation/Wave"							)
			.transform																						;
	}







	//	ItemList
	/// <summary>
	/// アイテムリスト表示用コルーチン
	/// </summary>
	private IEnumerator TapChangeItemList()
	{
		// Waits until the screen is fully black, so the panel swap below cannot be seen.
		yield return StartCoroutine( StartBlackAnimation() )											;

		MoveScreenObject( itemList			.transform, true  )											;
		MoveScreenObject( upItem			.transform, false )											;
		MoveScreenObject( selectUpItemList	.transform, false )											;
		MoveScreenObject( evolutionItem		.transform, false )											;
		MoveScreenObject( evolutionItemList	.transform, false )											;
		MoveScreenObject( upItemAnimation	.transform, false )											;
		MoveScreenObject( upItemResult		.transform, false )											;
		MoveScreenObject( evolutionAnimation.transform, false )											;
		MoveScreenObject( evolutionResult	.transform, false )											;

		// Clears the evolution material choice, so the evolution page starts empty the next time
		// it opens.
		scSelectItemBlackBoard.selectEvolutionItem = null												;
		gmEvolSameItemIcon.SendMessage( "SetNoSprite" )													;
		// Clears enhancement picks and refreshes the list while the screen is still dark, then
		// fades back in.
		ChangeItemList()																				;
		yield return StartCoroutine( EndBlackAnimation() )												;
	}
	/// <summary>
	/// アイテムリストの表示を切り替えメソッド
	/// </summary>
	private void ChangeItemList(){
		// Resets the enhancement state when going back to the list. The ten slots get a
		// transparent fore image and a blank-rarity back, and the list is redrawn.
		try
		{
			evolutionSelectItem = null																	;
			scSelectItemBlackBoard.selectUpItem.Clear()													;

			for( int i = 0; i < enforceMaterialImageList.Count; i++ ){
				enforceMaterialImageList[i].color = new Color( 1f, 1f, 1f, 0f )							;
				enforceMaterialImageBackList[i].color = new Color( 1f, 1f, 1f, 1.0f )					;
				enforceMaterialImageBackList[i].sprite = scSpriteBlackBoard.no_rarity					;
			}

			// Redraws the item list, so items used or changed by an enhancement show their current
			// state.
			createItemList.DisplayList()																;

			materialEnforceList.Clear()																	;
			scSelectItemBlackBoard.selectUpItem.Clear()													;
			// Setting itemCount to zero restarts the ten-pick limit in SetBlackBoardStatus.
			imageCount														= 0							;
			itemCount														= 0							;
			
		}catch{
			Debug.LogError( "アイテム情報を削除できませんでした" )										;
		}
	}
	/// <summary>
	/// アイテムリスト削除メソッド
	/// </summary>
	private void StartDeleteItemList(){
		// Rebuilds materialEnforceList from the confirmed selectUpItem, then sets the preview
		// values and counters to zero. It leaves selectUpItem and enforc_Ok_Flag unchanged.
		try
		{
			materialEnforceList.Clear()																	;

			// Copying the confirmed ids back makes earlier confirmed picks appear again on the
			// selection screen.
			for( int i = 0; i < scSelectItemBlackBoard.selectUpItem.Count; i++ ){
				materialEnforceList.Add( scSelectItemBlackBoard.selectUpItem[i] )						;
			}

			evolutionSelectItem												= null						;
			upMaterialNumber												= string.Empty				;
			beforeLevel														= 0							;
			afterLevel														= 0							;
			beforeExp														= 0							;
			afterExp														= 0							;
			enforceCP														= 0							;
			beforeItemId													= 0							;
			afterItemId														= 0							;
			evolutionCP														= 0							;
			imageCount														= 0							;
			itemCount														= 0							;
		
			// Clearing enforce_Flag means the enhancement button stays closed until
			// TapChangeUpItem or ChangeEnforceMaterialImage checks again.
			enforce_Flag													= false						;
		}catch{
			Debug.LogError( "アイテム情報を削除できませんでした" )										;
		}
	}

	
	
	
	
	//	UpItem
	/// <summary>
	/// アイテム強化情報呼び出し用コルーチン
	/// </summary>
	private IEnumerator TapChangeUpItem()
	{
		// The level cap is the level_id of the experience record for this rarity whose exp_rate is
		// -1. If the records for a rarity end with level 30 at exp_rate -1, the cap is 30. No such
		// record makes Find return null, and reading level_id then throws out of the coroutine.
		int maxLv															= scMasterTable.getMstItemExp().recs.Find(
			  delegate( MstItemExpRecord x )
			  	{ return x.rarity_id == selectItem.mstItem.item_rarity && x.exp_rate == -1; }
			)																.level_id;										//	アイテムレベル上限
		// Uses the confirmed selectUpItem, not the picks still in progress. Both conditions must
		// hold: at least one material, and an item level below the cap.
		if( 0 < scSelectItemBlackBoard.selectUpItem.Count && scSelectItemBlackBoard.selectItemList.mstItemPossession.item_level < maxLv ){			//	強化素材が存在し、かつ選択中の強化素材のレベルよりアイテムの必要レベルが小さかったら・・・
			enforce_Flag												= true	;			//	強化ボタンおーぷん
		}else{
			enforce_Flag												= false	;
		}

		Debug.Log( "nowLevel = " + selectItem.mstItemPossession.item_level.ToString() +"  maxLevel =" + maxLv.ToString() );

		// At the cap the max-level popup opens, and its callback leads back to the item list
		// through CallBackItemMaxLevelPopup.
		if(selectItem.mstItemPossession.item_level == maxLv)
		{
			DispItemMaxLevelPopup();
		}

		// The preview is recomputed from materialEnforceList before ChangeUpItem draws the bars
		// from afterLevel and afterExp.
		ShowEnforceInfomation()																;

		// The page texts are filled before the fade, so they are ready when the panel appears.
		ChangeUpItem()																		;
		yield return StartCoroutine( StartBlackAnimation() )								;

		MoveScreenObject( itemList				.transform, false )							;
		MoveScreenObject( upItem				.transform, true  )							;
		MoveScreenObject( selectUpItemList		.transform, false )							;
		MoveScreenObject( evolutionItem			.transform, false )							;
		MoveScreenObject( evolutionItemList		.transform, false )							;
		MoveScreenObject( upItemAnimation		.transform, false )							;
		MoveScreenObject( upItemResult			.transform, false )							;
		MoveScreenObject( evolutionAnimation	.transform, false )							;
		MoveScreenObject( evolutionResult		.transform, false )							;

		yield return StartCoroutine( EndBlackAnimation() )									;
	}
	/// <summary>
	/// アイテム強化情報戻り用コルーチン
	/// </summary>
	private IEnumerator BackChangeUpItem()
	{
		// Resets the preview state, then rebuilds the enhancement page as if it had just been
		// opened.
		StartDeleteItemList()																;
		yield return StartCoroutine( TapChangeUpItem() )									;
	}
	/// <summary>
	/// アイテム強化情報表示メソッド
	/// </summary>
	private void ChangeUpItem(){
		try
		{
			// The confirm button follows enforce_Flag, which TapChangeUpItem or
			// ChangeEnforceMaterialImage set just before.
			upOkButton.interactable = enforce_Flag												;
			// Picks that were never confirmed with UpOkButton are dropped here. Confirmed picks
			// survive because enforc_Ok_Flag is true.
			if( enforc_Ok_Flag == false ){
				materialEnforceList.Clear()														;
			}
			SetUpData()																			;
		}catch{
			Debug.LogError( "UpItemに切り替えができませんでした" )								;
		}
	}
	/// <summary>
	/// アイテム強化用素材アイテムリスト呼び出し用コルーチン
	/// </summary>
	private IEnumerator TapChangeUpSelectUpItemList()
	{
		// Opens the material selection panel under the black fade.
		yield return StartCoroutine( StartBlackAnimation() )								;

		MoveScreenObject( itemList				.transform, false )							;
		MoveScreenObject( upItem				.transform, false )							;
		MoveScreenObject( selectUpItemList		.transform, true  )							;
		MoveScreenObject( evolutionItem			.transform, false )							;
		MoveScreenObject( evolutionItemList		.transform, false )							;
		MoveScreenObject( upItemAnimation		.transform, false )							;
		MoveScreenObject( upItemResult			.transform, false )							;
		MoveScreenObject( evolutionAnimation	.transform, false )							;
		MoveScreenObject( evolutionResult		.transform, false )							;
		
		// Rebuilds materialEnforceList from the confirmed selectUpItem, so confirmed picks start
		// out selected. The preview labels at the bottom are then refreshed from it.
		StartDeleteItemList()																;
		ShowEnforceInfomation()																;
		// Clears enforc_Ok_Flag and redraws the selectable material list.
		ChangeUpSelectUpItemList()															;
		yield return StartCoroutine( EndBlackAnimation() )									;
	}
	/// <summary>
	/// 選択中素材呼び出し用コルーチン
	/// </summary>
	private IEnumerator ChangeUpSelectUpItemAnimation(){
		// sccessLoad is set to true first. If it is false after LoadItemDetailprite, the error
		// popup that leads to the title screen is shown and nothing else runs.
		sccessLoad	= true																							;
		Debug.Log( "changeupselectitem" );
		yield return StartCoroutine( LoadItemDetailprite(
			selectItem.mstItemPossession.item_kind_id, selectItem.mstItemPossession.item_id ) )				;

		if( sccessLoad == false ){
			DispLoadErrorGoTitlePopup()																			;
			yield break																							;
		}
		// Uses the detail sprite that scSpriteBlackBoard.item_detail holds after the load.
		upAnimationImage.sprite = scSpriteBlackBoard.item_detail													;

		MoveScreenObject( itemList				.transform, false )												;
		MoveScreenObject( upItem				.transform, false )												;
		MoveScreenObject( selectUpItemList		.transform, false )												;
		MoveScreenObject( evolutionItem			.transform, false )												;
		MoveScreenObject( evolutionItemList		.transform, false )												;
		MoveScreenObject( upItemAnimation		.transform, true  )												;
		MoveScreenObject( upItemResult			.transform, false )												;
		MoveScreenObject( evolutionAnimation	.transform, false )												;
		MoveScreenObject( evolutionResult		.transform, false )												;

		// This waits for the whole animation, including the final tap that closes the message.
		yield return StartCoroutine( UpSelectUpItemAnimation() )												;

		// Taps are enabled again only after the player has tapped through the animation.
		scNetworkBlackBoard.cantTapButton	= false																;

		// The result coroutine is started without waiting for it. It builds the result panel under
		// its own blackout.
		StartCoroutine( ChangeUpSelectUpItemResult() )															;
	}
	/// <summary>
	/// アイテム強化画面アニメーション用コルーチン
	/// </summary>
	private IEnumerator UpSelectUpItemAnimation(){
		// The spiral size comes from the x position of PitchSource divided by 40. An x of 400
		// gives a pitch of 10.
		GameObject gmPitchSource			= GameObject.Find(
			"UpItemAnimation/PitchSource"															)											;
		float pitch							= gmPitchSource.transform.position.x / 40f													;
		float winding						= 1.5f																						;
		// theta = 3π/2 + 2π·1.5 = 4.5π, about 14.14. It is both the start angle and the radius
		// factor, so the materials begin pitch·14.14 away from the item.
		float theta							= 3f * Mathf.PI / 2f + 2f * Mathf.PI * winding												;
		float time							= 0f																						;
		float limitTime						= 2f																						;

		List<Image> imMaterialImae			= new List<Image>()																			;
		List<Transform> trMaterialImage		= new List<Transform>()																		;
		float xPos							= upAnimationImage.transform.position.x														;
		float yPos							= upAnimationImage.transform.position.y														;
		Canvas canvas						= GameObject.Find( "Canvas" ).GetComponent<Canvas>()										;
		// Raises the canvas sorting order to 1000 for the animation. The saved value is restored
		// after the player taps.
		int sortingOrder					= canvas.sortingOrder																		;
		canvas.sortingOrder					= 1000																						;
		
		//	対象画像の読み込み
		try{
			// Material i starts at angle theta − 2πi/n. With four materials they sit 90° apart on
			// one circle around the item.
			for( int i = 0; i < scSelectItemBlackBoard.selectUpItem.Count; i++ ){
				float x							= 0f																				;
				float y							= 0f																				;
				float rot						= theta - (2f * Mathf.PI / scSelectItemBlackBoard.selectUpItem.Count) * i			;
				// The slot objects are named EAMaterial0 to EAMaterial9. A missing slot is logged
				// and skipped, and it is not added to trMaterialImage.
				GameObject gmMaterialImae		= GameObject.Find(
					 "Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i								)							;
				if( null == gmMaterialImae ){																				
					Debug.LogError( "なにゆえ..." )																					;
					continue																										;
				}

				// enforceMaterialData is read with the same index as selectUpItem, so slot i shows
				// the i-th confirmed material.
				int item_id						= enforceMaterialData[i].item_id													;
				int item_kind_id				= enforceMaterialData[i].item_kind_id												;
				MstItem item					= scMasterTable.getMstItemTable().recs.Find( key =>
					key.item_id == item_id && key.item_kind_id == item_kind_id )													;
				if( item != null ){
					gmMaterialImae.SendMessage( "SetSprite", item )																	;
				}
			
				x								= xPos + pitch * Mathf.Cos(rot) * theta												;
				y								= yPos + pitch * Mathf.Sin(rot) * theta												;
				gmMaterialImae.transform.position = new Vector3( x, y, 0f )															;
				trMaterialImage.Add( gmMaterialImae.transform )																		;
			}

			// Unused slots up to ten are hidden. They are added after the used ones, so the first
			// n entries of trMaterialImage are the visible materials.
			for( int i = scSelectItemBlackBoard.selectUpItem.Count; i < 10; i++ ){
				GameObject gmMaterialImae		= GameObject.Find(
					 "Canvas/UpItemAnimation/MaterialImages/EAMaterial" + i								)							;
				gmMaterialImae.SendMessage( "VanishIcon" )																			;
				trMaterialImage.Add( gmMaterialImae.transform )																		;
			}
		}catch{
			Debug.LogError( "アニメーション準備中にエラー発生" )														;
		}
		// Holds the starting layout for two seconds before the spiral begins.
		yield return new WaitForSeconds( 2f )																						;	//	2秒停止

		time							= 0f																						;
		// Over two seconds the angle and the radius both go linearly to zero, so each material
		// spirals into the item's center while its alpha falls from 1 to 0.
		while( time < limitTime ){
			try{
				for( int i = 0; i < scSelectItemBlackBoard.selectUpItem.Count; i++ ){
					float x							= 0f																				;
					float y							= 0f																				;
					float baseRot					= (2f * Mathf.PI / scSelectItemBlackBoard.selectUpItem.Count) * i					;
					float rot						= Mathf.Lerp( theta - baseRot, 0f, time / limitTime )								;
					float rad						= Mathf.Lerp( theta, 0f, time / limitTime )											;
					x								= xPos + pitch * Mathf.Cos( rot ) * rad												;
					y								= yPos + pitch * Mathf.Sin( rot ) * rad												;
					trMaterialImage[i].position = new Vector3( x, y, 0f )															;

					float alpha						= (limitTime - time) / limitTime													;
					trMaterialImage[i].gameObject.SendMessage( "ChangeAlpha", alpha )													;
				}
			}catch{
				Debug.LogError( "アニメーション中にエラー発生" )														;
			}
			//	1フレーム待機
			yield return null;
			// Time is added after the yield, so the first frame is drawn at t = 0.
			time += Time.deltaTime;
		}
		// The loop can end with alpha just above zero, so every slot is forced to 0 here.
		foreach( Transform tr in trMaterialImage ){
			tr.gameObject.SendMessage( "ChangeAlpha", 0f )																		;
		}

		// The item pulses for 0.4 s, then the sparkles start. MakeShineEffect returns as soon as
		// they are running.
		yield return StartCoroutine( UpScale( upAnimationImage.transform, 0.4f ) )													;
		yield return StartCoroutine( MakeShineEffect( upAnimationImage.transform ) )												;

		// Instantiate gives an Object, so the "as GameObject" cast is needed for the transform
		// animation below.
		Object trEnforce				= Resources.Load( ENFORCE_MESSAGE_PATH )													;
		GameObject gmEnforce			= Instantiate( trEnforce ) as GameObject													;

		Vector3 nowScale				= gmEnforce.transform.localScale															;
		Vector3 nowPos					= gmEnforce.transform.localPosition															;

		PlaySE( AudioDefine.SE_KIND.ITEMLIST_ENFORCE )																				;
		float t							= 0f																						;
		float limit						= 0.8f																						;
		// tempSize = 0.3·sin of an angle that goes from 0° to 180° over 0.8 s. Scale therefore
		// peaks at 1.3× halfway (t = 0.4) and returns to 1×, while the y offset follows the same
		// curve.
		while( t < limit ){
			float rad					= Mathf.Lerp( 0f, 180f, t/limit )															;
			float tempSize				= 0.3f * Mathf.Sin( rad * Mathf.Deg2Rad )													;
			gmEnforce.transform.localScale		= nowScale + nowScale * tempSize													;
			gmEnforce.transform.localPosition	= nowPos   + new Vector3( 0f, nowPos.y, 0f ) * tempSize								;

			t							+= Time.deltaTime																				;
			//	1フレーム待機
			yield return null;
		}
		// Only the scale is restored. The position keeps its last, near-zero offset.
		gmEnforce.transform.localScale	= nowScale																					;

		// Waits without a time limit for a press of mouse button 0 before clearing the message.
		while( true ){
			if( Input.GetMouseButtonDown( 0 ) ){
				break									 																			;
			}
			yield return null;
		}
		// Stops every sparkle loop and parks the container off screen at local y 2000.
		foreach( Coroutine co in coShineEffect ){
			StopCoroutine( co )																										;
		}
		trShineEffectContainer.localPosition = new Vector3( 0f, 2000f, 0f )															;

		Destroy( gmEnforce )																										;

		canvas.sortingOrder				= sortingOrder																				;
	}
	/// <summary>
	/// オブジェクトを拡大縮小させる
	/// </summary>
	private IEnumerator UpScale( Transform targetObj, float limitTime ){
		// Grows to 1.6× the starting x scale during the first half of limitTime, then shrinks back
		// during the second half. With 0.4 s the peak is at 0.2 s. The x scale is used for both
		// axes, and z is kept at 1.
		float time						= 0.0f																						;
		float nativeScale				= targetObj.localScale.x																	;
		float bigScale					= nativeScale * 1.6f																		;
		while( time < limitTime / 2.0f ){
			float scale					= Mathf.Lerp( nativeScale, bigScale, time / (limitTime / 2) )								;
			targetObj.localScale		= new Vector3( scale, scale, 1.0f )															;
			yield return null;
			time						+= Time.deltaTime																			;
		}
		while( time < limitTime ){
			float scale					= Mathf.Lerp( bigScale, nativeScale, (time - limitTime/2) / (limitTime / 2) )				;
			targetObj.localScale		= new Vector3( scale, scale, 1.0f )															;
			yield return null;
			time						+= Time.deltaTime																			;
		}
		// The exact starting scale is set at the end, because the last frame can stop short of it.
		targetObj.localScale			= new Vector3( nativeScale, nativeScale, 1.0f )												;
	}

	/// <summary>
	/// キラキラエフェクトコルーチンの開始
	/// </summary>
	/// <param name="makePos"></param>
	/// <returns></returns>
	private IEnumerator MakeShineEffect( Transform makePos ){
		// The children are copied into a list before any coroutine starts, so the loop that starts
		// them does not walk the container's hierarchy.
		List<Transform> trShineEffect	= new List<Transform>()																		;

		coShineEffect = new List<Coroutine>();

		foreach( Transform tr in trShineEffectContainer ){
			trShineEffect.Add( tr )																									;
		}

		foreach( Transform tr in trShineEffect ){
			// StartCoroutine runs each sparkle until its first yield right away, so every sparkle
			// is already transparent before the container moves.
			Coroutine addCo				= StartCoroutine( AttachShineEffect( tr ) )													;
			coShineEffect.Add( addCo );
		}

		// The container is placed on the target only after the sparkles are set up, so they never
		// flash at their old position.
		trShineEffectContainer.position = makePos.position																			;
		// Yields one frame, so the caller's yield return finishes on the next frame.
		yield return null;
	}

	/// <summary>
	/// オブジェクトにキラキラエフェクトをつける
	/// </summary>
	/// <param name="targetObj"></param>
	private IEnumerator AttachShineEffect( Transform targetObj ){
		// A child without an Image cannot be faded. An error is logged and the coroutine ends.
		Image targetImage				= targetObj.GetComponent<Image>()															;
		if( null == targetImage ){
			Debug.LogError( "Imageがついてないのでアニメーションできません" )															;
			Destroy( targetObj )																									;
			yield break																												;
		}
		targetImage.color				= new Color( 1f, 1f, 1f, 0f )																;
		// Loops until StopCoroutine: it waits a random 0.1 to 0.5 s, grows from 1 to 1.3 over 0.4
		// s while fully opaque, then grows from 1 to 1.3 again while fading out. This repeats with
		// a new random wait each time.
		while( true ){
			float	waitTime			= Random.Range( 0.1f, 0.5f )																;
			yield return new WaitForSeconds( waitTime )																				;
			float	timeCount			= 0.0f																						;
			float	limitTime			= 0.4f																						;
			float	maxScale			= 1.3f																						;
			float	minScale			= 0.7f																						;

			targetImage.color			= new Color( 1f, 1f, 1f, 1f )																;
			while( timeCount < limitTime ){
				float targetScale		= Mathf.Lerp( 1, maxScale, timeCount / limitTime )											;
				targetObj.transform.localScale
										= new Vector3( targetScale, targetScale, 1.0f )												;
				yield return null;
				timeCount				+= Time.deltaTime																			;
			}
			timeCount					= 0.0f																						;
			while( timeCount < limitTime ){
				float targetScale		= Mathf.Lerp( 1, maxScale, timeCount / limitTime )											;
				targetObj.transform.localScale
										= new Vector3( targetScale, targetScale, 1.0f )												;

				float targetAlpha		= Mathf.Lerp( 1f, 0.0f, timeCount / limitTime )												;
				targetImage.color		= new Color( 1f, 1f, 1f, targetAlpha )														;

				yield return null;
				timeCount				+= Time.deltaTime																			;
			}
			
		}
	}

	/// <summary>
	/// アイテム強化結果用コルーチン
	/// </summary>
	private IEnumerator ChangeUpSelectUpItemResult()
	{
		// A blackout hides the panel while the result values are filled in, and it is removed
		// after 0.5 s.
		MakeBlackout()																													;

		// The sound plays only when CalculateEnforceResult found a level gain. The flag is cleared
		// so the next result does not repeat it.
		if( enforce_ItemLevelupFlag == true ){
			PlaySE( AudioDefine.SE_KIND.LEVELUP )																						;
			enforce_ItemLevelupFlag									= false																;
		}
		// The sprite loaded for the animation is reused, so no second load is needed.
		upResultImage.sprite										= upAnimationImage.sprite											;
		enforceResultLv.text										= afterLevel.ToString()												;
		enforceResultMaxLv.text										= scMasterTable.getMstItemExp().recs.Find(
			  delegate( MstItemExpRecord x )
				{ return x.exp_rate == -1 && x.rarity_id == selectItem.mstItem.item_rarity; }
			).level_id.ToString()																										;
		enforceResultRarity.text									= ConstDBValue.RARITY_NAME[ selectItem.mstItem.item_rarity ]				;
		// nextExp is the experience required at the new level. The value -1 marks the level cap,
		// which shows "-" with a full bar. Otherwise, with afterExp 300 and nextExp 1200, the text
		// is "900" and the bar is 0.25.
		int nextExp													= scMasterTable.getMstItemExp().recs.Find(
			  delegate( MstItemExpRecord x )
				{ return x.level_id == afterLevel && x.rarity_id == selectItem.mstItem.item_rarity; }
			).exp_rate																														;
		if( nextExp < 0 ){
			enforceResultNextExp.text								= "-"																;
			enforceResultLvBar.fillAmount							= 1.0f																;
		}else{
			enforceResultNextExp.text								= ( nextExp - afterExp ).WithComma()								;
			enforceResultLvBar.fillAmount							= (float)afterExp / (float)nextExp									;
		}
		MoveScreenObject( itemList				.transform, false )															;
		MoveScreenObject( upItem				.transform, false )															;
		MoveScreenObject( selectUpItemList		.transform, false )															;
		MoveScreenObject( evolutionItem			.transform, false )															;
		MoveScreenObject( evolutionItemList		.transform, false )															;
		MoveScreenObject( upItemAnimation		.transform, false )															;
		MoveScreenObject( upItemResult			.transform, true  )															;
		MoveScreenObject( evolutionAnimation	.transform, false )															;
		MoveScreenObject( evolutionResult		.transform, false )															;

		// Clears the confirmed and in-progress picks and blanks all ten slots, so the next
		// enhancement starts with no materials.
		materialEnforceList.Clear()																									;
		scSelectItemBlackBoard.selectUpItem.Clear()																					;
		for( int i = 0; i < enforceMaterialImageList.Count; i++ ){															
			enforceMaterialImageList[i].color = new Color( 1f, 1f, 1f, 0f )															;
			enforceMaterialImageList[i].sprite = null																				;
			enforceMaterialImageBackList[i].color = new Color( 1f, 1f, 1f, 1.0f )													;
			enforceMaterialImageBackList[i].sprite = scSpriteBlackBoard.no_rarity													;
		}
		imageCount																= 0													;
		itemCount																= 0													;

		yield return new WaitForSeconds( 0.5f )																						;

		RemoveBlackout()																											;
	}

	/// <summary>
	/// アイテム強化用素材アイテムリスト入れ替え用メソッド
	/// </summary>
	private void ChangeUpSelectUpItemList(){
		try
		{
			// Clearing the confirm flag means picks made from now on are dropped unless UpOkButton
			// confirms them.
			enforc_Ok_Flag				= false																						;
			createUpItemList.DisplayList()																							;
		}catch{
			Debug.LogError( "SelectUpItemListに切り替えができませんでした" )														;
		}
	}
	/// <summary>
	/// アイテム進化情報呼び出し用コルーチン
	/// </summary>
	private IEnumerator TapChangeUpEvolutionItem()
	{
		//	空の場合は進化ボタンが押せない
		if( evolutionSelectItem == null ){
			// This first setting is overridden soon after: ChangeUpEvolutionItem disables the
			// button, and SetMaterial enables it only when the materials are also sufficient.
			startButton.interactable = false																						;
		} else {
			startButton.interactable = true																							;
		}

		yield return StartCoroutine( StartBlackAnimation() )																		;

		MoveScreenObject( itemList				.transform, false )															;
		MoveScreenObject( upItem				.transform, false )															;
		MoveScreenObject( selectUpItemList		.transform, false )															;
		MoveScreenObject( evolutionItem			.transform, true )															;
		MoveScreenObject( evolutionItemList		.transform, false )															;
		MoveScreenObject( upItemAnimation		.transform, false )															;
		MoveScreenObject( upItemResult			.transform, false )															;
		MoveScreenObject( evolutionAnimation	.transform, false )															;
		MoveScreenObject( evolutionResult		.transform, false )															;

		// Copies the committed material into the temporary slot, so the selection list and a later
		// confirm both start from it.
		scSelectItemBlackBoard.tempSelectEvolutionItem = evolutionSelectItem														;
		ChangeUpEvolutionItem()																										;
		yield return StartCoroutine( EndBlackAnimation() )																			;
	}
	/// <summary>
	/// アイテム進化情報表示メソッド
	/// </summary>
	private void ChangeUpEvolutionItem(){
		try
		{
			startButton.interactable = false																						;
			SetEvolutionData()																										;
		}catch{
			Debug.LogError( "EvolutionItemに切り替えができませんでした" )															;
		}
	}
	/// <summary>
	/// アイテム進化素材アイテムリスト呼び出し用コルーチン
	/// </summary>
	private IEnumerator TapChangeEvolutionItem()
	{
		// Opens the evolution material selection list under the black fade.
		yield return StartCoroutine( StartBlackAnimation() )																		;

		MoveScreenObject( itemList				.transform, false )															;
		MoveScreenObject( upItem				.transform, false )															;
		MoveScreenObject( selectUpItemList		.transform, false )															;
		MoveScreenObject( evolutionItem			.transform, false )															;
		MoveScreenObject( evolutionItemList		.transform, true  )															;
		MoveScreenObject( upItemAnimation		.transform, false )															;
		MoveScreenObject( upItemResult			.transform, false )															;
		MoveScreenObject( evolutionAnimation	.transform, false )															;
		MoveScreenObject( evolutionResult		.transform, false )															;

		ChangeEvolutionItem()																										;
		yield return StartCoroutine( EndBlackAnimation() )																			;
	}
	/// <summary>
	/// 選択中素材呼び出し用コルーチン
	/// </summary>
	private IEnumerator ChangeEvolutionItemAnimation(){
		// Loads the detail sprite for selectItem the same way the enhancement animation does. A
		// failed load leads to the title error popup.
		Debug.Log( "changeevo" );
		sccessLoad	= true																							;
		yield return StartCoroutine( LoadItemDetailprite(
			selectItem.mstItemPossession.item_kind_id, selectItem.mstItemPossession.item_id ) )				;

		if( sccessLoad == false ){
			DispLoadErrorGoTitlePopup()																			;
			yield break																							;
		}
		// SelectGetCom has already pointed selectItem at the evolved item, so the loaded sprite is
		// that item's.
		evolutionBeforeImage.sprite = scSpriteBlackBoard.item_detail																;

		MoveScreenObject( itemList				.transform, false )												;
		MoveScreenObject( upItem				.transform, false )												;
		MoveScreenObject( selectUpItemList		.transform, false )												;
		MoveScreenObject( evolutionItem			.transform, false )												;
		MoveScreenObject( evolutionItemList		.transform, false )												;
		MoveScreenObject( upItemAnimation		.transform, false )												;
		MoveScreenObject( upItemResult			.transform, false )												;
		MoveScreenObject( evolutionAnimation	.transform, true  )												;
		MoveScreenObject( evolutionResult		.transform, false )												;

		yield return StartCoroutine( EvolutionItemAnimation() )													;

		// Taps are enabled again only after the player has tapped through the evolution animation.
		scNetworkBlackBoard.cantTapButton	= false																;

		StartCoroutine( ChangeEvolutionItemResult() )															;
	}
	/// <summary>
	/// アイテム進化アニメーション用コルーチン
	/// </summary>
	private IEnumerator EvolutionItemAnimation(){
		// Every child of MaterialImages is collected with its Image (one is added if missing),
		// made fully opaque, and its starting position is recorded. Child order decides the index,
		// and indices 0 and 1 are the two orbiting materials.
		List<Image> imMaterialImae			= new List<Image>()																;
		List<Vector3> vecMaterialImage		= new List<Vector3>()															;
		float xPos							= evolutionBeforeImage.transform.position.x										;
		float yPos							= evolutionBeforeImage.transform.position.y										;
		Canvas canvas						= GameObject.Find( "Canvas" ).GetComponent<Canvas>()							;
		int sortingOrder					= canvas.sortingOrder															;
		canvas.sortingOrder					= 1000																			;

		//	オブジェクト読み込み
		try{
			foreach( Transform tr in trEvolutionMaterialRoot ){
				Image image						= tr.GetComponent<Image>()													;
				if( null == image ){
					tr.gameObject.AddComponent<Image>()																		;
					image							= tr.GetComponent<Image>()												;
				}

				image.color						= new Color( 1f, 1f, 1f, 1f )												;
				imMaterialImae.Add( image )																					;
				vecMaterialImage.Add( tr.position )																			;
			}
		}catch{
			Debug.LogError( "アニメーション準備中にエラー発生" )															;
		}

		//	不要アイテム情報をクリアし素材アイテムを表示
		scSelectItemBlackBoard.selectEvolutionItem		= null															;
		gmEvolSameItemIcon.SendMessage( "SetNoSprite" )																	;
		SelectSetItem( null )																							;

		//	1秒間待機
		yield return new WaitForSeconds( 1.0f )																			;
		PlaySE( AudioDefine.SE_KIND.ITEMLIST_EVOLUTION )																;
		//	対象のアイテムを左右に外す
		{
			// Moves child 0 and then child 1 from their starting positions toward the center
			// height, 0.5 s each. Pow(−1, count) sends child 0 to xPos − PitchSource.x/10 (left)
			// and child 1 to xPos + PitchSource.x/10 (right).
			int count						= 0																			;
			GameObject gmPitchSource		= GameObject.Find( "UpItemAnimation/PitchSource" )							;
			while( 2 > count ){
				float time						= 0.0f																	;
				float limitTime					= 0.5f																	;
				while( time < limitTime ){
					try{
						float valueX			= Mathf.Lerp( vecMaterialImage[count].x,
													xPos - Mathf.Pow( -1, count ) * gmPitchSource.transform.position.x / 10,
										 			time / limitTime )													;
						float valueY			= Mathf.Lerp( vecMaterialImage[count].y, yPos, time / limitTime )			;
						Vector3 Position		= new Vector3( valueX, valueY, 0.0f )										;
						imMaterialImae[count].transform.position
												= Position																	;
					}catch{
						Debug.LogError( "アニメーション中にエラー発生" )													;
					}
					yield return null;
					time						+= Time.deltaTime															;
				}

				count++																									;

				yield return null;
			}
		}
		yield return new WaitForSeconds( 0.2f )																			;
		//	本アニメーションの開始
		{
			// The two materials orbit on opposite sides (phase 0 and π) for 1.7 s. The angle runs
			// from 6π + phase down to phase, which is three turns, and the radius factor goes from
			// 2 to 1, tracing an ellipse with half-axes pitchX = x/11 and pitchY = x/20.
			float elapseTime				= 0.0f																		;
			float limTime					= 1.7f																		;
			float opaTime					= 1.0f																		;
			float winding					= 3f																		;
			float theta						= 2 * Mathf.PI * winding													;
			float errRange					= Mathf.PI / 10f															;
			GameObject gmPitchSource		= GameObject.Find( "UpItemAnimation/PitchSource" )							;
			float pitchX					= gmPitchSource.transform.position.x / 11f									;
			float pitchY					= gmPitchSource.transform.position.x / 20f									;
			// baseScale has three slots, so the loop below requires MaterialImages to have at most
			// three children.
			Vector3[] baseScale				= new Vector3[3]															;

			//	ゆったり移動
			for( int i = 0; i < imMaterialImae.Count; i++ ){
				baseScale[i]				= imMaterialImae[i].transform.localScale									;
			}
			while( elapseTime < limTime ){
				try{
					for( int count = 0; count < 2; count++){
						float x						= 0.0f															;
						float y						= 0.0f															;
						float baseRot				= Mathf.PI * count												;
						float rot					= Mathf.Lerp( theta + baseRot, baseRot, elapseTime / limTime )	;

						float baseRad				= Mathf.Lerp( 2.0f, 1.0f, elapseTime / limTime )				;
						x							= xPos + pitchX * Mathf.Cos( rot ) * baseRad / 2f				;
						y							= yPos + pitchY * Mathf.Sin( rot ) * baseRad / 2f				;

						imMaterialImae[count].transform.position
													= new Vector3( x, y, 0.0f )										;

						// The angle is folded into one turn to pick the drawing order. Within π/10
						// of π the image is drawn behind everything. At or above 2π − π/10 it is
						// moved to the front. Other angles keep the current order.
						rot							%= 2.0f * Mathf.PI 												;
						if( (Mathf.PI - errRange <= rot) && (rot <= Mathf.PI + errRange) ){		//	後ろ
							imMaterialImae[count].transform.SetAsFirstSibling()										;
						}else if( (0.0f <= rot) && (rot == Mathf.PI + errRange)
							   || 2.0f * Mathf.PI - errRange <= rot ){					//	前方
							imMaterialImae[count].transform.SetAsLastSibling()										;
						}
					
						//	大きさはsinカーブみたいに
						float scaleBase				= Mathf.Lerp( 1f, 0.3f, elapseTime / limTime )					;
						Vector3 scale				= (1-0.6f*Mathf.Sin( rot ))										*
														baseScale[count]											*
														scaleBase													;
						imMaterialImae[count].transform.localScale	= scale											;
						// Fading starts in the last opaTime seconds. At 0.7 s of 1.7 alpha is 1,
						// at 1.2 s it is 0.5, and at the end it is 0.
						if( limTime - elapseTime <= opaTime ){
							float alpha					= ( limTime - elapseTime ) / opaTime							;
							imMaterialImae[count].color = new Color( 1f, 1f, 1f, alpha )								;
						}
					}
				}catch{
					Debug.LogError( "アニメーション中にエラー発生" )												;
				}
				yield return null;

				elapseTime												+= Time.deltaTime									;
			}
			// Both materials go back to their starting position and scale, invisible, with sibling
			// indices 0 and 1. This restores the order the next run depends on.
			for( int count = 0; count < 2; count++ ){
				imMaterialImae[count].transform.position				= vecMaterialImage[count]							;
				imMaterialImae[count].color								= new Color( 1f, 1f, 1f, 0f )						;
				imMaterialImae[count].transform.localScale				= baseScale[count]									;
				imMaterialImae[count].transform.SetSiblingIndex( count )															;
			}
		}

		//	ウェーブを広がらせる
		if( null != trEvolutionWave ){
			float time						= 0f																		;
			float limitTime					= 2.0f																		;
			float min						= 100.0f																	;
			float max						= 20000.0f																	;

			RectTransform rtrEvolutionWave	= trEvolutionWave.GetComponent<RectTransform>()								;
		
			trEvolutionWave.position		= evolutionBeforeImage.transform.position									;
		
			while( time < limitTime ){
				float size					= Mathf.Lerp( min, max, time / limitTime )									;
				rtrEvolutionWave.sizeDelta	= new Vector2( size, size )													;
				yield return null;
				time						+= Time.deltaTime															;
			}

			time							= 0f																		;
			while( time < limitTime ){
				float size					= Mathf.Lerp( max, min, time / limitTime )									;
				rtrEvolutionWave.sizeDelta	= new Vector2( size, size )													;
				yield return null;
				time						+= Time.deltaTime															;
			}
			rtrEvolutionWave.sizeDelta		= new Vector2( min, min )													;

			yield return null;
		}
		// The wave is parked off screen at local y 2000 once the expansion is done.
		trEvolutionWave.localPosition		= new Vector3( 0f, 2000f, 0f )												;

		// 目印となるポップアップを表示
		yield return new WaitForSeconds( 0.5f )																			;
		// Pops the evolution message prefab with the same 0.8 s 1.3× curve as the enhancement
		// message, then waits for a tap.
		Object trEvolution					= Resources.Load( EVOLUTION_MESSAGE_PATH )									;
		GameObject gmEvolution				= Instantiate( trEvolution ) as GameObject									;

		Vector3 nowScale					= gmEvolution.transform.localScale											;
		Vector3 nowPos						= gmEvolution.transform.localPosition										;

		float t								= 0f																		;
		float limit							= 0.8f																		;
		while( t < limit ){
			float rad						= Mathf.Lerp( 0f, 180f, t/limit )											;
			float tempSize					= 0.3f * Mathf.Sin( rad * Mathf.Deg2Rad )									;
			gmEvolution.transform.localScale
											= nowScale + nowScale * tempSize											;
			gmEvolution.transform.localPosition
											= nowPos   + new Vector3( 0f, nowPos.y, 0f ) * tempSize						;

			t								+= Time.deltaTime															;
																														//	1フレーム待機
			yield return null;
		}
		gmEvolution.transform.localScale	= nowScale																	;


		// 画面タップで次の動作へ移行
		while( true ){
			if( Input.GetMouseButtonDown( 0 ) ){
				break									 																;
			}
			yield return null;
		}
		Destroy( gmEvolution )																							;

		// Restores the canvas sorting order that was saved before the animation.
		canvas.sortingOrder					= sortingOrder																;	
	}
	/// <summary>
	/// アイテム進化結果用コルーチン
	/// </summary>
	private IEnumerator ChangeEvolutionItemResult()
	{
		// The result values are written while the screen is black, then the result panel is shown.
		yield return StartCoroutine( StartBlackAnimation() )											;

		ShowEvolutionResultInfo()																		;


		MoveScreenObject( itemList				.transform, false )										;
		MoveScreenObject( upItem				.transform, false )										;
		MoveScreenObject( selectUpItemList		.transform, false )										;
		MoveScreenObject( evolutionItem			.transform, false )										;
		MoveScreenObject( evolutionItemList		.transform, false )										;
		MoveScreenObject( upItemAnimation		.transform, false )										;
		MoveScreenObject( upItemResult			.transform, false )										;
		MoveScreenObject( evolutionAnimation	.transform, false )										;
		MoveScreenObject( evolutionResult		.transform, true  )										;
		yield return StartCoroutine( EndBlackAnimation() )												;
	}

	/// <summary>
	/// 進化結果表示用メソッド
	/// </summary>
	private void ShowEvolutionResultInfo()
	{
		try
		{
			//	表示アイテムの設定	
			evolutionAfterImage.sprite = scSpriteBlackBoard.item_detail									;

			// 進化前のアイテムの情報
			MstItemPossession evolutionItem
						= scServerDataShareData.itemPossessionList[
							scServerDataShareData.itemPossessionList.Count-1];
			foreach( MstItemPossession item in scServerDataShareData.itemPossessionList ){
				if( item.item_possession_id > evolutionItem.item_possession_id ){
					evolutionItem
						= item																			;
				}
			}

			// 進化後のアイテム情報
			MstItem afterItem	= scMasterTable.getMstItemTable().recs.Find(
				x => x.item_id == afterItemId )															;
			if( afterItem == null )
			{
				Debug.LogError( "進化後のアイテムのデータがありません" )								;
				throw new System.Exception()															;
			}

			// Shows the level of the record with the highest possession id. The cap comes from the
			// evolved item's rarity.
			evolutionResultLv.text	= evolutionItem.item_level.WithComma()							;
			evolutionResultMax.text	= scMasterTable.getMstItemExp().recs.Find(
				x => x.exp_rate == -1 && x.rarity_id == afterItem.item_rarity ).level_id.WithComma()	;
			Debug.Log( "itemId:" + afterItemId
						+ ", rarity" + ConstDBValue.RARITY_NAME[afterItem.item_rarity]
						+ " = " + afterItem.item_rarity )												;
			evolutionResultRarity.text	= ConstDBValue.RARITY_NAME[afterItem.item_rarity]				;
			// This label shows the item's current experience value as it is.
			evolutionResultNext.text	= evolutionItem.item_exp.WithComma()							;
			evolutionResultName.text	= afterItem.item_name											;

			// Bar = current experience / experience required at the current level for the evolved
			// rarity. For example, 150 of 600 gives 0.25.
			float expRate				= 
				(float)evolutionItem.item_exp /
				(float)scMasterTable.getMstItemExp().recs.Find(
					x =>  x.rarity_id == afterItem.item_rarity && x.level_id == evolutionItem.item_level
					).exp_rate																			;
			evolutionResultExpBar.fillAmount = expRate																;
		}catch{
			Debug.LogError( "進化結果の表示でエラー発生" )														;
		}
	}
	/// <summary>
	/// アイテム進化素材アイテムリスト入れ替え用メソッド
	/// </summary>
	private void ChangeEvolutionItem(){
		try
		{
			createEvolutionItemList.DisplayList()														;
		}catch{
			Debug.LogError( "EvolutionItemListに切り替えができませんでした" )							;
		}
	}
	/// <summary>
	/// 装備変更ボタン押下メソッド
	/// </summary>
	private void TapSelectButton()
	{
		try
		{
			// Moves to the next kind, 0→1→2→3→4→0, and reloads this same scene so everything is
			// rebuilt for that kind. Any other value does nothing.
			switch (scSelectItemBlackBoard.ItemKindId)
			{
				case 0:			//	サオ
					scSelectItemBlackBoard.ItemKindId = 1										;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList		)				;
					Debug.Log( "リールに変更" )													;
					break;	
				case 1:			//	リール
					scSelectItemBlackBoard.ItemKindId = 2										;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList		)				;
					Debug.Log( "ラインに変更" )													;
					break;
				case 2:			//	ライン
					scSelectItemBlackBoard.ItemKindId = 3										;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList		)				;
					Debug.Log( "ウキに変更" )													;
					break;
				case 3:			//	浮き
					scSelectItemBlackBoard.ItemKindId = 4										;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList		)				;
					Debug.Log( "ハリに変更" )													;
					break;
				case 4:			//	ハリ
					scSelectItemBlackBoard.ItemKindId = 0										;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList		)				;
					Debug.Log( "サオに変更" )													;
					break;
			}
		}catch{
			Debug.LogError( "TapSelectButtonにてエラー発生!" )										;
		}
	}

	/// <summary>
	/// 装備決定ボタン押下メソッド
	/// </summary>
	private void TapSetItem(){
		try
		{
			// In equipment-preparation mode the change goes to the server. Otherwise it is only
			// recorded in afterEquipItem and the player is sent back.
			if( scSceneChangeBlackBoard.prepareEquipment == true && selectItem != null ){
				SChangeEquipArgs args = new SChangeEquipArgs()																		;
				args.user_id			= PlayerPrefs.GetString( "Setting_UserId" )													;
				string itemData			= string.Empty																				;
				// change_item_data is "currentPossessionId_selectedPossessionId", with −1 when
				// nothing is equipped. Equipped 12 and selected 57 give "12_57".
				MstItemPossession itemToBeSet = SearchFileData( scSelectItemBlackBoard.ItemKindId, scSelectItemBlackBoard.ItemAttribution );
				if( null == itemToBeSet ){
					itemData			+= -1																						;
				} else {
					itemData			+= itemToBeSet.item_possession_id															;
				}
				itemData				+= "_"																						;
				itemData				+= selectItem.mstItemPossession.item_possession_id											;
				args.change_item_data	= itemData																					;
				args.change_attribution	= scSelectItemBlackBoard.ItemAttribution													;
				// For kind 0, user_equip_id is the ItemId that SelectSetItem wrote. For other
				// kinds it is the item_id of the kind-0 item equipped for this attribution, or the
				// player's current value if there is none.
				if( scSelectItemBlackBoard.ItemKindId == 0 ){
					args.user_equip_id	= scSelectItemBlackBoard.ItemId																;
				} else {
					if( SearchFileData( 0 , scSelectItemBlackBoard.ItemAttribution ) == null )
					{
						args.user_equip_id	= scServerDataShareData.playerData.user_equip_id										;
					}
					else
					{
						args.user_equip_id	= SearchFileData( 0 , scSelectItemBlackBoard.ItemAttribution ).item_id				;
					}
				}

				scCommunicateIF.setSChangeEquipArgs( args )																			;

				// comStatus is set before the request starts, so SelectGetCom handles the reply as
				// an equipment change.
				comStatus = (int)COM_STATE.CHANGE_ITEM																				;
				scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.CHANGE_ITEM, this.gameObject )				;
			}else{
				if( selectItem != null ){
					// The pending choice goes into afterEquipItem[attribution, kind].
					// SelectSetItem and SetNowEquip read it later.
					int att		= scSelectItemBlackBoard.ItemAttribution														;
					int kind	= scSelectItemBlackBoard.ItemKindId																;
					scSelectItemBlackBoard.afterEquipItem[att,kind] = selectItem.mstItemPossession									;
					selectItem		= null																						;
				}
				TapBackButton()																									;
			}
		}catch{
			Debug.LogError( "TapSetItemにてエラー発生!" )																			;
		}
	}
	/// <summary>
	/// アイテム売却確認ポップアップ表示メソッド
	/// </summary>
	public void TapSell(){
		try
		{
			// The price depends only on rarity. comStatus is set now, so the reply after
			// confirmation is handled as a sale.
			int money = SellItemMoney();
			comStatus = (int)COM_STATE.SELL																			;
			PopupStatus popupData				= scMakePopupData.MakeData(
				PopupDefine.POPUP_KIND.ITEM_SOLD , money.ToString() )												;

			if( popupData == null ){
				Debug.LogError( "作成に失敗!" )																		;
				return																								;
			}

			// The popup calls back by method name through SendMessage, so the string must match
			// CallBackSellConfirmation exactly.
			popupData.returnObject		= this.gameObject															;
			popupData.sendMessageText	= "CallBackSellConfirmation"												;
			CreatePopup( popupData )																				;
		}catch{
			Debug.LogError( "TapSellにてエラー発生!" )																;
		}
	}
	/// <summary>
	/// アイテム売却確認ポップアップ終了後コールバックメソッド
	/// </summary>
	public void CallBackSellConfirmation( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// Only YES fills the sale arguments and starts the request. Every other button just
			// closes. The empty catch hides any exception from building the arguments.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.YES:
					SendSellData()																					;
					scCommunicateIF.StartCommunicateServer( actionKind, this.gameObject )							;
					break;
			}
			Debug.Log( "売却確認ポップアップが終了しました!" )																;
			Debug.Log( "結果 : " + popupButton )																	;
		}catch{
		}
	}
	/// <summary>
	/// 不足ポップアップボタン押下時コールバックメソッド
	/// </summary>
	public void CallBackShortage( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OK retries using comStatus: a sale resends with actionKind and an evolution with
			// actionKind2. An enhancement does nothing. CANCEL enables taps again.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.OK:		//	はいを押された場合
				switch( comStatus )
				{
					case (int)COM_STATE.SELL:			//	売却
						scCommunicateIF.StartCommunicateServer( actionKind, this.gameObject )							;
						break;
					case (int)COM_STATE.EVOLUTION:		//	進化
						scCommunicateIF.StartCommunicateServer( actionKind2, this.gameObject )							;
						break;
					case (int)COM_STATE.UP:				//	強化
						
						break;
					default:
						Debug.Log( "comStatus : " + comStatus )															;
						break;
				}
					break;
				case PopupDefine.POPUP_BUTTON.CANCEL:		//	戻るを押された場合
					scNetworkBlackBoard.cantTapButton	= false															;
					break;
			}
			Debug.Log( "リトライポップアップが終了しました!" )																;
			Debug.Log( "結果 : " + popupButton )																	;
		}catch{
		}		
	}

	/// <summary>
	/// 足りないポップアップ表示メソッド
	/// </summary>
	public void OpenSellPopup()
	{
		try
		{
			// Opens the sale notice popup, which is answered by CallBackShortageSell.
			PopupStatus popupData				= scMakePopupData.MakeData( 
				PopupDefine.POPUP_KIND.SELL_POPUP )																	;

			if( popupData == null ){
				Debug.LogError( "作成に失敗!" )																		;
				return																								;
			}

			popupData.returnObject		= this.gameObject															;
			popupData.sendMessageText	= "CallBackShortageSell"													;
			CreatePopup( popupData )																				;
		}catch{
			Debug.LogError( "OpenSellPopupにてエラー発生!" )														;
		}
	}

	/// <summary>
	/// 不足ポップアップボタン押下時コールバックメソッド
	/// </summary>
	public void CallBackShortageSell( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// OK only logs, so this callback does not change any state.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.OK:		//	はいを押された場合
					Debug.Log( "売却完了" )																			;
					break;
			}
			Debug.Log( "売却確認用ポップアップが終了しました!" )															;
			Debug.Log( "結果 : " + popupButton )																	;
		}catch{
		}		
	}

	/// <summary>
	/// 売却通信用メソッド
	/// </summary>
	private void SellPopup()
	{
		// Wraps OpenSellPopup so it can be called by a parameterless name.
		OpenSellPopup();
	}
	/// <summary>
	/// アイテム進化開始ボタン押下メソッド
	/// </summary>
	public void TapStartEvolution(){
		try
		{
			// Cost comes from the rarity table. With 3000 CP held and a cost of 2000 the
			// confirmation popup opens. With less than the cost, the shortage popup opens instead.
			evolutionCP										= MyStatusDefine.EVOLUTION_EXPEND_CP[selectItem.mstItem.item_rarity]			;
			if( scServerDataShareData.playerData.user_possess_cp >= evolutionCP ){
				comStatus									= (int)COM_STATE.EVOLUTION																;
				PopupStatus popupData						= scMakePopupData.MakeData(
					PopupDefine.POPUP_KIND.ITEM_EVOLUTION )																						;
				if( popupData == null ){
					Debug.LogError( "作成に失敗!" )																				;
					return																										;
				}

				popupData.returnObject						= this.gameObject																		;
				popupData.sendMessageText					= "CallBackEvolutionButton"																;
				CreatePopup( popupData )																											;
			}else{
				MakeShortageCpPopup();
			}
		}catch{
			Debug.LogError( "TapStartEvolutionにてエラー発生!" )																					;
		}
	}
	/// <summary>
	/// 確認ポップアップ終了後コールバックメソッド
	/// </summary>
	public void CallBackEvolutionButton( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// YES fills the evolution arguments, then starts the request. If SendEvolutionData
			// throws, the empty catch ends the call before the request starts.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.YES:
					Debug.Log( "アイテム進化を実行します!" )																						;
					SendEvolutionData()																												;
					scCommunicateIF.StartCommunicateServer( CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM, this.gameObject )				;
					break;
				case PopupDefine.POPUP_BUTTON.NO:
					break;
			}
			Debug.Log( "アイテム進化確認ポップアップが終了しました!" )																				;
			Debug.Log( "結果 : " + popupButton )																									;
		}catch{
		}
	}

	/// <summary>
	/// アイテム強化開始ボタン押下メソッド
	/// </summary>
	public void TapStartUp(){
		try
		{
			// enforceCP holds the value from the last GetEnforceExp call, so it is 0 when no
			// material is picked. This check alone does not block an empty enhancement.
			Debug.Log( "必要CPは" + enforceCP )																						;
			if( scServerDataShareData.playerData.user_possess_cp >= enforceCP ){
				comStatus									= (int)COM_STATE.UP																;
				PopupStatus popupData						= scMakePopupData.MakeData(
					PopupDefine.POPUP_KIND.ITEM_UP )																						;
				if( popupData == null ){
					Debug.LogError( "作成に失敗!" )																				;
					return																										;
				}

				popupData.returnObject						= this.gameObject																		;
				popupData.sendMessageText					= "CallBackUpButton"																;
				CreatePopup( popupData )																											;
			}else{
				MakeShortageCpPopup();
			}
		}catch{
			Debug.LogError( "TapStartUpにてエラー発生!" )																							;
		}
	}
	/// <summary>
	/// 確認ポップアップ終了後コールバックメソッド
	/// </summary>
	public void CallBackUpButton( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			// YES computes the preview again, fills the enhancement arguments and starts the
			// request with actionKind3.
			switch( popupButton )
			{
				case PopupDefine.POPUP_BUTTON.YES:
					Debug.Log( "アイテム強化ました!" )																								;
					SendUpItemData()																												;
					scCommunicateIF.StartCommunicateServer( actionKind3, this.gameObject )															;
					break;
				case PopupDefine.POPUP_BUTTON.NO:
					break;
			}
			Debug.Log( "アイテム強化確認ポップアップが終了しました!" )																				;
			Debug.Log( "結果 : " + popupButton )																									;
		}catch{
		}
	}

	/// <summary>
	/// 強化/進化結果画面OKボタン押下メソッド
	/// </summary>
	public void TapUpResultOK(){
		// Rebuilds the enhancement page, so the updated level and the now-empty material slots are
		// shown.
		StartCoroutine( TapChangeUpItem() );
	}

	/// <summary>
	/// 戻るボタン押下メソッド
	/// </summary>
	public void TapBackButton()
	{
		try
		{
			// Coming from equipment preparation, the player returns to the scene recorded in
			// nowSceneName and the menu is enabled again. Otherwise the player goes to MyStatus. A
			// failure enables taps again.
			selectItem = null;
			if( scSceneChangeBlackBoard.prepareEquipment ){								//	遷移前の状態からアイテム一覧画面だったら
				scSceneChangeBlackBoard.cantPushMenu = false							;
				ChangeScene( SceneDefine.SCENE_NAME.ItemList, scSceneChangeBlackBoard.nowSceneName )		;
			}else{
				ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.MyStatus )			;
			}
		}catch{
			scNetworkBlackBoard.cantTapButton	= false																;
		}
	}

	/// <summary>
	/// アイテム状態表示用メソッド
	/// </summary>
	private void SetItemStutas()
	{
		try
		{
			// Every branch writes the same kind label from ItemKindId. The attribution label is 0
			// ホット, 1 キュート, 2 カリスマ, 3 ジーニアス, 4 クール. Any other value leaves both labels as they
			// were.
			switch( scSelectItemBlackBoard.ItemAttribution )		//	選択属性アイテムを、(0 = ホット,1 = キュート,2 = クール)に震り分ける
			{
				case 0:
				switch( scSelectItemBlackBoard.ItemKindId )			//	選択属性のアイテムを、(0 = サオ,1 = リール,2 = ライン,3 = ウキ,4 = ハリ)に震り分ける
				{
					case 0:
						kindtext.text = "【サオ】"												;
						break;
					case 1:
						kindtext.text = "【リール】"											;
						break;
					case 2:
						kindtext.text = "【ライン】"											;
						break;
					case 3:
						kindtext.text = "【ウキ】"												;
						break;
					case 4:
						kindtext.text = "【ハリ】"												;
						break;
				}
					attributionText.text = "ホット"												;
					break;
				case 1:
				switch( scSelectItemBlackBoard.ItemKindId )			//	選択属性のアイテムを、(0 = サオ,1 = リール,2 = ライン,3 = ウキ,4 = ハリ)に震り分ける
				{
					case 0:
						kindtext.text = "【サオ】"												;
						break;
					case 1:
						kindtext.text = "【リール】"											;
						break;
					case 2:
						kindtext.text = "【ライン】"											;
						break;
					case 3:
						kindtext.text = "【ウキ】"												;
						break;
					case 4:
						kindtext.text = "【ハリ】"												;
						break;
				}
					attributionText.text = "キュート"											;
					break;
				case 3:
					switch( scSelectItemBlackBoard.ItemKindId )			//	選択属性のアイテムを、(0 = サオ,1 = リール,2 = ライン,3 = ウキ,4 = ハリ)に震り分ける
					{
						case 0:
							kindtext.text = "【サオ】"												;
							break;
						case 1:
							kindtext.text = "【リール】"											;
							break;
						case 2:
							kindtext.text = "【ライン】"											;
							break;
						case 3:
							kindtext.text = "【ウキ】"												;
							break;
						case 4:
							kindtext.text = "【ハリ】"												;
							break;
					}
					attributionText.text = "ジーニアス"											;
					break;
				case 2:
					switch( scSelectItemBlackBoard.ItemKindId )			//	選択属性のアイテムを、(0 = サオ,1 = リール,2 = ライン,3 = ウキ,4 = ハリ)に震り分ける
					{
						case 0:
							kindtext.text = "【サオ】"												;
							break;
						case 1:
							kindtext.text = "【リール】"											;
							break;
						case 2:
							kindtext.text = "【ライン】"											;
							break;
						case 3:
							kindtext.text = "【ウキ】"												;
							break;
						case 4:
							kindtext.text = "【ハリ】"												;
							break;
					}
					attributionText.text = "カリスマ"											;

					break;
				case 4:
					switch( scSelectItemBlackBoard.ItemKindId )			//	選択属性のアイテムを、(0 = サオ,1 = リール,2 = ライン,3 = ウキ,4 = ハリ)に震り分ける
					{
						case 0:
							kindtext.text = "【サオ】"												;
							break;
						case 1:
							kindtext.text = "【リール】"											;
							break;
						case 2:
							kindtext.text = "【ライン】"											;
							break;
						case 3:
							kindtext.text = "【ウキ】"												;
							break;
						case 4:
							kindtext.text = "【ハリ】"												;
							break;
					}
					attributionText.text = "クール"											;
					break;
			}
		}catch{
			Debug.LogError( "SetItemStutasでエラーが発生しました" )							;
		}
	}
	/// <summary>
	/// 選択中のアイテムの黒板情報をセット
	/// </summary>
	private void SetNowEquip()
	{
		try
		{
			// Fills all 25 cells of nowEquipItem[attribution, kind] from SearchFileData(kind,
			// attribution).
			for( int kindId = 0; kindId < 5; kindId++ ){
				for( int attId = 0; attId < 5; attId++ ){
					scSelectItemBlackBoard.nowEquipItem[attId,kindId]			= SearchFileData( kindId, attId );
					// Each pending choice is replaced with the fresh possession record that has
					// the same id, so it picks up new level and experience. A choice whose id is
					// gone keeps its old record.
					foreach( var item in scServerDataShareData.itemPossessionList ){
						if( 
							scSelectItemBlackBoard.afterEquipItem[attId,kindId] != null && 
							item.item_possession_id == scSelectItemBlackBoard.afterEquipItem[attId,kindId].item_possession_id
							){
							scSelectItemBlackBoard.afterEquipItem[attId,kindId]	= item				;
						}
					}
				}
			}
		}catch{
			Debug.LogError( "SetNowEquipでエラーが発生" )										;
		}
	}

	/// <summary>
	/// 選択されたアイテムを装備にセットするメソッド
	/// </summary>
	private void SetEquipment(int kind_Id, int attributionId)
	{
		try
		{
			MstItem equipItem												= null												;
			// Reads the pending choice for this kind and attribution. If there is none, the
			// equipment data is cleared and refreshed, the choice is read again, and the info
			// button gets −1, the value GetItemInformation treats as nothing to show.
			MstItemPossession mstItemPossesstion							= scSelectItemBlackBoard.afterEquipItem[attributionId, kind_Id]							;
			if( mstItemPossesstion == null ){
				Debug.LogWarning( "選択中の装備が存在しません!" )											;
				System.Array.Clear( scSelectItemBlackBoard.SetItemDataList, 0, scSelectItemBlackBoard.SetItemDataList.Length )			;
				scSelectItemBlackBoard.ItemAttribution = scSelectItemBlackBoard.ItemAttribution												;
				SetNowEquip()																				;
				mstItemPossesstion											= scSelectItemBlackBoard.afterEquipItem[attributionId, kind_Id]					;
				itemInformationButton.SendMessage( "SetPossessionId", -1 					)				;
			}else{
				itemInformationButton.SendMessage( "SetPossessionId", mstItemPossesstion.item_possession_id 					)				;
			}
			if( mstItemPossesstion != null ){
				// The master record must match both kind and id, because item ids are reused
				// across kinds.
				equipItem	= scMasterTable.getMstItemTable().recs.Find( key => ( key.item_kind_id == kind_Id && key.item_id == mstItemPossesstion.item_id ) );			//	マスターテーブルから、所持アイテムと同じ、属性(kind_Id)、IDのアイテムを見つける
			}
			// selectItem is always replaced, even when nothing was found, so BtnCheck can test its
			// mstItem for null.
			selectItem = new ItemList();																
			selectItem.mstItemPossession = mstItemPossesstion											;
			selectItem.mstItem			 = equipItem													;
			scSelectItemBlackBoard.selectItemList = selectItem											;
			// Stats are filled only when both records exist. Otherwise the texts are blanked and
			// the buttons keep their previous state until BtnCheck runs.
			if( equipItem != null && mstItemPossesstion != null ){
				SelectSetItem( selectItem )																;
			}else{
				itemNameText.text	= string.Empty														;
				nowLevel.text		= string.Empty														;
				rareText.text		= string.Empty														;
				rushName.text		= string.Empty														;
				rushText.text		= string.Empty														;
			}
			// The list, enhancement and evolution icons are set from the master record, and the
			// material icons from the current attribution.
			if( equipItem != null ){
				gmBigIcon.SendMessage( "SetSprite", equipItem )											;
				gmUpBigIcon.SendMessage( "SetSprite", equipItem )										;
				gmEvolBaseIcon.SendMessage( "SetSprite", equipItem )									;
				gmEvolMaterial1Icon.SendMessage( "SetMaterialSprite", scSelectItemBlackBoard.ItemAttribution )	;
				gmEvolMaterial2Icon.SendMessage( "SetMaterialSprite", scSelectItemBlackBoard.ItemAttribution )	;
			}else{
				
			}
		}catch{
			itemNameText.text	= string.Empty															;
			nowLevel.text		= string.Empty															;
			rareText.text		= string.Empty															;
			rushName.text		= string.Empty															;
			rushText.text		= string.Empty															;
			Debug.LogError( "SetItemStutasでエラーが発生しました" )										;
		}
	}
	/// <summary>
	/// アイテムステータスを指定アイテムのステータを表示
	/// </summary>
	public void SelectSetItem(  ItemList itemData )
	{
		try
		{
			Debug.Log( "選択中のアイテムの情報を取得します" )								;
			// The item can be sold unless its item_state is 2 or its possession id is equipped or
			// pending in any of the 25 slots.
			if( itemData != null  ){
				selectItem				= itemData											;
				bool sellEnable			= false												;
				if( selectItem.mstItemPossession.item_state != 2 ){
					sellEnable			= true												;
				}
				for( int kindId = 0; kindId < 5; kindId++ ){
					for( int attId = 0; attId < 5; attId++ ){
						if( scSelectItemBlackBoard.afterEquipItem[attId, kindId] != null &&
							selectItem.mstItemPossession.item_possession_id == scSelectItemBlackBoard.afterEquipItem[attId, kindId].item_possession_id	){
							sellEnable	= false												;
						}
						if( scSelectItemBlackBoard.nowEquipItem[attId, kindId] != null &&
							selectItem.mstItemPossession.item_possession_id == scSelectItemBlackBoard.nowEquipItem[attId, kindId].item_possession_id	){
							sellEnable	= false												;
						}
					}
				}
				sellbutton.interactable = sellEnable											;

				// The level cap is the level of the record for this rarity whose exp_rate is −1.
				// At the cap the enhancement button is disabled.
				int limitLevel													= 
					scMasterTable.getMstItemExp().recs.Find(
						x => x.rarity_id == itemData.mstItem.item_rarity && x.exp_rate == -1
					).level_id																	;
				Debug.Log( "nowLevel = " + itemData.mstItemPossession.item_level.ToString() + "  maxLevel =" + limitLevel.ToString() );
				if(selectItem.mstItemPossession.item_level == limitLevel){											//	アイテムをマスタィテムデーブルから探し、選択中のアイテムと、アイテムIDが一致し、さらにアイテムマスタのレベル上限を参照する。
					upButton.interactable = false												;
				}else{
					upButton.interactable = true												;
				}

				// Evolution is offered only for kind 0 items that have an evolution id above zero
				// and are at their level cap. The evolved item's kind-0 record is then shown as
				// the result icon.
				if(itemData.mstItem.item_kind_id == 0 && itemData.mstItem.item_evolution_id > 0 && itemData.mstItemPossession.item_level == limitLevel)
				{
					evolutionButton.interactable	= true										;
					//	進化先である予定のアイテムの画像を更新
					
					MstItem evolvedItem = scMasterTable.getMstItemTable().recs.Find(
						key => key.item_kind_id == 0 && key.item_id == itemData.mstItem.item_evolution_id
						)																			;
					gmEvolResultIcon.SendMessage( "SetSprite", evolvedItem )						;
				} else {
					evolutionButton.interactable	= false										;
				}

				itemNameText.text		= itemData.mstItem.item_name							;
				nowLevel.text			= itemData.mstItemPossession.item_level.ToString()		;
				statusMaxLevel.text 	= scMasterTable.getMstItemExp().recs.Find(
					delegate( MstItemExpRecord x )
						{ return x.exp_rate == -1 && x.rarity_id == selectItem.mstItem.item_rarity; }
					).level_id.ToString()													;
				rareText.text			= ConstDBValue.RARITY_NAME[itemData.mstItem.item_rarity];

				// A skill id of 0, or one missing from the special table, shows "なし" with an empty
				// description.
				if(itemData.mstItem.item_skill_id != 0 && scMasterTable.getMstSpecialTable().recs.Find((key) => key.special_id == itemData.mstItem.item_skill_id ) != null)
				{
					rushName.text		= scMasterTable.getMstSpecialTable().recs.Find((key) => key.special_id == itemData.mstItem.item_skill_id ).special_name;
					rushText.text		= scMasterTable.getMstSpecialTable().recs.Find((key) => key.special_id == itemData.mstItem.item_skill_id ).special_description;
				}else{	
					rushName.text		= "なし"												;
					rushText.text		= string.Empty											;
				}
				// The ids written here are read elsewhere: TapSetItem uses ItemId as user_equip_id
				// for kind 0.
				scSelectItemBlackBoard.itemPossessionId			= itemData.mstItemPossession.item_possession_id					;
				scSelectItemBlackBoard.ItemId					= itemData.mstItem.item_id										;
				Debug.Log( "itemDataにセットしました" )											;
				scSelectItemBlackBoard.selectItemList					= itemData				;
				gmBigIcon.SendMessage( "SetSprite", itemData.mstItem )							;
				gmUpBigIcon.SendMessage( "SetSprite", itemData.mstItem )						;
				gmEvolBaseIcon.SendMessage( "SetSprite", itemData.mstItem )						;
				gmEvolMaterial1Icon.SendMessage( "SetMaterialSprite", 
					scSelectItemBlackBoard.ItemAttribution )									;
				gmEvolMaterial2Icon.SendMessage( "SetMaterialSprite",
					scSelectItemBlackBoard.ItemAttribution )									;
				// Gives the info button the possession id, which SpecialItemInformationPopup later
				// receives.
				itemInformationButton.SendMessage( "SetPossessionId", itemData.mstItemPossession.item_possession_id )	;
			}else{
				// With no item, every action button is disabled and the texts and list icon are
				// cleared. selectItem keeps its previous value.
				upButton.interactable			= false											;
				evolutionButton.interactable	= false											;
				sellbutton.interactable			= false											;
				itemNameText.text				= string.Empty									;
				nowLevel.text					= string.Empty									;
				rareText.text					= string.Empty									;
				rushName.text					= string.Empty									;
				rushText.text					= string.Empty									;
				gmBigIcon.SendMessage( "SetNoSprite" )											;
			}
		}catch{
			Debug.LogError( "SelectSetItemでエラーが発生ました" )								;
		}
	}

	/// <summary>
	/// アイテムステータスを削除するメソッド
	/// </summary>
	private void DeleteItemStatus()
	{
		try
		{
			// Clears only the name, level and rarity texts. The skill texts are left as they are.
			itemNameText.text	= string.Empty													;
			nowLevel.text		= string.Empty													;
			rareText.text		= string.Empty													;
		}catch{
			Debug.Log( "DeleteItemStatusでエラーが発生しました" )								;
		}
	}
	/// <summary>
	/// アイテムレアリティに応じた売却金額を取得するメソッド
	/// </summary>
	private	int SellItemMoney(){
		try
		{
			int money					= 0																;
			// The price is 500 × (rarity + 1) for rarities 0 to 5, so rarity 3 gives 2000. Any
			// other rarity gives 0.
			switch( selectItem.mstItem.item_rarity )
			{
				case 0: money = 500; break;
				case 1: money = 1000; break;
				case 2: money = 1500; break;
				case 3: money = 2000; break;
				case 4: money = 2500; break;
				case 5: money = 3000; break;
			}
			Debug.Log( "売却金額は" + money + "です" )												;
			return money																				;
		}catch{
			Debug.LogError( "SellItemMoneyでエラーが発生しました" )								;
			return 0																				;
		}
	}

	/// <summary>
	/// 売却データの送信メソッド
	/// </summary>
	private void SendSellData(){
		// Sends the item's possession id and rarity together with the user id stored in
		// PlayerPrefs.
		SSellItemDataArgs args							= new SSellItemDataArgs()													;
		args.user_id									= PlayerPrefs.GetString( "Setting_UserId" )									;
		args.item_possession_id							= selectItem.mstItemPossession.item_possession_id							;
		args.item_rarity								= selectItem.mstItem.item_rarity											;
		scCommunicateIF.setSSellItemDataArgs( args )																				;
	}

	/// <summary>
	/// 通信終了後に呼ばれるメソッド
	/// </summary>
	protected override void CommCallBack( bool commResult )
	{
		try
		{
			Debug.Log( "通信が終了しました 結果 : " + commResult )															;
			// On success the reply is applied and the list is redrawn. On failure only tap input
			// is enabled again, and the screen stays as it was.
			if( commResult == true ){										//	成功
				SelectGetCom()																								;
				createItemList.DisplayList()																				;
			}else{															//	失敗
				scNetworkBlackBoard.cantTapButton	= false																	;
			}
		}catch{
			scNetworkBlackBoard.cantTapButton	= false																	;
			Debug.LogError( "CommCallBackでエラー" )																		;
		}
	}

	/// <summary>
	/// 進化データの送信メソッド
	/// </summary>
	private void SendEvolutionData(){
		SEvoluteItemDataArgs args						= new SEvoluteItemDataArgs()												;
		args.user_id									= PlayerPrefs.GetString( "Setting_UserId" )									;
		args.item_possession_id							= selectItem.mstItemPossession.item_possession_id							;
		// The same-item material comes from the blackboard. If none is selected this throws, and
		// CallBackEvolutionButton swallows it before the request starts.
		args.item_same_possession_id					= scSelectItemBlackBoard.selectEvolutionItem.item_possession_id				;
		int mat1Id										= GetMaterialId( selectItem.mstItem.item_attribution, 0 )					;
		// Each material count is the rarity base plus the item's fluctuation offset. These are
		// sent as "id-count,id-count", for example "3-5,4-2".
		int mat1Count									= EvolutionDefine.EVOLUTION_MATERIAL_NUM[selectItem.mstItem.item_rarity, 0] +
															EvolutionDefine.FLUCTUATION_NUM[selectItem.mstItem.fluctuation_flag, 0]				;
		int mat2Id										= GetMaterialId( selectItem.mstItem.item_attribution, 1 )					;
		int mat2Count									= EvolutionDefine.EVOLUTION_MATERIAL_NUM[selectItem.mstItem.item_rarity, 1] +
															EvolutionDefine.FLUCTUATION_NUM[selectItem.mstItem.fluctuation_flag, 1]				;
		string matInfo									= mat1Id  + "-" + mat1Count + "," + mat2Id  + "-" + mat2Count								;
		args.item_enforce_material						= matInfo																					;
		args.item_kind_id								= selectItem.mstItemPossession.item_kind_id													;
		args.item_rarity								= selectItem.mstItem.item_rarity															;
		args.item_evolution_id							= selectItem.mstItem.item_evolution_id														;
		// level_Flag is 1 when the skill level has reached its maximum and 0 otherwise.
		if( selectItem.mstItemPossession.item_skill_level >= selectItem.mstItemPossession.item_skill_level_max ){
			args.level_Flag								= 1																	;
		}else{
			args.level_Flag								= 0																	;
		}
		args.fluctuation_flag							= selectItem.mstItem.fluctuation_flag														;
		scCommunicateIF.setSEvoluteItemDataArgs( args )																				;
	}

	/// <summary>
	/// サーバからデータ取得用関数
	/// </summary>
	private void SelectGetCom()
	{
		try
		{
			switch( comStatus )													//	選択中の通信タイプ別に振り分ける
			{
				case (int)COM_STATE.SELL:										//	売却
					// The sale reply replaces the possession list and CP, then the scene reloads
					// to rebuild everything.
					SSellItemData sellData											= scCommunicateIF.getSSellItemData()					;
					scServerDataShareData.itemPossessionList						= sellData.retData.mstItemPossession					;
					scServerDataShareData.playerData.user_possess_cp				= sellData.retData.user_possess_cp						;
					ChangeScene( SceneDefine.SCENE_NAME.ItemList, SceneDefine.SCENE_NAME.ItemList )				;
					break;
				case (int)COM_STATE.EVOLUTION:									//	進化
					SEvoluteItemData evoluteData									= scCommunicateIF.getSEvoluteItemData()					;
					// The CP line reads evoluteData before the null check below, so a null reply
					// throws into the catch.
					scServerDataShareData.itemPossessionList						= new List<MstItemPossession>()						;
					scServerDataShareData.playerData.user_possess_cp				= evoluteData.retData.user_possess_cp							;
					if( evoluteData != null && evoluteData.retData != null ){
						scServerDataShareData.itemPossessionList.AddRange( evoluteData.retData.item_data )						;
						scServerDataShareData.materialList								= new List<TblMaterial>( evoluteData.retData.material_data )			;
						// Refills both 5×5 equipment grids from the new possession list, so
						// pending choices cannot point to consumed items.
						for( int p = 0; p < 5; p++ ){
							for( int q = 0; q < 5; q++ ){
								scSelectItemBlackBoard.nowEquipItem[q, p]	= SearchFileData( p, q )								;
								scSelectItemBlackBoard.afterEquipItem[q, p]	= SearchFileData( p, q )								;
							}
						}
						//	最後のアイテムを表示
						MstItemPossession possession	= scServerDataShareData.itemPossessionList[scServerDataShareData.itemPossessionList.Count - 1]		;
						int itemId						= possession.item_id																				;
						int itemKindId					= possession.item_kind_id																			;
						MstItem item					= scMasterTable.getMstItemTable().recs.Find(
							key => key.item_id == itemId && key.item_kind_id == itemKindId )											;
						ItemList data					= new ItemList()																					;
						data.mstItem					= item																								;
						data.mstItemPossession			= possession																						;
						SelectSetItem( data )																												;
						GameObject.Find( "UserInfoBoard" ).SendMessage( "ReloadPlayerData" ) ;
						StartCoroutine( ChangeEvolutionItemAnimation() )																					;
					}
					break;
				case (int)COM_STATE.UP:											//	強化
					SEnforceItemData enforceData									= scCommunicateIF.getSEnforceItemData()					;
					scServerDataShareData.itemPossessionList						= new List<MstItemPossession>( enforceData.retData.itemPossessionList );
					scServerDataShareData.playerData.user_possess_cp				= enforceData.retData.user_possess_cp						;
					// The selected item is found again by possession id in the new list, so its
					// level and experience match the server.
					long possessionId												= selectItem.mstItemPossession.item_possession_id							;
					selectItem.mstItemPossession									= scServerDataShareData.itemPossessionList.Find(
						key => key.item_possession_id == possessionId )															;
					SetNowEquip()																						;
					SelectSetItem( selectItem )																			;
					enforce_Flag													= false																	;
					GameObject.Find( "UserInfoBoard" ).SendMessage( "ReloadPlayerData" ) ;
					StartCoroutine( ChangeUpSelectUpItemAnimation() )													;
					break;
				case (int)COM_STATE.CHANGE_ITEM:								//	装備変更
					SChangeEquipData equipData										= scCommunicateIF.getSChangeEquipData()					;
					scServerDataShareData.itemPossessionList						= new List<MstItemPossession>( equipData.retData.itemPossessionList )				;
					// Both loops cover 0 to 4, so every cell of both grids is refilled from the
					// new list before going back.
					for( int attributionId = 0; attributionId < 5; attributionId++ ){
						for( int kindId = 0; kindId < 5; kindId++ ){
							scSelectItemBlackBoard.nowEquipItem[kindId,attributionId]	= SearchFileData( attributionId, kindId )	;
							scSelectItemBlackBoard.afterEquipItem[kindId,attributionId]	= SearchFileData( attributionId, kindId )	;
						}
					}
					TapBackButton()																						;
					break;

				default:
					Debug.Log( "comStatus : " + comStatus )																;
					break;
			}
		}catch{
			Debug.LogError( "SelectGetComでエラーが発生しました" )										;
		}

	}
	
	/// <summary>
	/// 強化データの送信メソッド
	/// </summary>
	private void SendUpItemData()
	{
		try
		{
			// The preview is recomputed from materialEnforceList. UpOkButton keeps that list equal
			// to the selectUpItem ids sent below.
			int getExp																															= GetEnforceExp()															;
			CalculateEnforceResult( getExp )																																	;
			SEnforceItemDataArgs args					= new SEnforceItemDataArgs()															;
			args.user_id								= PlayerPrefs.GetString( "Setting_UserId" )											;
			args.item_possession_id						= selectItem.mstItemPossession.item_possession_id									;
			args.item_level								= afterLevel																		;
			args.item_exp								= afterExp																			;
			args.expend_cp								= enforceCP																			;
			upMaterialNumber							= string.Empty																		;
			// Joins the ids with commas and no trailing comma: [101, 205, 9] becomes "101,205,9".
			for( int i = 0; i < scSelectItemBlackBoard.selectUpItem.Count; i++ )
			{
				if( i < scSelectItemBlackBoard.selectUpItem.Count - 1 )
				{
					upMaterialNumber					+= scSelectItemBlackBoard.selectUpItem[i].ToString()	+ ","						;
				}else{
					upMaterialNumber					+= scSelectItemBlackBoard.selectUpItem[i].ToString()								;
				}
			}
			Debug.Log( upMaterialNumber )																										;
			args.item_enforce_material	= upMaterialNumber																						;
			scCommunicateIF.setSEnforceItemDataArgs( args )																						;
		}catch{
			Debug.Log( "SendUpItemDataでエラーが発生" )																							;
		}
	}
	/// <summary>
	/// 消費アイテムから強化経験値を取得する関数
	/// </summary>
	private int GetEnforceExp()
	{
		// For each material, experience = RARITY_BASE_EXP[rarity] × the material's level. CP adds
		// 50 × the target's own level for each material, so two materials on a level-5 item cost
		// 500. An id missing from the possession list throws, with no catch here.
		int getExp																																= 0								;
		enforceCP																														= 0								;
		foreach( var possessionId in materialEnforceList )
		{
			int itemId					= scServerDataShareData.itemPossessionList.Find(
										  delegate( MstItemPossession x )
										  	{ return x.item_possession_id == possessionId; }
										).item_id																														;
			int itemKindId				= scServerDataShareData.itemPossessionList.Find(
										  delegate( MstItemPossession x )
										  	{ return x.item_possession_id == possessionId; }
										).item_kind_id																													;
			int itemLevel				= scServerDataShareData.itemPossessionList.Find(
										  delegate( MstItemPossession x )
										  	{ return x.item_possession_id == possessionId; }
										).item_level																													;
			int itemRarity				= scMasterTable.getMstItemTable().recs.Find(
										  delegate( MstItem x )
										  	{ return x.item_id == itemId && x.item_kind_id == itemKindId; }
										).item_rarity																													;
			int itemEx					= ConstDBValue.RARITY_BASE_EXP[itemRarity] * itemLevel																				;
			int itemCP					= 50 * selectItem.mstItemPossession.item_level																						;
			getExp						= getExp	+ itemEx																											;
			enforceCP					= enforceCP + itemCP																												;
		}
		return getExp;																																					;
	}
	/// <summary>
	/// 強化結果を計算&適用する関数テスト用メソッド(本実装時はこっちが予測演算用に)
	/// </summary>
	private void CalculateEnforceResult( int getExp )
	{
		// Turns gained experience into a new level and leftover experience. GetItemExp gives the
		// experience required at a level, and −1 at the cap. A result at the cap has its
		// experience set to 0.
		try
		{
			if( selectItem == null )
			{
				return																									;
			}
			int resultExp													= getExp																;
			int itemlevel													= 0																		;
			int itemEXP														= 0																		;
			int RarityId													= 0																		;
			resultExp														= getExp																;
			itemlevel														= selectItem.mstItemPossession.item_level								;
			itemEXP															= selectItem.mstItemPossession.item_exp									;
			RarityId														= selectItem.mstItem.item_rarity										;
			beforeLevel														= itemlevel																;
			beforeExp														= itemEXP																;
			// The first step closes the gap to the next level. Level 3 with 50/100 experience and
			// 300 gained leaves 250 at level 4. A gain smaller than the gap just adds to the
			// current experience.
			if( 0 < GetItemExp( RarityId, itemlevel ) ){
				if( GetItemExp( RarityId, itemlevel ) - itemEXP <= resultExp ){
					resultExp												-= GetItemExp( RarityId, itemlevel ) - itemEXP							;
					itemlevel++																					;
					enforce_ItemLevelupFlag									= true															;
				}else{
					resultExp												= itemEXP + getExp													;
					enforce_ItemLevelupFlag									= false														;
				}
				// Then every full requirement is paid off: with 200 needed at level 4, 250 becomes
				// 50 at level 5. Reaching the −1 record sets the cap level and 0 experience, then
				// stops.
				while( resultExp >= GetItemExp( RarityId, itemlevel ) )
				{
					resultExp												-= GetItemExp( RarityId, itemlevel )								;
					itemlevel++																				;
					if(  0 > GetItemExp( RarityId, itemlevel - 1 ) )
					{
						itemlevel										= scMasterTable.getMstItemExp().recs.Find(
											x =>  x.rarity_id == selectItem.mstItem.item_rarity && x.exp_rate == -1
										).level_id																;
						resultExp										= 0																		;
						break																					;
					}
				}
			}
			// If the starting level already has no positive requirement, the level is kept and
			// afterExp becomes the gained amount.
			afterLevel													= itemlevel																		;
			afterExp													= resultExp																		;
			Debug.Log( "強化後レベル : " + afterLevel )																				;
			Debug.Log( "強化後経験値 : " + afterExp )																					;
			
		}catch{
			Debug.LogError( "強化結果の計算中にエラーが発生しました" )																				;
		}
	}
	/// <summary>
	/// アイテム経験値取得メソッド
	/// </summary>
	private int GetItemExp( int itemRarity, int itemLevel )
	{
		try
		{
			// A missing record throws into the catch, which also returns −1, so the caller sees
			// the same value as the level cap.
			int expRate													= scMasterTable.getMstItemExp().recs.Find(
										  delegate( MstItemExpRecord x )
										  	{ return x.rarity_id == itemRarity && x.level_id == itemLevel; }
										).exp_rate																			;
			Debug.Log( "レア度が" + itemRarity + ",レベルが"+itemLevel+"のアイテムの、必要経験値は" + expRate )													;
			return expRate																												;
		}catch{
			Debug.LogError( "アイテム経験値テーブル参照時にエラー発生" );
			return -1;
		}
	}

	/// <summary>
	/// 進化用データを表示
	/// </summary>
	private void SetEvolutionData(){
		try
		{
			Debug.Log( "進化ページに選択中のアイテムの情報を表示" )																									;
			// Shows the base item's level, the same-item icon from the blackboard, the CP cost by
			// rarity, and the chosen material's level.
			baseLvText.text											= selectItem.mstItemPossession.item_level.ToString()							;
			MstItemPossession itemData								= scSelectItemBlackBoard.selectEvolutionItem									;
			if( itemData == null ){
				gmEvolSameItemIcon.SendMessage( "SetNoSprite" )																					;
			}else{
				gmEvolSameItemIcon.SendMessage( "SetSpriteFromPossessionData", itemData )														;
			}
			evolutionCpText.text									= MyStatusDefine.EVOLUTION_EXPEND_CP[selectItem.mstItem.item_rarity].WithComma();
			if( evolutionSelectItem == null ){
				sozaiLvText.text									= string.Empty												;
			}else{
				sozaiLvText.text									= evolutionSelectItem.item_level.ToString()					;
			}
			SetMaterial()																												;
		}catch{
			Debug.LogError( "SetEvolutionDataでエラーが発生" )																										;
		}																															
	}
	/// <summary>
	/// テンポラリの選択アイテム黒板情報を削除
	/// </summary>
	private void DeleteSelectItemData()
	{
		try
		{
			// Clears the temporary choice without touching the committed evolutionSelectItem.
			scSelectItemBlackBoard.tempSelectEvolutionItem	= null								;
			sozaiLvText.text								= string.Empty						;
		}catch{
			Debug.Log( "DeleteSelectItemDataでエラーが発生" )									;
		}
	}
	/// <summary>
	/// 進化ページに必要素材を表示
	/// </summary>
	private void SetMaterial()
	{
		// evolutionFlag is never changed, so flag &= evolutionFlag keeps flag as it is. A single
		// shortfall makes flag false.
		bool evolutionFlag										= true													;
		try{
			bool flag	= true																	;
			List<MstItemPossession> possessionItemList			= new List<MstItemPossession>()											;
			possessionItemList									= scServerDataShareData.itemPossessionList								;
			int mat1Num											= 0														;
			int mat2Num											= 0														;
			int mat1Need										= 0														;
			int mat2Need										= 0														;
			int mat1Id											= GetMaterialId( selectItem.mstItem.item_attribution, 0 )				;
			// A material missing from materialList counts as 0 held.
			TblMaterial mat1									= scServerDataShareData.materialList.Find(
																	x => x.material_id == mat1Id
																) ;
			if( mat1 == null ){
				mat1Num											= 0											;
			} else {
				Debug.Log( "ID : " + mat1Id + ", 個数 : " + mat1.material_count ) ;
				mat1Num											= mat1.material_count						;
			}
			// Need = base by rarity + fluctuation, with negatives raised to 0. Holding 3 of a
			// required 5 makes evolution impossible.
			mat1Need											= EvolutionDefine.EVOLUTION_MATERIAL_NUM[selectItem.mstItem.item_rarity, 0] + EvolutionDefine.FLUCTUATION_NUM[selectItem.mstItem.fluctuation_flag, 0];
			if( 0 > mat1Need ){
				mat1Need										= 0												;
			}

			material1Possess.text								= "(" + mat1Num.WithComma() + ")"						;
			material1Request.text								= mat1Need.WithComma()									;
			evolutionMaterialNumber								= mat1Id  + "-" + mat1Need												;
			if( mat1Num >= mat1Need ){
				flag											&= evolutionFlag										;
			}else{
				flag											= false													;
			}

			int mat2Id											= GetMaterialId( selectItem.mstItem.item_attribution, 1 )				;
			TblMaterial mat2									= scServerDataShareData.materialList.Find(
																	x => x.material_id == mat2Id
																);
			if( mat2 == null ){
				mat2Num											= 0											;
			} else {
				Debug.Log( "ID : " + mat2Id + ", 個数 : " + mat2.material_count )	;
				mat2Num											= mat2.material_count						;
			}
			mat2Need											= EvolutionDefine.EVOLUTION_MATERIAL_NUM[selectItem.mstItem.item_rarity, 1] + EvolutionDefine.FLUCTUATION_NUM[selectItem.mstItem.fluctuation_flag, 1];
			if( 0 > mat2Need ){
				mat2Need										= 0												;
			}
			material2Possess.text								= "(" + mat2Num.WithComma() + ")"						;
			material2Request.text								= mat2Need.WithComma()									;
			evolutionMaterialNumber								+=  "," + mat2Id  + "-" + mat2Need									;
			if( mat2Num >= mat2Need ){
				flag											&= evolutionFlag										;
			}else{
				flag											= false													;
			}
			// The button is enabled and the before and after ids are recorded only when both
			// materials suffice and a same-item material is chosen. This method never disables the
			// button itself.
			if( flag == true && evolutionSelectItem != null ){
				startButton.interactable								= true													;
				beforeItemId											= selectItem.mstItem.item_id							;
				afterItemId												= selectItem.mstItem.item_evolution_id					;
			}
		}catch{
			Debug.LogError( "SetMaterialでエラーが発生しました" )																	;
		}
	}
	/// <summary>
	/// アイテムの属性とステージからIDを検索する
	/// </summary>
	/// <param name="attributionId"></param>
	/// <param name="stageId"></param>
	/// <returns></returns>
	private int GetMaterialId( int attributionId, int stageId )
	{
		// Maps an attribution and a stage (0 or 1) to a material id, returning −1 when none
		// matches.
		MstMaterial itemData		= scMasterTable.getMstMaterialTable().recs.Find(
									key => key.material_attribution == attributionId && key.material_stage == stageId );
		if( itemData == null )
		{
			return -1;
		}
		return itemData.material_id;
	}

	/// <summary>
	/// アイテム情報のみを送信するメソッド
	/// </summary>
	public void SendSelectItemData( MstItemPossession itemData )
	{
		try
		{
			// Stores the row the player tapped as the temporary choice, which TapEvolutionOkButton
			// commits.
			scSelectItemBlackBoard.tempSelectEvolutionItem = itemData;
		}catch{
			Debug.Log( "SetMaterialでエラーが発生しました" )										;
		}
	}
	/// <summary>
	/// 選択中の進化素材用アイテム決定ボタン押下メソッド
	/// </summary>
	private void TapEvolutionOkButton()
	{
		try
		{
			Debug.Log( "ここを通りました" );
			// The temporary choice is committed both to the field and to the blackboard, the
			// temporary slot is cleared, and the evolution page is reopened.
			evolutionSelectItem								= scSelectItemBlackBoard.tempSelectEvolutionItem	;
			scSelectItemBlackBoard.selectEvolutionItem		= scSelectItemBlackBoard.tempSelectEvolutionItem	;
			scSelectItemBlackBoard.tempSelectEvolutionItem	= null												;
			StartCoroutine( TapChangeUpEvolutionItem() )														;
		}catch{
			Debug.Log( "TapEvolutionOkButtonでエラーが発生しました" )											;
		}
	}

	/// <summary>
	/// 強化用データを表示
	/// </summary>
	private void SetUpData(){
		try
		{
			Debug.Log( "強化ページに選択中のアイテムの情報を表示" );
			if( selectItem == null )																													{
				Debug.Log( "アイテムが選択されていません!何事!?" );
				return																																;
			}
			// nextExp is the requirement at the current level, and −1 marks the cap. With 300/1000
			// and afterExp 800 at the same level, the text is "700" and the bars are 0.3 and 0.8.
			upnowLv.text					= selectItem.mstItemPossession.item_level.ToString()													;
			upMaxLv.text					= scMasterTable.getMstItemExp().recs.Find(
											  delegate( MstItemExpRecord x )
											  	{ return x.exp_rate == -1 && x.rarity_id == selectItem.mstItem.item_rarity; }
											).level_id.ToString()																													;
			int nextExp						= scMasterTable.getMstItemExp().recs.Find(
											  delegate( MstItemExpRecord x )
											  	{ return x.level_id == selectItem.mstItemPossession.item_level 
																&& x.rarity_id == selectItem.mstItem.item_rarity; }
											).exp_rate																																;
			if( nextExp < 0 ){
				upNextLvText.text			= "-"																										;
				upLvBar.fillAmount			= 1.0f																										;
			}else{
				if( (nextExp - selectItem.mstItemPossession.item_exp)>0){
					upNextLvText.text		= (nextExp - selectItem.mstItemPossession.item_exp).WithComma()											;
				} else {
					upNextLvText.text		= "0"																										;
				}
				upLvBar.fillAmount			= (float)selectItem.mstItemPossession.item_exp / nextExp				;
				float lvAfter				= (float)afterExp / (float)nextExp										;
				// The after bar is full when the ratio exceeds 1 or the preview changes the level,
				// because afterExp is then measured against a different level's requirement.
				if( 1.0f < lvAfter || afterLevel != beforeLevel ){
					lvAfter					= 1.0f																										;
				}
				upLvAfterBar.fillAmount		= lvAfter																									;
			}
			upRareText.text					= ConstDBValue.RARITY_NAME[ selectItem.mstItem.item_rarity ]											;
		}catch{
			Debug.Log( "SetUpDataでエラーが発生" );
		}
	}
	/// <summary>
	/// 渡されたアイテムを、強化素材の黒板情報に保存する
	/// </summary>
	public void SetBlackBoardStatus( MstItemPossession itemData )
	{
		try
		{
			// Once ten are picked, new picks are ignored and the list, count and preview stay the
			// same.
			if( itemCount < 10 ){
				materialEnforceList.Add( itemData.item_possession_id )							;
				itemCount++																		;
				ShowEnforceInfomation()															;
			}else{
				return																			;
			}
		}catch{
			Debug.Log( "SetBlackBoardStatusでエラーが発生" )										;
		}
	}
	/// <summary>
	/// 渡されたアイテムを、強化素材の黒板情報から削除する
	/// </summary>
	public void DeleteBlackBoardStatus( MstItemPossession itemData )
	{
		try
		{
			// Only the first matching id is removed. The preview is refreshed before itemCount is
			// lowered.
			for( int i = 0; i < materialEnforceList.Count; i++ ){
				if( itemData.item_possession_id ==  materialEnforceList[i] ){
					materialEnforceList.Remove( materialEnforceList[i] )						;
					break																		;
				}
			}
			ShowEnforceInfomation()																;
			itemCount--																			;
		}catch{
			Debug.Log( "DeleteBlackBoardStatusでエラーが発生" )									;
		}
	}
	/// <summary>
	/// アイテム強化素材選択画面下部の強化情報を表示設定するメソッド
	/// </summary>
	private void ShowEnforceInfomation(){
		// The same calculation feeds the labels under the selection list and the enhancement page,
		// so the two always match.
		int getExp													= GetEnforceExp();												;
		CalculateEnforceResult( getExp )															;
		listCpText.text												= enforceCP.WithComma()											;
		listEpText.text												= getExp.WithComma()											;
		listLevelText.text											= afterLevel.ToString()											;
		enforceCpText.text											= enforceCP.WithComma()											;
		enforceExpText.text											= getExp.WithComma()											;
	}
	/// <summary>
	/// 素材消費アイテムの選択状態をリセットするメソッド
	/// </summary>
	private void TapUpResetButton()
	{
		try
		{
			// Every row under the scroll view's Content gets "ResetState" before the lists and the
			// ten slots are cleared.
			GameObject contentGame									= GameObject.Find( "SelectUpItemList/UpItemScrollView/Content" )				;
			foreach( Transform child in contentGame.transform )
			{
				child.gameObject.SendMessage( "ResetState" )																					;
			}

			materialEnforceList.Clear()																												;
			scSelectItemBlackBoard.selectUpItem.Clear()																								;
			for( int i = 0; i < enforceMaterialImageList.Count; i++ ){																			
				enforceMaterialImageList[i].color					= new Color( 1f, 1f, 1f, 0f )														;
				enforceMaterialImageBackList[i].sprite				= scSpriteBlackBoard.no_rarity														;
				enforceMaterialImageBackList[i].color				= new Color( 1f, 1f, 1f, 1.0f )														;
			}
			// selectUpItem is now empty, so this empties materialEnforceList and sets the preview
			// and counters to zero before the labels are redrawn.
			StartDeleteItemList()																													;
			ShowEnforceInfomation()																													;
		}catch{
			Debug.Log( "TapUpResetButtonでエラーが発生" );
		}
	}
	/// <summary>
	/// 強化確認ポップアップを表示するメソッド
	/// </summary>
	private void TapUpStartButton(){
		try
		{
			// Wraps TapStartUp, so a button with a parameterless binding can open the confirmation
			// popup.
			TapStartUp()																															;
		}catch{
			Debug.Log( "TapUpStartButtonでエラーが発生" );
		}
	}
	/// <summary>
	/// 強化開始ボタン押下メソッド(強化開始ボタン)
	/// </summary>
	private IEnumerator TapUpOkButton()
	{
		// Confirms the picks first, so TapChangeUpItem sees the new selectUpItem when it sets
		// enforce_Flag.
		UpOkButton()																												;
		yield return StartCoroutine( TapChangeUpItem() )																			;
	}
	/// <summary>
	/// 強化開始ボタンメソッド
	/// </summary>
	private void UpOkButton()
	{
		try
		{
			// With the flag true, ChangeUpItem keeps materialEnforceList. Its ids are then copied
			// into selectUpItem as the confirmed materials.
			enforc_Ok_Flag								= true																			;
			scSelectItemBlackBoard.selectUpItem.Clear()																					;
			for( int i = 0; i < materialEnforceList.Count; i++ ){
				scSelectItemBlackBoard.selectUpItem.Add( materialEnforceList[i] )														;
			}
			ChangeEnforceMaterialImage()																								;
		}catch{
			Debug.LogError( "TapUpOkButtonでエラーが発生" );
		}
	}
	/// <summary>
	/// アイテム強化素材の画像を切り替えるメソッド
	/// </summary>
	private void ChangeEnforceMaterialImage()
	{
		try
		{
			// Builds the slot images and enforceMaterialData from selectUpItem. The ten-pick limit
			// keeps the index inside the ten slot images.
			enforceMaterialData = new List<MstItemPossession>()																	;
			for( int i = 0; i < scSelectItemBlackBoard.selectUpItem.Count; i++ ){
				long materialItemId						= scSelectItemBlackBoard.selectUpItem[i]										;
				Sprite materialItemSprite				= GetMaterialItemSprite( materialItemId )										;
				Sprite materialItemBackSprite			= GetMaterialItemBackSprite( materialItemId )									;

				enforceMaterialImageList[i].color		= new Color( 1f, 1f, 1f, 1f )													;
				enforceMaterialImageList[i].sprite		= materialItemSprite															;
				enforceMaterialImageBackList[i].color	= new Color( 1f, 1f, 1f, 1.0f )													;
				enforceMaterialImageBackList[i].sprite	= materialItemBackSprite														;

				// Possession ids are stored as long but compared after a cast to int.
				MstItemPossession itemPoss				= scServerDataShareData.itemPossessionList.Find(
					key => key.item_possession_id == (int)materialItemId );

				if( itemPoss != null )
				{
					enforceMaterialData.Add( itemPoss )																				;
				}
				
				imageCount++																										;
			}
			// Slots after the last material are given a transparent fore image and a blank-rarity
			// back.
			for( int i = scSelectItemBlackBoard.selectUpItem.Count; i < 10; i++ ){						
				enforceMaterialImageList[i].color					= new Color( 1f, 1f, 1f, 0f )									;
				enforceMaterialImageList[i].sprite					= null															;
				enforceMaterialImageBackList[i].color				= new Color( 1f, 1f, 1f, 1.0f )									;
				enforceMaterialImageBackList[i].sprite				= scSpriteBlackBoard.no_rarity									;
			}
			int limitLevel									= scMasterTable.getMstItemExp().recs.Find(
				  delegate( MstItemExpRecord x )
				  	{ return x.rarity_id == scSelectItemBlackBoard.selectItemList.mstItem.item_rarity && x.exp_rate == -1; }
				).level_id;										//	アイテムレベル上限
			// Same rule as TapChangeUpItem, but read from the blackboard's selectItemList: at
			// least one material and an item below its level cap.
			if( 0 < scSelectItemBlackBoard.selectUpItem.Count && scSelectItemBlackBoard.selectItemList.mstItemPossession.item_level < limitLevel ){			//	強化素材が存在し、かつ選択中の強化素材のレベルよりアイテムの必要レベルが小さかったら・・・
				enforce_Flag												= true	;			//	強化ボタンおーぷん
			}else{
				enforce_Flag												= false	;
			}
		}catch{
			Debug.LogError( "ChangeEnforceMaterialImageでエラーが発生" );
		}
	}
	/// <summary>
	/// アイテム強化素材の画像を取得するメソッド
	/// </summary>
	private Sprite GetMaterialItemSprite( long materialItemId )
	{
		MstItem materialItem = new MstItem();
		try
		{
			// Goes from possession record to master record to the sprite list for that kind,
			// matched by data_id. A missing possession logs and returns null.
			MstItemPossession itemData		= scServerDataShareData.itemPossessionList.Find(
										key => key.item_possession_id == ( int )materialItemId );
			if( itemData == null )
			{
				Debug.LogError( "該当するアイテムを所持していません!" )																;
				return null																												;
			}
			int kindId						= itemData.item_kind_id																	;
			int itemId						= itemData.item_id																		;

			Debug.Log( "##########" );
			Debug.Log( "所持アイテムID : " + materialItemId );
			Debug.Log( "アイテム種類ID : " + kindId );
			Debug.Log( "　　アイテムID : " + itemId );
			Debug.Log( "##########" );

			materialItem						= scMasterTable.getMstItemTable().recs.Find(
										key => key.item_id == itemId && key.item_kind_id == kindId );
			if( materialItem == null )
			{
				Debug.LogError( "素材アイテムのIDが存在しません" );
			}

			SpriteData spriteData				= scSpriteBlackBoard.item_sprites[ materialItem.item_kind_id ].recs.Find(
																key => key.data_id == materialItem.item_id );
			if( spriteData == null )
			{
				Debug.LogError( "画像のデータが見つかりません" );
			}

			return spriteData.sprite_data;
		}catch{
			Debug.LogError( "item_id:" + materialItem.item_id + "の素材アイテムの画像の取得に失敗しました" );
			return null;
		}
	}

	private Sprite GetMaterialItemSprite( MstItemPossession mstItemPossession )
	{
		MstItem materialItem = new MstItem();
		try
		{
			// Same lookup as the long overload, but starts from a possession record it is given
			// instead of searching by id.
			int kindId						= mstItemPossession.item_kind_id																	;
			int itemId						= mstItemPossession.item_id																		;

			Debug.Log( "##########" );
			Debug.Log( "アイテム種類ID : " + kindId );
			Debug.Log( "　　アイテムID : " + itemId );
			Debug.Log( "##########" );

			materialItem						= scMasterTable.getMstItemTable().recs.Find(
										key => key.item_id == itemId && key.item_kind_id == kindId );
			if( materialItem == null )
			{
				Debug.LogError( "素材アイテムのIDが存在しません" );
			}

			SpriteData spriteData				= scSpriteBlackBoard.item_sprites[ materialItem.item_kind_id ].recs.Find(
																key => key.data_id == materialItem.item_id );
			if( spriteData == null )
			{
				Debug.LogError( "画像のデータが見つかりません" );
			}

			return spriteData.sprite_data;
		}catch{
			Debug.LogError( "item_id:" + materialItem.item_id + "の素材アイテムの画像の取得に失敗しました" );
			return null;
		}
	}

	/// <summary>
	/// アイテム強化素材の画像の背景を取得するメソッド
	/// </summary>
	private Sprite GetMaterialItemBackSprite( long materialItemId )
	{
		MstItem materialItem = new MstItem();
		try
		{
			// The back sprite is chosen by the master record's rarity. A missing possession
			// returns the blank-rarity sprite.
			MstItemPossession itemData		= scServerDataShareData.itemPossessionList.Find(
										key => key.item_possession_id == ( int )materialItemId );
			if( itemData == null )
			{
				Debug.LogError( "該当するアイテムを所持していません!" )																;
				return scSpriteBlackBoard.no_rarity																						;
			}
			int kindId						= itemData.item_kind_id																	;
			int itemId						= itemData.item_id																		;
		
			materialItem						= scMasterTable.getMstItemTable().recs.Find(
										key => key.item_id == itemId && key.item_kind_id == kindId );
			if( materialItem == null )
			{
				Debug.LogError( "素材アイテムのIDが存在しません" );
			}
		
			Sprite spriteData					= scSpriteBlackBoard.icon_back_sprites[ materialItem.item_rarity ];
			return spriteData;
		}catch{
			Debug.LogError( "item_id:" + materialItem.item_id + "の素材アイテムの画像の取得に失敗しました" );
			return null;
		}
	}
	/// <summary>
	/// 画面切り替え前の暗転開始
	/// </summary>
	IEnumerator StartBlackAnimation()
	{
		// The blackout starts, then 0.8 s is allowed so the next panel swap happens while the
		// screen is dark.
		float limitTime				= 0.8f																;

		StartLoadingBlackout()																			;
		yield return new WaitForSeconds( limitTime )													;
	}

	/// <summary>
	/// 画面切り替え後の暗転終了
	/// </summary>
	IEnumerator EndBlackAnimation()
	{
		// Ends the blackout and yields one frame, so callers can wait on it.
		EndLoadingBlackout()																			;

		yield return null;
	}

	/// <summary>
	/// スペシャルアイテムのポップアップを生成
	/// </summary>
	public void SpecialItemInformationPopup( int possessionId ){
		try
		{
			// The coroutine is started by name with a single argument.
			StartCoroutine( "GetItemInformation", possessionId )										;
		}catch{
			Debug.LogError( "SpecialItemInformationPopupにてエラー発生!" )							;
		}
	}

	/// <summary>
	/// スペシャルアイテムのポップアップを生成
	/// </summary>
	private IEnumerator GetItemInformation( int possessionId ){
		// −1 is the value SetEquipment gives the info button when nothing is equipped. It ends the
		// coroutine with a warning.
		if( possessionId == -1 ){
			Debug.LogWarning( "表示するアイテムがありません" );
			yield break;
		}else{

			// An id missing from the possession list gives null, and reading item_kind_id then
			// throws out of the coroutine.
			MstItemPossession mstItemPossession
											= scServerDataShareData.itemPossessionList.Find(
				key => key.item_possession_id == possessionId )											;
			
			Debug.Log( "itemlist specialiteminfo" ) ;
			sccessLoad	= true																				;
			yield return StartCoroutine( LoadItemDetailprite(
				mstItemPossession.item_kind_id, mstItemPossession.item_id ) )							;

			if( sccessLoad == false ){
				DispLoadErrorGoTitlePopup()																;
				yield break																				;
			}

			// The possession record is the only popup argument. The popup returns nothing, so no
			// callback is set.
			var settingPopupArgs		= new List<object>()														;
			settingPopupArgs.Add( mstItemPossession )																;
			SpecialPopupStatus settingPopup = scMakeSpecialPopupData.MakeData(
				PopupDefine.SPECIAL_POPUP_KIND.ITEM_INFORMATION , settingPopupArgs )					;
			if( settingPopup == null ){
				Debug.LogError( "作成に失敗!" )															;
				yield break																				;
			}

			settingPopup.returnObject		= null													;
			settingPopup.sendMessageText		= string.Empty											;
			CreateSpecialPopup( settingPopup )														;

		}
	}

	/// <summary>
	/// CPが足りないポップアップを生成
	/// </summary>
	public void MakeShortageCpPopup(){
		try
		{
			// Opens the not-enough-CP popup. Its callback takes no action for any button.
			PopupStatus popupData				= scMakePopupData.MakeData(
				PopupDefine.POPUP_KIND.SHORTAGE_CP )															;

			if( popupData == null ){
				Debug.LogError( "作成に失敗!" )																;
				return																						;
			}

			popupData.returnObject		= this.gameObject													;
			popupData.sendMessageText	= "CallBackMakeShortageCpPopup"										;
			CreatePopup( popupData )																		;
		}catch{
			Debug.LogError( "SpecialGacha1にてエラー発生!" )												;
		}
	}

	/// <summary>
	/// CPが足りないポップアップのコールバックメソッド
	/// </summary>
	public void CallBackMakeShortageCpPopup( PopupDefine.POPUP_BUTTON popupButton )
	{
		try
		{
			if( popupButton == PopupDefine.POPUP_BUTTON.OK )
			{
				return																					;
			}
		}catch{
			Debug.LogError( "CallBackMakeShortageCpPopupにてエラー発生" )									;
		}
	}

	/// <summary>
	/// アイテムが最大レベルに達していると通知するポップアップを生成
	/// </summary>
	public void DispItemMaxLevelPopup()
	{
		try
		{
			// Opens through scPopupManager.StartPopup directly. A null popup throws into the
			// catch, which logs.
			PopupStatus popupData				= scMakePopupData.MakeData( PopupDefine.POPUP_KIND.ITEM_LEVELMAX );
			popupData.returnObject		= gameObject;
			popupData.sendMessageText	= "CallBackItemMaxLevelPopup";
			scPopupManager.StartPopup( popupData );
		}catch{
			Debug.LogError( "エラーが発生しました!" );
		}
	}

	/// <summary>
	/// アイテム最大レベル通知ポップアップのコールバックメソッド
	/// </summary>
	public void CallBackItemMaxLevelPopup() {
		// Closing the max-level popup always goes back to the item list.
		StartCoroutine(TapChangeItemList());
	}
}
