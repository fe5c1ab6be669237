/*
 * Forwards a UI button press to the object named Main Camera by sending one of three message names
 * chosen by the inspector-set buttonKind; the target is looked up once in Start.
 */
using UnityEngine;

public class NetworkSampleButton
    : MonoBehaviour
{
    private GameObject
        targetObject;

    [EnumLabel("ボタンの種類")]
    public NETWORK_SAMPLE_BUTTON_KIND
        buttonKind = NETWORK_SAMPLE_BUTTON_KIND.START_CONNECT;

    private void Start()
    {
        this.targetObject = GameObject.Find("Main Camera");
    }

    /// <summary>
    /// ボタンを押した時の処理
    /// </summary>
    public void OnCLickButton()
    {
        // SendMessage calls the named method on every script of the target; a buttonKind value
        // outside the three members sends nothing.
        switch (this.buttonKind)
        {
            case NETWORK_SAMPLE_BUTTON_KIND.START_CONNECT:
                this.targetObject.SendMessage("OnClickConnectButton");
                break;
            case NETWORK_SAMPLE_BUTTON_KIND.LEFT:
                this.targetObject.SendMessage("OnClickLeft");
                break;
            case NETWORK_SAMPLE_BUTTON_KIND.RIGHT:
                this.targetObject.SendMessage("OnClickRight");
                break;
        }
    }

    /// <summary>
    /// ボタンの種類
    /// </summary>
    public enum NETWORK_SAMPLE_BUTTON_KIND
    {
        [EnumLabel("通信開始ボタン")]
        START_CONNECT = 10,
        [EnumLabel("左ボタン")]
        LEFT
            = 20,
        [EnumLabel("右ボタン")]
        RIGHT
            = 30
    }

}
