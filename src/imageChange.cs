using UnityEngine;
using UnityEngine.UI;

public class imageChange : MonoBehaviour {

    public Sprite[] images;
    /// <summary>
    /// どのスプライトを切り替えるか
    /// </summary>
	public int ImageNumber;
    /// <summary>
    /// ヨシトシンやメガネのデフォルとの画像を付けているゲームオブジェクト
    /// </summary>
	public GameObject CatImage;
		
    /// <summary>
    /// 指定番号のスプライトに切り替える
    /// </summary>
	public void refresh()
	{
		CatImage.GetComponent<Image>().sprite = images[ImageNumber];
	}
}
