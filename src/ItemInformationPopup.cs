/*
 * Fills an item detail popup with one owned item's data. Start reads the MstItemPossession that
 * SpecialPopup holds as the first entry of its popup status, and GetObjects resolves every Text
 * and Image under the Board hierarchy. SetStatus then writes the levels, name, attack value and
 * skill text from the possession record and the master tables. The SetSprite coroutine assigns the
 * board, rarity, fish and detail sprites. SetStatus must run before SetSprite, because it sets
 * mstItem, which SetSprite reads. Item kind 0 is the only kind that shows skill data and a fish
 * image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ItemInformationPopup : BaseScene
{
    /// <summary>
    /// Paths are relative to this popup's transform and are resolved with Transform.Find in
    /// GetObjects. Renaming or moving a child in the hierarchy makes GetObjects return false, and
    /// Start then stops before any text is set.
    /// </summary>
    const string TEXT_ITEM_NAME_PATH = "Board/EditText/ItemName";
    const string TEXT_ITEM_LEVEL_PATH = "Board/EditText/LevelNow";
    const string TEXT_ITEM_MAX_LEVEL_PATH = "Board/EditText/LevelMax";
    const string TEXT_ITEM_ATTACK_PATH = "Board/EditText/AttackNum";
    const string TEXT_ITEM_SKILL_NAME_PATH = "Board/EditText/SkillName";
    const string TEXT_ITEM_SKILL_DISCRIPTION_PATH = "Board/EditText/SkillDiscription";
    const string TEXT_ITEM_SKILL_LEVEL_PATH = "Board/EditText/SkillLevelNow";
    const string TEXT_ITEM_SKILL_LEVEL_MAX_PATH = "Board/EditText/SkillLevelMax";

    /// <summary>
    /// Board is the root of every other path here, so its path is the single name.
    /// </summary>
    const string IMAGE_BOARD_PATH = "Board";
    const string IMAGE_RARITY_PATH = "Board/EditImage/Rarity";
    const string IMAGE_FISH_PATH = "Board/EditImage/Fish";
    const string IMAGE_ITEM_PATH = "Board/EditImage/ItemDetail";

    Text txtItemName;
    Text txtItemLevelNow;
    Text txtItemLevelMax;
    Text txtAttackNum;
    Text txtSkillName;
    Text txtSkillDiscription;
    Text txtSkillLevelNow;
    Text txtSkillLevelMax;

    Image imBoard;
    Image imRarity;
    Image imFish;
    Image imItem;

    SpecialPopup scSpecialPopup;    //* 特殊用ポップアップスクリプトへの参照

    /// <summary>
    /// The possession record holds the values of one owned copy, such as its levels and ids. The
    /// mstItem master row is looked up from its kind and id in SetStatus.
    /// </summary>
    private MstItemPossession mstItemPossession;
    private MstItem mstItem;

    // Use this for initialization
    protected override void Start ()
    {
        base.Start();

        scSpecialPopup = gameObject.GetComponent<SpecialPopup>();

        if (scSpecialPopup == null)
        {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
        }

        // Only index 0 is read. It must be a MstItemPossession, otherwise the cast below throws
        // InvalidCastException.
        List<object> statusList = scSpecialPopup.GetPopupStatus();

        // A null or empty list ends Start here, leaving every text and image at its hierarchy
        // values.
        if (statusList == null || statusList.Count == 0)
        {
            Debug.Log("アイテム情報の取得に失敗しました!");
            return;
        }

        mstItemPossession = (MstItemPossession)statusList[0];

        Debug.Log("POSSESSION_ID : " + mstItemPossession.item_possession_id);
        Debug.Log("KIND_ID : " + mstItemPossession.item_kind_id);
        Debug.Log("ID : " + mstItemPossession.item_id);

        // GetObjects runs after the ids are logged, so a failed lookup still leaves them in the
        // log. On failure nothing is displayed.
        if (!GetObjects())
            return;

        SetStatus();
        // Runs as a coroutine because it may wait across frames for the detail sprite.
        StartCoroutine(SetSprite());

    }

    /// <summary>
    /// 閉じるボタンを押した時の処理
    /// </summary>
    public void BackButton()
    {
        try
        {
            // The exception is caught and logged, so the button handler never throws.
            scSpecialPopup.SetCloseFlg(true, null);
        }
        catch
        {
            Debug.LogError("BackButtonでエラーが発生しました");
        }
    }

    /// <summary>
    /// Resolves each path in turn and returns false at the first path that is missing or lacks the
    /// expected component, leaving later fields unset. The catch also turns any exception into
    /// false.
    /// </summary>
    private bool GetObjects()
    {
        try
        {
            Transform tsItemName = transform.Find(TEXT_ITEM_NAME_PATH);
            if (tsItemName == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtItemName = tsItemName.gameObject.GetComponent<Text>();
            if (txtItemName == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemLevelNow = transform.Find(TEXT_ITEM_LEVEL_PATH);
            if (tsItemLevelNow == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtItemLevelNow = tsItemLevelNow.gameObject.GetComponent<Text>();
            if (txtItemLevelNow == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemLevelMax = transform.Find(TEXT_ITEM_MAX_LEVEL_PATH);
            if (tsItemLevelMax == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtItemLevelMax = tsItemLevelMax.gameObject.GetComponent<Text>();
            if (txtItemLevelMax == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemAttackNum = transform.Find(TEXT_ITEM_ATTACK_PATH);
            if (tsItemAttackNum == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtAttackNum = tsItemAttackNum.gameObject.GetComponent<Text>();
            if (txtAttackNum == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemSkillName = transform.Find(TEXT_ITEM_SKILL_NAME_PATH);
            if (tsItemSkillName == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtSkillName = tsItemSkillName.gameObject.GetComponent<Text>();
            if (txtSkillName == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemSkillDiscription = transform.Find(TEXT_ITEM_SKILL_DISCRIPTION_PATH);
            if (tsItemSkillDiscription == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtSkillDiscription = tsItemSkillDiscription.gameObject.GetComponent<Text>();
            if (txtSkillDiscription == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemSkillLevelNow = transform.Find(TEXT_ITEM_SKILL_LEVEL_PATH);
            if (tsItemSkillLevelNow == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtSkillLevelNow = tsItemSkillLevelNow.gameObject.GetComponent<Text>();
            if (txtSkillLevelNow == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }
            
            Transform tsItemSkillLevelMax = transform.Find(TEXT_ITEM_SKILL_LEVEL_MAX_PATH);
            if (tsItemSkillLevelMax == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            txtSkillLevelMax = tsItemSkillLevelMax.gameObject.GetComponent<Text>();
            if (txtSkillLevelMax == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemBoard = transform.Find(IMAGE_BOARD_PATH);
            if (tsItemBoard == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            imBoard = tsItemBoard.gameObject.GetComponent<Image>();
            if (imBoard == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemRarity = transform.Find(IMAGE_RARITY_PATH);
            if (tsItemRarity == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            imRarity = tsItemRarity.gameObject.GetComponent<Image>();
            if (imRarity == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemFish = transform.Find(IMAGE_FISH_PATH);
            if (tsItemFish == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            imFish = tsItemFish.gameObject.GetComponent<Image>();
            if (imFish == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            Transform tsItemItem = transform.Find(IMAGE_ITEM_PATH);
            if (tsItemItem == null)
            {
                Debug.LogError("ItemNameが見つかりません");
                return false;
            }

            imItem = tsItemItem.gameObject.GetComponent<Image>();
            if (imItem == null)
            {
                Debug.LogError("ItemNameが見つかりません");

                return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    private void SetStatus()
    {
        // The current level is shown for every kind. The maximum level is filled only after the
        // master lookup below succeeds.
        txtItemLevelNow.text = mstItemPossession.item_level.ToString();

        // Only kind 0 shows skill levels. Other kinds show 0 for both.
        if (mstItemPossession.item_kind_id == 0)
        {
            txtSkillLevelNow.text = mstItemPossession.item_skill_level.ToString();
            txtSkillLevelMax.text = mstItemPossession.item_skill_level_max.ToString();
        }
        else
        {
            txtSkillLevelNow.text = "0";
            txtSkillLevelMax.text = "0";
        }


        // List.Find returns the first record whose kind and id both match, or null when none does.
        mstItem = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == mstItemPossession.item_kind_id && key.item_id == mstItemPossession.item_id);

        if (mstItem == null)
        {
            Debug.LogError("アイテムの情報が見つかりませんでした!");
            return;
        }

        // The maximum level is taken from ITEM_MAX_LEVEL indexed by item_rarity, not from the item
        // itself, so the rarity must be a valid index into it.
        txtItemLevelMax.text = ConstDBValue.ITEM_MAX_LEVEL[mstItem.item_rarity].ToString();

        txtItemName.text = mstItem.item_name;

        float bairitsu = CalcBairitsu(mstItemPossession);

        // The attack text shows the multiplier from CalcBairitsu, formatted with float.ToString.
        txtAttackNum.text = bairitsu.ToString();

        // Non-zero kinds stop here, so their skill name and description keep the hierarchy's text.
        if (mstItemPossession.item_kind_id != 0)
            return;

        // The skill row is linked through the master item's item_skill_id, not through the
        // possession record.
        MstSpecial mstSpecial = scMasterTable.getMstSpecialTable().recs.Find(key => key.special_id == mstItem.item_skill_id);

        if (mstSpecial == null)
        {
            Debug.LogError("ロッドラッシュの情報が見つかりませんでした!");
            return;
        }

        txtSkillName.text = mstSpecial.special_name;
        txtSkillDiscription.text = mstSpecial.special_description;
    }

    private IEnumerator SetSprite()
    {
        // item_board is indexed by attribution and item_rarity by rarity, so both values must be
        // valid indices into those arrays.
        imBoard.sprite = scSpriteBlackBoard.item_board[mstItem.item_attribution];
        imRarity.sprite = scSpriteBlackBoard.item_rarity[mstItem.item_rarity];

        if (mstItem.item_kind_id == 0)
        {
            // Searches the first fish sprite table for the record whose data_id equals fish_id. If
            // no record matches, Find returns null, reading sprite_data throws, and the coroutine
            // ends.
            imFish.sprite = scSpriteBlackBoard.fish_sprites[0].recs.Find(Key => Key.data_id == mstItem.fish_id).sprite_data;
        }
        else
        {
            // Other kinds keep the Image but set its alpha to 0, which hides it without changing
            // the layout.
            imFish.color = new Color(1, 1, 1, 0);
        }

        // Checks once per frame until item_detail is non-null, so the detail image appears only
        // after it has been filled. If it never is, the coroutine keeps waiting until it is
        // stopped.
        while (scSpriteBlackBoard.item_detail == null)
        {
            yield return null;
        }

        imItem.sprite = scSpriteBlackBoard.item_detail;
    }
}
