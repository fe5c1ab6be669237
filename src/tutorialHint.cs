/*
 * On Start, shows either the arrowHint or the arrowMenu child, depending on the fade manager's
 * gameoverPopHint flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialHint : MonoBehaviour
{
	void Start ()
	{
		GameObject fadeManager = GameObject.Find ("FadeManager");

		if (fadeManager.GetComponent<fadeScript> ().gameoverPopHint) {
			gameObject.transform.Find ("arrowHint").gameObject.SetActive (true);
			Debug.Log ("arroHint");
		} else {
			gameObject.transform.Find ("arrowMenu").gameObject.SetActive (true);
			Debug.Log ("arroMenu");
		}
	}


	void Update ()
	{
	}
}
