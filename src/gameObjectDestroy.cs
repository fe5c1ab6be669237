/*
 * At scene start it hides the left and right button images, and it shows or hides the menu button
 * and the "face" object according to two inspector flags. It deactivates an ItemBox left over from
 * an earlier play if one is found, and it hides the hint button image when the menu is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameObjectDestroy : MonoBehaviour
{
    /// <summary>
    /// リプレイするときアイテムボックスが消すの忘れて動いちゃうから
    /// </summary>
    private GameObject itemBox;

    /// <summary>
    /// 基本消すボタンないのでみるため
    /// </summary>
    public bool menuEnable;
    /// <summary>
    /// Mask画像がないのにタッチ判定つくからその対策
    /// </summary>
    public bool faceEnable;
    // Use this for initialization
    void Start ()
    {
        GameObject.Find("LeftButton").GetComponent<Image>().enabled = false;
        GameObject.Find("RightButton").GetComponent<Image>().enabled = false;
        GameObject.Find("MenuButton").GetComponent<Image>().enabled = menuEnable;
        // GameObject.Find only returns active objects, so "face" must start active or this line
        // throws; the buttons above carry the same requirement.
        GameObject.Find("face").SetActive(faceEnable);

        itemBox = GameObject.Find("ItemBox");

        // ItemBox and hintPopButton are optional, so they are null-checked, unlike the objects
        // above.
        if (itemBox != null)
        {
            itemBox.SetActive(false);
        }

        GameObject hint = GameObject.Find("hintPopButton");
        // The hint button follows the menu flag, so hiding the menu also hides the hint image.
        if (menuEnable == false && hint != null)
        {
            hint.GetComponent<Image>().enabled = false;
        }
    }
}
