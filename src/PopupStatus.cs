using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ポップアップの状態を格納したクラス
/// </summary>

public class PopupStatus {
    /// <summary>
    /// どのポップアップを表示するか
    /// </summary>
    public PopupDefine.POPUP_SIZE popupSize;

    /// <summary>
    /// ボタンはどんなものがあるか
    /// </summary>
    public List<PopupDefine.POPUP_BUTTON> popupButton;

    /// <summary>
    /// 表示するテキスト内容は中央寄せにするか
    /// </summary>
    public bool displayTextAligmentCenter;

    /// <summary>
    /// ポップアップ内に表示するテキスト内容
    /// </summary>
    public string displayText;

    /// <summary>
    /// 返却先のオブジェクト
    /// </summary>
    public GameObject returnObject;

    /// <summary>
    /// 送信するメッセージ
    /// </summary>
    public string sendMessageText;
}
