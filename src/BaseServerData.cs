/*
 * Base shape for server reply data: a result flag plus err_code and mente_end_time strings.
 */
using UnityEngine;
using EZ_JSON = MiniJSON.Json;
using LitJson;

using System.Security;
using System.Security.Cryptography;

/// <summary>
/// ベースサーバ情報を返却する時の基底クラス
/// </summary>
public class BaseServerData
{
    public bool result;
    public string err_code;
    public string mente_end_time;
}
