using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item catalogue of the escape rooms: the name shown for an item's image, and back.
/// A room records a used item as "Use &lt;image name&gt;" and an Inspector condition may name the
/// item instead, so toutchObjecter asks for the image. An item missing from the table is known by
/// its image name.
/// </summary>
public static class itemDatabase
{
    //画像名, 表示名
    static readonly Dictionary<string, string> items = new Dictionary<string, string>()
    {
        { "ken_aka", "赤い剣" },
        { "ken_orange", "オレンジの剣" },
        { "ken_kiiro", "黄色い剣" },
        { "ken_momo", "ピンクの剣" },
        { "ken_midori", "緑の剣" },
    };

    public static string getItemName(Sprite s)
    {
        if (s == null)
        {
            return string.Empty;
        }
        string name;
        if (items.TryGetValue(s.name, out name))
        {
            return name;
        }
        return s.name;
    }

    public static string getItemImage(string itemName)
    {
        foreach (KeyValuePair<string, string> item in items)
        {
            if (item.Value == itemName)
            {
                return item.Key;
            }
        }
        return itemName;
    }
}
