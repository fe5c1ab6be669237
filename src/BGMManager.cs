/*
 * Plays one clip at a time from bgmClips on this object's AudioSource, which Awake sets up, so
 * Awake must run before any other call. volume holds the player's level: fades scale down from it,
 * and every stop puts the source back to it. playingFlg is cleared as soon as a stop is asked for,
 * so isPlayingBGM reports false during a fade. PlayBGM and StopSuddenBGM end a running fade.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// BGMの再生・停止を行う(BGMオブジェクトにアタッチ)
/// 音量はSettingPopup/StopPopupから"ChangeVolume"で変更される
/// </summary>
public class BGMManager : MonoBehaviour
{
    /// <summary>
    /// BGM(AudioDefine.BGM_KINDの順にInspectorで設定)
    /// </summary>
    public AudioClip[] bgmClips;

    /// <summary>
    /// StopBGMでフェードアウトにかける時間(秒)
    /// </summary>
    private const float FADE_OUT_TIME = 0.5f;

    private AudioSource bgmSource;

    /// <summary>
    /// プレイヤーが設定した音量
    /// </summary>
    private float volume = 1f;

    /// <summary>
    /// 再生中(停止指示を受けていない)か
    /// </summary>
    private bool playingFlg = false;

    void Awake()
    {
        bgmSource = GetComponent<AudioSource>();
        if (null == bgmSource)
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
        }

        // PlayerPrefsには(1 - 音量)が保存されている(未保存なら最大音量)
        ChangeVolume(1f - PlayerPrefs.GetFloat("Setting_BGMVolume"));
    }

    /// <summary>
    /// BGMを最初から再生する(再生中・フェード中のBGMは即停止)
    /// </summary>
    /// <param name="bgmKind">再生するBGM</param>
    public void PlayBGM(AudioDefine.BGM_KIND bgmKind)
    {
        // Stopping first cancels any FadeOut still running, so an earlier fade cannot stop or
        // quieten the new clip.
        StopSuddenBGM();

        int index = (int)bgmKind;
        // Example: GAME_1 is index 3, so bgmClips needs at least four entries with the fourth set;
        // otherwise nothing plays and playingFlg stays false.
        if (null == bgmClips || index < 0 || bgmClips.Length <= index || null == bgmClips[index])
        {
            Debug.LogWarning("BGMが設定されていません : " + bgmKind);
            return;
        }
        bgmSource.clip = bgmClips[index];
        bgmSource.Play();
        playingFlg = true;
    }

    /// <summary>
    /// BGMをフェードアウトして止める
    /// </summary>
    public void StopBGM()
    {
        if (!playingFlg)
        {
            return;
        }
        // Cleared before the fade starts, so a second StopBGM during the fade returns early
        // instead of starting another coroutine.
        playingFlg = false;
        StartCoroutine(FadeOut());
    }

    /// <summary>
    /// BGMを即座に止める
    /// </summary>
    public void StopSuddenBGM()
    {
        // Ends every coroutine on this component, including FadeOut; resetting the volume undoes
        // whatever level the fade had reached.
        StopAllCoroutines();
        playingFlg = false;
        bgmSource.Stop();
        bgmSource.volume = volume;
    }

    /// <summary>
    /// BGMを再生中か(フェードアウト中は再生していない扱い)
    /// </summary>
    public bool isPlayingBGM()
    {
        return playingFlg && bgmSource.isPlaying;
    }

    /// <summary>
    /// 音量を変更する
    /// </summary>
    /// <param name="newVolume">新しい音量(0～1)</param>
    public void ChangeVolume(float newVolume)
    {
        volume = Mathf.Clamp(newVolume, 0f, 1f);
        bgmSource.volume = volume;
    }

    /// <summary>
    /// 一時停止中(timeScale = 0)でも進むよう実時間でフェードアウトする
    /// </summary>
    private IEnumerator FadeOut()
    {
        float startTime = Time.realtimeSinceStartup;
        float elapsed = 0f;
        while (FADE_OUT_TIME > (elapsed = Time.realtimeSinceStartup - startTime))
        {
            // Linear fade: with volume 0.8, at 0.25 of 0.5 seconds the source plays at 0.8 × 0.5 =
            // 0.4.
            bgmSource.volume = volume * (1f - elapsed / FADE_OUT_TIME);
            yield return null;
        }
        bgmSource.Stop();
        bgmSource.volume = volume;
    }
}
