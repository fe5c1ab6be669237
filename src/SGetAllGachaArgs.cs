using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour whose Start and Update are empty, so it holds no request fields.
/// </summary>
public class SGetAllGachaArgs : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
