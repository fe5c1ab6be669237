/*
 * Places a fixed 300 by 250 ad at the screen position of adImageView. Start registers and starts
 * the ad spot on devices, converts the size for the platform and writes it to the view's
 * LayoutElement. It then waits one frame so layout has moved the view, reads the position, turns
 * it into top-origin coordinates and calls show. The id show returns is kept in adId for the
 * visibility methods, and each step is logged to sizeText through addText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/**
    i-mobile SDK for Unity
    レクタングル表示サンプル

    本サンプルは「レクタングル広告」サンプルです。

    管理画面にてアプリの登録および広告枠の登録が必要となります。
    広告枠の登録に、広告タイプ「レクタングル」を選択してください。
    IMOBILE_BANNER_PID : 管理画面で作成されるアプリのID
    IMOBILE_BANNER_MID : 管理画面で作成される広告枠のID
    IMOBILE_BANNER_SID : 管理画面で作成される広告枠のID
    各IDの控えを忘れないようにしてください。

    対応OS : Android 2.3 以上 
            iOS  6.1 以上

    ※端末上、広告表示しない場合についてのよくある質問を
      こちらのポータルサイトに掲示してありますのでご参照ください。
    http://sdk-ads-unity.rad-sys.net/2.1.0/#portal/app/faq
*/
public class AdRectangle : MonoBehaviour {

    // 管理画面のアプリ・広告枠ごとに発行されるID
    // ここの値は管理画面にてご確認してください
    private const string IMOBILE_BANNER_PID = "YOUR_PUBLISHER_ID";
    private const string IMOBILE_BANNER_MID = "YOUR_MEDIA_ID";
    private const string IMOBILE_BANNER_SID = "YOUR_SPOT_ID";

    public Text sizeText;

    public Image adImageView;
    public Canvas canvas;
    /// <summary>
    /// Id returned by show; it stays 0 until the delayed show runs and is never set in the editor.
    /// </summary>
    private int adId;

        //端末全体の論理的なディスプレイサイズ。
    //例：dpiはi-mobileSDKの描画領域を指定するのに使われる単位です。
    //dp -> pixcel、pixcelに変換してください。
    private const int AdWidth = 300;
    /// <summary>
    /// Ad size in dp, used to size the layout and, unconverted, as the RectTransform size after
    /// layout.
    /// </summary>
    private const int AdHeight = 250;

