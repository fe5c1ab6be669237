/*
 * Loads the game's master data into the MasterTable component. LoadMaster runs as a coroutine: it
 * sets LitJson number conversions, finds the MasterTable on the scene object named Master, then
 * runs one loader per master in turn. Each loader calls CreatePath to build a path under the
 * persistent data folder, reads that file into the shared jsonText field, parses it as a JSON
 * array and stores the records in a new table object on MasterTable. Because each loader is
 * awaited before the next starts, a loader only ever sees its own file's text in jsonText.
 * succeededFlg is cleared when the Master object is missing or a file read throws, and callers
 * read it after the coroutine ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// マスタ情報を格納するクラス
/// </summary>
public class InitMaster : MonoBehaviour
{
    /// <summary>
    /// マスタのテーブルを保有
    /// </summary>
    MasterTable scMasterTable;

    /// <summary>
    /// jsonファイルを読み込ませる
    /// </summary>
    string jsonText;

    /// <summary>
    /// true : 正常 / false : エラー    
    /// </summary>
    public bool succeededFlg = true;

    /// <summary>
    /// streaming Assetのパス
    /// </summary>
    string streamingAssetPath = "";

    /// <summary>
    /// 永続パス
    /// </summary>
    string persistentDataPath = "";

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 各マスタ情報の読み込みを行う
    /// </summary>
    public IEnumerator LoadMaster()
    {
        // Reset on every run so a failure from an earlier call does not carry over. The LitJson
        // registrations below must be in place before any loader calls ToObject; the exporter lets
        // float values be written through the writer's double overload.
        succeededFlg = true;

        //---floatをdoubleとして出力する---
        JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));
        //---doubleをfloatとして読み込む---
        JsonMapper.RegisterImporter<double, float>(key => {
            // LitJson reads JSON numbers that have a fraction as double, so this conversion is
            // what lets float fields in the records be filled, e.g. 1.5 becomes 1.5f.
            return Convert.ToSingle(key);
        });

        //---intをlongとして読み込む---
        JsonMapper.RegisterImporter<int, long>(key => {
            // JSON integers are read as int; this widens them so long fields can be filled, e.g.
            // 42 becomes 42L.
            return Convert.ToInt64(key);
        });

        // GetObjects fills scMasterTable, which every loader writes into; without it no table can
        // be stored, so the run stops here before any file is read.
        if (!GetObjects())
        {
            Debug.LogError("MasterTableが見つかりません!!");
            succeededFlg = false;
            yield break;
        }

        // Each StartCoroutine below is awaited with yield return, so the loaders run strictly one
        // after another and never overwrite jsonText while another is parsing it.
        Debug.Log("------------各種マスタ読み込み結果------------");

        // アイテムマスタ
        yield return StartCoroutine(loadItem());

        //---------------------
        // キャラクターマスタ
        //---------------------
        yield return StartCoroutine(loadCharacter());

        // キャラクター経験値マスタ
        yield return StartCoroutine(loadCharaExp());

        // 釣れる魚マスタ
        yield return StartCoroutine(loadFish());

        // アイテム経験値マスタ
        yield return StartCoroutine(loadItemExp());

        // スキル経験値マスタ
        yield return StartCoroutine(loadSkillExp());

        // 大技マスタ
        yield return StartCoroutine(loadSpecial());

        // 素材アイテムマスタ
        yield return StartCoroutine(loadMaterial());



        // Only the missing Master object and file read errors clear the flag; an empty file or a
        // parse error inside a loader is logged there without changing it.
        if ( !succeededFlg )
        {
            Debug.LogError("いずれかのマスタの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// マスターの取得を行う
    /// </summary>
    bool GetObjects()
    {
        // Looks up the scene object by the exact name Master and then its MasterTable component,
        // returning false with a log if either is absent or the lookup throws.
        try
        {
            GameObject includeMaster = GameObject.Find("Master");
            if ( null == includeMaster )
            {
                Debug.LogError("Masterが見つかりません!");
                return false;
            }

            scMasterTable = includeMaster.GetComponent<MasterTable>();
            if ( null == scMasterTable )
            {
                Debug.Log("MasterTableが見つかりません!");
                return false;
            }
        }
        catch
        {
            Debug.LogError("エラー発生!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sets both path fields for the given file name and returns the persistent one, e.g.
    /// ItemData.txt gives Application.persistentDataPath + /Master/ItemData.txt. loadJsonWWW writes
    /// to the persistentDataPath field, so CreatePath must run first for the same file. Returns an
    /// empty string if building the path throws.
    /// </summary>
    string CreatePath(string mstFileName)
    {
        string tmpPath = "";

        try
        {
            persistentDataPath = Application.persistentDataPath + "/Master/" + mstFileName;
            streamingAssetPath = Application.streamingAssetsPath + "/Master/" + mstFileName;

            tmpPath = persistentDataPath;

            return tmpPath;
        }
        catch
        {
            Debug.LogError("パスの作成に失敗!");
            return "";
        }
    }

    /// <summary>
    /// Jsonテキストを読み込む
    /// </summary>
    IEnumerator loadJsonText(string path)
    {
        // The read is synchronous and the coroutine ends at once, so when the caller's yield
        // return resumes, jsonText already holds this file's text or an empty string.
        loadJsonIO(path);
        yield break;
    }

    void loadJsonIO(string path)
    {         
        try
        {
            // Reads the whole file as UTF-8; a missing file or folder throws and lands in the
            // catch below.
            jsonText = File.ReadAllText(path, Encoding.UTF8);
        }
        catch
        {
            Debug.LogError("laodJsonIOにてエラーが発生しました!");
            // Emptying jsonText makes the caller's empty check skip this master instead of parsing
            // the text left over from the previous file.
            succeededFlg = false;
            jsonText = "";
        }
    }

    /// <summary>
    /// コルーチンで普通にファイルを読み込む
    /// </summary>
    IEnumerator loadJsonWWW(string path)
    {
        // Fetches the path with WWW and waits for it to finish, then copies the bytes to
        // persistentDataPath and reads them back through loadJsonIO so jsonText is filled from the
        // local copy.
        WWW www = new WWW(path);

        yield return www;

        try
        {
            // A transfer error empties jsonText and ends without writing any file.
            if (www.error != null)
            {
                Debug.LogError("loadJsonWWWにてエラーが発生しました!\n" + www.error);
                jsonText = "";
                yield break;
            }

            // マスタファイルの中身が空ならば
            if ( string.IsNullOrEmpty(www.text) ) {
                Debug.LogWarning(path + "の中身が空、もしくはファイルが見つかりませんでした!");
                jsonText = "";
                yield break;
            }
            else
            {
                // The Master folder is created before writing because WriteAllBytes does not
                // create missing folders.
                if(!File.Exists(Application.persistentDataPath + "/Master/"))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/Master/");
                }

                // Writes to the field set by the last CreatePath call, which is the same
                // persistent path that loadJsonText reads.
                File.WriteAllBytes(persistentDataPath, www.bytes);

                loadJsonIO(persistentDataPath);
            }
        }
        catch
        {
            Debug.LogError("loadJsonWWWにてエラーが発生しました!");
            succeededFlg = false;
            yield break;
        }
    }

    // ---------------- データ取り出し部分 -------------------------

    /// <summary>
	/// アイテムマスタの読み出す
    /// </summary>
    IEnumerator loadItem()
    {
        // Every loader below follows this pattern: read the file, stop with a warning if the text
        // is empty, parse the JSON array into records, wrap them in a fresh table and hand it to
        // MasterTable. When the file is empty or parsing throws, the setter is not called, so
        // MasterTable keeps whatever table it already held, which is null before any successful
        // load.
        yield return StartCoroutine(loadJsonText(CreatePath("ItemData.txt")));

        try
        {
            if (string.IsNullOrEmpty(jsonText))
            {
                Debug.LogWarning("アイテムマスタの読み込み結果が空です!");
                yield break;
            }

            // The text must be a JSON array of objects; an empty array [] gives a table with 0
            // records and logs MstItem : 0件.
            MstItem[] recs = JsonMapper.ToObject<MstItem[]>(jsonText);
            MstItemTable mstItemTable = new MstItemTable();
            mstItemTable.recs = new System.Collections.Generic.List<MstItem>();
            mstItemTable.recs.AddRange(recs);
            // The whole table object is replaced rather than appended to, so a second LoadMaster
            // run does not duplicate records.
            scMasterTable.setMstItemTable(mstItemTable);

            // The count is read back through the getter, so the log shows what MasterTable now
            // holds.
            Debug.Log("MstItem : " + scMasterTable.getMstItemTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstItemの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// キャラクターマスタの読み込み
    /// </summary>
    IEnumerator loadCharacter()
    {
        // Same flow as loadItem, reading MstCharacter.txt into an MstCharacterTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstCharacter.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("キャラマスタの読み込み結果が空です!");
                yield break;
            }

            MstCharacter[] recs = JsonMapper.ToObject<MstCharacter[]>(this.jsonText);
            MstCharacterTable mstCharacterTable = new MstCharacterTable();
            mstCharacterTable.recs = new System.Collections.Generic.List<MstCharacter>();
            mstCharacterTable.recs.AddRange(recs);
            scMasterTable.setMstCharacterTable(mstCharacterTable);

            Debug.Log("MstCharacter : " + scMasterTable.getMstCharacterTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstCharacterの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// キャラクター経験値マスタの読み込み
    /// </summary>
    IEnumerator loadCharaExp()
    {
        // Same flow as loadItem, reading MstCharaExp.txt into an MstCharaExpTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstCharaExp.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("キャラ経験値マスタの読み込み結果が空です!");
                yield break;
            }

            MstCharaExp[] recs = JsonMapper.ToObject<MstCharaExp[]>(this.jsonText);
            MstCharaExpTable mstCharaExp = new MstCharaExpTable();
            mstCharaExp.recs = new System.Collections.Generic.List<MstCharaExp>();
            mstCharaExp.recs.AddRange(recs);
            scMasterTable.setMstCharaExpTable(mstCharaExp);

            Debug.Log("MstCharaExp : " + scMasterTable.getMstCharaExpTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstCharaExpの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// 魚マスタ読み込み
    /// </summary>
    IEnumerator loadFish()
    {
        // Same flow as loadItem, reading MstFish.txt into an MstFishTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstFish.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("魚マスタの読み込み結果が空です!");
                yield break;
            }

            MstFish[] recs = JsonMapper.ToObject<MstFish[]>(this.jsonText);
            MstFishTable mstFishTable = new MstFishTable();
            mstFishTable.recs = new System.Collections.Generic.List<MstFish>();
            mstFishTable.recs.AddRange(recs);
            scMasterTable.setMstFishTable(mstFishTable);

            Debug.Log("MstFish : " + scMasterTable.getMstFishTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstFishの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// アイテム経験値マスタ読み込み
    /// </summary>
    IEnumerator loadItemExp()
    {
        // Same flow as loadItem, reading MstItemExp.txt into an MstItemExpTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstItemExp.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("アイテム経験値マスタの読み込み結果が空です!");
                yield break;
            }

            // LitJson fills MstItemExpRecord by field name, so JSON keys rarity_id, level_id and
            // exp_rate map straight onto the record's int fields.
            MstItemExpRecord[] recs = JsonMapper.ToObject<MstItemExpRecord[]>(this.jsonText);
            MstItemExpTable mstItemExpTable = new MstItemExpTable();
            mstItemExpTable.recs = new System.Collections.Generic.List<MstItemExpRecord>();
            mstItemExpTable.recs.AddRange(recs);
            scMasterTable.setMstItemExp(mstItemExpTable);

            Debug.Log("MstItemExp : " + scMasterTable.getMstItemExp().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstItemExpの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// スキルプレートの経験値マスタ読み込み
    /// </summary>
    IEnumerator loadSkillExp()
    {
        // Same flow as loadItem, reading MstSkillExp.txt into an MstSkillExpTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstSkillExp.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("スキル経験値マスタの読み込み結果が空です!");
                yield break;
            }

            // MstSkillExpRecord has the same three int fields as MstItemExpRecord, so both files
            // share one JSON layout.
            MstSkillExpRecord[] recs = JsonMapper.ToObject<MstSkillExpRecord[]>(this.jsonText);
            MstSkillExpTable mstSkillExp = new MstSkillExpTable();
            mstSkillExp.recs = new System.Collections.Generic.List<MstSkillExpRecord>();
            mstSkillExp.recs.AddRange(recs);
            scMasterTable.setMstSkillExp(mstSkillExp);

            Debug.Log("MstSkillExp : " + scMasterTable.getMstSkillExp().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstSkillExpの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// 大技・必殺技マスタ読み込み
    /// </summary>
    IEnumerator loadSpecial()
    {
        // Same flow as loadItem, reading MstSpecial.txt into an MstSpecialTable.
        yield return StartCoroutine(loadJsonText(CreatePath("MstSpecial.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("大技・必殺技マスタの読み込み結果が空です!");
                yield break;
            }

            MstSpecial[] recs = JsonMapper.ToObject<MstSpecial[]>(this.jsonText);
            MstSpecialTable mstSpecialTable = new MstSpecialTable();
            mstSpecialTable.recs = new System.Collections.Generic.List<MstSpecial>();
            mstSpecialTable.recs.AddRange(recs);
            scMasterTable.setMstSpecialTable(mstSpecialTable);

            Debug.Log("MstSpecial : " + scMasterTable.getMstSpecialTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstSpecialの読み込みに失敗しました!");
        }
    }

    /// <summary>
    /// 素材アイテムマスタ読み込み
    /// </summary>
    IEnumerator loadMaterial()
    {
        // Same flow as loadItem, reading MstMaterial.txt; this master is loaded last.
        yield return StartCoroutine(loadJsonText(CreatePath("MstMaterial.txt")));

        try
        {
            if (string.IsNullOrEmpty(this.jsonText))
            {
                Debug.LogWarning("素材アイテムマスタの読み込み結果が空です!");
                yield break;
            }

            MstMaterial[] recs = JsonMapper.ToObject<MstMaterial[]>(this.jsonText);
            MstMaterialTable mstMaterialTable = new MstMaterialTable();
            // MstMaterialTable already starts with an empty list, but it is replaced here, as in
            // the other loaders.
            mstMaterialTable.recs = new System.Collections.Generic.List<MstMaterial>();
            mstMaterialTable.recs.AddRange(recs);
            scMasterTable.setMstMaterialTable(mstMaterialTable);

            Debug.Log("MstMaterial : " + scMasterTable.getMstMaterialTable().recs.Count + "件");
        }
        catch
        {
            Debug.LogError("MstMaterialの読み込みに失敗しました!");
        }
    }

}
