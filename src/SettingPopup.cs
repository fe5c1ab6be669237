/*
 * Runs the settings popup. It reads the stored BGM and SE volumes into two sliders and forwards
 * volume changes to the BGMFish and SEFish objects as they happen. The chosen values are written
 * back to PlayerPrefs only when OK is tapped, after which the popup closes through its
 * SpecialPopup component. PlayerPrefs holds one minus each volume, so an unset key, which reads as
 * 0, means full volume. The purchase-info button opens a further special popup that sends nothing
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 設定用ポップアップ処理
/// </summary>
public class SettingPopup : BaseScene
{
    //------ 宣言 ------
    private SpecialPopup scSpecialPopup = null;         // SpecialPopup

    /// <summary>
    /// These are the volumes shown on the sliders, from 0 to 1. The stored PlayerPrefs value is one
    /// minus each of them.
    /// </summary>
    private float bgmVolume;                            // BGM音量
    private float seVolume;                             // SE音量
    private GameObject gmBGM;                           // BGMオブジェクト
    private GameObject gmSE;                            // SEオブジェクト
    private Slider bgmSlider;                           // BGM音量スライダー
    private Slider seSlider;                            // SE音量スライダー
    //------ 宣言 ------


    //------ Unity組込み関数 ------
    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        base.Start();

        GetObjects();
    }
    //------ Unity組込み関数 ------


    //------ 関数 ------
    /// <summary>
    /// オブジェクトの取得
    /// </summary>
    /// <returns>取得の成否</returns>
    private bool GetObjects()
    {
        // The checks stop at the first missing piece and return false, leaving the later fields
        // null. The volume handlers then throw on the null object, and that exception is only
        // logged.
        try
        {
            scSpecialPopup = this.gameObject.GetComponent<SpecialPopup>();
            if (null == scSpecialPopup)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
                return false;
            }

            gmBGM = GameObject.Find("BGMFish");
            if (null == gmBGM)
            {
                Debug.LogError("BGMオブジェクトが見つかりません!");
                return false;
            }

            gmSE = GameObject.Find("SEFish");
            if (null == gmSE)
            {
                Debug.LogError("SEオブジェクトが見つかりません!");
                return false;
            }

            Transform tfBGMSlider = this.transform.Find("Board/BGMSlider");
            if (null == tfBGMSlider)
            {
                Debug.LogError("子階層の子階層にBGMSliderが見つかりません!");
                return false;
            }

            bgmSlider = tfBGMSlider.GetComponent<Slider>();
            if (null == bgmSlider)
            {
                Debug.LogError("BGMSliderにSliderがアタッチされていません!");
                return false;
            }

            Transform tfSESlider = this.transform.Find("Board/SESlider");
            if (null == tfSESlider)
            {
                Debug.LogError("子階層の子階層にSESliderが見つかりません!");
                return false;
            }

            seSlider = tfSESlider.GetComponent<Slider>();
            if (null == seSlider)
            {
                Debug.LogError("SESliderにSliderがアタッチされていません!");
                return false;
            }

            // For example, a stored 0.3 gives a slider value of 0.7. A stored -0.5 gives 1.5,
            // which the check below clamps to 1.0.
            bgmVolume = 1.0f - PlayerPrefs.GetFloat("Setting_BGMVolume");

            if (1.0f < bgmVolume)
            {
                bgmVolume = 1.0f;
            }
            else if (0.0f > bgmVolume)
            {
                bgmVolume = 0.0f;
            }

            seVolume = 1.0f - PlayerPrefs.GetFloat("Setting_SEVolume");

            if (1.0f < seVolume)
            {
                seVolume = 1.0f;
            }
            else if (0.0f > seVolume)
            {
                seVolume = 0.0f;
            }

            // Setting a Slider's value can fire its onValueChanged event for the new value.
            bgmSlider.value = bgmVolume;
            seSlider.value = seVolume;
        }
        catch
        {
            Debug.LogError("エラー発生!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// BGMの音量を変更
    /// </summary>
    /// <param name="newVolume">新しい音量</param>
    public void ChangeBGMVolume(float newVolume)
    {
        try
        {
            // The local volume is updated only after SendMessage returns without throwing. Nothing
            // is saved until TapOkBtn runs.
            gmBGM.SendMessage("ChangeVolume", newVolume);
            bgmVolume = newVolume;
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// SEの音量を変更
    /// </summary>
    /// <param name="newVolume">新しい音量</param>
    public void ChangeSEVolume(float newVolume)
    {
        try
        {
            gmSE.SendMessage("ChangeVolume", newVolume);
            seVolume = newVolume;
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// 購入情報確認ボタンをタップした際の処理
    /// </summary>
    public void TapPurchaseInfoBtn()
    {
        // MakeData returns null on failure, and in that case no popup is opened.
        SpecialPopupStatus popupStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.PURCHASE_INFO, null);

        if (null == popupStatus)
        {
            //ポップアップのデータ作成に失敗していたら戻る
            Debug.LogError("設定用ポップアップ作成に失敗!");
            return;
        }

        // When returnObject is null, SpecialPopupManager.DisplayPopup skips sending any result
        // after the popup closes.
        popupStatus.returnObject = null;
        popupStatus.sendMessageText = string.Empty;

        CreateSpecialPopup(popupStatus);
    }

    /// <summary>
    /// OKボタンをタップした際の処理
    /// </summary>
    public void TapOkBtn()
    {
        // Stores one minus each volume, reversing the read in GetObjects; for example, a slider at
        // 0.8 saves 0.2. The popup then closes and reports a null result list.
        try
        {
            //変更内容をPlayerPrefsテーブルに記録
            PlayerPrefs.SetFloat("Setting_BGMVolume", 1.0f - bgmVolume);
            PlayerPrefs.SetFloat("Setting_SEVolume", 1.0f - seVolume);

            scSpecialPopup.SetCloseFlg(true, null);
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }
    //------ 関数 ------
}
