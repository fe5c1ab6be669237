/*
 * Animates one glow sprite: it grows in, pulses its brightness and shrinks out. StartShining runs
 * the appear scale tween and the pulse loop together. EndShining clears shiningFlg, which stops
 * the pulse after its current half-cycle, and runs the disappear tween. groupNum delays the first
 * pulse so that sprites in different groups flash out of step.
 */
using UnityEngine;
using System.Collections;

public class EachEffect : MonoBehaviour {

	public int groupNum;
	private bool shiningFlg;
	public float shiningTime = 0.5f;
	private UnityEngine.UI.Image img;

	void Start () {
		transform.GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,0.5f,1);
		transform.localScale = Vector3.zero;
	}

	public void StartShining(){
		shiningFlg = true;
		StartCoroutine(DisplayEffect(true));
		StartCoroutine(Shining());
	}

	public void EndShining(){
		shiningFlg = false;
		StartCoroutine(DisplayEffect(false));
	}

	IEnumerator Shining(){
		if(groupNum  != 0){
			// The delay is shiningTime * groupNum / 2; with the default 0.5 s, group 3 waits 0.75
			// s.
			yield return new WaitForSeconds(shiningTime * groupNum / 2);
		}

		while(shiningFlg){
			yield return StartCoroutine(ChangeColor(true, shiningTime / 2));
			yield return StartCoroutine(ChangeColor(false, shiningTime / 2));
		}
	}

	IEnumerator ShiningBigger(float limitTime){
		float time = 0;
		while(time < limitTime){
			time += Time.deltaTime;
			float size = Mathf.Lerp(0f, 0.1f, time / limitTime);
			transform.localScale = Vector3.one * size;
			yield return null;
		}
	}

	IEnumerator ShiningSmaller(float limitTime){
		float time = 0;
		while(time < limitTime){
			time += Time.deltaTime;
			float size = Mathf.Lerp(0.1f, 0f, time / limitTime);
			transform.localScale = Vector3.one * size;
			yield return null;
		}
	}

	IEnumerator DisplayEffect(bool isAppear){
		float dispTime = 1f;
		float time = 0f;
		float size = 0f;
		float startSize = 0f;
		float endSize = 0f;
		if(isAppear){
			startSize = 0f;
			endSize = 0.2f;
		}else{
			startSize = 0.2f;
			endSize = 0f;
		}
		// Scale runs from 0 to 0.2, or 0.2 to 0, over one second; calling StartShining and
		// EndShining close together leaves two of these tweens writing localScale at once.
		while(time < dispTime){
			time += Time.deltaTime;
			size = Mathf.Lerp(startSize, endSize, time / dispTime);
			transform.localScale = Vector3.one * size;
			yield return null;
		}

		transform.localScale = Vector3.one * endSize;
	}

	IEnumerator ChangeColor(bool isShining, float limitTime){
		float time = 0;
		float color = 0;
		float startColor = 1f;
		float endColor = 1f;

		if(isShining){
			startColor = 0.3f;
			endColor = 1f;
		}else{
			startColor = 1f;
			endColor = 0.3f;
		}

		while(time < limitTime){
			time += Time.deltaTime;
			color = Mathf.Lerp(startColor, endColor, time / limitTime);
			// The grey level swings between 0.3 and 1 on all three channels, with each half-cycle
			// taking shiningTime / 2.
			transform.transform.GetComponent<SpriteRenderer>().color = new Color(color, color, color,1);
			yield return null;
		}

		transform.transform.GetComponent<SpriteRenderer>().color = new Color(endColor, endColor, endColor, 1);
	}
}
