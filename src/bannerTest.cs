using UnityEngine;

public class bannerTest : MonoBehaviour {
    GameObject ad;
	// Use this for initialization
	void Start () {
        // GameObject.Find skips inactive objects, so AdBanner must be active here.
        ad = GameObject.Find("AdBanner");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void set()
    {
        ad.GetComponent<AdxBanner>().SetVisibility(true);
    }
}
