/*
 * Runs one server request whose kind is chosen in the inspector. The connect handler stores fixed
 * arguments on the base class's scCommunicateIF, then starts the request with this scene's
 * GameObject. When the request ends, CommCallBack logs the result flag and, for ADD_USER_DATA and
 * GET_USER_DATA, reads the response back from the same interface and logs its fields. Other kinds
 * store no arguments and log only the flag.
 */
using UnityEngine;

public class NetworkSampleScene : BaseScene
{
    [EnumLabel("通信の種類")]
    public CommunicateDefine.ACTION_KIND
        actionKind;

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 通信開始ボタンを押した時の処理
    /// </summary>
    public void OnClickConnectButton()
    {
        // Arguments are stored first because StartCommunicateServer is given only the action kind
        // and the target object, so anything the request uses must already be on the interface.
        this.CreateConnectData(this.actionKind);
        this.scCommunicateIF.StartCommunicateServer(this.actionKind, this.gameObject);
    }

    /// <summary>
    /// 通信終了時に呼ばれる物
    /// </summary>
    /// <param name="commResult">通信成功ならTrue</param>
    protected override void CommCallBack(bool commResult)
    {
        Debug.Log("通信が終了しました 結果 : " + commResult);

        try
        { 
            // Response fields are read even when commResult is false; a null reply then throws on
            // retData, and the catch turns that into one error log.
            switch (this.actionKind)
            {
                case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
                {
                    SAddUserData sAddUserData
                        = this.scCommunicateIF.getSAddUserData();
                    Debug.Log("登録したIDは : " + sAddUserData.retData.user_id);
                }
                    break;
                case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
                {
                    SGetUserData sGetUserData
                        = this.scCommunicateIF.getSGetUserData();
                    Debug.Log("ユーザID : " + sGetUserData.retData.user_info.user_id);
                    Debug.Log("ユーザ名 : " + sGetUserData.retData.user_info.user_name);
                    Debug.Log("    地域 : " + sGetUserData.retData.user_info.user_area);
                    Debug.Log("招待者ID : " + sGetUserData.retData.user_info.user_invitation_id);
                    Debug.Log("   レベル: " + sGetUserData.retData.user_info.user_level);
                    Debug.Log("     CP : " + sGetUserData.retData.user_info.user_possess_cp);
                    Debug.Log("   購入G : " + sGetUserData.retData.user_info.user_purchase_gold);
                    Debug.Log("   無料G : " + sGetUserData.retData.user_info.user_present_gold);
                }
                    break;
            }
        }
        catch
        {
            Debug.LogError("通信の結果受け取りに失敗!");
        }
    }



    /// <summary>
    /// 通信の初期化のサンプル
    /// </summary>
    /// <param name="actionKind"></param>
    private void CreateConnectData(CommunicateDefine.ACTION_KIND actionKind)
    {
        // Kinds without a case here set nothing on the interface before the request starts.
        switch (actionKind)
        {
            case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
            {
                SAddUserDataArgs sAddUserDataArgs
                    = new SAddUserDataArgs();
                sAddUserDataArgs.user_name = "実機テストさん";
                sAddUserDataArgs.user_area = 1;
                sAddUserDataArgs.user_invitation_id = "123456789";
                sAddUserDataArgs.user_chara_gender = 1;
                //  渡す値をセットする
                this.scCommunicateIF.setSAddUserDataArgs(sAddUserDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
            {
                SGetUserDataArgs sGetUserDataArgs
                    = new SGetUserDataArgs();
                sGetUserDataArgs.user_id = "948051731";
                //  渡す値をセットする
                this.scCommunicateIF.setSGetUserDataArgs(sGetUserDataArgs);
            }
                break;
        }
    }

}
