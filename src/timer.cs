/*
 * Counts down from 70 seconds in FixedUpdate and shows the time in full-width digits; reaching
 * zero runs a game-over sequence on the one-stroke manager and later enables creatAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class timer : MonoBehaviour {
	private bool isStart;
	private bool timerStarted;
	private const int ConvertionConstant = 65248;
	private senceManager senceManager;
	private oneStrokeManage oneStrokeManage;
	private float time = 70f; //秒単位でカウントダウンする。
	void Start () {
		gameObject.GetComponent<Text>().text = convertToFullWidth(time.ToString("f2"));
		senceManager = GameObject.Find("EventSystem").GetComponent<senceManager>();
		oneStrokeManage = GameObject.Find("Center").GetComponent<oneStrokeManage>();
	}

	void Update () {	
	}

	void FixedUpdate () {
		if (isStart) {
			time -= Time.deltaTime;
			// gameOver runs up to its first yield at once, clearing isStart and setting time to 0,
			// so it starts only once.
			if (time < 0) {
				//0秒になったらゲームオーバー
				StartCoroutine(gameOver());
			}
			// Below 10 a full-width zero keeps two digits, so 9.5 shows as ０９．５０ in red.
			if(time<10f){
				gameObject.GetComponent<Text>().text="０"+convertToFullWidth(time.ToString("f2"));
				gameObject.GetComponent<Text>().color=Color.red;
			}else{
				gameObject.GetComponent<Text>().text=convertToFullWidth(time.ToString("f2"));
			}
		}
	}

	public void startTimer () {
		if(!senceManager.menu){
			isStart = true;
			timerStarted = true;
		}
	}

	public void stopTimer () {
		isStart = false;
	}

	/// <summary>
	/// A 10-second penalty; it can push time below zero, which ends the game on the next tick.
	/// </summary>
	public void minusCount () {
		time -= 10f;
	}
	
	IEnumerator gameOver () {
		isStart = false;
		time = 0;
		GetComponent<SEcontroller>().enabled=true;
		oneStrokeManage oneStrokeManage = GameObject.Find("Center").GetComponent<oneStrokeManage>();
		oneStrokeManage.isGameOver=true;
		yield return new WaitForSeconds (0.5f);
		oneStrokeManage.gameOverOneStroke();
		StartCoroutine(waitCreateAction(1));
	}

	/// <summary>
	/// Adds 65248 to each character code, so '7' (55) becomes 65303; the result starts as null, so
	/// an empty input returns null.
	/// </summary>
	string convertToFullWidth(string halfWidthStr) {
		string fullWidthStr = null;
		for (int i = 0; i < halfWidthStr.Length; i++) {
			//forで１文字づつ切り取り変換
			fullWidthStr += (char) ( (int)(halfWidthStr[i]) + ConvertionConstant );
		}
		return fullWidthStr;
	}

	IEnumerator waitCreateAction(float time){
		yield return new WaitForSeconds (time);
		GetComponent<creatAction>().enabled=true;
	}
}
