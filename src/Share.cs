/*
 * Builds the share text and an optional image path from senceManager.shareKind and the current
 * stage number, then hands them to SWorker.SocialWorker for Twitter, LINE or a system share
 * chooser. For Twitter it first reads the canTwitter flag from the canShare component on the
 * "canShare" object, and if direct posting is unavailable it opens a browser tweet intent that
 * carries only the text. The same shareKind value drives both messageCreate and createImage, so it
 * must be set before a share button is pressed. The class also opens store pages for other apps
 * and hides the poster object.
 */
using UnityEngine;
using SWorker;
using System;

public class Share : MonoBehaviour
{
    public string[] shareImage;

    /// <summary>
    /// Twitter投稿するボタン
    /// </summary>
    public void twitterButton()
    {
        string shareMessage, shareURL, shareImagePath;
        //文章生成
        shareMessage = messageCreate();
        shareURL = "http:// ~";
        // For shareKind 0 this is an empty string, so the Twitter post then goes out with no
        // image.
        shareImagePath = createImage();

        //GO取得
        GameObject CanShare = GameObject.Find("canShare");

        //取得したGOからスクリプトコンポーネント取得
        canShare canshare = CanShare.GetComponent<canShare>();

        //Twitterに直接投稿できるかどうかを判定
        if (canshare.canTwitter)
        {
            // The URL and image path go through the plugin, while the fallback branch below sends
            // only the message text.
            SWorker.SocialWorker.PostTwitter(shareMessage, shareURL, shareImagePath, null);
        }
        else
        {
            //投稿できなかったらブラウザからTwitterを開く
            Uri uri = new Uri("https://twitter.com/intent/tweet?" + "text=" + Uri.EscapeDataString(shareMessage));
            // EscapeDataString percent-encodes the Japanese text and the '#' so the whole message
            // stays inside the text query parameter.
            Application.OpenURL(uri.AbsoluteUri);
        }
    }

    /// <summary>
    /// Line投稿ボタン
    /// </summary>
    public void lineButton()
    {
        string shareMessage, shareImagePath;
        //文章と画像を取得
        shareMessage = messageCreate();
        // Passing true makes LINE get an image even for the shareKind 0 message.
        shareImagePath = createImage(true);
        SWorker.SocialWorker.PostLine(shareMessage, shareImagePath, null);
    }

    public void facebookButton()
    {
        string shareMessage;
        shareMessage = messageCreate();
        // Only the text is passed, with an empty image argument, so this share never attaches a
        // picture.
        SWorker.SocialWorker.CreateChooser(shareMessage, string.Empty, null);
    }

    /// <summary>
    /// 投稿時に投稿する文章を作成
    /// </summary>
    private string messageCreate()
    {
        //ステージ番号取得用
        GameObject FadeManager = GameObject.Find("FadeManager");
        // The lookup runs before the switch, so a missing FadeManager throws for every shareKind,
        // even though only case 1 reads the stage number.
        fadeScript fade = FadeManager.GetComponent<fadeScript>();

        //SpriteKind(shareKindを入れて管理)によって返す文書を変更
        switch (senceManager.shareKind)
        {
            //はなこ説明Spriteの時
            case 0:
                return "猫の「はなこ」として、じじいの隠しているえさを探し出そう！" + "【はらぺこ猫のえさ探し】"+ "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";

            //ステージクリアSpriteの時
            case 1:
                // Stage numbers 1 to 5 count as the tutorial, so any of them gets the same
                // tutorial-clear text.
                if (fade.stageNumber <= 5)
                {
                    return "チュートリアル クリア！" + "【はらぺこ猫のえさ探し】" + "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";
                }
                else
                {
                    // Later stages are renumbered from 1; for example, stageNumber 8 gives "ステージ3
                    // クリア！".
                    return "ステージ" + (fade.stageNumber - 5) + " クリア！" + "【はらぺこ猫のえさ探し】" + "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";
                }
            case 2:
                //ゲームオーバーSpriteの時       
                return "ゲームオーバー！諦めないで次へ行こう！" + "【はらぺこ猫のえさ探し】" + "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";
            
            case 3:
                return "全ステージクリア！おめでとう！" + "【はらぺこ猫のえさ探し】" + "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";
        }

        // Any shareKind outside 0 to 3 falls through to the game-over text.
        return "ゲームオーバー！諦めないで次へ行こう！" + "【はらぺこ猫のえさ探し】" + "http://www.sysator.co.jp/product.php?page=10 #はらぺこ猫";
    }

    /// <summary>
    /// Returns a full path under StreamingAssets, or an empty string when no image should be sent.
    /// </summary>
    private string createImage(bool line = false)
    {
        string imageName = string.Empty;

        //Line以外ではなこ説明Spriteなら画像無し
        if (senceManager.shareKind == 0 && line == false)
        {
            // An empty path tells the plugin calls that there is no image.
            return imageName;
        }

        // shareImage is indexed directly by shareKind, so it needs at least shareKind + 1 entries;
        // for example, shareKind 2 with shareImage[2] = "over" gives "over.png".
        imageName = shareImage[senceManager.shareKind] + ".png";

        //StreamingAssetsパスから画像探す
        return Application.streamingAssetsPath + "/" + imageName;
    }

    //宣伝ページのリンクを踏んだ時目的のアプリを開くメソッド
    public void openApp(int i = 0)
    {
        // Indices 0 to 2 each open one store page; any other value does nothing.
        switch (i)
        {
            case 0:
                Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.sysator.piyo.koro");
                break;
            case 1:
                Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.sysator.mamemame.android");
                break;
            case 2:
                Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.sysator.mijiken");
                break;
        }
    }

    public void posterDisable()
    {
        // The sound-effect controller on this object is switched back on before the object itself
        // is deactivated.
        this.GetComponent<SEcontroller>().enabled = true;
        this.gameObject.SetActive(false);
    }
}
