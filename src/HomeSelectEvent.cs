/*
 * Closes the home event popup through the SpecialPopup on the same object and hands back a
 * one-item list: true from the normal button, false from the back button. HomeScene's CallBackPlay
 * reads that bool.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HomeSelectEvent : BaseScene {

	//ポップアップスクリプトを保持する
	private SpecialPopup scSpecialPopup;

	//ポップアップ用の返り値
	private List<object> returnArgs;

	//--------------------------------------------------
	//初期化処理
	//--------------------------------------------------
	protected override void Start()
	{
		base.Start ();

		// A missing SpecialPopup is only logged; later taps then throw and land in their catch
		// blocks.
		scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
		if(null == scSpecialPopup)
		{
			Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
		}
	}

	private void Update()
	{
	}

	public void TapNormalButton(){
		Debug.Log ("Home : ポップアップを作成");
		try{

			returnArgs = new List<object>();
			returnArgs.Add(true);
			scSpecialPopup.SetCloseFlg(true, returnArgs);
			
		} catch{
			Debug.LogError("PushButton3にてエラー発生!");
		}
	}

	public void TapBackButton(){
		try {

			returnArgs = new List<object>();
			returnArgs.Add(false);
			scSpecialPopup.SetCloseFlg(true, returnArgs);
			
		} catch {
			Debug.LogError ("HomeSelectEvent : ポップアップを閉じる際に問題発生");
		}
	}
}
