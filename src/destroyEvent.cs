/*
 * Each frame, hides this object depending on whether senceManager's action list holds an "Action "
 * or "Use " entry for actionName.
 */
using System;
using UnityEngine;

using UnityEngine.Events;

public class destroyEvent : MonoBehaviour
{
	public string actionName;
	public bool Reverse;
	private string action;
	private int actionCount;


	void Update ()
	{
		if (!Reverse) {
			//senceManagerの中から該当の名前を持つ物があるかの検索
			if (senceManager.Actions.Contains ("Action " + actionName)) {
				gameObject.SetActive (false);
			}
			if (senceManager.Actions.Contains ("Use " + actionName)) {
				gameObject.SetActive (false);
			}
		} else {
			// With Reverse set, the object stays visible only while at least one entry exists.
			if (!senceManager.Actions.Contains ("Action " + actionName)) {
				if (!senceManager.Actions.Contains ("Use " + actionName)) {
					gameObject.SetActive (false);
				}
			}
		}
	}
}
