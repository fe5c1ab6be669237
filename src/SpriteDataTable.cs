using System.Collections.Generic;

/// <summary>
/// 画像データの表: one per item kind or fish group in SpriteBlackBoard, filled by LoadAssets.
/// </summary>
public class SpriteDataTable
{
    public List<SpriteData> recs = new List<SpriteData>();
}
