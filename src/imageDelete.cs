using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour; it only marks an object.
/// </summary>
public class imageDelete : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update () {
	}
}
