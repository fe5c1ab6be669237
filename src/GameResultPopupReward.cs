/*
 * Fills the post-game reward popup with the obtained item or CP taken from scGameBlackBoard. Start
 * finds the image, name and count widgets under a fixed path, hides the CP image and calls
 * SetPopupData. TapNext only asks the attached SpecialPopup to close.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResultPopupReward : BaseScene
{
	SpecialPopup scSpecialPopup;					// アタッチされたオブジェクトのSpecialPopupスクリプト

	/// <summary>
	/// This is an absolute scene path, so the Find calls in Start work only while the popup sits
	/// under a root named GameResultReward(Clone).
	/// </summary>
	private const string getItemPath = "GameResultReward(Clone)/Board/Result/GetItem/";
	private Transform trGetItemImage;
	private Image imGetItemImage;
	private Transform trGetItemName;
	private Text txGetItemName;
	private Transform trGetItemNum;
	private Text txGetItemNum;
	private Transform trCpImage;


	// Use this for initialization
	void Start()
	{
		base.Start();

		//---------------------
		// 終了ポップアップ用
		scSpecialPopup = this.gameObject.GetComponent<SpecialPopup>();
		if(null == scSpecialPopup)
		{
			Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
		}

		// 画像
		trGetItemImage = GameObject.Find(getItemPath + "GetItemImage").transform;
		imGetItemImage = trGetItemImage.GetComponent<Image>();

		// 名前
		trGetItemName = GameObject.Find(getItemPath + "GetItemName").transform;
		txGetItemName = trGetItemName.GetComponent<Text>();

		// 数量
		trGetItemNum  = GameObject.Find(getItemPath + "GetItemNum").transform;
		txGetItemNum  = trGetItemNum.GetComponent<Text>();

		// CPOBJ
		trCpImage     = GameObject.Find(getItemPath + "CpImage").transform;
		// Hidden here, and SetPopupData does not show it again, even for a CP reward.
		trCpImage.gameObject.SetActive(false);

		SetPopupData();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// BlackBoardに積んだデータから表示に必要な情報を作成
	/// </summary>
	void SetPopupData()
	{
		// アイテム獲得フラグがオン
		if( scGameBlackBoard.reward_item_flag == true )
		{
			// 名前
			int reward_id = scGameBlackBoard.reward_item_id;
			MstItem mstItem = scMasterTable.getMstItemTable().recs.Find(key =>
				{
					// Matches on item_id alone. A miss leaves the name text unchanged, but the
					// count and image are still set.
					return key.item_id == reward_id;
				});

			if(mstItem != null)
			{
				txGetItemName.text = mstItem.item_name;
			}

			// 数量
			txGetItemNum.text = "x" + 1;

			// リソースのロード
			LoadItemDetailprite( scGameBlackBoard.reward_item_kind_id, scGameBlackBoard.reward_item_id );

			// 画像表示
			imGetItemImage.sprite = scSpriteBlackBoard.item_detail;
		}

		// CP付与フラグがオン
		if( scGameBlackBoard.reward_cp_flag == true )
		{
			// Checked after the item branch, so when both flags are on, the CP name and count
			// overwrite the item's while the item image set above stays.
			int cp = scGameBlackBoard.reward_cp_num;	// 付与量

			// 名前
			txGetItemName.text = "CP";

			// 数量
			txGetItemNum.text = "x" + cp.ToString();
		}
	}

	//--------------------------------------
	// ボタン
	//--------------------------------------
	// 次へ
	public void TapNext()
	{
		scSpecialPopup.SetCloseFlg(true, null);
	}
}
