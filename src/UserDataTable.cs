/*
 * Holds the user data tables that the loaders fill and the savers write out. The four downloaded
 * lists start as new instances, so their getters return objects before any load. The download-data
 * table starts null until InitUserData sets it. Each setter stores the given reference as it is,
 * null included.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UDDownloadDataTable : UD ダウンロード情報テーブル
/// </summary>
public class UDDownloadDataTable
{
    // アクセスしやすいように別途用意する
    public List<DownloadData> recs;
}


/// <summary>
/// ユーザデータの管理テーブル
/// </summary>
public class UserDataTable : MonoBehaviour
{
    //------ 宣言 ------

    // 読み込んだ各種テーブルを別途用意する
    private UDDownloadDataTable udDownloadDataTable;
    /// <summary>
    /// This default instance stays in place when the loader finds the file missing or empty.
    /// </summary>
    private DownloadCharacterList udDownloadCharacterList = new DownloadCharacterList();
    private DownloadItemList udDownloadItemList = new DownloadItemList();
    private DownloadFishList udDownloadFishList = new DownloadFishList();
    private DownloadMasterList udDownloadMasterList = new DownloadMasterList();
    //------ 宣言 ------

    //------ アクセッサ ------
    public UDDownloadDataTable getUDDownloadDataTable()
    {
        return udDownloadDataTable;
    }

    public void setUDDownloadDataTable(UDDownloadDataTable value)
    {
        udDownloadDataTable = value;
    }

    public DownloadCharacterList getDownloadCharacterList()
    {
        return udDownloadCharacterList;
    }
    public void setDownloadCharacterList(DownloadCharacterList value)
    {
        udDownloadCharacterList = value;
    }

    public DownloadItemList getDownloadItemList()
    {
        return udDownloadItemList;
    }
    public void setDownloadItemList(DownloadItemList value)
    {
        udDownloadItemList = value;
    }


    public DownloadFishList getDownloadFishList()
    {
        return udDownloadFishList;
    }
    public void setDownloadFishList(DownloadFishList value)
    {
        udDownloadFishList = value;
    }

    public DownloadMasterList getDownloadMasterList()
    {
        return udDownloadMasterList;
    }
    public void setDownloadMasterList(DownloadMasterList value)
    {
        udDownloadMasterList = value;
    }
    //------ アクセッサ ------
}
