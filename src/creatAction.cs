/*
 * On each enable, records an action named actionName with senceManager, and a gameOver entry if
 * gameOver is set, unless a stage-clear or game-over entry already exists. It then disables
 * itself, so it runs again only when re-enabled.
 */
using System;
using UnityEngine;


public class creatAction : MonoBehaviour
{
	public string actionName;
	public bool useActionON;
	public bool gameOver;
	public bool parentNotActive;

	void OnEnable ()
	{ 
		// Any entry containing either marker stops recording, and the component then stays
		// enabled.
		for (int i = 0; i < senceManager.Actions.Count; i++) {
			string sceneManagerAction = senceManager.Actions [i];

			if (sceneManagerAction.Contains ("stageClear")) {
				return;
			}

			if (sceneManagerAction.Contains ("gameOver")) {
				return;
			}
		}

		senceManager.addActions ("Action", null, actionName);

		if (gameOver) {
			senceManager.addActions ("gameOver", null, actionName);
		}

		if (parentNotActive) {
			gameObject.transform.parent.gameObject.SetActive (false);
			gameObject.GetComponent<creatAction> ().enabled = false;
		}

		GetComponent<creatAction> ().enabled = false;
	}
}
