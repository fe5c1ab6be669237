using UnityEngine;

/// <summary>
/// Unity still calls the empty Update every frame while this is enabled.
/// </summary>
public class DownloadMaterialData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
