/*
 * Holds a public stage number; its Start and Update do nothing.
 */
using UnityEngine;

public class stageIcon : MonoBehaviour {

    public int stageNumber;
	void Start () {
		
	}
	
	void Update () {
		
	}
}
