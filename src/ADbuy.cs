using UnityEngine;

/// <summary>
/// Keeps the ad-removal purchase button hidden, checked each time the object is enabled.
/// </summary>
public class ADbuy : MonoBehaviour
{
	// Use this for initialization
	void OnEnable ()
	{
        //	ボタンを非表示にする
        this.gameObject.SetActive(false);
        // The "adDelete" preference is 1 once ads are removed; an unset key reads as 0.
        if(PlayerPrefs.GetInt("adDelete") == 1)
        {
            //	ボタンを非表示にする
            gameObject.SetActive(false);
        }
	}
}
