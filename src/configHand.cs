/*
 * Animates hand pointers next to the BGM and SE settings. Every half second it reads each setting
 * from PlayerPrefs. For a setting stored as 1, it shows that row's hands with one of the two
 * images visible, swapping sides each tick. Rows with any other value have both hands hidden.
 */
using UnityEngine;

public class configHand : MonoBehaviour {
    private string parentName;

    private float timeCount;
    /// <summary>
    /// Chooses which hand image shows this tick: false shows the right image, true the left.
    /// </summary>
    private bool isActive;

    private GameObject bgmHandRight;
    private GameObject bgmHandLeft;
    private GameObject seHandRight;
    private GameObject seHandLeft;

    // Use this for initialization
    void Start () {
        bgmHandRight = gameObject.transform.Find("BGM").Find("handRight").gameObject;
        bgmHandLeft = gameObject.transform.Find("BGM").Find("handLeft").gameObject;

        seHandRight = gameObject.transform.Find("SE").Find("handRight").gameObject;
        seHandLeft = gameObject.transform.Find("SE").Find("handLeft").gameObject;

        isActive = false;
        timeCount = 0f;

    }
	
	// Update is called once per frame
	void Update () {
        timeCount += Time.deltaTime;

        // The counter is reset to zero rather than reduced. A frame landing at 0.52 s therefore
        // drops the extra 0.02 s, and ticks stretch slightly past half a second.
        if(timeCount > 0.5f)
        {
            setActiveHand();
            timeCount = 0f;
        }
    }

    void setActiveHand()
    {
        // Set when at least one row is shown; with both settings off, isActive is left unchanged.
        bool isOnly = false;

        if(PlayerPrefs.GetInt("BGM") == 1)
        {
            bgmHandRight.SetActive(true);
            bgmHandLeft.SetActive(true);

            bgmHandRight.GetComponent<UnityEngine.UI.Image>().enabled = !isActive;
            bgmHandLeft.GetComponent<UnityEngine.UI.Image>().enabled = isActive;

            isOnly = true;
        }
        else
        {
            bgmHandRight.SetActive(false);
            bgmHandLeft.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SE") == 1)
        {
            seHandRight.SetActive(true);
            seHandLeft.SetActive(true);

            seHandRight.GetComponent<UnityEngine.UI.Image>().enabled = !isActive;
            seHandLeft.GetComponent<UnityEngine.UI.Image>().enabled = isActive;

            isOnly = true;
        }
        else
        {
            seHandRight.SetActive(false);
            seHandLeft.SetActive(false);
        }

        if (isOnly)
        {
            isActive = !isActive;
        }
    }
}
