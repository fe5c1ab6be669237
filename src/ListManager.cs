/*
 * Rebuilds a scroll view's rows. StartCreateScrollView finds the EachListManager on this
 * GameObject and starts CreateScrollView, which clears Content and, for non-empty data, asks
 * EachListManager to build rows. The reference is stored by the first method and read by the
 * coroutine, so that method must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListManager :	BaseScene
{

    private EachListManager scEachListManager;

	protected override void Start()
    {
        base.Start();
    }


    /// <summary>
    /// スクロールビューを作成する開始処理
    /// </summary>
    /// <param name="listData">リストに表示するデータ</param>
    /// <param name="listKind">リストの種類</param>
    public void StartCreateScrollView(List<object> listData, ListDefine.LIST_KIND listKind)
    {
        try
        {

            //リスト生成クラスを取得
            scEachListManager = this.gameObject.GetComponent<EachListManager>();
            if(null == scEachListManager)
            {
                Debug.LogError("EachListManagerが" + this.gameObject.name + "にアタッチされていません!処理を終了します!");
                return;
            }

            //スクロールビューのリスト生成の再生成処理を開始する
            StartCoroutine(CreateScrollView(listData, listKind));


        }
        catch
        {
            // The exception is logged and not rethrown, so the caller gets no error from this
            // method.
            Debug.LogError("リスト作成中にエラー発生!");
        }
    }

    /// <summary>
    /// スクロールビューの生成処理を行います
    /// </summary>
    /// <param name="listData">リストに表示するデータ</param>
    /// <param name="listKind">リストの種類</param>
    private IEnumerator CreateScrollView(List<object> listData, ListDefine.LIST_KIND listKind)
    {

        //Contentオブジェクトを取得する
        Transform trContent = this.transform.Find("Content");
        if (null == trContent)
        {
            Debug.LogError("子階層にContentが存在しません!処理を中断します!");
            yield break;
        }

        //この時点でリストの再生成は可能なため、リストを削除する
        foreach (Transform item in trContent)
        {
            // Destroy takes effect at the end of the frame, and this coroutine never yields before
            // finishing, so the old rows are still children while the new ones are added.
            Destroy(item.gameObject);
        }
            
        //リストの中に何も入っていない場合はここで処理終了
        if (null == listData || 0 == listData.Count)
        {
            haveNoData(listKind);
            yield break;
        }

        //各リストに応じて個別のリスト生成関数を呼び出す
        scEachListManager.CreateEachList(listData, listKind);


        yield break;
    }

    private void haveNoData(ListDefine.LIST_KIND listKind)
    {
    }

    /// <summary>
    /// スクロールビューの生成に失敗した場合に呼ばれます
    /// </summary>
    private void FailedCreateScrollView()
    {
    }

}
