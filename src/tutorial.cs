/*
 * Tutorial button handlers. Each caches senceManager and RightButton at Start. On touch they
 * re-enable creatAction to record the step and hide this tutorial object. The right button also
 * restores RightButton and calls backGraundRight.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour
{
	private senceManager senceManager;
	private GameObject rightButton;


	void Start ()
	{
		senceManager = GameObject.Find ("EventSystem").GetComponent<senceManager> ();
		rightButton = GameObject.Find ("RightButton");
	}


	void Update ()
	{
	}


	public void touchTutorialRightButton ()
	{

		gameObject.GetComponent<creatAction> ().enabled = true;
		rightButton.SetActive (true);

		gameObject.SetActive (false);
		senceManager.backGraundRight ();
	}


	public void touchTutorial3 ()
	{
		gameObject.transform.parent.gameObject.SetActive (false);
		Debug.Log ("false");
	}


	public void touchTutorialBack ()
	{
		Debug.Log ("tutorialTouch");
		gameObject.GetComponent<creatAction> ().enabled = true;
		gameObject.SetActive (false);
	}
}
