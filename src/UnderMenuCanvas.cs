/*
 * Slides the child UnderButtons panel up from local y -600 to 0 over 0.3 s on Start. When
 * TapCloseButton is called, it slides the panel back down and then destroys its own GameObject.
 * While the menu is open, UserInfoBoard/News is moved 1000 units to the right and its position is
 * saved in nowMailPos. The end of the close animation restores it, so that restore depends on
 * Start having saved the position first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//下部メニュークラス
public class UnderMenuCanvas : MonoBehaviour {

	//ユーザー情報ボードのボタン表示したいオブジェクト
	Transform tfUnderButtons;

	//toの値
	float endPosY;

	//アニメーションに使用
	Vector3 nowMailPos;

	//表示開始座標
	float startPosY = -600f;
	//アニメーションにかける時間
	float animationTime = 0.3f;


	// Use this for initialization
	void Start () {

		//オブジェクトの取得
		if (!GetObjects ()) {
			Debug.LogError ("下部メニューのオブジェクト取得に失敗したため、処理を終了します!");
			// Destroying the object here also means the News object is never moved.
			Destroy(gameObject);
			return;
		}

		//メール生成ボタンの移動
		SetMailButtonPosition(true);

		//アニメーションの開始
		StartCoroutine(StartAnimation());



	}

	//オブジェクトの取得
	private bool GetObjects(){
		try {
			tfUnderButtons = transform.Find ( "UnderButtons" );
			if( null == tfUnderButtons ){
				Debug.LogError( "UnderButtonsが見つかりません!" );
				return false;
			}

			return true;

		} catch {
			return false;
		}

	}


	//メールボタンの位置設定
	private void SetMailButtonPosition(bool toAway){
		try {
			// If this object is not found, neither direction does anything.
			GameObject gmMailBtn = GameObject.Find ("UserInfoBoard/News");
			if (gmMailBtn != null) {
				//表示する場合は元へ戻す。
				if (!toAway) {
					gmMailBtn.transform.position = nowMailPos;
				}else{
					nowMailPos = gmMailBtn.transform.position;
					// The offset is applied in world space, pushing the News object off to the
					// right.
					gmMailBtn.transform.position = nowMailPos + new Vector3(1000,0,0);
				}
			}


		} catch {
		}
	}






	//アニメーションの実行
	private IEnumerator StartAnimation(){


		float time = 0;
		float deg = 0;
		float posY = startPosY;
		while(time<animationTime){

			time += Time.deltaTime;
			deg = Mathf.Lerp (0,90,time/animationTime);
			// posY = -600 + 600·sin(deg), which eases out: at 0.15 s, deg is 45 and posY is about
			// -176.
			posY = startPosY - startPosY*Mathf.Sin (deg*Mathf.Deg2Rad);
			tfUnderButtons.localPosition = new Vector3 (0,posY,0);

			yield return null;
		}

		// The panel is set exactly to the origin after the loop ends.
		tfUnderButtons.localPosition = Vector3.zero;
	}
	//終了用のアニメーション
	private IEnumerator EndAnimation(){
		float time = 0;
		float deg = 0;
		float posY = startPosY;
		while(time<animationTime){

			time += Time.deltaTime;
			deg = Mathf.Lerp (0,90,time/animationTime);
			// The cosine mirrors the opening curve and eases in: posY starts at 0, is about -176
			// at deg 45, and reaches -600 at deg 90.
			posY = startPosY - startPosY*Mathf.Cos (deg*Mathf.Deg2Rad);
			tfUnderButtons.localPosition = new Vector3 (0,posY,0);

			yield return null;
		}

		//メール生成ボタンを戻す。
		SetMailButtonPosition(false);

		//自信を破棄する。
		Destroy(gameObject);
	}





	//終了アニメーションを実行する。
	public void TapCloseButton(){
		try {
			// If the coroutine cannot start, only the buttons child is destroyed, and the News
			// object stays where it was moved.
			StartCoroutine(EndAnimation());
		} catch {
			Debug.LogError ("エラー発生!");
			if (null != tfUnderButtons) {
				Destroy (tfUnderButtons.gameObject);
			}
		}
	}






}
