/*
 * Makes a UI Image twinkle as a star. Start sets it gray at zero scale and starts Shining, which
 * waits a random 0.1–0.5 seconds. It then repeats AppearStar followed by a random 0.5–0.8 second
 * pause for as long as shiningFlg stays true, and the random timing keeps several stars out of
 * step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameResult_eachEffect : MonoBehaviour
{
	// どの竿を表示するか判断
	public int groupNum;

	private bool shiningFlg;
	private Image img;

	// 光る時間
	public float shiningTime = 0.5f;
	/// <summary>
	/// Seconds the star stays fully opaque at its largest size before AppearStar hides it.
	/// </summary>
	public float BiggestStarTime = 0.2f;

	// Use this for initialization
	void Start ()
	{
		// 初期設定
		transform.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
		transform.localScale = Vector3.zero;

		// 光るフラグ
		shiningFlg = true;

		// 光るコルーチンスタート
		StartCoroutine( Shining() );
	}

	// 光るコルーチン
	IEnumerator Shining()
	{
		yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));

		while( shiningFlg )
		{
			yield return StartCoroutine( AppearStar(shiningTime) );

			yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
		}
	}

	// コルーチン関数
	IEnumerator AppearStar(float limitTime)
	{
		float time = 0f;
		float color = 0f;
		float startColor = 0.3f;
		float endColor = 1f;

		float startSize = 0f;
		float endSize = 0.4f;

		while( time < limitTime )
		{
			time += Time.deltaTime;

			// Over limitTime the alpha rises from 0.3 to 1 and the scale from 0 to 0.4. Mathf.Lerp
			// clamps the fraction, so a frame that overshoots limitTime lands exactly on the end
			// values.
			color = Mathf.Lerp( startColor, endColor, time / limitTime );
			transform.GetComponent<Image>().color = new Color( 1f, 1f, 1f, color);

			float size = Mathf.Lerp( startSize, endSize, time / limitTime );
			transform.localScale = Vector3.one * size;

			yield return null;
		}

		transform.GetComponent<Image>().color = new Color( endColor, endColor, endColor, 1f );
		yield return new WaitForSeconds(BiggestStarTime);
		// Alpha 0 hides the star. The scale stays at 0.4 until the next AppearStar starts it again
		// near 0.
		transform.GetComponent<Image>().color = new Color( 0f, 0f, 0f, 0f );
	}

	// だんだん大きくなるコルーチン
	IEnumerator ShiningBigger(float limitTime)
	{
		float time = 0f;

		while(time < limitTime)
		{
			time += Time.deltaTime;

			// Grows the scale from 0 to 0.1 over limitTime; ShiningSmaller runs the reverse, from
			// 0.1 to 0.
			float size = Mathf.Lerp( 0f, 0.1f, time / limitTime );
			transform.localScale = Vector3.one * size;

			yield return null;
		}
	}

	// だんだん小さくなるコルーチン
	IEnumerator ShiningSmaller(float limitTime)
	{
		float time = 0f;

		while(time < limitTime)
		{
			time += Time.deltaTime;

			float size = Mathf.Lerp( 0.1f, 0f, time / limitTime );
			transform.localScale = Vector3.one * size;

			yield return null;
		}
	}

	// カラー変更のコルーチン
	IEnumerator ChangeColor( bool isShining, float limitTime)
	{
		float time = 0f;
		float color = 0f;
		float startColor = 1f;
		float endColor = 1f;

		float startSize = 1f;
		float endSize = 1f;

		// true => 光る
		// false => 光る前
		if( isShining )
		{
			startColor = 0.3f;
			endColor = 1f;

			startSize = 0f;
			endSize = 1f;
		}
		else
		{
			startColor = 1f;
			endColor = 0.3f;

			startSize = 1f;
			endSize = 0f;
		}

		while( time < limitTime )
		{
			time += Time.deltaTime;

			color = Mathf.Lerp( startColor, endColor, time / limitTime );
			transform.GetComponent<Image>().color = new Color( 1f, 1f, 1f, color);

			float size = Mathf.Lerp( startSize, endSize, time / limitTime );
			transform.localScale = Vector3.one * size;

			yield return null;
		}

		transform.GetComponent<Image>().color = new Color( endColor, endColor, endColor, 1f );
	}
}
