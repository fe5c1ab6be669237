using UnityEngine;

public class ResultButton : MonoBehaviour
{
	// 種類
	public int buttonNum;

	// ボタンの種類
	protected enum BUTTON_KIND
	{
		[EnumLabel("リトライ")]
		RETRY = 0,

		[EnumLabel("リセット")]
		RESET = 1,
	};

	// 親オブジェクトにアタッチされているスクリプト
	private ResultScript scResultScript;

	// Use this for initialization
	void Start ()
	{
		scResultScript = transform.parent.transform.GetComponent<ResultScript>();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// This fires only when press and release land on the same collider.
	/// </summary>
	void OnMouseUpAsButton()
	{
		Debug.Log("push!");

		// 押された通知を送る
		scResultScript.SetResultButton(buttonNum);
	}
}
