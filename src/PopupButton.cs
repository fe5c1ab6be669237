/*
 * Sets up one popup button and reports its tap. SetStatus stores the object to report to, the
 * button kind and a sound kind, and writes the caption; TapButton plays the sound when a sound
 * manager was found and sends the kind to the stored object as SetButtonResult. Until SetStatus
 * has stored a target, a tap only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ポップアップにセットするボタンの制御
/// </summary>
public class PopupButton : MonoBehaviour {

    /// <summary>
    /// Receives SetButtonResult; Popup passes its own gameObject here.
    /// </summary>
    private GameObject gmPopupBase;
    
    /// <summary>
    /// ボタンの種類
    /// </summary>
    public PopupDefine.POPUP_BUTTON popupButton;

    /// <summary>
    /// このボタンをタップした際に再生するSEの種類
    /// </summary>
    private AudioDefine.SE_KIND seKind;

    private SEManager scSEManager;

	/// <summary>
    /// 使用時ポップアップボタンのセットアップ
    /// </summary>
    /// <param name="buttonKind">どのボタンか</param>
    /// <param name="returnObject">どのオブジェクトに値を渡すか</param>
    /// <returns>TRUE:処理成功 FALSE:処理失敗</returns>
    public bool SetStatus(PopupDefine.POPUP_BUTTON buttonKind, GameObject returnObject)
    {
        //値を返すオブジェクトを格納
        this.gmPopupBase = returnObject;

        //PopupBaseが見つからない場合は,処理を終了
        if (null == returnObject)
        {
            Debug.LogError("PopupBaseが見つかりません!");
            return false;
        }

        //どのボタンか
        this.popupButton = buttonKind;

        //Textコンポーネントへの参照を取得
        Text teButtonText = this.transform.Find("Text").GetComponent<Text>();
        // A missing Text child makes GetComponent throw before this check, and the exception goes
        // to SetStatus's caller.
        if(null == teButtonText)
        {
            Debug.LogError("Textが見つかりません!");
            return false;
        }

        //SE再生用オブジェクトへの参照を取得
        GameObject scSE = GameObject.Find("Common/SEFish");
        if (null == scSE)
        {
            Debug.LogWarning("SE再生用オブジェクトが見つからないため,効果音は鳴らしません!");
            // Returning here still leaves gmPopupBase and popupButton set, so taps are reported,
            // but the caption and sound kind are not written.
            return false;
        }

        //SEManagerスクリプトへの参照を取得
        this.scSEManager = scSE.GetComponent<SEManager>();
        if (null == scSEManager)
        {
            Debug.LogWarning("SE再生用オブジェクトが見つからないため,効果音は鳴らしません!");
            return false;
        }

        // NO and CANCEL get the BUTTON_NG sound, and the other five captioned kinds get BUTTON_OK;
        // NONE or any unlisted kind falls to default and fails.
        switch (buttonKind)
        {
            case PopupDefine.POPUP_BUTTON.OK:
                //ボタンの上の文字を設定
                teButtonText.text = "OK";
                //タップ時のSEを設定
                this.seKind = AudioDefine.SE_KIND.BUTTON_OK;
                break;
            case PopupDefine.POPUP_BUTTON.YES:
                teButtonText.text = "はい";
                this.seKind = AudioDefine.SE_KIND.BUTTON_OK;
                break;
            case PopupDefine.POPUP_BUTTON.NO:
                teButtonText.text = "いいえ";
                //否定時は,大きめの音
                this.seKind = AudioDefine.SE_KIND.BUTTON_NG;
                break;
            case PopupDefine.POPUP_BUTTON.CANCEL:
                teButtonText.text = "キャンセル";
                //否定時は,大きめの音
                this.seKind = AudioDefine.SE_KIND.BUTTON_NG;
                break;
            case PopupDefine.POPUP_BUTTON.BUY:
                teButtonText.text = "購入";
                this.seKind = AudioDefine.SE_KIND.BUTTON_OK;
                break;
            case PopupDefine.POPUP_BUTTON.RETRY:
                teButtonText.text = "リトライ";
                this.seKind = AudioDefine.SE_KIND.BUTTON_OK;
                break;
            case PopupDefine.POPUP_BUTTON.SELL:
                teButtonText.text = "売却";
                this.seKind = AudioDefine.SE_KIND.BUTTON_OK;
                break;

            default:
                Debug.LogError("引数が異常か,ボタンの文言をセットしていません!PopupButton.csを確認してください!");
                return false;
        }

        return true;
    }

    /// <summary>
    /// ボタンタップ時処理
    /// </summary>
    public void TapButton()
    {
        //値の渡し先が見つからない場合
        if (null == this.gmPopupBase)
        {
            // Without a target the tap neither plays a sound nor reports a result.
            Debug.LogError("結果を渡す先のオブジェクトが見つかりません!");
            return;
        }

        //SEが再生可能な状態の場合,再生を行う
        if(null != scSEManager)
        {
            scSEManager.PlaySE(this.seKind);
        }

        //親にわたして,処理を行わせる
        this.gmPopupBase.SendMessage("SetButtonResult", this.popupButton);
    }
}
