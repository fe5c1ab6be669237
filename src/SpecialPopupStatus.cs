/*
 * Holds the data for one special popup: the Resources path of its prefab, its arguments, and the
 * object and message that receive its result.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特殊ポップアップを処理する際のステータス情報
/// </summary>
public class SpecialPopupStatus
{
    public string popupPath;                                    // ベースのポップアップのパス
    public List<object> argsList;                               // ポップアップで使用するための引数
    public GameObject returnObject = null;                      // ポップアップが戻す際のオブジェクト
    public string sendMessageText;                              // 返却先オブジェクトに送るメッセージを表す文字列
}
