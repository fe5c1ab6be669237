/*
 * Pause popup. Start loads the saved BGM and SE volumes into two sliders, and slider changes are
 * forwarded through SendMessage("ChangeVolume") to the "BGMFish" and "SEFish" objects. Resume and
 * exit both save the volumes and close the popup, with false and true as the result. GetObjects
 * stops at the first missing object and returns false, leaving the later fields unset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StopPopup : MonoBehaviour
{
	SpecialPopup scSpecialPopup;
    
    private float bgmVolume;
    private float seVolume;

    private GameObject gmBGM;
    private GameObject gmSE;

    private Slider bgmSlider;
    private Slider seSlider;

	void Start() {
		GetObjects();
	}

	/// <summary>
	/// オブジェクトを取得する
	/// </summary>
  	private bool GetObjects() {
		try {
			scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
			if (null == scSpecialPopup) {
				Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
				return false;
			}

            gmBGM = GameObject.Find("BGMFish");
            if(null == gmBGM)
            {
                Debug.LogError("BGMオブジェクトが見つかりません!");
                return false;
            }

            gmSE = GameObject.Find("SEFish");
            if(null == gmSE)
            {
                Debug.LogError("SEオブジェクトが見つかりません!");
                return false;
            }
            

            //バックボード
            Transform bObj = transform.Find("Board/BGMSlider");
            if (null == bObj)
            {
                Debug.LogError("子階層の子階層にBGMSliderが見つかりません!");
                return false;
            }
            bgmSlider = bObj.GetComponent<Slider>();
            if (null == bgmSlider)
            {
                Debug.LogError("BGMSliderにSliderがアタッチされていません!");
                return false;
            }

            Transform sObj = transform.Find("Board/SESlider");
            if (null == sObj)
            {
                Debug.LogError("子階層の子階層にSESliderが見つかりません!");
                return false;
            }
            seSlider = sObj.GetComponent<Slider>();
            if (null == seSlider)
            {
                Debug.LogError("SESliderにSliderがアタッチされていません!");
                return false;
            }

            // 保存しておいた値を取得
            bgmVolume = 1f - PlayerPrefs.GetFloat("Setting_BGMVolume");
            // Clamped to the slider range 0 to 1.
            if (bgmVolume > 1f) { bgmVolume = 1f; }else if (bgmVolume < 0f) { bgmVolume = 0f; }

            seVolume = 1f - PlayerPrefs.GetFloat("Setting_SEVolume");
            if (seVolume > 1f) { seVolume = 1f; } else if (seVolume < 0f) { seVolume = 0f; }

            // 各スライダーにセット
            bgmSlider.value = bgmVolume;
            seSlider.value = seVolume;
        }
        catch {
			Debug.LogError("エラー発生!");
			return false;
		}

		return true;
	}

    /// <summary>
    /// BGM音量変更
    /// </summary>
    /// <param name="newVolume"></param>
    public void ChangeBGMVolume(float newVolume)
    {
        try
        {
            gmBGM.SendMessage("ChangeVolume", newVolume);
            // The volume is kept only if SendMessage returns without throwing; it is saved when
            // the popup closes.
            bgmVolume = newVolume;
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// SE音量変更
    /// </summary>
    /// <param name="newVolume"></param>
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
    /// ゲームを再開する
    /// </summary>
	public void TapRestart() {
		try
        {
            List<System.Object> tmpReturn = new List<object>();
            // false is the result for resuming; TapExit sends true.
            tmpReturn.Add(false);

            // Saved inverted again, so a slider at 0.7 stores 0.3, matching the read in
            // GetObjects.
            PlayerPrefs.SetFloat("Setting_BGMVolume", 1f - bgmVolume);
            PlayerPrefs.SetFloat("Setting_SEVolume", 1f - seVolume);

			scSpecialPopup.SetCloseFlg(true, tmpReturn);
		}
		catch {
			Debug.LogError("エラー発生!");
		}
	}

    /// <summary>
    /// ホームに戻る
    /// </summary>
	public void TapExit() {
		try
        {
            List<System.Object> tmpReturn = new List<object>();
            tmpReturn.Add(true);

            PlayerPrefs.SetFloat("Setting_BGMVolume", 1f - bgmVolume);
            PlayerPrefs.SetFloat("Setting_SEVolume", 1f - seVolume);

			scSpecialPopup.SetCloseFlg(true, tmpReturn);
		}
		catch {
			Debug.LogError("エラー発生!");
		}
	}
}
