/*
 * Loads the download-data list at game start from UDDownloadData.txt, under the persistent data
 * path, into the UserDataTable found at Common/UserData. Start must have run before LoadUserData
 * is called, because loadDownloadData uses the table reference that Start fetches. Without it the
 * table call throws, the catch handles it, and loading reports false. When the file is missing, a
 * file holding an empty JSON array is written instead, and the result says whether that write
 * worked.
 */
using UnityEngine;
using System.IO;
using System.Text;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// ゲーム起動時にユーザデータを初期化する
/// </summary>
public class InitUserData : MonoBehaviour
{
    //------ 宣言 ------
    private UserDataTable scUserDataTable = null;       // ユーザデータ管理テーブル
    //------ 宣言 ------


    //------ Unity組込み関数 ------
    void Start()
    {
        // Find returns null if the object is absent, and this line then throws. If the component
        // is absent, the field stays null.
        scUserDataTable = GameObject.Find("Common/UserData").GetComponent<UserDataTable>();
    }
    //------ Unity組込み関数 ------


    //------ 関数 ------
    /// <summary>
    /// 起動時に読み込むファイルのみ読み込む
    /// </summary>
    /// <returns>読み込む処理が成功したかどうか</returns>
    public bool LoadUserData()
    {
        //ダウンロードデータの読み込み
        if (!loadDownloadData())
        {
            Debug.LogError("loadDownloadDataでエラーが発生しました!");
            return false;
        }

        return true;
    }





    /// <summary>
    /// Joins the persistent data path, the UserData folder and the given name. For example,
    /// UDDownloadData.txt becomes &lt;persistentDataPath&gt;/UserData/UDDownloadData.txt.
    /// </summary>
    private string CreatePath(string udFileName)
    {
        string path = string.Empty;

        try
        {
            path = Application.persistentDataPath + "/UserData/" + udFileName;
            return path;
        }
        catch
        {
            Debug.LogError("パスの作成に失敗!");
            return string.Empty;
        }
    }




    /// <summary>
    /// ダウンロードデータ(UDキー)の読み込み
    /// </summary>
    /// <returns>読み込みに成功したかどうか</returns>
    private bool loadDownloadData()
    {
        try
        {
            string path = string.Empty;
            string strFromJson = string.Empty;

            Debug.Log("a");





            path = CreatePath("UDDownloadData.txt");                    // ダウンロードデータを読み込むパス

            Debug.Log("a");

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");

                // Returns whether the fresh file was created.
                return CreateNewDownloadData(path);
            }


            Debug.Log("a");

            strFromJson = File.ReadAllText(path, Encoding.UTF8);
            // The whole text is read as one JSON array of DownloadData records. Text that is not
            // such an array throws into the catch below, which returns false.
            DownloadData[] downloadDataArray = JsonMapper.ToObject<DownloadData[]>(strFromJson.DeleteBOM());

            Debug.Log("a");

            // JSON形式で読み込みが終わったら
            // ローカル変数のテーブルを元に アクセスしやすいUD用テーブルを作成する
            UDDownloadDataTable tmpUDDownloadDataTable = new UDDownloadDataTable();

            Debug.Log("a");

            tmpUDDownloadDataTable.recs = new List<DownloadData>();

            Debug.Log("a");

            // Records keep their file order in recs. An empty array gives a count of zero.
            tmpUDDownloadDataTable.recs.AddRange(downloadDataArray);

            Debug.Log("a");

            // 作成したアクセスしやすいUD用テーブルを ユーザデータ管理テーブルに代入する
            scUserDataTable.setUDDownloadDataTable(tmpUDDownloadDataTable);
            
            Debug.Log("a");

            Debug.Log("UDDownloadData : " + scUserDataTable.getUDDownloadDataTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("UDDownloadDataの読み込み中にエラー発生!");
            return false;
        }

        return true;
    }








    /// <summary>
    /// ダウンロードデータがなかったときにファイルを作成する
    /// </summary>
    /// <param name="path">パス</param>
    /// <returns>作成した処理が成功したかどうか</returns>
    private bool CreateNewDownloadData(string path)
    {
        // The file is written into the UserData folder without first creating that folder. Any
        // exception from the write, a missing folder included, is caught and reported as false.
        try
        {
            // An empty JSON array, which parses as zero records on the next start.
            // ファイルを作成する
            File.WriteAllText(path, "[]", Encoding.UTF8);

            return true;
        }
        catch
        {
            Debug.LogError("何か発生!");
            return false;
        }
    }
    //------ 関数 ------
}
