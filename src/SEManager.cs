/*
 * Plays sound effects through one AudioSource, which Awake takes from the object or adds if the
 * object has none. PlaySE uses the enum value as an index into seClips, and ChangeVolume clamps
 * the level to between 0 and 1.
 */
using UnityEngine;

/// <summary>
/// 効果音の再生を行う(SEオブジェクトにアタッチ)
/// 音量はSettingPopup/StopPopupから"ChangeVolume"で変更される
/// </summary>
public class SEManager : MonoBehaviour
{
    /// <summary>
    /// 効果音(AudioDefine.SE_KINDの順にInspectorで設定)
    /// </summary>
    public AudioClip[] seClips;

    private AudioSource seSource;

    void Awake()
    {
        seSource = GetComponent<AudioSource>();
        if (null == seSource)
        {
            seSource = gameObject.AddComponent<AudioSource>();
        }

        // PlayerPrefsには(1 - 音量)が保存されている(未保存なら最大音量)
        ChangeVolume(1f - PlayerPrefs.GetFloat("Setting_SEVolume"));
    }

    /// <summary>
    /// 効果音を再生する
    /// </summary>
    /// <param name="seKind">再生する効果音</param>
    public void PlaySE(AudioDefine.SE_KIND seKind)
    {
        int index = (int)seKind;
        // A null array, an out-of-range index or an empty slot only logs a warning, so a missing
        // clip does not throw.
        if (null == seClips || index < 0 || seClips.Length <= index || null == seClips[index])
        {
            Debug.LogWarning("効果音が設定されていません : " + seKind);
            return;
        }
        seSource.PlayOneShot(seClips[index]);
    }

    /// <summary>
    /// 音量を変更する
    /// </summary>
    /// <param name="newVolume">新しい音量(0～1)</param>
    public void ChangeVolume(float newVolume)
    {
        // This needs Awake to have run, because seSource is assigned there. As an example, 1.3
        // becomes 1 and -0.2 becomes 0.
        seSource.volume = Mathf.Clamp(newVolume, 0f, 1f);
    }
}
