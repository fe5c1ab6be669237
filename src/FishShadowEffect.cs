/*
 * Shows a UI Image as a colored shadow sprite chosen by an integer attribute, then makes its alpha
 * fade in and out forever. On Start, unless the object is flagged as background, it reads the
 * attribute from PlayerPrefs, applies the matching sprite and color, and halves the scale. It then
 * starts a coroutine loop that runs ChangeAlpha as a fade-in and then a fade-out, each taking half
 * of shiningTime. The fade keeps the RGB set by DisplayFishShadowIDImage and rewrites only the
 * alpha each frame.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class FishShadowEffect : MonoBehaviour {
    //フィッシュシャドウのスプライト
    public Sprite imFishShadow0;
    public Sprite imFishShadow1;
    public Sprite imFishShadow2;
    public Sprite imFishShadow3;
    public Sprite imFishShadow4;

	//背景か背景以外か
    public bool backGround;

    //現在のイメージ
    Image imNowImage;
    //スプライトブラックボード
    SpriteBlackBoard scSpriteBlackBoard;
    //半透明になっていく動き

    float shiningTime = 3f;


	// Use this for initialization
	void Start () {
        //ブラックボードの取得と確認
        scSpriteBlackBoard = GameObject.Find("Common/BlackBoard").GetComponent<SpriteBlackBoard>();
        if (null == scSpriteBlackBoard)
        {
            Debug.Log("spriteblackboardが取得できません");
        }

        // This must be assigned before DisplayFishShadowIDImage and the fade coroutine run,
        // because both write to its color.
        imNowImage = gameObject.GetComponent<Image>();

		//背景以外の時
		if(!backGround){
			// PlayerPrefs.GetInt returns 0 when the key is absent, so in that case the red shadow
			// is shown.
			DisplayFishShadowIDImage(PlayerPrefs.GetInt("Last_Pick_Attribution"));
			// The two-argument Vector3 constructor also sets z to 0.
			transform.localScale = new Vector3(0.5f,0.5f);
		}

        StartCoroutine(FlashingShadow());
    }

	//IDによるフィッシュシャドウの表示変更
	public void DisplayFishShadowIDImage(int fishAttribution){
		// Any value outside 0–4 only logs a message, so the sprite and color set in the editor
		// stay as they are.
		switch(fishAttribution){
		case 0://赤
			imNowImage.sprite = imFishShadow0;
			imNowImage.color = Color.red;
			break;
		case 1://緑
			imNowImage.sprite = imFishShadow1;
			// Color takes components in the 0–1 range, so each byte value is divided by 255.
			imNowImage.color = new Color(0f/255f,175f/255f,45f/255f);
			break;
		case 2://黒
			imNowImage.sprite = imFishShadow2;
			imNowImage.color = Color.black;
			break;
		case 3://黄
			imNowImage.sprite = imFishShadow3;
			imNowImage.color = new Color(255f/255f,200f/255f,0f/255f);
			break;
		case 4://青
			imNowImage.sprite = imFishShadow4;
			imNowImage.color = Color.blue;
			break;

		default:
			Debug.Log("FishShadowID指定IDエラーです。");
			break;

		}

	}


    //点滅動作
    private IEnumerator FlashingShadow()
    {
        while(true){
            // yield return StartCoroutine waits for the inner fade to finish, so the two fades
            // never overlap. With shiningTime 3, each fade lasts 1.5 s and a full cycle lasts 3 s.
            yield return StartCoroutine(ChangeAlpha(true, shiningTime / 2));
            yield return StartCoroutine(ChangeAlpha(false, shiningTime / 2));
        }
    }




    private IEnumerator ChangeAlpha(bool isShining, float limitTime)
    {
        float time = 0.0f;
        float alpha = 0.0f;
        float startAlpha = 1.0f;
        float endAlpha = 1.0f;
        if (isShining)
        {
            startAlpha = 0.0f;
            endAlpha = 1.0f;
        }
        else
        {
            startAlpha = 1.0f;
            endAlpha = 0.0f;
        }
        // On the last frame time/limitTime can exceed 1. Mathf.Lerp clamps it, so alpha lands
        // exactly on endAlpha: with limitTime 1.5 and time 1.52, t clamps to 1.
        while (time < limitTime)
        {
            time += Time.deltaTime;
            alpha = Mathf.Lerp(startAlpha, endAlpha, time / limitTime);
            // Only alpha changes; the red, green and blue from the attribute color are carried
            // over.
            imNowImage.color = new Color(imNowImage.color.r, imNowImage.color.g, imNowImage.color.b, alpha);
            yield return null;
        }
        // If limitTime is 0 or less the loop never runs, and alpha is then its initial value of 0.
        imNowImage.color = new Color(imNowImage.color.r, imNowImage.color.g, imNowImage.color.b, alpha);
        yield break;
    }

	// Update is called once per frame
	void Update () {
	
	}



}
