/*
 * Acts as a drop target for item icons. A drop counts only when this object has a child named
 * exactly like the dropped sprite; that child is revealed, the item is used up and a "Use" entry
 * is recorded. Optional gates then decide which "Action" or "gameOver" entries go into
 * senceManager's action list. These gates are an IFActionName prerequisite, a five-sword order
 * check (Kurohige) and two multi-lock key sequences (Key and Key2, finished by the target marked
 * last).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class itemDropIcon : MonoBehaviour, IDropHandler
{
    private Image iconImage;
    public string actionName = string.Empty;

    public string IFActionName;
    public bool NGGameOver;
    public string gameoverAction;
    public Sprite usingSprite;
    public bool gameOver;

    public bool Kurohige;

    /// <summary>
    /// Records the child names in the order they were dropped; the Kurohige order check reads it,
    /// and the Key drops append to it as well.
    /// </summary>
    private List<string> KurohigeSword = new List<string>();

    public List<string> KurohigeSword2 = new List<string>();

    public bool Key;

    public bool last;

    public bool Key2;

    public bool reUse;

    public void OnDrop(PointerEventData pointerEventData)
    {

        // The dragged object is normally the item icon that carries the sprite.
        Image iconSprite = pointerEventData.pointerDrag.GetComponent<Image>();

        //アイテム（アイテム上のアイコンにいれるとなぜか名前が違くなる判定）
        if (pointerEventData.pointerDrag.gameObject.name == "+TouchEvent")
        {
            // When the drag started on the "+TouchEvent" child, the sprite sits on its parent, so
            // the Image is taken from there.
            iconSprite = pointerEventData.pointerDrag.transform.parent.gameObject.GetComponent<Image>();
        }

        //使用するアイテムのGOを取得できなかったらreturnで終わる
        Transform IconDrop;
        // If there is no child matching the sprite name, or anything along the lookup is null, the
        // exception is caught and the drop is ignored.
        try
        {
            IconDrop = transform.Find(iconSprite.sprite.name);
            iconImage = IconDrop.gameObject.GetComponent<Image>();
        }
        catch
        {
            return;
        }
        
        if (iconSprite.sprite == null)
        {
            return;
        }

        //IFアクションにより持っているアイテムが使えない
        if(!senceManager.Actions.Contains("Action " + IFActionName) && IFActionName != string.Empty)
        {
            // With NGGameOver set, a missing prerequisite turns the drop into a game over and
            // permanently replaces actionName with gameoverAction; without it, the drop is
            // ignored.
            if (NGGameOver)
            {
                gameOver = true;
                actionName = gameoverAction;
            }
            else
            {
                return;
            }      
        }

        //はなこ吹き出しSpriteを変更
        hanakoFaceSystem.hanakoFaceChange(3);
        // "UIMask" marks a placeholder child, which is swapped for usingSprite when one is set and
        // otherwise for the dropped sprite.
        if (iconImage.sprite.name == "UIMask")
        {
            if(usingSprite != null)
            {
                iconImage.sprite = usingSprite;
            }
            else
            {
                iconImage.sprite = iconSprite.sprite;
            }   
        }
        //取得したアイテムの色が真っ白に
        iconImage.color = Vector4.one;

        //使用処理終わったので効果音ONになるように
        transform.Find(iconSprite.sprite.name).gameObject.GetComponent<SEcontroller>().enabled = true;

        //現状の行動達成リストに追加
        senceManager.addActions("Use", iconSprite.sprite, null);

        //タッチイベント物を持ったアイテムと入れ替えて２回使えないように
        if (pointerEventData.pointerDrag.gameObject.name != "+TouchEvent")
        {
            // Consuming the item here keeps it from being used twice: a normal icon is flagged
            // unused and a touch-event item's parent is hidden.
            pointerEventData.pointerDrag.GetComponent<itemIcon>().useItem = false;
        }
        else
        {
            pointerEventData.pointerDrag.transform.parent.gameObject.SetActive(false);
        }
        // With reUse set, the child stays under this object, so it can keep receiving this
        // target's behaviour.
        if (!reUse)
        {
            //アイテムと重なるのを先頭じゃなくするために親も一ランクあげているので下げている
            IconDrop.SetParent(IconDrop.parent.parent);
            Vector3 localPos = IconDrop.gameObject.GetComponent<RectTransform>().localPosition;
            // The child's local z holds its intended sibling index; for example, z = 3 puts it at
            // index 3, and z is then zeroed so the value does not affect layout.
            IconDrop.SetSiblingIndex((int)localPos.z);
            IconDrop.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(localPos.x, localPos.y, 0);
        }

        // The try swallows the error when the child has no creatAction, and in that case the
        // sound-effect controller stays enabled.
        try
        {
            if (IconDrop.gameObject.GetComponent<creatAction>().useActionON)
            {
                //アイテムでオブジェクトを操作できないと打つ処理発動しないですぐに行動できる処理になる
                if (IconDrop.gameObject.GetComponent<creatAction>().actionName != string.Empty)
                {
                    IconDrop.gameObject.GetComponent<creatAction>().enabled = true;

                }
                else
                {
                    senceManager.addActions("Action", null, IconDrop.name);
                }
                transform.Find(iconSprite.sprite.name).gameObject.GetComponent<SEcontroller>().enabled = false;
            }
        }
        catch
        { }
        //黒ひげ用の剣を刺した順番の照らし合わせの部分
        if (Kurohige)
        {
            // Child names are appended once per drop, and the order is judged only when the count
            // is exactly 5, so drops after the fifth are never judged again.
            KurohigeSword.Add(iconImage.name);
            if (KurohigeSword.Count == 5)
            {
                // Only the order red, orange, yellow, pink, green records actionName; any other
                // order of five records both a gameOver action and "gameOver <actionName>".
                if (KurohigeSword[0] == "ken_aka" && KurohigeSword[1] == "ken_orange" && KurohigeSword[2] == "ken_kiiro" && KurohigeSword[3] == "ken_momo" && KurohigeSword[4] == "ken_midori")
                {
                    senceManager.addActions("Action", null, actionName);
                }
                else
                {
                    senceManager.addActions("Action", null, "gameOver");
                    senceManager.addActions("gameOver " + actionName, null, null);
                }
            }
        }
        else
        {
            //鍵システムの部分
            if (Key || Key2)
            {
                // Destroy takes effect at the end of the frame, so the rest of this method still
                // runs; a key target that is not last only records its name and stops.
                Destroy(this.gameObject);
                KurohigeSword.Add(iconImage.name);
                if (!last)
                {
                    return;
                }
            }
            // The last Key target succeeds only if the actions "1dir", "2heart" and "3clover" were
            // all recorded earlier.
            if (last && Key)
            {
                bool check = true;

                if (!(senceManager.Actions.Contains("Action 1dir"))
                || !(senceManager.Actions.Contains("Action 2heart"))
                || !(senceManager.Actions.Contains("Action 3clover")))
                {
                    check = false;
                }
                if (check)
                {
                    senceManager.addActions("Action", null, actionName);
                }
                else
                {
                    senceManager.addActions("Action", null, "gameOver");
                    senceManager.addActions("gameOver " + actionName, null, null);
                }
                return;
            }
            else if (last && Key2)
            {
                bool check = true;
                // Key2 needs "heart1" and "maru2" already recorded, and this drop's child must
                // have the creatAction named "sankaku3".
                if ((!senceManager.Actions.Contains("Action heart1")) || !senceManager.Actions.Contains("Action maru2") || !(IconDrop.gameObject.GetComponent<creatAction>().actionName == "sankaku3"))
                {
                    check = false;
                }
                if (check)
                {
                    senceManager.addActions("Action", null, actionName);
                }
                else
                {
                    senceManager.addActions("Action", null, "gameOver");
                    senceManager.addActions("gameOver " + actionName, null, null);
                }
                return;
            }
            else if (actionName != string.Empty)
            {
                //基本的にはこの処理でオブジェクトの操作ができる
                senceManager.addActions("Action", null, actionName);
            }
            // This also runs after the plain actionName branch, so a forced game over records both
            // "Action <actionName>" and "gameOver <actionName>".
            if (gameOver)
            {
                senceManager.addActions("gameOver " + actionName, null, null);
            }
        }
    }
}