    // Use this for initialization
    void Start () {

        // プラットフォームを判定
        if (!Application.isEditor)
        {
            // inlineを登録
            IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID,IMOBILE_BANNER_MID, IMOBILE_BANNER_SID);
            // 広告取得開始
            IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID);
        }


        //Uinityのcanvasが使用しているスケール値
        Vector2 size = canvas.GetComponent<CanvasScaler>().referenceResolution;
        //1X1DPにつきUIの論理的なピクセル数
        float sdx = size.x / Screen.width;
        // Ratio of the CanvasScaler reference resolution to the real screen per axis; a 1080x1920
        // reference on a 720x1280 screen gives 1.5 for both.
        float sdy = size.y / Screen.height;

        // 倍率
        float scaleFactor = 1f;
        addText("scaleFactor:" + scaleFactor);
        addText("scale x,y:" + sdx + "," + sdy);

        // サイズの指定 [ 単位 dp ]
		int width = AdWidth;
        int height = AdHeight;

        // サイズの調整
        if (Application.platform == RuntimePlatform.Android)
        {
            // i-mobileのSDKはピクセル指定のものである。
            // dpをピクセルに変換する必要がある。
            width = (int)(DpiToPixel(width) * sdx);
            // On Android the dp size becomes device pixels and is then scaled by the canvas ratio;
            // with density 2 and sdx 1.5, a width of 300 becomes 600, then 900.
            height = (int)(DpiToPixel(height) * sdy);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS only the canvas ratio applies, as scaleFactor is 1; other platforms keep the
            // raw dp size.
            width = (int)((width * scaleFactor) * sdx);
            height = (int)((height * scaleFactor) * sdy);
        }

        addText("描画領域 w,h:" + width + "," + height);
        LayoutElement layoutElement = adImageView.GetComponent<LayoutElement>();
        layoutElement.preferredWidth = width;
        layoutElement.preferredHeight = height;
        // Position is read a frame later because layout applies the new preferred size and moves
        // the view only after this frame.
        CallWaitForOneFrame(() =>
        {
            // 表示Viewの位置
            addText("Screen w,h:" + Screen.width + "," + Screen.height);

            Vector3 adPos = adImageView.transform.position;

            // reference/viewportしている場合はpositionは -1 ~ 1 の間で求められる。
            // ここでは求まらないので、スクリーン全体に対して割合をかけて位置を求める。
            addText("worldPos x,y:" + adPos.x + "," + (Screen.height-adPos.y));
            int x = (int)(adPos.x);
            // Screen y grows upward from the bottom, so it is flipped to measure from the top; a
            // view at y 1000 on a 1280-high screen gives 280.
            int y = (int)(Screen.height - adPos.y);
    
            // dpに変換
            if (Application.platform == RuntimePlatform.Android)
            {
                // i-mobileのSDKはピクセル指定のものである。
                // dpをピクセルに変換する必要がある。
                x = pixelToDpi(adPos.x);
                // Android takes dp here, so both pixel values are divided by density; 280 px at
                // density 2 gives 140 dp.
                y = pixelToDpi(Screen.height - adPos.y);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                x =(int) (adPos.x / scaleFactor);
                y = (int)((Screen.height - adPos.y) / scaleFactor);
            }

            addText("DP x:" + x);
            addText("DP y:" + y);

            RectTransform log_rect = adImageView.GetComponent<RectTransform>();
            log_rect.sizeDelta = new Vector2(AdWidth, AdHeight);

            // エディタでは表示されないので終了
            if (Application.isEditor)
            {
                RectTransform sizeRect = this.adImageView.GetComponent<RectTransform>();
                sizeRect.sizeDelta = new Vector2(AdWidth, AdHeight);
                // The editor has no native ad, so it stops after sizing the placeholder and never
                // calls show.
                return;
            }

            // 広告を表示
            adId = IMobileSdkAdsUnityPlugin.show(IMOBILE_BANNER_SID,
                                                IMobileSdkAdsUnityPlugin.AdType.Banner,//レクタングルではなくレガシーのバナー。
                                                x,
												y);
        });
       
    }

    private float getDensity()
    {
        // Default density from the reported dpi against the 160 dpi baseline; on Android it is
        // replaced by the system DisplayMetrics value read through the Java bridge, while iOS
        // returns this default.
        float density = Screen.dpi / 160.0f;


        if (Application.platform == RuntimePlatform.Android)
        {
            // 端末全体の論理的なディスプレイサイズ
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject displayMertics = new AndroidJavaObject("android.util.DisplayMetrics");
            activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", displayMertics);
            density = displayMertics.Get<float>("density");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return density;
        }
        return density;
    }

    public void OnEnable()
    {
        if (!Application.isEditor)
        {
            // 広告表示
            IMobileSdkAdsUnityPlugin.setVisibility(adId, true);
        }
    }
    public void OnDisable()
    {
        if (!Application.isEditor)
        {
            // 広告非表示
            IMobileSdkAdsUnityPlugin.setVisibility(adId, false);
        }
    }
    public void SetVisibility(bool visibled)
    {
        if (!Application.isEditor)
        {
            // 広告の表示/非表示
            IMobileSdkAdsUnityPlugin.setVisibility(adId, visibled);
        }
    }

    private int pixelToDpi(float px)
    {
        float density = getDensity();
        addText("pixelToDpi density:" + density);
        // Adding 0.5 before the cast rounds positive values to the nearest dp; 281 px at density 2
        // gives 140.5, plus 0.5 truncates to 141.
        int dp = (int)(px / density + 0.5f);

        return dp;
    }

    private int DpiToPixel(int dpi)
    {
        float density = getDensity();
        addText("DpiToPixel density:" + density);
        // Same rounding to the nearest pixel; 300 dp at density 2.625 gives 787.5, plus 0.5
        // truncates to 788.
        int px = (int)(dpi * density + 0.5f);

        return px;
    }

    public void CallWaitForOneFrame(System.Action act)
    {
        StartCoroutine(DoCallWaitForOneFrame(act));
    }

    private IEnumerator DoCallWaitForOneFrame(System.Action act)
    {
        // Yielding null resumes on the next frame, when the action runs once; the coroutine stops
        // if this GameObject is destroyed or deactivated first.
        yield return null;
        act();
    }

    public void addText(string text)
    {
        sizeText.text += text + "\n";
    }

    void Update()
    {
    }
}
