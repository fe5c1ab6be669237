/*
 * On every enable, scales this object to 1.5 when no active ItemBox object exists.
 */
using UnityEngine;

public class blackWindowScaleChange : MonoBehaviour {
	void OnEnable(){
		if (GameObject.Find ("ItemBox") == null) {
			transform.localScale = Vector3.one * 1.5f;
		}
	}
}
