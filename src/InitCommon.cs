using UnityEngine;

/// <summary>
/// Renames this object on Awake so that paths like "Common/BlackBoard" and "Common/Master" resolve.
/// </summary>
public class InitCommon : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		name = "Common";
		DontDestroyOnLoad(gameObject);
		
	}
	
}
