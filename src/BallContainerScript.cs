using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; BallMakerScript finds the "BallContainer" object by name to use
/// as the parent for spawned balls.
/// </summary>
public class BallContainerScript : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
