/*
 * Loads icon images saved under Application.persistentDataPath into the SpriteBlackBoard on the
 * "BlackBoard" object, keeping one sprite per id. Each public coroutine builds the file path and
 * picks a table: item_sprites by item kind, or fish_sprites at the ICON1 slot. LoadSprite then
 * reads the file, makes the sprite and appends it. Any failure sets dontFindFlg, which nothing
 * here clears, so callers reset it before a batch and check it afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダウンロード済みのアイテム・魚のアイコン画像を読み込み,SpriteBlackBoardへ格納する(Loadオブジェクトにアタッチ)
/// </summary>
public class LoadAssets : MonoBehaviour
{
    /// <summary>
    /// 1つでも画像ファイルが見つからなかった場合にtrue(呼び出し側で初期化する)
    /// </summary>
    public bool dontFindFlg = false;

    private SpriteBlackBoard scSpriteBlackBoard;

    /// <summary>
    /// アイテムのアイコン画像(Items/Icons/種類/ID.png)をitem_sprites[種類]へ読み込む
    /// </summary>
    public IEnumerator LoadItemSpriteData(int itemKindId, int itemId)
    {
        yield return StartCoroutine(LoadSprite(GetTable(true, itemKindId), itemId,
            DownloadDefine.DOWNLOAD_PATH_ITEM_ICON + itemKindId + "/" + itemId + ".png"));
    }

    /// <summary>
    /// 魚のアイコン画像(Fishes/ID/0.png)をfish_sprites[0]へ読み込む
    /// </summary>
    public IEnumerator LoadFishSpriteData(int fishId)
    {
        int kind = (int)DownloadDefine.DOWNLOAD_FISH_KIND.ICON1;
        yield return StartCoroutine(LoadSprite(GetTable(false, kind), fishId,
            DownloadDefine.DOWNLOAD_PATH_FISH_ICON + fishId + "/" + kind + ".png"));
    }

    /// <summary>
    /// 格納先のテーブルを取得する(無ければ作成,取得できなければnull)
    /// </summary>
    private SpriteDataTable GetTable(bool itemFlg, int index)
    {
        try
        {
            if (null == scSpriteBlackBoard)
            {
                // The blackboard is found once and cached. If the object or component is missing,
                // the exception is caught below.
                scSpriteBlackBoard = GameObject.Find("BlackBoard").GetComponent<SpriteBlackBoard>();
            }
            SpriteDataTable[] tables = itemFlg ? scSpriteBlackBoard.item_sprites : scSpriteBlackBoard.fish_sprites;
            // The table and its list are made on first use. An index outside the array throws and
            // also ends in the catch.
            if (null == tables[index])
            {
                tables[index] = new SpriteDataTable();
            }
            if (null == tables[index].recs)
            {
                tables[index].recs = new List<SpriteData>();
            }
            return tables[index];
        }
        catch
        {
            Debug.LogError("スプライトの格納先が見つかりません : " + (itemFlg ? "item_sprites[" : "fish_sprites[") + index + "]");
            return null;
        }
    }

    /// <summary>
    /// 画像を読み込み,テーブルへ格納する(読み込み済みなら何もしない)
    /// </summary>
    private IEnumerator LoadSprite(SpriteDataTable table, int dataId, string filePath)
    {
        // A null table means the lookup above failed, so it counts as a missing image.
        if (null == table)
        {
            dontFindFlg = true;
            yield break;
        }

        // A record with this id means the sprite is already loaded, so the file is not read again.
        if (null != table.recs.Find((key) => key.data_id == dataId))
        {
            yield break;
        }

        using (var www = new WWW("file://" + Application.persistentDataPath + filePath))
        {
            yield return www;
            if (www.error != null)
            {
                Debug.LogError("画像が見つかりません : " + filePath);
                dontFindFlg = true;
                yield break;
            }

            // ロードしたデータからSpriteを作成する
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            if (null == sprite)
            {
                Debug.LogError("画像の読み込みに失敗 : " + filePath);
                dontFindFlg = true;
                yield break;
            }

            // The stored record pairs the id with the sprite, which is what the id check above
            // finds on later calls.
            SpriteData spriteData = new SpriteData();
            spriteData.data_id = dataId;
            spriteData.sprite_data = sprite;
            table.recs.Add(spriteData);
        }
    }
}
