using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Changes scenes behind a fade and carries the state the escape scenes hand on to each other.
/// Lives on "FadeManager"; one copy survives scene loads, a later copy destroys itself.
/// </summary>
public class fadeScript : MonoBehaviour
{
    public static fadeScript instance;

    //暗くなるまで・明るくなるまでの秒数
    public float FADE_TIME = 0.5f;
    //真っ暗なまま待つ秒数（この間に次のシーンが始まる）
    public float BLACKOUT_TIME = 0.5f;

    //選択中・プレイ中のステージ（0は未選択）
    public int stageNumber = 0;
    //ステージ45で抽選した部屋（0は未抽選）
    public int randomStageNumber = 0;
    //ゲームオーバーからのリプレイでヒントボタンを出す
    public bool gameoverPopHint = false;
    //ステージセレクトのモニターに出す名前（ステージ番号順）
    public string[] titles;
    //ヒントのサムネイル（ステージ番号順、名前が"loadDescript"なら無し）
    public GameObject[] loadDescript;
    //広告表示中
    public bool IAPnow = false;

    Image fadeImage;
    bool fading = false;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        //子にImageがあればそれを暗幕にする
        for (int i = 0; i < transform.childCount && fadeImage == null; i++)
        {
            fadeImage = transform.GetChild(i).GetComponent<Image>();
        }
        setAlpha(0f);
    }

    /// <summary>
    /// Fades out over FADE_TIME, loads sceneName, stays black for BLACKOUT_TIME while the new scene
    /// starts, then fades in over FADE_TIME. The type names the transition the caller asks for
    /// (0 from the logo, 2 into a play scene: replay / next, 3 back to title or stage select and
    /// between tutorial stages; touchLoadScene passes its Inspector value); all run the same
    /// timing. A call during a fade is ignored, so a double tap loads once.
    /// </summary>
    public void FadeStart(string sceneName, int type)
    {
        if (fading)
        {
            return;
        }
        fading = true;
        StartCoroutine(fade(sceneName));
    }

    /// <summary>
    /// True from FadeStart until the new scene is fully shown.
    /// </summary>
    public bool fadeNow()
    {
        return fading;
    }

    IEnumerator fade(string sceneName)
    {
        for (float t = 0f; t < FADE_TIME; t += Time.deltaTime)
        {
            setAlpha(t / FADE_TIME);
            yield return null;
        }
        setAlpha(1f);
        SceneManager.LoadScene(sceneName);
        for (float t = 0f; t < BLACKOUT_TIME; t += Time.deltaTime)
        {
            yield return null;
        }
        for (float t = 0f; t < FADE_TIME; t += Time.deltaTime)
        {
            setAlpha(1f - t / FADE_TIME);
            yield return null;
        }
        setAlpha(0f);
        fading = false;
    }

    void setAlpha(float alpha)
    {
        if (fadeImage == null)
        {
            return;
        }
        Color color = fadeImage.color;
        color.a = alpha;
        fadeImage.color = color;
    }

    /// <summary>The cleared stages before 35 (updateUserData's count; 30 opens stage 35).</summary>
    public int stageClearLock()
    {
        return updateUserData.instance.stageClearLock();
    }
}
