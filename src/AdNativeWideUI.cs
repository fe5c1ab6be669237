using UnityEngine;
using UnityEngine.UI;

/**
 * i-mobile SDK for Unity
 * 全面広告 任意サイズUI カスタマイズ対応 サンプル
 *
 * 本サンプルは「ネイティブ広告」の任意サイズ出力のサンプルです。
 * 配置するUIは非透過であり端末のフルサイズの画面で表示されます。
 * 無制限にサイズ変更が可能です。
 * またUIのカスタマイズが可能です。
 * 下記、素材のサイズ情報もご参照ください。
 * ※事前に管理画面より広告枠を作成してください。
 *
 * ネイティブ広告 : 以下の素材のサイズを確保してください。
 *  iconImage : 80x80
 *  titleText : 50文字まで
 *  descriptionText : 90文字まで
 *  bannerImage : 1200x627
 *  actionText : 10文字まで
 *  prText : 「広告」表記 10文字まで
 *  promotionName 広告主名 号文字まで
 *  promotionUrl 広告リンク
 *  特に画像リソースはファイルサイズがなるべく「100kb」以下になるようにしてください。
 *  ネイティブ広告 : クリック計測、ビュー計測について
 *   クリック計測、ビュー計測については、スクリプトを記載する必要があります。
 *   本サンプルに記載がありますのでご参照ください。
 */
public class AdNativeWideUI : MonoBehaviour {

    // inlineの値情報は管理画面より確認可能です。
    private const string IMOBILE_BANNER_PID = "YOUR_PUBLISHER_ID";
    private const string IMOBILE_BANNER_MID = "YOUR_MEDIA_ID";
    private const string IMOBILE_BANNER_SID = "YOUR_SPOT_ID";

    /// <summary>
    /// GUIAdTitle needs a Text and GUIAdImage an Image. GUIAdImage also becomes the click target
    /// handed to setClickListener.
    /// </summary>
    public Transform GUIAdTitle;
    public Transform GUIAdImage;

    // Use this for initialization
    void Start() {
        // このスクリプトを添付したオブジェクトの名前を指定
        IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);

        // inline登録
        IMobileSdkAdsUnityPlugin.registerInline(IMOBILE_BANNER_PID, IMOBILE_BANNER_MID, IMOBILE_BANNER_SID);

        // 広告取得開始
        IMobileSdkAdsUnityPlugin.start(IMOBILE_BANNER_SID);

        // ネイティブ広告情報受取
        System.Action<IMobileNativeAdObject[]> callback = (adArray) => {
            // 1件取得
            IMobileNativeAdObject ad = adArray[0];

            // タイトルを設定
            GUIAdTitle.gameObject.GetComponent<Text>().text = "[PR]" + ad.AdTitle;

            // 画像データを受取
            Texture2D tex = ad.AdImage;
            // UnityengineのSpriteを作成
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            // セット
            GUIAdImage.gameObject.GetComponent<Image>().sprite = sprite;

            // クリック通知および表示への送信を自動化
            //クリック通知
            ad.setClickListener(GUIAdImage.gameObject);
            //表示への送信
            GameObject gameObject = GameObject.Find("httpManager");
            // A view is counted every time the native ad callback runs. Without an httpManager in
            // the scene, nothing is counted.
            if (gameObject != null) {
                gameObject.GetComponent<updateUserData>().updateAdNativeShowCount();
            }
        };

        // 広告情報取得
        IMobileSdkAdsUnityPlugin.getNativeAdData(IMOBILE_BANNER_SID, callback, false);
    }

    // 広告クリック通知
    void imobileSdkAdsSpotDidClick(string spotId) {
        // The SDK calls this by method name on the object registered with addObserver. Clicks from
        // other spots are ignored.
        if (spotId == IMOBILE_BANNER_SID) {
            // クリック判定通知
            GameObject gameObject = GameObject.Find("httpManager");
            if (gameObject != null) {
                gameObject.GetComponent<updateUserData>().updateAdNativeClick();
            }
        }
    }
}
