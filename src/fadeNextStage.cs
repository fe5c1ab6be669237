/*
 * Asks the senceManager on the EventSystem object to move on by calling its next method.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeNextStage : MonoBehaviour {

    public void fade(){
        GameObject obj = GameObject.Find("EventSystem");
        senceManager script = obj.GetComponent<senceManager>();
        script.next();
    }
}
