/*
 * On start, fills textObj's Text with a hint chosen via the EventSystem object's senceManager;
 * cancelWindow hides this window.
 */
using UnityEngine;
using UnityEngine.UI;

public class hintText : MonoBehaviour {

	public GameObject textObj;

	public string[] Hint;

	// Use this for initialization
	void Start () {

		GameObject targetObj = GameObject.Find ("EventSystem");

		senceManager senManager = targetObj.GetComponent<senceManager> ();

		if (textObj != null) {
			// Double lookup: if stageNumberData[stageNumber] is 3, Hint[3] is shown.
			textObj.GetComponent<Text> ().text = Hint [senManager.stageNumberData [senManager.stageNumber]];


		}

	

	}

	public void cancelWindow() {
		gameObject.SetActive (false);
	}
}
