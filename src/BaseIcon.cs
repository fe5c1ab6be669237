/*
 * Shows an icon made of two child Images, a back and a fore layer, by setting their sprites, tint
 * and transparency. Every public method first lazily resolves the two images and a shared sprite
 * lookup component through GetObjects, so calls can come in any order. Fore sprites are looked up
 * by kind and id, and back sprites by rarity. Subclasses may override GetObjects and SetNoSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseIcon : MonoBehaviour
{
    //変数

    private bool alreadyGetObjects = false; // 参照情報を取得したかどうかのフラグ

    // 装飾関連
    private Image imIconFore; // 前面
    private Image imIconBack; // 背面

    private Button btnIcon; // アイコンボタン

    private Color normalColor = new Color(1.0f, 1.0f, 1.0f, 1.0f); // アイコン通常時の色
    private Color selectedColor = new Color(0.6f, 0.6f, 0.6f, 1.0f); // アイコン選択時の色
    private Color disableColor = new Color(0.3f, 0.3f, 0.3f, 1.0f); // アイコン無効時の色

    SpriteBlackBoard scSpriteBlackBoard;

    public enum ICON_STATE 
    {
        NORMAL = 0,
        SELECTED,
        DISABLE
    }

    //関数

    /// <summary> ゲームオブジェクている情報を取得する </summary>
    protected virtual void GetObjects()
    {
        // Finds direct children by name; if one is missing, the following line throws a
        // NullReferenceException.
        Transform trIconBack = transform.Find("IconBack");
        imIconBack = trIconBack.gameObject.GetComponent<Image>();
        Transform trIconFore = transform.Find("IconFore");
        imIconFore = trIconFore.gameObject.GetComponent<Image>();

        GameObject bbObj = GameObject.Find("Common/BlackBoard");
        scSpriteBlackBoard = bbObj.GetComponent<SpriteBlackBoard>();

        alreadyGetObjects = true;
    }

    /// <summary> 状態に応じて色変更 </summary>
    protected void ChangeColor(ICON_STATE state)
    {
        if(!alreadyGetObjects)
        {
            GetObjects();
        }
        
        // 指定された状態の色に変更
        Color setColor = new Color(0, 0, 0);
        // The default branch only matters for integers cast to ICON_STATE outside the three
        // defined values.
        switch(state)
        {
            case ICON_STATE.NORMAL:
                setColor = normalColor;
                break;
            case ICON_STATE.SELECTED:
                setColor = selectedColor;
                break;
            case ICON_STATE.DISABLE:
                setColor = disableColor;
                break;
            default:
                setColor = normalColor;
                break;
        }
        // Image color multiplies the sprite, so SELECTED at 0.6 darkens both layers by 40% while
        // keeping full opacity.
        imIconBack.color = setColor;
        imIconFore.color = setColor;
    }
    
    /// <summary> 前面Spriteの設定 </summary>
    public void SetForeSprite(int itemKindId, int itemId)
    {
        if (!alreadyGetObjects)
        {
            GetObjects();
        }

        // List.Find returns the first record whose data_id matches, or null when none does.
        SpriteData data = scSpriteBlackBoard.item_sprites[itemKindId].recs.Find((key) => key.data_id == itemId); // リストからspriteの検索
        
        //リストにデータがあれば変更
        if (data != null)
        {
            imIconFore.sprite = data.sprite_data;
            // Resets the fore layer to opaque white, replacing any earlier state tint or alpha.
            imIconFore.color = new Color(1f, 1f, 1f, 1f);
        }
        else // なければ透明にする
        {
            imIconFore.sprite = null;
            imIconFore.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    /// <summary> 背面Spriteの設定 </summary>
    public void SetBackSprite(int rarity)
    {
        if (!alreadyGetObjects)
        {
            GetObjects();
        }

        // rarity is used directly as an index, so it must be within icon_back_sprites.
        imIconBack.sprite = scSpriteBlackBoard.icon_back_sprites[rarity];
    }

    /// <summary> アニメーションなどでアイコンが無くなる時の画像設定 </summary>
    public virtual void SetNoSprite()
    {
        if (!alreadyGetObjects)
        {
            GetObjects();
        }

        imIconBack.sprite = scSpriteBlackBoard.no_rarity;

        // Hides the fore layer through alpha only; its sprite is kept.
        imIconFore.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary> 完全に見えなくする </summary>
    public void SetVanish()
    {
        if (!alreadyGetObjects)
        {
            GetObjects();
        }

        imIconBack.color = new Color(1f, 1f, 1f, 0f);
        imIconFore.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary> アイコンの透明度を変更 </summary>
    public void SetAlpha(float alpha)
    {
        if (!alreadyGetObjects)
        {
            GetObjects();
        }

        // Also resets RGB to white, discarding any tint set by ChangeColor.
        imIconBack.color = new Color(1f, 1f, 1f, alpha);
        imIconFore.color = new Color(1f, 1f, 1f, alpha);
    }
}
