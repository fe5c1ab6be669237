/*
 * Moves and scales this trigger collider to sweep parts of the play area, collecting each Ball it
 * touches. Every Delete coroutine fetches the blackboard, starts a fresh list, drives the
 * transform along one shape, then hands the list to the blackboard as deleteBallList. The shapes
 * are a still circle or rotated box, a line sweep, a growing circle, a hold-to-grow circle, a
 * loop, an X and a U. OnTriggerEnter2D fills the list while a coroutine runs, adding each ball
 * once. The coroutines share the list field and this transform, so one started mid-run replaces
 * the list the earlier one will hand over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RodRushTrigger : MonoBehaviour {	

	private const float MAX_X = 3.5f;	// 画面範囲の最大値
	private const float MAX_Y = 3.5f;	// 画面範囲の最大値

	private GameBlackBoard scGameBlackBoard;
	private List<Transform> conBallList = new List<Transform>();
	/// <summary>
	/// Multiplies every timed phase: 1 keeps the durations written in the code, and 2 would double
	/// each one. The pause between the two X strokes is not scaled.
	/// </summary>
	private float timeExtend = 1.0f;		// 秒数を一括で延長するための変数

	private void GetObjects()
	{
		// Looked up again at the start of every coroutine rather than cached.
		scGameBlackBoard = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard> (); //ブラックボードを取得
	}

	//////////////////////////////////////////////////
	/// 一瞬で判定を出すmethod
	//////////////////////////////////////////////////
	public IEnumerator DeleteMomentCircle(float size)
	{	
		GetObjects ();		//オブジェクト取得
		float waitTime = 0.2f;
		conBallList = new List<Transform>();

		// The still shapes are placed at once and held for 0.2 s times timeExtend, so trigger
		// contacts can arrive before the list is handed over.
		transform.position = new Vector3 (0f, -0.5f, 0f);
		transform.localScale = new Vector3 (size, size, 1f);
		yield return new WaitForSeconds (waitTime*timeExtend);
		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	public IEnumerator DeleteMomentSquare (Vector3 centerPos, Vector3 size, float deg) 
	{		
		float waitTime = 0.2f;
		GetObjects ();		//オブジェクト取得

		conBallList = new List<Transform>();

		transform.position = centerPos;
		transform.localScale = size;
		// deg rotates the box about the z axis, in degrees.
		transform.localEulerAngles = new Vector3 (0f, 0f, deg);
		yield return new WaitForSeconds (waitTime * timeExtend);
		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	//////////////////////////////////////////////////
	/// 移動して判定を出すmethod
	//////////////////////////////////////////////////
	public IEnumerator DeleteAnimationLine(float size, Vector3 startPos, Vector3 endPos, float limitTime)
	{
		float time = 0.0f;
		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();

		transform.localScale = new Vector3(1f,size,1f);
		transform.position = startPos;
		// Progress is time / (limitTime × timeExtend): with limitTime 0.5 and a 0.1 s frame, the
		// trigger is 20% of the way along after the first frame. The last frame can push that
		// ratio past 1, which Vector3.Lerp clamps to endPos.
		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos,endPos,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}


	public IEnumerator DeleteAnimationCircle(float size, float limitTime){
		float time = 0.0f;
		float newSize = 0f;
		Vector3 position = new Vector3 (0f,-0.5f,0f);

		transform.position = position;

		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();

		// Starts at zero scale and grows to size; after the first frame Vector3.one * newSize sets
		// z to the same value as x and y.
		transform.localScale = new Vector3(0f,0f,1f);
		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			newSize = Mathf.Lerp (0f, size, time / (limitTime * timeExtend));
			transform.localScale = Vector3.one * newSize;
			yield return null;
		}
		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	public IEnumerator DeleteAimShotCircle(Vector3 basePos, float limitTime, float initSize, float maxSize){
		float time = 0.0f;
		float newSize = 0f;
		float tapTime = 0.0f;
		Vector3 position = basePos;

		transform.position = position;

		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();

		transform.localScale = Vector3.one * initSize;
		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			// Size grows only while mouse button 0 is held, since tapTime counts held time only.
			// With limitTime 1, initSize 1 and maxSize 3, holding for half the time gives size 2
			// at the end.
			if (Input.GetMouseButton(0)) {
				tapTime += Time.deltaTime;
			}
			newSize = Mathf.Lerp (initSize, maxSize, tapTime / (limitTime * timeExtend));
			transform.localScale = Vector3.one * newSize;
			yield return null;
		}
		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	//////////////////////////////////////////////////
	/// 移動して判定を複数回出すmethod
	//////////////////////////////////////////////////

	public IEnumerator DeleteAnimationLoop(float size)
	{
		float time = 0.0f;
		float lineTime = 0.1f;
		float loopTime = 0.3f;
		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();

		Vector3 startPos1 = new Vector3 (-3.5f,-2.6f,0f);
		Vector3 endPos1 = new Vector3 (0f,-2.6f,0f);

		float deg = 0;
		Vector3 centerPos = new Vector3 (0f,-0.5f,0f);
		float circleR = 2f;

		Vector3 startPos2 = new Vector3 (0f,-2.6f,0f);
		Vector3 endPos2 = new Vector3 (3.5f,-2.6f,0f);

		transform.localScale = new Vector3(size,size,1f);
		transform.position = startPos1;

		// Three phases, each scaled by timeExtend: a 0.1 s slide from x -3.5 to 0 along y -2.6, a
		// 0.3 s loop, then a 0.1 s slide from x 0 to 3.5.
		while (time < lineTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos1,endPos1,time/(lineTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		transform.position = endPos1;

		time = 0.0f;
		while (time < loopTime * timeExtend) {
			time += Time.deltaTime;
			// The angle runs from -90 to 270 degrees, so the loop starts at the bottom. At -90, x
			// = 0 and y = -2, which gives (0, -2.5) from centerPos. The x radius is half of
			// circleR (1) and the y radius is circleR (2), so the path is an ellipse 2 wide and 4
			// tall.
			deg = Mathf.Lerp(0f,360f,time / (loopTime * timeExtend)) - 90;
			float x = Mathf.Cos(deg*Mathf.Deg2Rad)*circleR*0.5f;
			float y = Mathf.Sin(deg*Mathf.Deg2Rad)*circleR;
			Vector3 nowPos = centerPos + new Vector3 (x , y,0f);
			transform.position = nowPos;
			yield return null;
		}

		// Snaps back to the loop's entry point before the second slide starts there.
		transform.position = endPos1;

		time = 0.0f;
		while (time < lineTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos2,endPos2,time/(lineTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	public IEnumerator DeleteAnimationX(float size)
	{
		float time = 0.0f;
		Vector3 startPos1 = new Vector3 (-3.5f,2.5f,0f);
		Vector3 startPos2 = new Vector3 (3.5f,2.5f,0f);
		Vector3 endPos1 = new Vector3 (3.5f,-3.5f,0f);
		Vector3 endPos2 = new Vector3 (-3.5f,-3.5f,0f);
		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();
		float limitTime = 0.2f;
		float intervalTime = 0.1f;

		transform.localScale = new Vector3(size,size,1f);
		transform.position = startPos1;

		// Two diagonal strokes of 0.2 s times timeExtend each, top-left to bottom-right and then
		// top-right to bottom-left, with a fixed 0.1 s pause between them.
		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos1,endPos1,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}
		time = 0.0f;
		yield return new WaitForSeconds (intervalTime);

		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos2,endPos2,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	public IEnumerator DeleteAnimationU(float size) 
	{
		float time = 0.0f;
		transform.localScale = Vector3.one * size;
		Vector3 startPos = new Vector3 (-2.5f,3,0f);
		Vector3 wayPos1 = new Vector3 (-2.5f,-2.8f,0f);
		Vector3 wayPos2 = new Vector3 (2.5f,-2.8f,0f);
		Vector3 endPos = new Vector3 (2.5f,3,0f);
		float limitTime = 0.2f;
		// The list is reset here, so balls from the previous attack are not counted and can be
		// caught again.
		GetObjects ();		//オブジェクト取得
		conBallList = new List<Transform>();

		// Three strokes of 0.2 s times timeExtend each: down the left side at x -2.5, across the
		// bottom at y -2.8, then up the right side to y 3.
		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(startPos,wayPos1,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}
		time = 0.0f;

		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(wayPos1,wayPos2,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		time = 0.0f;

		while (time < limitTime * timeExtend) {
			time += Time.deltaTime;
			Vector3 nowPos = Vector3.Lerp(wayPos2,endPos,time/(limitTime*timeExtend));
			transform.position = nowPos;
			yield return null;
		}

		scGameBlackBoard.deleteBallList = conBallList;	//ブラックボードに代入
	}

	/////////////////////////////////////////////////////////////
	/// ボール判定
	/////////////////////////////////////////////////////////////

	private void OnTriggerEnter2D(Collider2D col)
	{
		// Only Ball-tagged colliders count, and the Contains check adds each one once per list.
		// The ball then moves to z = -2, keeping its x and y.
		if(col.CompareTag("Ball")&&!(conBallList.Contains(col.transform)))
		{
			conBallList.Add (col.transform);
			Vector3 pos = col.transform.position;
			pos.z = -2f;
			col.transform.position = pos;
		}
	}
}
