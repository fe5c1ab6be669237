/*
 * Plays a timed capsule-drop effect on its own canvas while a draw result is pending. Start looks
 * up the canvas, the dolphin and capsule images and the sound player by scene path, makes both
 * images transparent and puts the canvas at sort order -1. StartGachaAnimation runs
 * AnimationManage, which raises the canvas to order 1000 for the duration and lowers it to -1
 * afterwards. In between, a three-phase coroutine moves, flips and scales the two images, with a
 * drumroll at its start and a finishing sound at its end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GachaAnimation : MonoBehaviour
{
    /// <summary>
    /// Only this canvas's sorting order brings the effect in front or sends it behind; nothing here
    /// disables it.
    /// </summary>
    private Canvas cvGachaAnimation;
    private SEManager scSEManager;

    // タツノオトシゴ画像のTransform
    private RectTransform trDolphin;
    // タツノオトシゴ画像のUIImage
    private Image imDolphin;

    // ガチャカプセル画像のTransform
    private RectTransform trGift;
    // ガチャカブセル画像のUIImage
    private Image imGift;

    // タツノオトシゴの初期位置
    private static readonly Vector3 dolphinStartPos = new Vector3(-40f,130f,0f);
    // タツノオトシゴの移動最終位置
    private static readonly Vector3 dolphinEndPos = new Vector3(-200f,-60f,0f);
    // ガチャカブセルの最終位置
    private static readonly Vector3 giftEndPos = new Vector3(0f,-85f,0f);
    // タツノオトシゴからのカプセルの相対位置
    private static readonly Vector3 giftOffset = new Vector3(180f,224f,0f);

    // タツノオトシゴの移動最初のサイズ
    private static readonly Vector2 dolphinFirstSize = new Vector2(240f,180f);
    // タツノオトシゴの移動最終のサイズ
    private static readonly Vector2 dolphinSecondSize = new Vector2(480f,360f);
    // カプセル最終位置のサイズ
    private static readonly Vector2 giftOnSize = new Vector2(280f,280f);
    // カプセル最終位置のサイズ
    private static readonly Vector2 giftOffSize = new Vector2(700f,700f);

    // Use this for initialization
    void Start()
    {
        try
        {
            // アニメーションイメージの用意
            GameObject gmGachaAnimation = GameObject.Find("GachaAnimation");
            if (null == gmGachaAnimation)
            {
                Debug.LogError("GachaAnimationオブジェクトが見つかりません");
            }

            cvGachaAnimation = gmGachaAnimation.GetComponent<Canvas>();
            if (null == cvGachaAnimation)
            {
                Debug.LogError("GachaAnimationにCanvasが付いていません");
            }

            // イルカアニメーションの用意

            GameObject gmDolphin = GameObject.Find("GachaAnimation/AnimationObject/Dolphin");
            trDolphin = gmDolphin.GetComponent<RectTransform>();
            if (null == trDolphin)
            {
                Debug.LogError("イルカの画像のオブジェクトが見つかりません");
            }
            imDolphin = trDolphin.GetComponent<Image>();
            if (null == imDolphin)
            {
                Debug.LogError("イルカの画像が見つかりません");
            }

            // ガチャカプセルアニメーションの用意

            GameObject gmGift = GameObject.Find("GachaAnimation/AnimationObject/Gift");
            trGift = gmGift.GetComponent<RectTransform>();
            if (null == trGift)
            {
                Debug.LogError("アイテムの入っているカプセルの画像のオブジェクトが見つかりません");
            }
            imGift = trGift.GetComponent<Image>();
            if (null == imGift)
            {
                Debug.LogError("アイテムの入っているカプセルの画像が見つかりません");
            }

            // サウンドイメージの用意
            GameObject gmSE = GameObject.Find("SEFish");
            scSEManager = gmSE.GetComponent<SEManager>();
            if (null == scSEManager)
            {
                Debug.LogError("SEManagerが見つかりません");
            }

            // Alpha 0 keeps both images invisible until DoLoginGachaAnimation sets alpha to 1.
            imDolphin.color = new Color(1f,1f,1f,0f);
            imGift.color = new Color(1f,1f,1f,0f);

            cvGachaAnimation.sortingOrder = -1;
        }
        catch
        {
            // A failed lookup lands here, so the later fields stay unset and the alpha and
            // sort-order steps are skipped.
            Debug.LogError("ガチャアニメの初期処理中にエラー発生");
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	}

    /// <summary>
    /// ガチャアニメーションを再生する
    /// </summary>
    /// <param name="gachaId">ガチャの種別</param>
    /// <returns></returns>
    public IEnumerator StartGachaAnimation(ConstDBValue.GACHA_NAME gachaId)
    {
        yield return StartCoroutine(AnimationManage(gachaId));
    }

    /// <summary>
    /// 指定されたガチャ種別によってアニメーションを再生する処理を分割する
    /// </summary>
    /// <param name="gachaId">ガチャの種別</param>
    /// <returns></returns>
    private IEnumerator AnimationManage(ConstDBValue.GACHA_NAME gachaId)
    {
        cvGachaAnimation.sortingOrder = 1000;
        // All four named kinds play DoLoginGachaAnimation. NO_SELECT_GACHA and unknown values only
        // log, so the canvas goes up and back down in the same frame.
        switch(gachaId)
        {
            case ConstDBValue.GACHA_NAME.NO_SELECT_GACHA:
                Debug.LogWarning("未設定なので演出を行いません");
                break;
            case ConstDBValue.GACHA_NAME.LOGIN_GACHA_CP:
                // ログインガチャ
                yield return StartCoroutine(DoLoginGachaAnimation());
                break;
            case ConstDBValue.GACHA_NAME.NOMAL_GACHA_CP:
                yield return StartCoroutine(DoLoginGachaAnimation());
                break;
            case ConstDBValue.GACHA_NAME.SPECIAL1_GACHA:
                yield return StartCoroutine(DoLoginGachaAnimation());
                break;
            case ConstDBValue.GACHA_NAME.SPECIAL10_GACHA:
                yield return StartCoroutine(DoLoginGachaAnimation());
                break;
            default:
                Debug.LogError("定義されていないガチャ種別です.処理を中止します.");
                break;
        }
        cvGachaAnimation.sortingOrder = -1;
    }

    /// <summary>
    /// ログインガチャのアニメーションを再生する
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoLoginGachaAnimation()
    {
        // 経過時間
        float time = 0f;
        // 移動時間
        float Limit1 = 2f;

        // 移動時間
        float Limit2 = 2f;

        // アイテム出現時間
        float Limit3 = 1f;

        // The whole run takes about 0.5 + 2 + 2 + 0.5 + 1 + 1.5 = 7.5 seconds plus frame overrun.
        // Resetting alpha, position, rotation and size here lets the effect replay from the same
        // state after an earlier run.
        imDolphin.color = new Color(1f,1f,1f,1f);
        trDolphin.localPosition = dolphinStartPos;
        // The identity rotation is passed as the starting rotation here.
        trDolphin.localRotation = Quaternion.identity;
        trDolphin.sizeDelta = dolphinFirstSize;

        time = 0f;

        yield return new WaitForSeconds(0.5f);

        scSEManager.PlaySE(AudioDefine.SE_KIND.GACHA_DRUMROLL);

        // 初めのドルフィン移動
        while (time < Limit1)
        {
            // Only x moves, 800 units left over Limit1: from -40 at t=0 to -440 halfway,
            // approaching -840. Time is added after the yield, so the first frame uses 0. The loop
            // ends once time reaches 2 without snapping to -840.
            float x = Mathf.Lerp(dolphinStartPos.x,dolphinStartPos.x - 800f,time / Limit1);
            float y = dolphinStartPos.y;

            trDolphin.localPosition = new Vector3(x,y,0f);

            yield return null;
            time += Time.deltaTime;
        }

        // 見出すドルフィン
        trDolphin.localPosition = new Vector3(trDolphin.localPosition.x,dolphinEndPos.y,0f);
        trDolphin.localRotation = new Quaternion(0f,180f,0f,0f);
        // The image doubles from 240x180 to 480x360 for the second pass, after y has dropped to
        // -60 in one frame.
        trDolphin.sizeDelta = dolphinSecondSize;
        imGift.color = new Color(1f,1f,1f,1f);
        // The capsule appears at a fixed (180,224) offset from the image and is re-placed there
        // every frame of the second phase.
        trGift.localPosition = trDolphin.localPosition + giftOffset;
        trGift.sizeDelta = giftOnSize;

        time = 0f;

        float startX = trDolphin.localPosition.x;
        float startY = trDolphin.localPosition.y;

        // 2回目のドルフィン移動
        while (time < Limit2)
        {
            // x goes from where phase one stopped (near -840) to -200, about 640 units right in 2
            // seconds, while y stays at -60.
            float x = Mathf.Lerp(startX,dolphinEndPos.x,time / Limit2);
            float y = startY;

            trDolphin.localPosition = new Vector3(x,y,0f);

            trGift.localPosition = trDolphin.localPosition + giftOffset;

            yield return null;
            time += Time.deltaTime;
        }

        yield return new WaitForSeconds(0.5f);

        time = 0f;
        // ギフトの出現
        while (time < Limit3)
        {
            float t = time / Limit3;
            // Blends three points with weights (1-t)^2, (1-t)t and t^2. The start point (-20,164)
            // is the capsule's offset from the image's end position, the middle term uses (34,612)
            // and the end is (0,-85). At t=0.5, x = 0.25*-20 + 0.25*34 + 0.25*0 = 3.5 and y =
            // 0.25*164 + 0.25*612 + 0.25*-85 = 172.75.
            float x = Mathf.Pow((1 - t),2) * (dolphinEndPos.x + giftOffset.x) + (1 - t) * t * (dolphinEndPos.x + giftOffset.x * 1.3f) + Mathf.Pow(t,2) * (giftEndPos.x);
            float y = Mathf.Pow((1 - t),2) * (dolphinEndPos.y + giftOffset.y) + (1 - t) * t * (dolphinEndPos.y + giftOffset.y * 3.0f) + Mathf.Pow(t,2) * (giftEndPos.y);
            trGift.localPosition = new Vector3(x,y,0f);

            // The capsule grows from 280 to 700 on each side over Limit3, for example 490 at
            // t=0.5.
            float xSize = Mathf.Lerp(giftOnSize.x,giftOffSize.x,time / Limit3);
            float ySize = Mathf.Lerp(giftOnSize.y,giftOffSize.y,time / Limit3);

            trGift.sizeDelta = new Vector2(xSize,ySize);

            yield return null;
            time += Time.deltaTime;
        }

        yield return new WaitForSeconds(1.5f);

        scSEManager.PlaySE(AudioDefine.SE_KIND.GACHA_DRUMROLLFINISH);

        // Zero size hides the capsule while its alpha stays 1. The dolphin image stays visible
        // where phase two left it.
        trGift.sizeDelta = Vector2.zero;
    }

    /// <summary>
    /// 通常ガチャのアニメーションを再生する
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoNormalGachaAnimation()
    {
        yield return null;
    }

    /// <summary>
    /// 特別ガチャ１回のアニメーションを再生する
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoSpecial1GachaAnimation()
    {
        yield return null;
    }

    /// <summary>
    /// 特別ガチャ１０回のアニメーションを再生する
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoSpecial10GachaAnimation()
    {
        yield return null;
    }
}
