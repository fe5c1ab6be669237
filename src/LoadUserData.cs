/*
 * Reads the downloaded character, item, fish and master lists from JSON text files in the UserData
 * folder and gives each parsed object to the UserDataTable at Common/UserData, replacing what it
 * held. StartLoadUserData runs the four loaders in a fixed order. Each loader works on its own, so
 * a failure in one is logged and the rest still run, and nothing is returned to the caller. A
 * missing file is created empty and an empty file is skipped, so on a first run the table keeps
 * the instances it started with.
 */
using UnityEngine;
using System.IO;
using System.Text;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// ユーザデータの読み込みを行う
/// </summary>
public class LoadUserData : MonoBehaviour
{
    //------ 宣言 ------
    private UserDataTable scUserDataTable = null;		// ユーザデータ管理テーブル
    //------ 宣言 ------


    //------ Unity組込み関数 ------
    /// <summary>
    /// オブジェクトの取得
    /// </summary>
    void Start()
    {
        // Start only caches the table reference. Loading waits until StartLoadUserData is called.
        GetObjects();
    }
	//------ Unity組込み関数 ------



	//------ 関数 ------
    /// <summary>
    /// オブジェクトの取得
    /// </summary>
    private void GetObjects()
    {
        // If Find returns null this line throws. Neither Start nor StartLoadUserData catches that
        // exception.
        scUserDataTable = GameObject.Find("Common/UserData").GetComponent<UserDataTable>();
    }


    /// <summary>
    /// ユーザデータの読み込みを開始する
    /// </summary>
    public void StartLoadUserData()
    {
        // The table is fetched again so that loading works even if it is called before this
        // component's Start has run.
        GetObjects();
        
        //ダウンロードしたキャラデータの読み込み
        LoadDownloadCharacterData();

        //アイテムデータの読み込み
        LoadDownloadItemData();

        //魚データの読み込み
        LoadDownloadFishData();

        //マスタデータの読み込み
        LoadDownloadMasterData();
    }






    /// <summary>
    /// Builds the same paths as the savers, so the files SaveUserData writes are the ones read
    /// here. For example, DownloadFishList.txt gives
    /// &lt;persistentDataPath&gt;/UserData/DownloadFishList.txt.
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
        // Here a missing UDDownloadData.txt is created empty and the method reports false. A file
        // that exists is parsed and wrapped in a new UDDownloadDataTable.
        try
        {

            string path = string.Empty;
            string strFromJson = string.Empty;



            path = CreatePath("UDDownloadData.txt");                    // ダウンロードデータを読み込むパス

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");

                CreateNewFile(path);
                return false;
            }



            strFromJson = File.ReadAllText(path, Encoding.UTF8);
            // The empty text that CreateNewFile leaves yields no records. The load then ends in
            // the catch and returns false.
            DownloadData[] downloadDataArray = JsonMapper.ToObject<DownloadData[]>(strFromJson);
            
            // JSON形式で読み込みが終わったら
            // ローカル変数のテーブルを元に アクセスしやすいUD用テーブルを作成する
            UDDownloadDataTable tmpUDDownloadDataTable = new UDDownloadDataTable();
            tmpUDDownloadDataTable.recs = new List<DownloadData>();
            tmpUDDownloadDataTable.recs.AddRange(downloadDataArray);

            // 作成したアクセスしやすいUD用テーブルを ユーザデータ管理テーブルに代入する
            scUserDataTable.setUDDownloadDataTable(tmpUDDownloadDataTable);


            Debug.Log("UDDownloadData : " + scUserDataTable.getUDDownloadDataTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("UDDownloadDataの読み込み中にエラー発生!");
            return false;
        }

