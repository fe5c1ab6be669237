using UnityEngine;

/// <summary>
/// 画像データ: one loaded sprite and the id it is found by.
/// </summary>
public class SpriteData
{
    public int    data_id;
    public Sprite sprite_data;
}
