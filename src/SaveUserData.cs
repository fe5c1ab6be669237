/*
 * Writes user data from the UserDataTable on the UserData object back to the JSON text files the
 * loader reads, with one public method per list. Each save method looks up the object and its
 * component again by name and stops with a logged error if either is missing. It then serializes
 * the table's current list with JsonMapper and overwrites the whole file. SavingUserData does this
 * lookup and then saves only the character list; the other lists are saved through their own
 * methods. All failures are caught and logged, so callers get no success signal.
 */
using UnityEngine;
using System.IO;
using System.Text;
using LitJson;

/// <summary>
/// SaveUserData : ユーザデータの保存を行う
/// </summary>
public class SaveUserData : MonoBehaviour
{
    //------ 宣言 ------
    private UserDataTable scUserDataTable = null;		// ユーザーデータ管理テーブルスクリプト
	//------ 宣言 ------



    //------ 関数 ------
    /// <summary>
    /// ユーザデータをセーブする実処理
    /// </summary>
    public void SavingUserData()
    {
        try
        {
            // UserDataオブジェクトが存在しなかったらセーブしない
            GameObject gmUserData = GameObject.Find("UserData");
            if (null == gmUserData)
            {
                Debug.LogError("UserDataが見つからないため保存できません!");
                return;
            }

            // The field is overwritten on every call, so it always points at the table found by
            // the most recent save.
            scUserDataTable = gmUserData.GetComponent<UserDataTable>();
            // UserDataTableがアタッチされていなかったらセーブしない
            if (null == scUserDataTable)
            {
                Debug.LogError("UserDataTableがアタッチされていないため保存できません!");
                return;
            }

            // 各ユーザデータのセーブ実処理
            SaveDownloadCharacter();

        }
        catch
        {
            Debug.LogError("保存中にエラーが発生しました!");
        }
    }




    /// <summary>
    /// Must build the same paths as the loader's CreatePath, or the next load will not find the
    /// saved files. For example, DownloadItemList.txt gives
    /// &lt;persistentDataPath&gt;/UserData/DownloadItemList.txt.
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
    /// ユーザデータ(アイテム)のセーブ
    /// </summary>
    public void SaveItem()
    {
		Debug.Log ("SaveUserData_Item");
        string path = string.Empty;
        string jsonText = string.Empty;

        try
        {
            // UserDataオブジェクトが存在しなかったらセーブしない
            GameObject gmUserData = GameObject.Find("UserData");
            if (null == gmUserData)
            {
                Debug.LogError("UserDataが見つからないため保存できません!");
                return;
            }

            scUserDataTable = gmUserData.GetComponent<UserDataTable>();
            // UserDataTableがアタッチされていなかったらセーブしない
            if (null == scUserDataTable)
            {
                Debug.LogError("UserDataTableがアタッチされていないため保存できません!");
                return;
            }


            // Whatever the table holds is saved, including its default instance if nothing was
            // ever loaded. WriteAllText replaces the whole file, and a missing UserData folder
            // makes it throw into the catch below.
            DownloadItemList downloadItemList = scUserDataTable.getDownloadItemList();


            // ダウンロードアイテムを保存するパス
            path = CreatePath("DownloadItemList.txt");


            // ダウンロードアイテムテーブルをJSON形式にする
            jsonText = JsonMapper.ToJson(downloadItemList);

            // ファイルに保存する
            File.WriteAllText(path, jsonText, Encoding.UTF8);
        }
        catch
        {
			Debug.Log("UD(ダウンロードアイテム)の保存に失敗しました!");
        }

    }


