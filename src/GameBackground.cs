/*
 * Picks the background sprite once at Start from the device's local hour: the morning sprite with
 * a white tint from 6 to 14, the evening sprite from 15 to 17, and the night sprite otherwise.
 */
using UnityEngine;
using System;

public class GameBackground : MonoBehaviour
{
    public Sprite spMorningBackground;
    public Sprite spNightBackground;
    public Sprite spEveningBackground;

    Color morningColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    Color sunsetColor = new Color(1.0f, 0.75f, 0.5f, 1.0f);

    // Use this for initialization
    void Start ()
    {
        ChangeColorForSpriteRenerer();
	}
    
    /// <summary>
    /// 背景を時間にあわせて変更する
    /// </summary>
    void ChangeColorForSpriteRenerer()
    {
        SpriteRenderer sp = this.gameObject.GetComponent<SpriteRenderer>();

        if (null == sp)
        {
            Debug.LogError("SpriteRendererがアタッチされていません!");
            return;
        }
        
        switch (JudgeTime())
        {
            case 0:
                sp.sprite = spMorningBackground;
                // Only the morning case sets a colour; the evening and night cases keep the
                // renderer's existing colour.
                sp.color = morningColor;
                break;
            case 1:
                sp.sprite = spEveningBackground;
                break;
            case 2:
                sp.sprite = spNightBackground;
                break;
        }
    }

    /// <summary>
    /// 現在時刻取得
    /// </summary>
    /// <returns></returns>
    int JudgeTime()
    {
        try
        {
            int daytime = 0;
            int hour = DateTime.Now.Hour;

            // DateTime.Hour ranges over 0 to 23, so night covers 0 to 5 and 18 to 23. For example,
            // 16:30 gives hour 16 and returns 1, the evening case.
            if ((0 <= hour && hour < 6) || (18 <= hour && hour <= 24))
            {
                daytime = 2;
            }
            else if (6 <= hour && hour < 15)
            {
                daytime = 0;
            }
            else
            {
                daytime = 1;
            }

            return daytime;
        }
        catch
        {
            return 0;
        }
    }
}
