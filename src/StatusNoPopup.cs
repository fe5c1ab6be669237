/*
 * Shows the cost of evolving the character selected in a SpecialPopup and lets the player confirm
 * or back out. Start reads the character id from the popup's first status value and fills stage,
 * attribution and image from the master table. SetNeedMaterial then lists the two required
 * materials and the CP against what the player owns, and disables the OK button when anything is
 * short. Both buttons close the popup through SetCloseFlg with a one-element list holding a
 * CHARACTER_STATUS value cast to int.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatusNoPopup : BaseScene
{
    // Popupの開閉などを行うクラスです
    private SpecialPopup scSpecialPopup;

    private Image imMaterial1;
    private Image imMaterial2;

    private Text txtMaterial1Count;
    private Text txtMaterial1Need;
    private Text txtMaterial2Count;
    private Text txtMaterial2Need;
    private Text txtNeedCP;
    private Text txtException;

    private Button btnYes;

    private Text charaStageText;
    private Text attributionText;

    private Image charaImage;

    /// <summary>
    /// Set by SetCharaDataStatus and read by SetNeedMaterial, which it calls last, so that order
    /// must hold.
    /// </summary>
    private MstCharacter mstSelectCharacter;


    // Popupで選択したキャラのキャラID
    public int charaId;

    // 返り値用のオブジェクト
    private List<object> returnObject;

    protected override void Start ()
	{
        base.Start();

		GetObjects();
        charaStageText = GameObject.Find("CharaStageData").GetComponent<Text>();
        attributionText = GameObject.Find("AttributionData").GetComponent<Text>();
        charaImage = GameObject.Find("CharaImageData").GetComponent<Image>();
        scSpecialPopup = gameObject.GetComponent<SpecialPopup>();

        if (null == scSpecialPopup)
        {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
        }
            
        // The popup's first status value must be a boxed int for this cast to succeed.
        charaId = (int)scSpecialPopup.GetPopupStatus()[0];

        SetCharaDataStatus();
    }

    /// <summary>
    /// オブジェクトを取得する処理です
    /// </summary>
    private void GetObjects()
    {
        imMaterial1 = transform.Find("Board/Image/MaterialIcon1").GetComponent<Image>();
        imMaterial2 = transform.Find("Board/Image/MaterialIcon2").GetComponent<Image>();

        txtMaterial1Count = transform.Find("Board/Image/Material1Count").GetComponent<Text>();
        txtMaterial1Need = transform.Find("Board/Image/Material1Need").GetComponent<Text>();
        txtMaterial2Count = transform.Find("Board/Image/Material2Count").GetComponent<Text>();
        txtMaterial2Need = transform.Find("Board/Image/Material2Need").GetComponent<Text>();
        txtNeedCP = transform.Find("Board/Image/NeedCP").GetComponent<Text>();
        txtException = transform.Find("Board/Image/Exception").GetComponent<Text>();

        btnYes = transform.Find("Board/Image/OkButton").GetComponent<Button>();
    }


    private void SetCharaDataStatus()
    {
        GameObject masterObject = GameObject.Find("Master");
        MasterTable masterTable = masterObject.GetComponent<MasterTable>();

        mstSelectCharacter = masterTable.getMstCharacterTable().recs.Find(key => key.chara_id == charaId);

        charaStageText.text = ConstDBValue.CHARACTER_STAGE[mstSelectCharacter.chara_stage];
        attributionText.text = ConstDBValue.ATTRIBUTION_NAME[mstSelectCharacter.chara_attribution];

        // Gender 0 selects the boy sprite set and any other value the girl set, both indexed by
        // character id.
        if (scServerDataShareData.playerData.user_chara_gender == 0)
        {
            charaImage.sprite = scSpriteBlackBoard.character_sprites_boy[mstSelectCharacter.chara_id];
        }
        else
        {
            charaImage.sprite = scSpriteBlackBoard.character_sprites_girl[mstSelectCharacter.chara_id];
        }

        SetNeedMaterial();
    }

    /// <summary>
    /// Okボタンを押した際の処理です
    /// </summary>
    public void OkselectButton()
    {
        try
        {
            // A new list is built on every press, and the popup receives OK_SELECT_CHARA cast to
            // int.
            returnObject = new List<object>();
            returnObject.Add((int)ConstDBValue.CHARACTER_STATUS.OK_SELECT_CHARA);
            scSpecialPopup.SetCloseFlg(true, returnObject);
        }
        catch
        {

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

    private void SetNeedMaterial(){

        try{


            // Both material ids derive from the attribution: attribution 2 gives 2 for the first
            // material and 7 for the second.
            int materialId1 = mstSelectCharacter.chara_attribution; //カラフルな光
            int materialId2 = materialId1 + 5; //メモリーパーツ
            int materialCount1 = 0;
            int materialCount2 = 0;

            // Costs are indexed by stage minus one, so stage 1 reads row 0. A stage of 0 gives
            // index -1, and the exception is caught below, leaving icons, counts and the button
            // untouched.
            int NeedCount1 = ConstDBValue.CHARACTER_EVOLUTE_MATERIAL[mstSelectCharacter.chara_stage - 1, 0];
            int NeedCount2 = ConstDBValue.CHARACTER_EVOLUTE_MATERIAL[mstSelectCharacter.chara_stage - 1, 1];

            // possessCP is the CP the player owns; consumption_need is the cost.
            int possessCP = scServerDataShareData.playerData.user_possess_cp;
            int consumption_need = ConstDBValue.CHARACTER_EVOLUTE_CP[(mstSelectCharacter.chara_stage) - 1];


            // A material the player has no record of counts as 0 owned.
            TblMaterial tempseach = scServerDataShareData.materialList.Find(key => key.material_id == materialId1);
            if(tempseach != null){
                materialCount1 = tempseach.material_count;
            }

            tempseach = scServerDataShareData.materialList.Find(key => key.material_id == materialId2);
            if(tempseach != null){
                materialCount2 = tempseach.material_count;
            }

            imMaterial1.sprite = scSpriteBlackBoard.material_sprites[materialId1];
            imMaterial2.sprite = scSpriteBlackBoard.material_sprites[materialId2];
            // For example, needing 3 while owning 5 shows "×3" and "(5)".
            txtMaterial1Need.text = "×" + NeedCount1;
            txtMaterial1Count.text = "(" + materialCount1 + ")";
            txtMaterial2Need.text = "×" + NeedCount2;
            txtMaterial2Count.text = "(" + materialCount2 +")";

            txtNeedCP.text = consumption_need.WithComma();

            // Cleared first so it stays empty when both checks pass.
            txtException.text = string.Empty;
            // Materials are checked before CP, so at most one message shows. btnYes is only ever
            // disabled here, so when both checks pass it keeps the state it had in the scene.
            if(NeedCount1 > materialCount1 || NeedCount2 > materialCount2){
                txtException.text = "※素材が不足しています";
                btnYes.interactable = false;
                return;
            }
            else if(consumption_need > possessCP){
                txtException.text = "※CPが不足しています";
                btnYes.interactable = false;
                return;
            }

        }
        catch
        {
            Debug.LogError("SetNeedMaterialでエラーが発生しました!");
        }
    }



}
