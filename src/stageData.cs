/*
 * At start, copies this stage's right and left window flags into the EventSystem's senceManager
 * and has it refresh the windows.
 */
using UnityEngine;

public class stageData : MonoBehaviour {
	public bool rightWindow;
	public bool leftWindow;
	// Use this for initialization
	void Start () {
		GameObject evtSystem=GameObject.Find("EventSystem");
		senceManager sence=evtSystem.GetComponent<senceManager>();
		sence.RightWindow=rightWindow;
		sence.LeftWindow=leftWindow;
		sence.windowRefresh();
	}
}
