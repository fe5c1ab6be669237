/*
 * Runs the picture-book scene. Start does the base setup, finds ScrollView, sizes the detail
 * sprite array to the fish master count, and picks the fishes. It then builds the list in a
 * coroutine. On the first visit, when the PlayerPrefs key is still 0, it also shows an explanation
 * popup once. TapDetailed collects one fish's master data and opens a detail popup that calls back
 * this object. TapBack returns to Home.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class PictureBookScene : BaseScene
{

    //参照
    GameObject gmScrollView;      //投げる
    private List<object> argsList;  //投げるの引数にセットする

    [EnumLabelAttribute("リストの種類")]
    public ListDefine.LIST_KIND listKind = ListDefine.LIST_KIND.PICTURE_BOOK_LIST;

    //Unityファンクション

    protected override void Start()
    {
        Debug.Log("シーン遷移開始時の時間 : " + Time.realtimeSinceStartup);

        //指定したシーンに基本必要となる自身のスクリプト以外のスクリプトをアタッチする
        base.Start();

        gmScrollView = GameObject.Find("ScrollView");
        if (null == gmScrollView)
        {
            Debug.LogError("ScrollViewオブジェクトが見つかりません!");
            return;
        }

        //配列を現状いる魚の数にする
        ChangeSpriteCount();

        //魚を選ぶ
        scSelectFish.PickUpFishes();
        // The list is built in a coroutine so that it runs over the next frames instead of inside
        // Start.
        StartCoroutine(MakeDisplay());

		//魚図鑑の説明ポップアップ
		if (0 == PlayerPrefs.GetInt ("FirstAccess_PictureBook")) {

			//ポップアップに送る情報を格納するリストを作成
			List<object> tempList = new List<object>();

			SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData (PopupDefine.SPECIAL_POPUP_KIND.FIRST_PICTURE_BOOK, tempList);
			if (null == popupStatus) {
				Debug.LogError ("作成に失敗!");
				return;
			}
			//return情報
			popupStatus.returnObject = null;
			popupStatus.sendMessageText = string.Empty;

			//ポップアップ作成
			CreateSpecialPopup (popupStatus);

			// The key is written only after the popup is created; if MakeData fails, the early
			// return skips this, so the popup is tried again on the next visit.
			PlayerPrefs.SetInt ("FirstAccess_PictureBook", 1);
		}

	}

	//Private Functions

	//配列を指定の数にする
    private void ChangeSpriteCount()
    {
        try
        {
            // The new array holds one slot per fish master record, and every slot starts null.
            // PopupPictureBookButton treats a null slot as a sprite not yet loaded. Elsewhere the
            // array is indexed by fish_id, so each id must be below this count.
            scSpriteBlackBoard.fish_sprite_detail = new Sprite[scMasterTable.getMstFishTable().recs.Count];
        }
        catch
        {
            Debug.LogError("配列数を変更できませんでした");
        }
    }

    //リスト表示の生成
    IEnumerator MakeDisplay()
    {
        // The first yield waits a frame after Start, and the second waits another frame between
        // building the list data and creating the scroll view.
        yield return null;

        //リストのデータを作る
        List<object> scrollViewList = gmScrollView.GetComponent<MakeListData>().MakeList(listKind);

        yield return null;

        //スクロールビュー内にリストに記載してあるデータを表示する
        gmScrollView.GetComponent<ListManager>().StartCreateScrollView(scrollViewList,listKind);
    }

    //スクロールビューのリストを作成する
    private void DisplayList()
    {
        // Does the same work as MakeDisplay in one call, with no frame waits and with log lines
        // around each step.
        Debug.Log("##### " + listKind.ToString() + "のリストデータを作成します!! #####");

        //リストのデータを作る
        List<object> scrollViewList = gmScrollView.GetComponent<MakeListData>().MakeList(listKind);

        Debug.Log("##### " + listKind.ToString() + "のリストデータ作成が完了しました!! #####");
        Debug.Log("##### " + listKind.ToString() + "のリストを表示します!! #####");


        //スクロールビュー内にリストに記載してあるデータを表示する
        gmScrollView.GetComponent<ListManager>().StartCreateScrollView(scrollViewList, listKind);

        Debug.Log("##### " + listKind.ToString() + "のリストの表示が完了しました!! #####");
    }

    //--< Public Functions >--//

    //詳細ポップアップ
    public void TapDetailed(int id)
    {
        try
        {
            argsList = new List<object>();
            // If no record has this id, Find returns null and reading fish_name throws, which ends
            // in the catch below.
            argsList.Add(scMasterTable.getMstFishTable().recs.Find(x => x.fish_id == id).fish_name);
            argsList.Add(scMasterTable.getMstFishTable().recs.Find(x => x.fish_id == id).fish_attribution);
            argsList.Add(scMasterTable.getMstFishTable().recs.Find(x => x.fish_id == id).fish_score);
            // PictureBookPopup reads indices 0 to 3 of its popup status as name, attribute, score
            // and fish id, the same order built here.
            argsList.Add(id);

            SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.DETAILED_PICTURE_BOOK, argsList);
            if (null == popupStatus)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            //return情報
            popupStatus.returnObject = gameObject;
            // The callback name is CallBackTapDetailed, a public method of this object, which is
            // set as returnObject.
            popupStatus.sendMessageText = "CallBackTapDetailed";


            //ポップアップ作成
            CreateSpecialPopup(popupStatus);
        }
        catch 
        {
            Debug.LogError("TapTradeCPにてエラー発生!");
        }
    }

	//ポップアップのコールバック
	public void CallBackTapDetailed(){
        try
        {
            //何かしたい時用
            Debug.Log("図鑑詳細のポップアップ作成完了");
        }
        catch
        { }
	}



    //戻るボタン
    public void TapBack()
    {
        try
        {
            ChangeScene(SceneDefine.SCENE_NAME.PictureBook, SceneDefine.SCENE_NAME.Home);
        }
        catch
        {
            Debug.LogError("GatyaScene : シーン遷移に失敗しました！");
        }
    }
}
