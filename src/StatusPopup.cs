/*
 * Shows a character's stage, attribution, special skill and image in a SpecialPopup and decides
 * whether its select button can be pressed. Start finds the UI by global object name and reads the
 * character id from the popup's first status value. SetCharaStatus then reads the master character
 * and special tables and the player's owned characters. The button is enabled when the owned level
 * equals the stage's cap, or for stage 0. Back and select both close the popup through
 * SetCloseFlg; select reports OK only when the exact id is owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusPopup : BaseScene
{
    // Popupの開閉などを行うクラスです
    private SpecialPopup scSpecialPopup;

    // キャラの強化情報
    private Text charaStageText;
    private Text attributionText;
    private Text specialFormText;
    private Text kindText;
    private Text nameText;
    private Text descriptionText;
    private Text supplementationText;
    private Text noText;

    //キャラ画像
    private Image charaImage;

    private Button selectButton;


    // Popupで選択したキャラのキャラID
    private int charaId;


    // 返り値用のオブジェクト
    private List<object> returnObject;

    protected override void Start ()
	{
        // base.Start runs inside the try, so a failure there is logged and skips the rest of
        // setup.
        try
        {
            base.Start();

            GetObjects();

            SetCharaStatus();
        }
        catch
        {
            Debug.LogError("statuspopupでエラー");
        }
	}

    /// <summary>
    /// オブジェクトを取得する処理です
    /// </summary>
    /// <returns>true</returns>
    /// <returns>false</returns>
    private bool GetObjects()
    {
        try
        {
            charaStageText = GameObject.Find("CharaStageText").GetComponent<Text>();
            attributionText = GameObject.Find("AttributionText").GetComponent<Text>();
            specialFormText = GameObject.Find("SpecialFormText").GetComponent<Text>();
            kindText = GameObject.Find("KindText").GetComponent<Text>();
            nameText = GameObject.Find("NameText").GetComponent<Text>();
            descriptionText = GameObject.Find("DescriptionText").GetComponent<Text>();
            supplementationText = GameObject.Find("SupplementationText").GetComponent<Text>();
            noText = GameObject.Find("NoText").GetComponent<Text>();
            charaImage = GameObject.Find("CharaImage").GetComponent<Image>();
            selectButton = GameObject.Find("SelectButton").GetComponent<Button>();
            scSpecialPopup = gameObject.GetComponent<SpecialPopup>();

            if (null == scSpecialPopup)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            }

            charaId = (int)scSpecialPopup.GetPopupStatus()[0];

            return true;
        }
        catch
        {
            Debug.LogError("GetObjectsでエラーが発生しました!");
            // Start ignores this return value, so SetCharaStatus still runs after a failure here.
            return false;
        }
    }

    private void SetCharaStatus()
    {
        try
        {
            GameObject masterObject = GameObject.Find("Master");
            MasterTable masterTable = masterObject.GetComponent<MasterTable>();
            MstSpecial mstSpecial = new MstSpecial();

            MstCharacter mstCharacter = new MstCharacter();
            mstCharacter = masterTable.getMstCharacterTable().recs.Find(key => key.chara_id == charaId);

            // Looked up even when chara_special_id is negative; the result is used only in the
            // else branch below.
            mstSpecial = masterTable.getMstSpecialTable().recs.Find(key => key.special_id == mstCharacter.chara_special_id);

            charaStageText.text = ConstDBValue.CHARACTER_STAGE[mstCharacter.chara_stage];
            attributionText.text = ConstDBValue.ATTRIBUTION_NAME[mstCharacter.chara_attribution];
            // A negative special id means the character has no special skill, and all five fields
            // then show the same placeholder text.
            if (mstCharacter.chara_special_id < 0)
            {
                specialFormText.text = "なし";
                kindText.text = "なし";
                nameText.text = "なし";
                descriptionText.text = "なし";
                supplementationText.text = "なし";
            }
            else
            {
                specialFormText.text = ConstDBValue.SPECIAL_FORM[mstSpecial.special_form];
                kindText.text = ConstDBValue.SPECIAL_KIND_NAME[mstSpecial.special_kind_id];
                nameText.text = mstSpecial.special_name;
                descriptionText.text = mstSpecial.special_description;
                supplementationText.text = mstSpecial.special_supplementation;
            }


            if (scServerDataShareData.playerData.user_chara_gender == 0)
            {
                charaImage.sprite = scSpriteBlackBoard.character_sprites_boy[mstCharacter.chara_id];
            }
            else
            {
                charaImage.sprite = scSpriteBlackBoard.character_sprites_girl[mstCharacter.chara_id];
            }



            //　レベル関係の処理
            int chara_maxlv = 0;
            //マックスレベルの算出
            switch(mstCharacter.chara_stage - 1){
                // Cases follow stage minus one: stage 1→20, 2→30, 3→50, 4 and 5→100; anything
                // else, stage 0 included, gives 0.
                case 0:
                    chara_maxlv = 20;
                    break;
                case 1:
                    chara_maxlv = 30;
                    break;
                case 2:
                    chara_maxlv = 50;
                    break;
                case 3:
                    chara_maxlv = 100;
                    break;
                case 4:
                    chara_maxlv = 100;
                    break;
                default:
                    chara_maxlv = 0;
                    break;
            }

            //現時点のレベルを分析
            int chara_Lv = 0;

            // The owned record read is for charaId - 5, not charaId. For example, charaId 12 reads
            // the level of owned id 7, and a missing record means level 0.
            MstCharaPossesion tempseach_chara = scServerDataShareData.charaPossessionList.Find(key => key.chara_id == charaId - 5);
            if(tempseach_chara != null){
                chara_Lv = tempseach_chara.chara_level;
            }
            else
            {
                chara_Lv = 0;
            }

            //分析した強化レベル情報から進化の可否を設定
            selectButton.interactable = false;
            // Example: stage 2 caps at 30, so an owned level of exactly 30 enables the button,
            // while 29 leaves it disabled. noText keeps its scene text whenever the button stays
            // disabled.
            if(chara_Lv== chara_maxlv && chara_maxlv != 0 ){
                noText.text = string.Empty;
                selectButton.interactable = true;
            }

            // Stage 0 enables the button at any level, because its cap is 0 and the check above
            // cannot pass.
            if(mstCharacter.chara_stage == 0){
                noText.text = string.Empty;
                selectButton.interactable = true;
            }


        }
        catch
        {
            Debug.LogError("SetCharaStatusでエラー");
        }
    }


    /// <summary>
    /// 戻るボタンを押した際の処理です
    /// </summary>
    public void TapBackButton()
    {
        try
        {
            returnObject = new List<object>();
            returnObject.Add((int)ConstDBValue.CHARACTER_STATUS.NO_SELECT_CHARA);
            scSpecialPopup.SetCloseFlg(true, returnObject);
        }
        catch
        {
            Debug.LogError("TapBackButtonでエラー");
        }
    }

    /// <summary>
    /// タップ選択ボタンを押した際の処理です
    /// </summary>
    public void TapSelectButton()
    {
        try
        {
            returnObject = new List<object>();
            for (int i = 0; i < scServerDataShareData.charaPossessionList.Count; i++)
            {
                // Matches the exact charaId, unlike the charaId - 5 lookup in SetCharaStatus.
                if (charaId == scServerDataShareData.charaPossessionList[i].chara_id)
                {
                    // Adds the enum value itself, whereas TapBackButton adds it cast to int.
                    returnObject.Add(ConstDBValue.CHARACTER_STATUS.OK_SELECT_CHARA);
                    scSpecialPopup.SetCloseFlg(true, returnObject);
                    return;
                }
            }

            // キャラクターを所持していない場合、キャラクター情報選択なしとして戻す
            returnObject.Add(ConstDBValue.CHARACTER_STATUS.NO_SELECT_CHARA);
            scSpecialPopup.SetCloseFlg(true, returnObject);
        }
        catch
        {

        }
    }
}
