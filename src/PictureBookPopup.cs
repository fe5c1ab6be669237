/*
 * Fills a picture-book detail popup for one fish. Start runs the base setup, finds the
 * SpecialPopup on this object and the text and image objects, then calls SetFishData. SetFishData
 * reads the popup status: index 0 is the name, 1 the attribute, 2 the score and 3 the fish id. A
 * fish with no fishing record or a count of zero or less is shown dark, with ??? for its name and
 * points. TapBackButton only raises the popup's close flag.
 */
using UnityEngine;
using UnityEngine.UI;


//ポップアップのサンプル
public class PictureBookPopup : BaseScene
{
    //各種オブジェクト
    private SpecialPopup scSpecialPopup;

    private Text nameText;
    private Text attributeText;
    private Text getpointText;
    private Image getImage;

    //Unity Functions

    protected override void Start()
    {
        try
        {
            //指定したシーンに基本必要となる自身のスクリプト以外のスクリプトをアタッチする
            base.Start();

            // A missing SpecialPopup is only logged here; SetFishData then throws on it, and its
            // own catch logs the failure.
            scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
            if (null == scSpecialPopup)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            }

            nameText = GameObject.Find("nameText").GetComponent<Text>();
            attributeText = GameObject.Find("attributeText").GetComponent<Text>();
            getpointText = GameObject.Find("getpointText").GetComponent<Text>();
            // The image is searched under this object's Board/Image, while the three texts are
            // found anywhere in the scene by name.
            getImage = gameObject.transform.Find("Board/Image").GetComponent<Image>();

            SetFishData();
        }
        catch
        {
            Debug.LogError("図鑑詳細画面でエラー発生");
        }
    }

    //Private Functions

    private void SetFishData()
    {
        try
        {
            bool notCaught = false;

            // The fish id also indexes the detail sprite array below, so it must lie inside that
            // array.
            int fishId = (int)scSpecialPopup.GetPopupStatus()[3];
            TblFishing fishing = scServerDataShareData.tblFishing.Find(key => key.fish_id == fishId);
            // Not caught: no fishing record, or a count of zero or less.
            if (null == fishing || 0 >= fishing.fish_count)
            {
                notCaught = true;
            }

            // With no detail sprite the Image component is destroyed, not left blank; for an
            // uncaught fish the 0.1 tint keeps only a dark silhouette.
            if (null != scSpriteBlackBoard.fish_sprite_detail[fishId])
            {
                getImage.sprite = scSpriteBlackBoard.fish_sprite_detail[fishId];
                if (notCaught)
                {
                    getImage.color = new Color(0.1f, 0.1f, 0.1f, 1f);
                }
            }
            else
            {
                Destroy(getImage);
            }

            if (null != scSpecialPopup.GetPopupStatus()[0] && !notCaught)
            {
                nameText.text = (string)scSpecialPopup.GetPopupStatus()[0];
            }
            else
            {
                nameText.text = "???";
            }
            // The attribute is shown even for uncaught fish; only a null value gives ???, and any
            // other value indexes ATTRIBUTION_NAME.
            if (null == scSpecialPopup.GetPopupStatus()[1])
            {
                attributeText.text = "???";
            }
            else
            {
                attributeText.text = ConstDBValue.ATTRIBUTION_NAME[(int)scSpecialPopup.GetPopupStatus()[1]];
            }
            if (null != scSpecialPopup.GetPopupStatus()[2] && !notCaught)
            {
                getpointText.text = ((int)scSpecialPopup.GetPopupStatus()[2]).ToString();
            }
            else
            {
                getpointText.text = "???";
            }
        }
        catch
        {
            Debug.LogError("魚のデータの取得に失敗しました");
        }
    }

//--< Public Functions >--//

    public void TapBackButton()
    {
        try
        {
            scSpecialPopup.SetCloseFlg(true);
        }
        catch
        {
            Debug.LogError("PictureBookPopup : ポップアップを閉じる際に問題発生");
        }
    }
}
