using UnityEngine;

/// <summary>
/// あくまでも, タイトル画面のスクリプトではありません.
/// ウィンドウズのエディタ上で動く挙動をテストするためのスクリプトです
/// </summary>
public class TitleTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
		// Only writes a log line when it starts, to check behavior in the editor.
		Debug.Log("Windowsでの動作確認テスト");

	}

}
