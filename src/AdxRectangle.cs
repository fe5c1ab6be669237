/*
 * Reserves space in the UI layout for a 300x250 medium rectangle banner and then places an AdMob
 * banner over that spot. Start scales the ad size into canvas units and writes it to the image's
 * LayoutElement. One frame later it reads where the image ended up, converts that position into
 * the units the banner API takes, and creates and loads the BannerView there, except in the
 * editor. OnEnable, OnDisable and SetVisibility show or hide the banner only once it exists. Every
 * step writes a diagnostic line to sizeText through addText.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/**
 * 正方形バナー
 */
public class AdxRectangle : MonoBehaviour
{
    private const string ADUNITID = "YOUR_AD_UNIT_ID";
    public Text sizeText;
    public Image adImageView;
    public Canvas canvas;
    /// <summary>
    /// Never assigned or read in this class.
    /// </summary>
    int adId;

    const int AdWidth = 300;
    const int AdHeight = 250;

    private BannerView bannerView;

    // Use this for initialization
    void Start()
    {
        // CanvasScaler reference resolution divided by the real screen size. Multiplying a pixel
        // size by these ratios expresses it in reference-resolution units. For example, a 720
        // reference width on a 1440-pixel screen gives ws = 0.5.
        Vector2 s = canvas.GetComponent<CanvasScaler>().referenceResolution; 
        float ws = s.x / Screen.width;
        float hs = s.y / Screen.height;
       
        // Screen pixels per point on iOS, and 1 elsewhere.
        float scaleFactor = Application.platform == RuntimePlatform.IPhonePlayer ? MobileAds.Utils.GetDeviceScale() : 1.0f;
        addText("scaleFactor:" + scaleFactor);
        addText("scale x,y:" + ws + "," + hs);
        //描画サイズを計算
        int drawWidth = AdWidth;
        int drawHeight = AdHeight;

		// Android converts dp to pixels and then to canvas units. For example, at density 2.0 with
		// ws = 1, 300 becomes 600. Other platforms fall through with 300x250 unchanged.
		if(Application.platform == RuntimePlatform.Android) {
			drawWidth = (int)(DpiToPixel(drawWidth) * ws);
			drawHeight = (int)(DpiToPixel(drawHeight) * hs);
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			// On iPhone, sizes are multiplied by the device scale and the screen ratio. Devices
			// whose model string contains "iPad" keep 300x250 as is.
			if(!SystemInfo.deviceModel.Contains("iPad")){ // ipadの場合は等倍
				drawWidth = (int)(drawWidth * scaleFactor * ws);
				drawHeight = (int)(drawHeight * scaleFactor * hs);
			}
		}
        addText("描画領域 w,h:" + drawWidth + "," + drawHeight);
        //描画領域変更
        LayoutElement element = adImageView.GetComponent<LayoutElement>();
        element.preferredWidth = drawWidth;
        element.preferredHeight = drawHeight;

        
        // Deferred by one frame so the layout has a chance to apply the new preferred size before
        // the image's position is read.
        CallWaitForOneFrame(() => {
            addText("Screen w,h:" + Screen.width + "," + Screen.height);
            Vector3 worldPos = adImageView.transform.position;
            // Screen Y grows upward from the bottom, so subtracting from Screen.height measures
            // the position from the top edge, which is what the BannerView origin uses.
            addText("worldPos x,y:" + worldPos.x + "," + (Screen.height - worldPos.y));

            // Default for the editor and other platforms: raw pixels, truncated toward zero.
            int dpiX = (int)(worldPos.x);
            int dpiY = (int)((Screen.height - worldPos.y));
            if (Application.platform == RuntimePlatform.Android)
            {
                dpiX = pixelToDpi(worldPos.x);
                dpiY = pixelToDpi(Screen.height - worldPos.y);
            }else
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
					// On iPhone, pixels are divided by the device scale to get points. For
					// example, x = 600 at scale 3 gives 200.
					dpiX = (int)(worldPos.x / scaleFactor);
					dpiY = (int)((Screen.height - worldPos.y) / scaleFactor);
			}
            addText("DP x,y:" + dpiX + "," + dpiY);
			
            //サイズ変更
            adImageView.GetComponent<RectTransform>().sizeDelta = new Vector2(AdWidth, AdHeight);

            addText("sizeDelta x,y:" + adImageView.GetComponent<RectTransform>().sizeDelta.x + "," + adImageView.GetComponent<RectTransform>().sizeDelta.y);

            if (Application.isEditor) {
                adImageView.GetComponent<RectTransform>().sizeDelta = new Vector2(AdWidth, AdHeight);
            }else{
                // Create a medium rectangle banner at the computed position
                bannerView = new BannerView(ADUNITID, AdSize.MediumRectangle, dpiX, dpiY);
                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();
                // Load the banner with the request.
                bannerView.LoadAd(request);
            }

        });
       
    }

    private float getDensity() {
        // Fallback density for non-Android platforms, taking 160 dpi as the baseline. For example,
        // 320 dpi gives 2.0.
        float density = Screen.dpi / 160;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, the value is replaced by DisplayMetrics.density, read through JNI from
            // the current activity's default display.
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activityObject = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject displayMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
            activityObject.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", displayMetrics);
            density = displayMetrics.Get<float>("density");
        }
        return density;
    }

    /**
     * 有効になったときに呼ばれる
     */
    public void OnEnable()
    {
		// OnEnable runs before Start on first activation, so the banner is only shown on later
		// re-enables.
		if(!Application.isEditor && bannerView != null){
	        bannerView.Show(); 
		}
    }
    /**
     * 無効になったときに呼ばれる
     */
    public void OnDisable()
    {
		if(!Application.isEditor && bannerView != null){
	        bannerView.Hide();
		}
    }

	/**
	 * 表示非表示を切り替え
	 */
	public void SetVisibility(bool visibled){
		if(!Application.isEditor && bannerView != null){
	        if (visibled){ 
	            bannerView.Show();
			}else{
	            bannerView.Hide();
			}
		}
	}

    /**
     * Pixel -> dpに変換
     */
    private int pixelToDpi(float px)
    {
        float density = getDensity();
        addText("pixelToDpi density:" + density);
        // Adding 0.5 before the int cast rounds positive values to the nearest whole number. For
        // example, 541 px at density 3 gives 180.33, which becomes 180.
        int dpi = (int)((px / density) + 0.5f);
        return dpi;
    }

    /**
     * dp -> Pixelに変換
     */
    private int DpiToPixel(int dpi)
    {
        float density = getDensity();
        addText("DpiToPixel density:" + density);
        // Same rounding in the other direction. For example, 300 dp at density 2.625 gives 787.5 +
        // 0.5, which becomes 788.
        int dp = (int)((dpi*density) + 0.5f);
        return dp;
    }

	public void CallWaitForOneFrame(Action act) {  
          StartCoroutine(DoCallWaitForOneFrame(act));  
      }  
      
      private IEnumerator DoCallWaitForOneFrame(Action act) {  
          // Yielding 0 resumes the coroutine on the next frame, so act runs one frame after the
          // call.
          yield return 0;  
          act();  
      }

	public void addText(string text){
        // Appends with a newline, so the text keeps growing with every call.
        sizeText.text = sizeText.text + text + "\n";
	}

    // Update is called once per frame
    void Update()
    {

    }
}
