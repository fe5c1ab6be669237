/*
 * Runs the lifetime of one special popup in a coroutine that its manager waits on. It scales the
 * Board child up, waits until SetCloseFlg sets the close flag, scales the board down, then hands
 * the stored result list to the SpecialPopupManager. Animation timing uses real elapsed time
 * measured in Update, so it does not depend on Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特殊ポップアップで使用する場合の処理
/// </summary>
public class SpecialPopup : MonoBehaviour
{
    //------ 宣言 ------
    private GameObject gmPopupManager = null;                   // 特殊ポップアップをまとめるオブジェクト
    private SpecialPopupManager scSpecialPopupManager = null;   // 特殊ポップアップをまとめるオブジェクトのスクリプト

    private bool closeFlg = false;                              // ポップアップを閉じるかどうかのフラグ
    private List<object> returnArgs;                            // 特殊ポップアップを閉じた際に返す引数

    /// <summary>
    /// Seconds between the last two Update calls, taken from realtimeSinceStartup.
    /// </summary>
    private float realDeltaTime;                                // 実時間計測用
    private float lastRealTime;

    private SpecialPopupStatus myPopupStatus;                   // このポップアップのステータス情報
    //------ 宣言 ------


    //------ Unity組込み関数 ------
    void Update()
    {
        CalcRealDeltaTime();
    }
    //------ Unity組込み関数 ------


    //------ 関数 ------
    public IEnumerator ManagePopup(SpecialPopupStatus popupStatus, GameObject returnObject)
    {
        // A null or wrong return object throws UnityException out of the coroutine before anything
        // is shown. The catch only rethrows it.
        try
        {
            if (null == returnObject)
            {
                Debug.LogError("SpecialPopupManagerがアタッチされているオブジェクトが見つかりません!");
                throw new UnityException();
            }

            scSpecialPopupManager = returnObject.GetComponent<SpecialPopupManager>();
            if (null == scSpecialPopupManager)
            {
                Debug.LogError("SpecialPopupManagerが見つかりません!");
                throw new UnityException();
            }
        }
        catch
        {
            throw;
        }

        myPopupStatus = popupStatus;

        yield return StartCoroutine(StartPopupAnimation());

        // The flag is reset after the opening animation. A close requested while the board is
        // still growing is therefore discarded, and the popup stays open.
        closeFlg = false;

        // Checks the flag once per frame. The returnArgs set by the same SetCloseFlg call is what
        // gets passed on below.
        while(!closeFlg)
        {
            yield return null;
        }

        yield return StartCoroutine(EndPopupAnimation());

        try
        {
            // The manager stores this list and sends it to the caller's return object after this
            // coroutine ends.
            scSpecialPopupManager.GetSpecialPopupResult(returnArgs);
        }
        catch
        {
            Debug.LogError("結果を返す際にエラー発生!");
            throw;
        }

        yield break;
    }

    /// <summary>
    /// ポップアップの開始時のアニメーション処理
    /// </summary>
    private IEnumerator StartPopupAnimation()
    {
        float limitSize = 1.0f;         // 上限値(縮小アニメは 0 )
        float size = 0.0f;              // サイズ(縮小アニメは 1 )
        float time = 0.0f;              // アニメーション再生時間

        Transform tfBoard = this.transform.Find("Board");
        // Without a Board child the animation is skipped, and the popup goes straight to waiting.
        if (null == tfBoard)
        {
            Debug.Log("Boardが子階層に見つかりません!");
            yield break;
        }

        tfBoard.localScale = Vector3.zero;
        //ポップアップのバックにあるボードを拡大する処理
        while (time < 0.25f)
        {
            // For example, with 0.1 s frames, time runs 0.1, 0.2, 0.3 and size runs 0.4, 0.8, 1.0,
            // since Lerp clamps past 1. The loop ends after three frames.
            time += realDeltaTime;
            size = Mathf.Lerp(0.0f, limitSize, time / 0.25f);
            tfBoard.localScale = Vector3.one * size;
            yield return null;
        }

        tfBoard.localScale = Vector3.one * limitSize;

        yield break;
    }

    private IEnumerator EndPopupAnimation()
    {
        float limitSize = 0.0f;         // 下限値
        float size = 1.0f;              // サイズ
        float time = 0.0f;              // アニメーション再生時間

        // ポップアップのバックにあるボードを縮小する処理
        Transform tfBoard = this.transform.Find("Board");
        if (null == tfBoard)
        {
            Debug.Log("Boardが子階層に見つかりません!");
            yield break;
        }

        tfBoard.localScale = Vector3.one * limitSize;
        while (time < 0.25f)
        {
            time += realDeltaTime;
            size = Mathf.Lerp(1.0f, limitSize, time / 0.25f);
            tfBoard.localScale = Vector3.one * size;
            yield return null;
        }

        tfBoard.localScale = Vector3.one * limitSize;

        yield break;
    }

    /// <summary>
    /// ポップアップを閉じるフラグを処理する
    /// </summary>
    /// <param name="flgValue">trueだと, ポップアップを閉じる</param>
    /// <param name="returnArgsList">返す引数リスト</param>
    public void SetCloseFlg(bool flgValue, List<object> returnArgsList = null)
    {
        try
        {
            closeFlg = flgValue;
            returnArgs = returnArgsList;
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// 実時間計測用
    /// </summary>
    private void CalcRealDeltaTime()
    {
        // On the first call lastRealTime is still 0, so it is set here and the first delta is 0
        // rather than the whole time since startup.
        if (0.0f >= lastRealTime)
        {
            lastRealTime = Time.realtimeSinceStartup;
        }

        realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
        lastRealTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// このポップアップのステータスを返す
    /// </summary>
    /// <returns>このポップアップのステータス</returns>
    public List<object> GetPopupStatus()
    {
        // Reads the status stored by ManagePopup. If called before that, myPopupStatus is null and
        // this throws.
        return myPopupStatus.argsList;
    }
    //------ 関数 ------
}
