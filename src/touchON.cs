/*
 * Forwards a tap to the touchArrow on the first child, which grades it.
 */
using UnityEngine;

public class touchON : MonoBehaviour {

	public void touchTap(){
		gameObject.transform.GetChild (0).gameObject.GetComponent<touchArrow> ().decisionArrow ();
    }
    
}
