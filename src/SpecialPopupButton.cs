/*
 * Handles a button inside a special popup. A tap sends the configured message name to the target
 * object with SendMessage, then plays the chosen sound effect.
 */
using UnityEngine;

/// <summary>
/// 特殊ポップアップ内で使用されるボタンの処理
/// </summary>
public class SpecialPopupButton : BaseButton
{
    //------ 宣言 ------
    public GameObject gmTargetObject = null;                       // メッセージを送るターゲットオブジェクト
    public string sendMessage;                                     // ボタンを押すと、targetObjectにsendMessageで指定したメッセージが送られる

    [EnumLabel("再生する効果音の種類")]
    public AudioDefine.SE_KIND seKind = AudioDefine.SE_KIND.BUTTON_OK;     // ボタンを押した際に再生する効果音
    //------ 宣言 ------


    //------ 関数 ------
    /// <summary>
    /// 初期化
    /// </summary>
    override protected void Start()
    {
        base.Start();

        // ターゲットが指定されていなかったら警告を出す
        if (null == gmTargetObject)
        {
            Debug.LogWarning(this.gameObject.name + "のターゲットオブジェクトが指定されていません!");
        }
    }
    
    /// <summary>
    /// ボタンをタップした際の処理
    /// </summary>
	public void TapButton()
    {
        try
        {
            if (null == gmTargetObject)
            {
                Debug.LogWarning("ターゲットが指定されていないため,実行できません!");
                return;
            }

            // When the inherited network blackboard exists and sets cantTapButton, the tap is
            // dropped: no message is sent and no sound plays.
            if(null != scNetworkBlackBoard)
            {
                if (scNetworkBlackBoard.cantTapButton)
                {
                    //タップ可能でなかったら無視する
                    Debug.LogWarning("ボタン押下無効");
                    return;
                }
            }

            // The sound plays only if SendMessage returns without an exception.
            gmTargetObject.SendMessage(sendMessage);

            //ボタンを押した際の効果音を再生する
            PlaySE(seKind);
        }
        catch
        {
            Debug.LogError("TapButtonでエラーが発生しました!");
        }
    }
    //------ 関数 ------
}
