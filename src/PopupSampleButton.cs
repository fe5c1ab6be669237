/*
 * Forwards a UI button press to the object named Main Camera by sending PushButton1 to
 * PushButton4, picked by the inspector-set buttonKind, the handler names PopupSampleScene defines.
 * The target is looked up once in Start, so it must exist when this component starts.
 */
using UnityEngine;

public class PopupSampleButton
    : MonoBehaviour
{
    private GameObject
        targetObject;

    [EnumLabel("ボタンの種類")]
    public POPUP_SAMPLE_BUTTON_KIND
        buttonKind = POPUP_SAMPLE_BUTTON_KIND.SHORTAGE_GOLD;

    private void Start()
    {
        this.targetObject = GameObject.Find("Main Camera");
    }

    /// <summary>
    /// ボタンを押した時の処理
    /// </summary>
    public void OnCLickButton()
    {
        // Unity stores the enum's numeric value, so changing the numbers below would remap buttons
        // already set in scenes; an unlisted value sends nothing.
        switch (this.buttonKind)
        {
            case POPUP_SAMPLE_BUTTON_KIND.SHORTAGE_GOLD:
                this.targetObject.SendMessage("PushButton1");
                break;
            case POPUP_SAMPLE_BUTTON_KIND.MAINTAINANCE:
                this.targetObject.SendMessage("PushButton2");
                break;
            case POPUP_SAMPLE_BUTTON_KIND.ITEM_SOLD:
                this.targetObject.SendMessage("PushButton3");
                break;
            case POPUP_SAMPLE_BUTTON_KIND.SETTING:
                this.targetObject.SendMessage("PushButton4");
                break;
        }
    }

    /// <summary>
    /// ボタンの種類
    /// </summary>
    public enum POPUP_SAMPLE_BUTTON_KIND
    {
        [EnumLabel("ゴールド不足")]
        SHORTAGE_GOLD = 10,
        [EnumLabel("メンテナンス")]
        MAINTAINANCE
            = 20,
        [EnumLabel("アイテム売却")]
        ITEM_SOLD
            = 30,
        [EnumLabel("設定")]
        SETTING
            = 40
    }

}
