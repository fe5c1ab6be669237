/*
 * Shows the player's material counts and one material's details on the status screen. Start caches
 * the detail widgets, found by fixed hierarchy paths. It then collects the count texts, fills them
 * from scServerDataShareData.materialList and shows material 0 in the detail area. Each count text
 * maps to a material ID purely by its position in the collected list. TapMaterial switches the
 * detail area to another ID. Missing objects and exceptions are logged and otherwise skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MyStatusMaterialList : BaseScene {
    // 詳細表示用オブジェクト
    private GameObject gmItemStatus;
    // アイテム画像
    private Image imItemStatus;
    // アイテム名
    private Text txItemStatus_Name;
    // アイテム説明文
    private Text txItemStatus_Detail;
    // 所持数表示
    private Text txItemStatus_Num;
    // 素材所持数用オブジェクトリスト
    private List<Text> txPossessMaterialNumList = null;

    // 素材用オブジェクトのパス（共通部分）
    private const string materialObjectCommonPath = "MaterialList/Material";
    // パスのリスト
    private string[] materialObjectPath = {
        "/Material_Scale0",
        "/Material_Scale1",
        "/Material_Scale2",
        "/Material_Scale3",
        "/Material_Scale4",
        "/Material_Fin0",
        "/Material_Fin1",
        "/Material_Fin2",
        "/Material_Fin3",
        "/Material_Fin4"
    };

    /// <summary>
    /// A lookup that finds nothing leaves its field null and logs an error, but the later steps
    /// still run. A null widget then makes ChangeMaterialDetail fail inside its own catch.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        try
        {
            // ImageComponentを探す
            GameObject gmItemImage = GameObject.Find("MaterialList/ItemStatus/MaterialFore");
            if (null != gmItemImage)
            {
                imItemStatus = gmItemImage.GetComponent<Image>();
            }

            if (null == imItemStatus)
            {
                Debug.LogError("MaterialList : 詳細画像表示用のコンポーネントが見つかりません。");
            }

            //テキストコンポーネントを探す（アイテム名）
            GameObject gmItemName = GameObject.Find("MaterialList/ItemStatus/ItemNameText");
            if (null != gmItemName)
            {
                txItemStatus_Name = gmItemName.GetComponent<Text>();
            }

            if (null == txItemStatus_Name)
            {
                Debug.LogError("MaterialList : 素材詳細用アイテム名のコンポーネントが見つかりません。");
            }

            //テキストコンポーネントを探す（説明文）
            GameObject gmItemDetail = GameObject.Find("MaterialList/ItemStatus/InfoText");
            if (null != gmItemDetail)
            {
                txItemStatus_Detail = gmItemDetail.GetComponent<Text>();
            }

            if (null == txItemStatus_Detail)
            {
                Debug.LogError("MaterialList : 素材詳細用説明文のコンポーネントが見つかりません。");
            }

            //テキストコンポーネントを探す（アイテム数）
            GameObject gmItemNum = GameObject.Find("MaterialList/ItemStatus/PossesionText");
            if (null != gmItemNum)
            {
                txItemStatus_Num = gmItemNum.GetComponent<Text>();
            }

            if (null == txItemStatus_Num)
            {
                Debug.LogError("MaterialList : 素材詳細用所持数のコンポーネントが見つかりません。");
            }

            //素材所持数コンポーネント取得
            GetPossessMaterialNumList();
            //素材所持数の更新
            UpdateMaterialNum();

            ChangeMaterialDetail(0);
        }
        catch
        {
            Debug.LogError("MaterialList : 初期処理中にエラー発生。");
        }

    }

    // 素材所持数表示を更新
    public void UpdMaterialCount()
    {
        // The list is rebuilt before the refresh, so the texts are looked up again from the
        // current hierarchy.
        GetPossessMaterialNumList();
        UpdateMaterialNum();
    }

    // 素材所持数表示コンポーネントを探して、リストに格納
    private void GetPossessMaterialNumList()
    {
        // Each path suffix becomes MaterialList/Material + suffix + /P_Count, for example
        // MaterialList/Material/Material_Fin0/P_Count. An entry whose object or Text is missing is
        // skipped. The list can then hold fewer texts than paths, and every text after the gap
        // moves one position forward.
        try
        {
            //リストを作成
            txPossessMaterialNumList = new List<Text>();

            //パスのリストを走査
            foreach (string tempPath in materialObjectPath)
            {
                //オブジェクトへのパスを生成
                string tempObjectPath = materialObjectCommonPath + tempPath + "/P_Count";
                //パスからオブジェクトを探す
                GameObject tempGameObject = GameObject.Find(tempObjectPath);
                if (null == tempGameObject)
                {
                    Debug.LogError("MaterialList : 素材所持数表示用のオブジェクトが見つかりません。");
                    continue;
                }
                //テキストコンポーネントを取得
                Text tempTextComponent = tempGameObject.GetComponent<Text>();
                if (null == tempTextComponent)
                {
                    Debug.LogError("MaterialList : 素材所持数表示用のコンポーネントが見つかりません。");
                    continue;
                }
                //リストに格納
                txPossessMaterialNumList.Add(tempTextComponent);
            }
        }
        catch
        {
            Debug.LogError("MaterialList : 画像表示用のオブジェクトが見つかりません。");
        }
    }

    // 素材所持数を更新
    public void UpdateMaterialNum()
    {
        try
        {
            // The counter is the material ID of the current text. The first collected text shows
            // ID 0, the sixth shows ID 5, and so on.
            int materialID = 0;//どの素材かを示す。

            //コンポーネントのリストを走査。
            foreach (Text tempText in txPossessMaterialNumList)
            {
                //w現在適用されているサーバーデータを探し
                var retTbl = scServerDataShareData.materialList.Find(x => x.material_id == materialID);

                int matCount;
                //無い場合は0で初期化
                if (retTbl == null)
                {
                    // A material the player has no record for shows 0.
                    matCount = 0;
                }
                else
                {
                    matCount = retTbl.material_count;
                }

                tempText.text = matCount.WithComma();
                materialID++;
            }
        }
        catch
        {
            Debug.LogError("MaterialList : UpdateMaterialNumでエラー発生。");
        }
    }

    //　素材内容を切り替える
    private void ChangeMaterialDetail(int materialID)
    {
        // The count text is written before the master record is used. An ID with no master record
        // therefore still updates the count before the null record throws and the error is logged.
        try
        {
            //対象リソースを探す。
            MstMaterial mstMat = scMasterTable.getMstMaterialTable().recs.Find(x => x.material_id == materialID);
            //現在プレイヤーが保持しているサーバーデータを探し
            var retTbl = scServerDataShareData.materialList.Find(x => x.material_id == materialID);

            int matCount = 0;
            //無い場合は0で初期化
            if (retTbl == null)
            {
                matCount = 0;
            }
            else
            {
                matCount = retTbl.material_count;
            }

            //表示を変更
            txItemStatus_Num.text = matCount.WithComma();

            //名前を変更
            string name = mstMat.material_name;
            // The name comes from the master record. The description below indexes
            // ATTRIBUTION_NAME by attribution and MATERIAL_STAGE_NAME by stage, so both arrays
            // must cover every value in the master table.
            txItemStatus_Name.text = name;
            //説明文を変更
            string message = string.Format("{0}属性の魚の{1}です。",
                                            ConstDBValue.ATTRIBUTION_NAME[mstMat.material_attribution],
                                            ConstDBValue.MATERIAL_STAGE_NAME[mstMat.material_stage]);
            txItemStatus_Detail.text = message;

            // material_sprites is indexed by the material ID directly, so its order must follow
            // the IDs.
            Sprite tempSprite = scSpriteBlackBoard.material_sprites[materialID];
            imItemStatus.sprite = tempSprite;

        }
        catch
        {
            Debug.LogError("MaterialList : ChangeMaterialDetailでエラー発生。");
        }
    }

    // タップイベント（素材）
    public void TapMaterial(int materialID)
    {
        //素材内容を切り替える
        ChangeMaterialDetail(materialID);
    }
}
