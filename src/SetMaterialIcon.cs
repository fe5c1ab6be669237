/*
 * Sets the IconFore child's sprite to one of five per-attribute sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMaterialIcon : MonoBehaviour {

    //取得済みフラグ
    private bool alreadyGetObjects = false;

    //各種オブジェクト
    private Image iconFore;

    //5属性に対応する素材系画像
    public Sprite[] sprite = new Sprite[5];

    //Private Functions ------------------------------------------------------//

    //各種オブジェクトの取得
    private void GetObjects()
    {
        iconFore = transform.Find("IconFore").GetComponent<Image>();
        alreadyGetObjects = true;
    }

    //Public Functions -------------------------------------------------------//

    public void SetMaterialSprite(int attribution)
    {   
        // The child is found on the first call and kept; the attribution value indexes sprite
        // directly, so it must be 0 to 4.
        if(!alreadyGetObjects)
        {
            GetObjects();
        }
        iconFore.sprite = sprite[attribution];
    }
}
