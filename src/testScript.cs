using UnityEngine;

public class testScript : MonoBehaviour {
    int A = 0x00000004;

	// Use this for initialization
	void Start () {
		// 4 has no bit 2 set, so this never logs.
		if((A & 0x00000002) == 2)
        {
            Debug.Log("OK");
        }
	}
}