        return true;
    }



    /******************************************************************************
     * ダウンロードしたキャラデータの読み込み
     ******************************************************************************/
    private void LoadDownloadCharacterData()
    {
        try
        {
            string path = string.Empty;
            string strFromJson = string.Empty;

            path = CreatePath("DownloadCharacterList.txt");                    // ダウンロードしたキャラデータを読み込むパス

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");
                // CreateNewFile leaves a zero-length file, so the next run reaches the
                // empty-content check below instead of this branch. Either way the table keeps its
                // current list.
                CreateNewFile(path);
                return;
            }


            strFromJson = File.ReadAllText(path, Encoding.UTF8);

            //  ダウンロードしたてだと中身がないので明示的にキャンセルする
            if( string.IsNullOrEmpty( strFromJson))
            {
                Debug.LogWarning("ダウンロードしたキャラデータの中身がないため、読み込みを行いません!");
                return;
            }

            // The parsed object replaces the table's list outright; nothing is merged with what
            // was there before.
            DownloadCharacterList downloadCharacterList = JsonMapper.ToObject<DownloadCharacterList>(strFromJson);
            scUserDataTable.setDownloadCharacterList(downloadCharacterList);

            Debug.Log("DownloadCharacterList : " + scUserDataTable.getDownloadCharacterList().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("キャラデータ読み込み中にエラーが発生しました!");
        }
        
    }
    /******************************************************************************
     * ダウンロードしたアイテムデータの読み込み
     ******************************************************************************/
    private void LoadDownloadItemData()
    {
        try
        {
            string path = string.Empty;
            string strFromJson = string.Empty;

            path = CreatePath("DownloadItemList.txt");                    // ダウンロードしたアイテムデータを読み込むパス

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");
                CreateNewFile(path);
                return;
            }


            strFromJson = File.ReadAllText(path, Encoding.UTF8);

            //  ダウンロードしたてだと中身がないので明示的にキャンセルする
            if (string.IsNullOrEmpty(strFromJson))
            {
                Debug.LogWarning("ダウンロードしたキャラデータの中身がないため、読み込みを行いません!");
                return;
            }


            // Follows the same steps as the character loader. Only the file name, the list type
            // and the table setter differ.
            DownloadItemList downloadItemList = JsonMapper.ToObject<DownloadItemList>(strFromJson);
            scUserDataTable.setDownloadItemList(downloadItemList);

            Debug.Log("DownloadItemList : " + scUserDataTable.getDownloadItemList().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("アイテムデータ読み込み中にエラーが発生しました!");
        }
        
    }
    /******************************************************************************
     * ダウンロードした魚データの読み込み
     ******************************************************************************/
    private void LoadDownloadFishData()
    {
        try
        {
            string path = string.Empty;
            string strFromJson = string.Empty;

            path = CreatePath("DownloadFishList.txt");                    // ダウンロードした魚データを読み込むパス

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");
                CreateNewFile(path);
                return;
            }


            strFromJson = File.ReadAllText(path, Encoding.UTF8);

            //  ダウンロードしたてだと中身がないので明示的にキャンセルする
            if (string.IsNullOrEmpty(strFromJson))
            {
                Debug.LogWarning("ダウンロードした魚データの中身がないため、読み込みを行いません!");
                return;
            }


            // Follows the same steps as the character loader, using the fish file and the fish
            // setter.
            DownloadFishList downloadFishList = JsonMapper.ToObject<DownloadFishList>(strFromJson);
            scUserDataTable.setDownloadFishList(downloadFishList);

            Debug.Log("DownloadFishList : " + scUserDataTable.getDownloadFishList().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("魚データ読み込み中にエラーが発生しました!");
        }
        
    }
    /******************************************************************************
     * ダウンロードしたマスタデータの読み込み
     ******************************************************************************/
    private void LoadDownloadMasterData()
    {
        try
        {
            string path = string.Empty;
            string strFromJson = string.Empty;

            path = CreatePath("DownloadMasterList.txt");                    // ダウンロードしたマスタデータを読み込むパス

            // 検索したいファイルがあるかどうか
            if (!File.Exists(path))
            {
                Debug.LogWarning("データが存在しません!新しく作成します!");
                CreateNewFile(path);
                return;
            }


            strFromJson = File.ReadAllText(path, Encoding.UTF8);

            //  ダウンロードしたてだと中身がないので明示的にキャンセルする
            if (string.IsNullOrEmpty(strFromJson))
            {
                Debug.LogWarning("ダウンロードしたユーザデータの中身がないため、読み込みを行いません!");
                return;
            }


            // Follows the same steps as the character loader, using the master file and the master
            // setter.
            DownloadMasterList downloadMasterList = JsonMapper.ToObject<DownloadMasterList>(strFromJson);
            scUserDataTable.setDownloadMasterList(downloadMasterList);

            Debug.Log("DownloadMasterList : " + scUserDataTable.getDownloadMasterList().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("マスタデータ読み込み中にエラーが発生しました!");
        }
        
    }
    //------ 各データ読み込み関数ここまで


    /// <summary>
    /// データが無かった場合は新しくファイルを作成する
    /// </summary>
    /// <returns>作成した処理が成功したかどうか</returns>
    private bool CreateNewFile(string path)
    {
        // Creates the UserData folder when needed, then writes a zero-length file. That empty text
        // is what sends the loaders down their skip branch on the next run. Any exception is
        // logged and gives false.
        try
        {
            string dirPath = string.Empty;

            dirPath = Application.persistentDataPath + "/UserData/";

            // UserDataフォルダが無かったら
            if (!Directory.Exists(dirPath))
            {
                // UserDataフォルダを作成する
                Directory.CreateDirectory(dirPath);
            }

            string dataFromJson = string.Empty;

            // ファイルを作成する
            File.WriteAllText(path, dataFromJson, Encoding.UTF8);

            return true;
        }
        catch
        {
            Debug.LogError("新しいファイルを作成する際にエラーが発生しました!");
            return false;
        }

    }
    //------ 関数 ------
}
