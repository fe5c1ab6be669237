/*
 * Forwards StartShining and EndShining by SendMessage to every direct child gathered in Start;
 * children added after Start are not reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectController : MonoBehaviour {
	private List<GameObject> effectStarts = new List<GameObject>();

	// Use this for initialization
	void Start () {
		foreach(Transform child in transform){
			effectStarts.Add(child.gameObject);
		}
	}

	public void StartShining(){
		foreach(GameObject effectStart in effectStarts){
			effectStart.SendMessage("StartShining");
		}
	}

	public void EndShining(){
		foreach(GameObject effectStart in effectStarts){
			effectStart.SendMessage("EndShining");
		}
	}
}
