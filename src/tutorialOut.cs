/*
 * Each frame, enables creatAction while senceManager's windowPosition is 0 or 2, so its action is
 * recorded there.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialOut : MonoBehaviour
{
	private senceManager senceManager;

	void Start ()
	{
		senceManager = GameObject.Find ("EventSystem").GetComponent<senceManager> ();
	}


	void Update ()
	{		
		if (senceManager.windowPosition == 0 || senceManager.windowPosition == 2) {
			gameObject.GetComponent<creatAction> ().enabled = true;
		}	
	}
}
