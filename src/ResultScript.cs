/*
 * Places the result panel at a size taken from the camera, then checks every frame for the value
 * ResultButton passes to SetResultButton. A value of 2 resets the saved HighScore to 0 and keeps
 * waiting. A value of 1 ends the wait and calls ResetGame on the GameMaster's GameStreamMaster.
 */
using UnityEngine;
using System.Collections;

public class ResultScript : MonoBehaviour
{
	// どのボタンが押されたか
	// 1でゲームをリセット
	// 2でハイスコアをリセット
	private int resultButton;

	// GameMasterにアタッチされているスクリプト
	private GameStreamMaster scGameStreamMaster;

	// Use this for initialization
	void Start ()
	{
		// 縮小しながら中央まで移動させる
		Vector3 scale = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width, Screen.height, 0 ) );					//< カメラの画面サイズで倍率を変更
		// Scale on x and y is 1.5 times the world y of the screen's top-right corner.
		transform.localScale = new Vector3( scale.y * 1.5f, scale.y * 1.5f, 1 );
		transform.position = new Vector3(0,-100,-5);

		// GameMasterのスクリプトを取得
		scGameStreamMaster = GameObject.Find("GameMaster").GetComponent<GameStreamMaster>();

		// ポップアップ
		StartCoroutine(ResultPopup());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	// 押されたボタンの値を設定
	public void SetResultButton(int result)
	{
		resultButton = result;
	}

	IEnumerator ResultPopup()
	{
		// 押されるまでループ
		while(resultButton != 1)
		{
            if (resultButton == 2)
            {
                PlayerPrefs.SetInt("HighScore", 0);
                // Cleared back to 0 so the high score is reset once per press and not on every
                // frame.
                resultButton = 0;
            }

			yield return null;
		}

		scGameStreamMaster.ResetGame();
	}
}
