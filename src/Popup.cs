/*
 * Shows one popup and returns the button the user picks. ManagePopup fills in the text and buttons
 * from a PopupStatus, grows the Board child, waits until a button reports back, shrinks it, and
 * sends the chosen button to the caller object. Each button is a PopupButton instantiated under
 * Board that reports to this object's SetButtonResult, and that call is what ends the wait. Update
 * refreshes realDeltaTime every frame, and both animations read that field. Setup failures are
 * logged and thrown as UnityException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// ポップアップの制御
/// </summary>
public class Popup : MonoBehaviour {

    /// <summary>
	/// ポップアップのサイズ
	/// </summary>
	[EnumLabel("ポップアップの大きさ")]
    public PopupDefine.POPUP_SIZE popupSize;

    /// <summary>
    /// ポップアップのベース
    /// </summary>
    private GameObject gmPopupManager;

    /// <summary>
    /// Cleared to NONE before the wait loop and set by SetButtonResult; any other value is taken as
    /// the user's choice.
    /// </summary>
    private PopupDefine.POPUP_BUTTON popupButton;

    /// <summary>
    /// Paths of the five button slots under this transform: one button uses slot 3, two use 2 and
    /// 4, three use 1, 3 and 5.
    /// </summary>
    private const string BUTTON_POSITION_1 = "Board/ButtonPosition/Position1";
    private const string BUTTON_POSITION_2 = "Board/ButtonPosition/Position2";
    private const string BUTTON_POSITION_3 = "Board/ButtonPosition/Position3";
    private const string BUTTON_POSITION_4 = "Board/ButtonPosition/Position4";
    private const string BUTTON_POSITION_5 = "Board/ButtonPosition/Position5";

    //処理時間を調整する時間
    private float realDeltaTime = .0f;
    //前回Updateを行った時間
    private float lastRealTime = .0f;

    /// <summary>
    /// Coroutines that yield null resume after Update, so each animation step reads a delta
    /// measured in the same frame.
    /// </summary>
    void Update()
    {
        //Controllerにて計測済みのdeltaTime(Time.deltaTime)は,
        //装着機器などの要因で直近の値が取得できない場合がある
        //そのため,ローカルでRealTimeを使用してDeltaTimeを計測し直す
        CalcRealDeltaTime();
    }

    /// <summary>
    /// ポップアップの作成処理
    /// </summary>
    public IEnumerator ManagePopup(PopupStatus popupStatus, GameObject returnObject)
    {
        // C# forbids yield return inside a try that has a catch, so the checks and the final send
        // sit in separate try blocks around the yields.
        try
        {
            //引数の値が正しくない場合は処理を終了
            if (null == returnObject)
            {
                Debug.LogError("PopupManagerがアタッチされているオブジェクトが見つかりません!");
                throw new UnityException();
            }

            //引数からポップアップの作成に必要な情報を取得・反映する
            if (!this.SetStatus(popupStatus))
            {
                Debug.LogError("SetStatusに失敗しました!");
                // SetStatus reports failure with false instead of throwing, so a text or button
                // failure joins the same exception path as a missing returnObject.
                throw new UnityException();
            }
        }
        catch
        {
            //例外キャッチ
            //*このメソッドを呼び出した先で例外を捉えたい場合はthrowする
            //*捉えたくない場合はthrowしない
            throw;
        }

        // The grow animation finishes before the result field is cleared and polled.
        yield return StartCoroutine(StartPopupAnimation());

        //ボタンの入力を待つ
        this.popupButton = PopupDefine.POPUP_BUTTON.NONE;
        // Checked once per frame; only a SetButtonResult call changes the field, so a popup with a
        // null or empty button list keeps waiting until something else calls it.
        while (this.popupButton == PopupDefine.POPUP_BUTTON.NONE)
        {
            yield return null;
        }

        //ポップアップの終了アニメーション
        yield return StartCoroutine(EndPopupAnimation());

        // On PopupManager's object this reaches GetPopupResult, which stores the value for
        // DisplayPopup to forward.
        try
        {
            //結果を返す
            returnObject.SendMessage("GetPopupResult", this.popupButton);
        }
        catch
        {
            Debug.LogError("結果を返す際にエラー発生!");

            //例外キャッチ
            //*このメソッドを呼び出した先で例外を捉えたい場合はthrowする
            //*捉えたくない場合はthrowしない
            throw;
        }
    }

    /// <summary>
    /// ポップアップの出現アニメーション
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartPopupAnimation()
    {
        //最大サイズ
        float limitSize = 1f;
        //変化後のサイズ
        float size = .0f;
        //拡大時間
        float time = .0f;

        // Only the Board child is scaled; without it the popup keeps its prefab scale and the
        // animation ends at once.
        Transform tfBoard = this.transform.Find("Board");
        if (null == tfBoard)
        {
            Debug.Log("Boardが子階層に見つかりません!");

            yield break;
        }

        //拡大前のサイズ
        tfBoard.localScale = Vector3.zero;

        // Real seconds are summed, so the grow lasts 0.25 s whatever Time.timeScale is. At 60 fps
        // each step adds about 0.0167, giving scales near 0.067, 0.133 and so on, ending after
        // about 15 frames; Mathf.Lerp clamps t to 1, so an overshoot on the last step still gives
        // full size.
        while (time < 0.25f)
        {
            //経過時間を加算
            time += this.realDeltaTime;

            //変化後のサイズを計算
            size = Mathf.Lerp(.0f, limitSize, (time/0.25f));
            tfBoard.localScale = Vector3.one * size;

            yield return null;
        }

        //最大部まで大きさを変更
        tfBoard.localScale = Vector3.one * limitSize;

        yield break;
    }

    /// <summary>
    /// ポップアップ終了時のアニメーション
    /// </summary>
    /// <returns></returns>
    private IEnumerator EndPopupAnimation()
    {
        //最大サイズ
        float limitSize = .0f;
        //変化後のサイズ
        float size = 1f;
        //縮小時間
        float time = .0f;

        Transform tfBoard = this.transform.Find("Board");
        if (null == tfBoard)
        {
            Debug.Log("Boardが子階層に見つかりません!");

            yield break;
        }

        //拡大前のサイズ
        tfBoard.localScale = Vector3.one * limitSize;

        // Same timing as the grow, with Lerp going from 1 down to 0; the board is left at zero
        // scale until PopupManager destroys the popup.
        while (time < 0.25f)
        {
            //経過時間を加算
            time += this.realDeltaTime;

            //変化後のサイズを計算
            size = Mathf.Lerp(1f, limitSize, (time/0.25f));
            tfBoard.localScale = Vector3.one * size;

            yield return null;
        }

        //最大部まで大きさを変更
        tfBoard.localScale = Vector3.one * limitSize;

        yield break;
    }

    /// <summary>
    /// ポップアップのステータス設定
    /// </summary>
    /// <param name="popupStatus"></param>
    /// <returns></returns>
    private bool SetStatus(PopupStatus popupStatus)
    {
        // Text is applied before buttons, and the first failing step stops the rest; an exception,
        // such as from a null popupStatus, also becomes false.
        try
        {
            //テキストの反映
            if (!this.SetText(popupStatus.displayText, popupStatus.displayTextAligmentCenter))
            {
                return false;
            }

            //ボタンの設置
            if (!this.SetButton(popupStatus.popupButton))
            {
                return false;
            }
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ポップアップのテキストを設定
    /// </summary>
    /// <param name="popupText">テキスト</param>
    /// <param name="text_Aligmentcenter">中間揃えの場合,TRUE</param>
    /// <returns></returns>
    private bool SetText(string popupText, bool text_Aligmentcenter)
    {
        try
        {
            //Textオブジェクトを取得する
            Text tePopupText = this.transform.Find("Board/PopupText")
                .GetComponent<Text>();
            // A missing Board/PopupText makes GetComponent throw, which lands in the catch; this
            // check covers an object that exists but has no Text.
            if(null == tePopupText)
            {
                Debug.LogError("Textがアタッチされていません!");
                return false;
            }

            //テキストを中央寄せにする指定の場合は,寄せる
            if(text_Aligmentcenter)
            {
                // When the flag is false the prefab's own alignment is kept.
                tePopupText.alignment = TextAnchor.MiddleCenter;
            }

            //テキストを置く
            tePopupText.text = popupText;
        }
        catch
        {
            Debug.LogError("SetTextにてエラー発生!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// ポップアップのボタンをセット
    /// </summary>
    /// <param name="buttonList">ボタンの情報リスト</param>
    /// <returns></returns>
    private bool SetButton(List<PopupDefine.POPUP_BUTTON> buttonList)
    {
        bool result = true;

        try
        {
            // A null list is treated like an empty one: nothing is placed and setup succeeds.
            if (null == buttonList)
            {
                //ボタン0個=ボタン無し
                Debug.LogWarning("ボタン無しでポップアップを作成します!");
                return true;
            }

             //ボタン数に応じてボタンの配置位置を変える
            switch (buttonList.Count)
            {
                case 0:
                    //ボタン0個=ボタン無し
                    Debug.LogWarning("ボタン無しでポップアップを作成します!");
                    result = true;
                    break;
                case 1:
                    //ボタン1個=中央に配置
                    result = this.putButton(buttonList[0], BUTTON_POSITION_3);
                    break;
                case 2:
                    //ボタン2個=中央左,中央右に配置
                    bool result_bl0 = this.putButton(buttonList[0], BUTTON_POSITION_2);
                    bool result_bl1 = this.putButton(buttonList[1], BUTTON_POSITION_4);
                    // Both putButton calls run before their results are combined, so a failed
                    // first button does not stop the second from being created.
                    if (result_bl0 && result_bl1)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 3:
                    //ボタン3個=左、中央、右に配置
                    bool result_bc0 = this.putButton(buttonList[0], BUTTON_POSITION_1);
                    bool result_bc1 = this.putButton(buttonList[1], BUTTON_POSITION_3);
                    bool result_bc2 = this.putButton(buttonList[2], BUTTON_POSITION_5);
                    if (result_bc0 && result_bc1 && result_bc2)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;

                default:
                    //それ以上の場合は,エラー表示
                    Debug.LogError("ポップアップにボタンが" + buttonList.Count + "つセットされています!3つ以下にしてください!");
                    result = false;
                    break;
            }
        }
        catch
        {
            Debug.LogError("SetButtonにてエラー発生!");
            return false;
        }

        return result;
    }

    /// <summary>
    /// ボタンを生成して配置する
    /// </summary>
    private bool putButton(PopupDefine.POPUP_BUTTON buttonKind, string positionObject)
    {
        bool result = true;

        try{
	        //読み込むリソースを取得し,読み込む
        	RectTransform tfButton = (RectTransform)Resources.Load
        		("Common/Popup/Button/Button", typeof(RectTransform));
        	RectTransform tfBlueButton = (RectTransform)Resources.Load
                ("Common/Popup/Button/BlueButton", typeof(RectTransform));

	        
            if (null == tfButton)
	        {
	        	Debug.LogError("ポップアップのボタンのリソース読み込みに失敗しました!");
	        	return false;
	        }

	        //ボタンの種類に応じて生成・配置処理を行う
            RectTransform tfInsertButton;
	        switch (buttonKind)
	        {
                //NOおよびCANCELボタンの場合は,青ボタンを描画
	        	case PopupDefine.POPUP_BUTTON.CANCEL:
	        	case PopupDefine.POPUP_BUTTON.NO:
	        		//ボタンを生成
	        		tfInsertButton = Instantiate(tfBlueButton);
	        		break;
	        	//上記以外の場合
	        	default:
	        		//ボタンを生成
	        		tfInsertButton = Instantiate(tfButton);
	        		break;
	        }
	        
	        //生成したボタンを子オブジェクトとして設定
	        tfInsertButton.SetParent(this.transform.Find("Board"));

	        //ボタンの配置位置を参照するための値をstringに格納する
	        string positionObjectStr = positionObject;

            //自分自身の子からボタンの位置を探す
	        Transform tfPosition = this.transform.Find(positionObjectStr);
	        // SetParent above keeps the world transform, so the position and scale of the new
	        // button are then overwritten from the slot's localPosition and Vector3.one.
	        if (null == tfPosition)
	        {
	            Debug.LogError(positionObjectStr + "が見つかりません!処理を終了します!");
	            return false;
	        }

	        //ポジションを取得
	        Vector3 pos = tfPosition.localPosition;

	        //ボタンの位置を設定する
	        tfInsertButton.localPosition = pos;

	        //生成したボタンのスケールを1にする
	        tfInsertButton.localScale = Vector3.one;

	        //生成したボタンのPopupButton.csを参照し,値を渡す
	        PopupButton popupButtonScript = 
	            tfInsertButton.GetComponent<PopupButton>();
	        // Passing this.gameObject makes the button's taps come back to SetButtonResult on this
	        // popup.
	        if (null == popupButtonScript)
	        {
	        	Debug.LogError("PopupButtonがアタッチされていません!");
	        	return false;
	        }

	        //ポップアップボタンのステータスを反映する
	        popupButtonScript.SetStatus(buttonKind, this.gameObject);
        }
        catch{
        	Debug.LogError("putButtonにてエラー発生!");
        	return false;
        }

        return result;
    }

    /// <summary>
    /// ボタンのタップ結果を取得する
    /// </summary>
    /// <param name="popupButtonResult"></param>
    public void SetButtonResult(PopupDefine.POPUP_BUTTON popupButtonResult)
    {
    	// Reached by SendMessage from PopupButton.TapButton; storing the value lets ManagePopup's
    	// wait loop exit on its next check.
    	try{
        	this.popupButton = popupButtonResult;
        }
        catch{
        	Debug.LogError("SetButtonResultにてエラー発生!");
        }
    }

    /// <summary>
    /// リアルタイムからローカルデルタタイムを計算する
    /// </summary>
    private void CalcRealDeltaTime()
    {
        // lastRealTime starts at 0, so the first call takes the current time and gives a delta of
        // 0; afterwards calls at 10.00 and 10.02 give 0.02.
        if (this.lastRealTime <= .0f)
        {
            //初回パス時に入る
            this.lastRealTime = Time.realtimeSinceStartup;
        }

        //ローカルのデルタタイムを取得
        this.realDeltaTime = Time.realtimeSinceStartup - this.lastRealTime;
        //最終処理実施時のカウントを更新
        this.lastRealTime = Time.realtimeSinceStartup;
    }
}
