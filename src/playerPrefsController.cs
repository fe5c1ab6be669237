/*
 * Debug buttons that edit saved PlayerPrefs: they wipe all data, mark every stage cleared, switch
 * ads off, and mark the special rewards Special1 to Special13 as done.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerPrefsController : MonoBehaviour
{

    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Delete All Data Of PlayerPrefs");
    }

    public void StageAllClear()
    {
        PlayerPrefs.SetInt("stageClear", int.MaxValue);
        PlayerPrefs.SetInt("allClear", 1);
        Debug.Log("35 Stage All Clear");
    }

    //AD広告削除のデバッック確認
    public void adDelete_ON()
    {
        PlayerPrefs.SetInt("adDelete", 1);

        //デバッグ用
        Debug.Log("Start adDelete");

        //バナー広告を非表示
        GameObject AdBanner = GameObject.Find("AdBanner");
        AdBanner.GetComponent<AdxBanner>().SetVisibility(false);

        //スペシャル挑戦中でない期間にAD広告削除に至った場合可能な報酬を配送
        for (var i = 0; i < 13; i++)
        {
            // Keys still at 0 are set to 2; any other value is left unchanged.
            if (PlayerPrefs.GetInt("Special" + (i + 1)) == 0)
            {
                //その報酬が見れない（０：スペシャルをやってない）場合はスキップ（AD広告削除認証）に変更
                PlayerPrefs.SetInt("Special" + (i + 1), 2);
            }
        }

        //ネイティブ広告を非表示
        GameObject AdPanel = GameObject.Find("adNativeWide");
        // The native ad panel is hidden only when it is found.
        if (AdPanel != null)
        {
            AdPanel.SetActive(false);
        }
    }

    // Special(id)ボタンで全てのスペシャルを挑戦済みにする
    public void SpecialStageAll()
    {
        for (var i = 0; i < 13; i++)
        {
            if (PlayerPrefs.GetInt("Special" + (i + 1)) == 0)
            {
                PlayerPrefs.SetInt("Special" + (i + 1), 2);
            }
        }

    }
}
