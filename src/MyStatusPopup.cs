/*
 * Edits the player's self-introduction in a special popup. Start fills the input field with the
 * stored text, CheckInputField allows at most two line breaks, and TapOkBtn sends the text to the
 * server with the actionKind set in the inspector. The local copy is updated and the popup closed
 * only after a successful reply.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyStatusPopup : BaseScene {
    SpecialPopup scSpecialPopup;
    Text setIntroduce;
    string saveIntroduce;
    int Count;
    [EnumLabelAttribute("通信の種類")]
    public CommunicateDefine.ACTION_KIND actionKind;
    InputField saveInputField;

    protected override void Start()
    {
        base.Start();
        scSpecialPopup = this.gameObject.GetComponent<SpecialPopup>();
        setIntroduce = GameObject.Find("SetIntroduce").GetComponent<Text>();
        saveInputField = GameObject.Find("InputField").GetComponent<InputField>();
        saveInputField.text = scServerDataShareData.playerData.user_introduce;

    }
    /// <summary>
    /// The text sent is read from the SetIntroduce Text, not from the InputField.
    /// </summary>
    public void TapOkBtn()
    {
        try
        {
            SendIntroduce();
            scCommunicateIF.StartCommunicateServer(actionKind, this.gameObject);
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }
    }
    protected override void CommCallBack(bool commResult)
    {
        try
        {
            Debug.Log("通信が終了しました 結果 : " + commResult);

            if (false == commResult)
            {
                scNetworkBlackBoard.cantTapButton = false;
                Debug.Log("通信が失敗しました");
                return;
            }
            // The stored introduction changes only here, after success. A failed request leaves
            // both the text and the popup as they were.
            scServerDataShareData.playerData.user_introduce = setIntroduce.text;
            scSpecialPopup.SetCloseFlg(true);
            scNetworkBlackBoard.cantTapButton = false;
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.Log("CommCallBackでエラー");
        }
    }

    private void SendIntroduce()
    {
        SAddUserDataIntroduceArgs args = new SAddUserDataIntroduceArgs();
        args.user_id = scServerDataShareData.playerData.user_id;
        args.user_introduce = setIntroduce.text;
        scCommunicateIF.setSAddUserDataIntroduceDataArgs(args);

    }

    /// <summary>
    /// Counts line breaks as the length lost when they are removed. Example: a\nb\nc\nd is 7
    /// characters and 4 without breaks, so 3 breaks, and the edit is undone back to the last
    /// accepted text.
    /// </summary>
    public void CheckInputField()
    {
        string line = "\n";
        Count = saveInputField.text.Length - saveInputField.text.Replace(line, string.Empty).Length;
        if (Count > 2)
        {
            saveInputField.text = saveIntroduce;
        }
        else
        {
            saveIntroduce = saveInputField.text;
        }
    }
}
