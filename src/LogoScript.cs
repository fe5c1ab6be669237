/*
 * Waits a set time once the splash screen is gone, counting in fixed-rate steps. It then asks the
 * FadeManager's fadeScript once to FadeStart with "title" and 0, after setting its fade and
 * blackout times.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour {

    int flag = 0;
    int count = 0;
    public int second = 5;
    GameObject fadeManager;
    // Use this for initialization
    void Start () {
        fadeManager = GameObject.Find("FadeManager");
        fadeScript fadescript = fadeManager.GetComponent<fadeScript>();
        fadescript.FADE_TIME = 0.5f;
        fadescript.BLACKOUT_TIME = 0.5f;
    }
	
	// Update is called once per frame
	void Update () {
        if (!Application.isShowingSplashScreen)
        {
            // With second at 5 the threshold is 250 fixed steps, or 5 s at a 0.02 s fixed
            // timestep.
            if (flag == 0 && count >= 50 * second) {
                flag = 1;
            }

            if (flag == 1) {
                fadeManager.GetComponent<fadeScript>().FadeStart("title",0);
                flag = 2;
            }
        }
    }

    void FixedUpdate()
    {
        if (!Application.isShowingSplashScreen)
        {
            count++;
        }
    }
}
