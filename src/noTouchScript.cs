/*
 * Turns senceManager.systemTouchEnable off while this object is enabled and back on when it is
 * disabled.
 */
using UnityEngine;

public class noTouchScript : MonoBehaviour {

	public void OnEnable () {
		senceManager.systemTouchEnable = false;
	}

	public void OnDisable () {
		senceManager.systemTouchEnable = true;
	}
}
