/*
 * Fades a black sprite overlay for fever effects, either by stepping its alpha once per frame
 * inside coroutines or by setting it at once. imageAlpha carries the current alpha between calls,
 * so EndBlackout fades down from whatever level StartBlackout, FeverBlack or SuddenBlack left
 * behind.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen black overlay whose alpha fades for fever. It rests off screen at y -100 until
/// FeverBlack or SuddenBlack moves it into view.
/// </summary>
public class FeverBlackout : MonoBehaviour {

    float imageAlpha;
    SpriteRenderer scRenderer;

    // Use this for initialization
    void Start()
    {
        // Converts twice the screen size into world units at depth 1 and uses it as the scale, so
        // the sprite covers the view.
        Vector3 screenSprite = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*2, Screen.height*2, 1.0f));

        this.transform.localScale = screenSprite;
        this.transform.position = new Vector3(0, -100, -5);

        scRenderer = transform.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Steps alpha by 0.1 per frame, then clamps to the target; with 0.8 that is 0.0 to 0.7, then
    /// 0.8. The position is not changed.
    /// </summary>
    public IEnumerator StartBlackout(float targetAlpha)
    {
        Debug.Log("Fever黒");
       this.transform.SetAsLastSibling();

        while (imageAlpha < targetAlpha)
        {
            scRenderer.color = new Color(0, 0, 0, imageAlpha);

            imageAlpha += 0.1f;

            yield return null;
        }

        imageAlpha = targetAlpha;
        scRenderer.color = new Color(0, 0, 0, imageAlpha);
        yield break;
    }

    /// <summary>
    /// Fades down in 0.1 steps, then moves the overlay first among its siblings; the position is
    /// left where it was.
    /// </summary>
    public IEnumerator EndBlackout()
    {
        Debug.Log("Fever解除");

        while (imageAlpha > 0)
        {
            scRenderer.color = new Color(0, 0, 0, imageAlpha);

            imageAlpha -= 0.1f;

            yield return null;
        }

        imageAlpha = 0;
        scRenderer.color = new Color(0, 0, 0, imageAlpha);
        this.transform.SetAsFirstSibling();
        yield break;
    }

    /// <summary>
    /// 後ろに持ち上がって即時黒に
    /// </summary>
    /// <param name="targetAlpha"></param>
    public void SuddenBlack(float targetAlpha)
    {
        Debug.Log("Fever黒");
        this.transform.SetAsLastSibling();
        
        imageAlpha	= targetAlpha;
        scRenderer.color = new Color(0,0,0, imageAlpha);
        this.transform.position = new Vector3(0, 0, 1);
    }


    /// <summary>
    /// 最初からFever黒にする(Feverクロスのうしろに配置されているから)
    /// </summary>
    public IEnumerator FeverBlack()
    {
        Debug.Log("Fever黒");
        this.transform.position = new Vector3(0, 0 , 1);

        float targetAlpha = 0.8f;

        while (imageAlpha < targetAlpha)
        {
            scRenderer.color = new Color(0, 0, 0, imageAlpha);

            imageAlpha += 0.05f;

            yield return null;
        }

        imageAlpha = targetAlpha;
        scRenderer.color = new Color(0, 0, 0, imageAlpha);

        yield break;
    }

   
}
