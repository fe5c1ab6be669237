/*
 * Fades a full-screen black Image in and out by stepping its alpha each frame. The current alpha
 * is kept in one field, so a fade-out carries on from whatever level StartBlackout or SuddenBlack
 * left. StartBlackout and SuddenBlack move the curtain to the last sibling so it draws above its
 * siblings, and EndBlackout sends it back to first once it is transparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameBlackoutCurtain : MonoBehaviour {
	private float imageAlpha;
	private Image scRenderer;

	void Start () {
		//---画像の大きさを画面にフィットさせる---//
		Vector3 worldSize = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width*2, Screen.height*2, 1.0f));
		// The scale is set to a world point taken at twice the screen size, so the curtain covers
		// the view with room to spare.
		this.transform.localScale = worldSize;

		//---画像の位置を特定のポジションにセットする---//
		this.transform.position = new Vector3(0.0f, 0.0f, -5.0f);

		// Start must run before any fade, because every fade method writes to this Image.
		scRenderer = transform.GetComponent<Image>();
	}

	//アルファを変化させながらブラックアウトをする
	public IEnumerator StartBlackout(float targetAlpha)
	{
		transform.SetAsLastSibling();
		// The colour is set before each 0.05 step. Fading from 0 toward 0.6 shows 0 up to about
		// 0.55 over roughly twelve frames, and the lines after the loop then snap the alpha to
		// exactly 0.6.
		while(imageAlpha < targetAlpha){
			scRenderer.color = new Color(0,0,0,imageAlpha);
			imageAlpha += 0.05f;
			yield return null;
		}
		//---上限であるアルファ値を越えそうだったらカット---//
		imageAlpha = targetAlpha;
		scRenderer.color = new Color(0,0,0,imageAlpha);	
		
		yield break;
	}
	
	//アルファ値が消えるまで解除する
	public IEnumerator EndBlackout()
	{
		// This fade counts down from wherever the alpha was left, so calling it before any
		// blackout (alpha 0) skips the loop and only resets the sibling order.
		while(imageAlpha > 0){
			scRenderer.color = new Color(0,0,0,imageAlpha);	
			imageAlpha -= 0.05f;
			yield return null;
		}
		//---下限であるアルファ値を下回りそうだったら切り捨て---//
		imageAlpha = 0;
		scRenderer.color = new Color(0,0,0,imageAlpha);
		transform.SetAsFirstSibling();
		yield break;
	}
	
	//アルファ値が一定以上であれば、即ブラックアウト状態に入る
	public void SuddenBlack(float targetAlpha)
	{
		transform.SetAsLastSibling();
		imageAlpha = targetAlpha;
		scRenderer.color = new Color(0,0,0,imageAlpha);
		transform.position = new Vector3(0.0f, 0.0f, -5.0f);
	}
}
