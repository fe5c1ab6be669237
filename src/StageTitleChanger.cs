/*
 * Sets this Text's label from the stage number held by the fadeScript on the FadeManager object.
 * Stage numbers 42 to 44 get a title; any other number hides the parent instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageTitleChanger : MonoBehaviour {
	// Use this for initialization
	void Start () {

		GameObject managerObj = GameObject.Find ("FadeManager");
		fadeScript managerFade = managerObj.GetComponent<fadeScript> ();
		switch(managerFade.stageNumber){
		case 42 : 
			GetComponent<Text> ().text = "一筆書き ＥＡＳＹ";
				break;
		case 43 : 
			GetComponent<Text> ().text = "一筆書き ＮＯＲＭＡＬ";
				break;
		case 44 : 
			GetComponent<Text> ().text = "一筆書き ＨＡＲＤ";
				break;
		default :
			transform.parent.gameObject.SetActive(false);
			break;
		}
	}
}
