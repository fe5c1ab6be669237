/*
 * Detail button on a picture-book row. Start sets Main Camera as the message target, and SetId,
 * reached by SendMessage from PictureSet, stores the fish id. OnClickButton ignores taps while the
 * network blackboard blocks them; otherwise it runs GetSpriteFish. That loads the detail sprite if
 * its slot is null, shows the title error popup if the load fails, then sends TapDetailed with the
 * id and plays the OK sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupPictureBookButton : BaseScene
{

	//引数として渡されることがあるオブジェクトを前もって探しておく場合に使用する
	private GameObject targetObject;
	private int fishId;

	//ボタンの種類
	public enum POPUP_SAMPLE_BUTTON_KIND
	{
		[EnumLabelAttribute("detailed")]DETAILED = 10,		// 10 : 詳細 
	}

	[EnumLabelAttribute("ボタンの種類")]
	public POPUP_SAMPLE_BUTTON_KIND buttonKind = POPUP_SAMPLE_BUTTON_KIND.DETAILED;

	//Unity Functions

    protected override void Start()
    {
		base.Start();

        //ポップアップを生成する際に引数にオブジェクトを設定するパターン用
		targetObject = GameObject.Find("Main Camera");
	}

    //--< Public Functions >--//

    //このボタンを押した際に各ポップアップを作成する
    public void OnClickButton()
    {
        //ブラックボードを取得していたら
        try
        {
            if (null != scNetworkBlackBoard && true == scNetworkBlackBoard.cantTapButton)
            {
                Debug.LogWarning("ボタン押下不可");
                return;
            }
            StartCoroutine(GetSpriteFish());
        }
        catch
        {
            Debug.LogError("詳細ボタンが押された際の処理にエラーが発生しました");
        }
    }

    private IEnumerator GetSpriteFish()
    {
        if (null == scSpriteBlackBoard.fish_sprite_detail[fishId])
        {
            // The flag is set to true before the load coroutine and checked after it finishes; if
            // it is false then, the error popup ends the flow.
            sccessLoad = true;
            yield return StartCoroutine(LoadSpriteFish(fishId));
            if (!sccessLoad)
            {
                DispLoadErrorGoTitlePopup();
                yield break;
            }
        }

        try
        {
            switch (buttonKind)
            {
                case POPUP_SAMPLE_BUTTON_KIND.DETAILED:
                    targetObject.SendMessage("TapDetailed", fishId);
                    //サウンド 決定時
                    scSEManager.PlaySE(AudioDefine.SE_KIND.BUTTON_OK);
                    break;
            }
        }
        catch
        {
            Debug.LogError("ポップアップ作成時にエラーが発生しました");
        }
    }

    private void SetId(int Id)
    {
        fishId = Id;
    }
}