    /// <summary>
    /// ユーザデータ(ダウンロードキャラ)のセーブ
    /// </summary>
    public void SaveDownloadCharacter()
    {
        try
        {
            Debug.Log("ダウンロードしたキャラクターの情報を保存します");

            string path = string.Empty;
            string jsonText = string.Empty;

            // UserDataオブジェクトが存在しなかったらセーブしない
            GameObject gmUserData = GameObject.Find("UserData");
            if (null == gmUserData)
            {
                Debug.LogError("UserDataが見つからないため保存できません!");
                return;
            }

            scUserDataTable = gmUserData.GetComponent<UserDataTable>();
            // UserDataTableがアタッチされていなかったらセーブしない
            if (null == scUserDataTable)
            {
                Debug.LogError("UserDataTableがアタッチされていないため保存できません!");
                return;
            }


            // Even an empty list serializes to non-empty JSON, so after one save the loader parses
            // this file instead of skipping it.
            DownloadCharacterList downloadCharacterList = scUserDataTable.getDownloadCharacterList();


            // ダウンロードキャラを保存するパス
            path = CreatePath("DownloadCharacterList.txt");


            // ダウンロードキャラテーブルをJSON形式にする
            jsonText = JsonMapper.ToJson(downloadCharacterList);
            Debug.Log(jsonText);


            // ファイルに保存する
            File.WriteAllText(path, jsonText, Encoding.UTF8);
        }
        catch
        {
            Debug.LogError("UD(ダウンロードキャラ)の保存に失敗しました!");
        }

    }


    /// <summary>
    /// ユーザデータ(ダウンロード魚)のセーブ
    /// </summary>
    public void SaveDownloadFish()
    {
        try
        {
            Debug.Log("ダウンロードした魚の情報を保存します");

            string path = string.Empty;
            string jsonText = string.Empty;

            // UserDataオブジェクトが存在しなかったらセーブしない
            GameObject gmUserData = GameObject.Find("UserData");
            if (null == gmUserData)
            {
                Debug.LogError("UserDataが見つからないため保存できません!");
                return;
            }

            scUserDataTable = gmUserData.GetComponent<UserDataTable>();
            // UserDataTableがアタッチされていなかったらセーブしない
            if (null == scUserDataTable)
            {
                Debug.LogError("UserDataTableがアタッチされていないため保存できません!");
                return;
            }


            // Follows the same steps as the character save, using the fish list and
            // DownloadFishList.txt.
            DownloadFishList downloadFishList = scUserDataTable.getDownloadFishList();


            // ダウンロード魚を保存するパス
            path = CreatePath("DownloadFishList.txt");


            // ダウンロード魚テーブルをJSON形式にする
            jsonText = JsonMapper.ToJson(downloadFishList);
            Debug.Log(jsonText);


            // ファイルに保存する
            File.WriteAllText(path, jsonText, Encoding.UTF8);
        }
        catch
        {
            Debug.LogError("UD(ダウンロード魚)の保存に失敗しました!");
        }

    }




    /// <summary>
    /// ユーザデータ(ダウンロードマスタ)のセーブ
    /// </summary>
    public void SaveDownloadMaster()
    {
        try
        {
            Debug.Log("ダウンロードしたマスタの情報を保存します");

            string path = string.Empty;
            string jsonText = string.Empty;

            // UserDataオブジェクトが存在しなかったらセーブしない
            GameObject gmUserData = GameObject.Find("UserData");
            if (null == gmUserData)
            {
                Debug.LogError("UserDataが見つからないため保存できません!");
                return;
            }

            scUserDataTable = gmUserData.GetComponent<UserDataTable>();
            // UserDataTableがアタッチされていなかったらセーブしない
            if (null == scUserDataTable)
            {
                Debug.LogError("UserDataTableがアタッチされていないため保存できません!");
                return;
            }
            

            // Follows the same steps as the character save, using the master list and
            // DownloadMasterList.txt.
            DownloadMasterList downloadMasterList = scUserDataTable.getDownloadMasterList();


            // ダウンロードマスタを保存するパス
            path = CreatePath("DownloadMasterList.txt");


            // ダウンロードマスタテーブルをJSON形式にする
            jsonText = JsonMapper.ToJson(downloadMasterList);
            Debug.Log(jsonText);


            // ファイルに保存する
            File.WriteAllText(path, jsonText, Encoding.UTF8);
        }
        catch
        {
            Debug.LogError("UD(ダウンロードマスタ)の保存に失敗しました!");
        }

    }







    /// <summary>
    /// ユーザデータダウンロード情報 比較処理
    /// </summary>
    /// <param name="recordA">比較レコードA</param>
    /// <param name="recordB">比較レコードB</param>
    public int CompareItem(DownloadData recordA, DownloadData recordB)
    {
        return 1;
    }
    //------ 関数 ------
}
