/*
 * Switches between the normal stage-select background and a special one; this object deactivates
 * itself in Start unless allClear is 1. Each call to touchSpecial resets the selection and fades
 * out either the 35 normal icons or the four icons after them, flipping isSpecial.
 * touchSpecialTest activates the special background directly. touchNormal clears the selection,
 * refreshes both monitors and starts the special background's exit animation, after which Update
 * deactivates that background.
 */
using UnityEngine;

public class special : MonoBehaviour {

    bool isSpecial ;

    bool isReset;
    bool checkSpecialOut;

    GameObject backGround;
    GameObject specialBackGround;

    const int STAGE_NUM = 35;

	// Use this for initialization
	void Start () {
        // Deactivating does not stop the rest of Start, so both background references are still
        // looked up.
        if (PlayerPrefs.GetInt("allClear")!=1)
        {
            this.gameObject.SetActive(false);

        }
        GameObject canvas = GameObject.Find("Canvas");
        backGround = canvas.transform.Find("BackGround").gameObject;
        specialBackGround = canvas.transform.Find("SpecialBackGround").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        // checkSpecialOut is raised by touchNormal right after it sets isOut on the special
        // background's animator.
        if (checkSpecialOut)
        {
            Debug.Log(specialBackGround.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime);
            // isReset keeps a stale normalizedTime from the previous state from hiding the
            // background: one frame must first see the exit animation below 1, and a later frame
            // must see it at 1 or more.
            if (specialBackGround.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime>=1 && isReset)
            {
                checkSpecialOut = false;
                isReset = false;
                specialBackGround.SetActive(false);
            }
            else if(specialBackGround.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
            {
                isReset = true;
            }
        }
    }

    public void touchSpecial()
    {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        fade.stageNumber = 0;
        GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
        // The first call fades out icons 1 to 35 and the next fades out icons 36 to 39, with the
        // calls alternating.
        if (!isSpecial)
        {
            for(int i=0;i<STAGE_NUM;i++)
            {
                GameObject stageIcon = backGround.transform.Find("stageicon" + (i + 1)).gameObject;
                Animator stageIconAnimator = stageIcon.GetComponent<Animator>();
                stageIconAnimator.SetBool("isFadeOut",true);
            }
            isSpecial = true;
        }
        else
        {
            for(int i=0;i<4;i++)
            {
                GameObject stageIcon = backGround.transform.Find("stageicon" + (i + STAGE_NUM + 1)).gameObject;
                Animator stageIconAnimator = stageIcon.GetComponent<Animator>();
                stageIconAnimator.SetBool("isFadeOut", true);
            }
            isSpecial = false;

        }
        this.gameObject.GetComponent<Animator>().SetBool("isFadeIn", false);
        this.gameObject.GetComponent<Animator>().SetBool("isFadeOut", true);
        GameObject stageText = backGround.transform.Find("stageSelectText").gameObject;
        stageText.GetComponent<Animator>().SetBool("isFadeOut", true);
    }

    public void touchSpecialTest()
    {
        specialBackGround.SetActive(true);
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        if (fade.stageNumber!=0)
        {
            // The previously highlighted icon is deselected before the selection drops to 0, which
            // Refresh shows as the noise screen.
            GameObject.Find("stageicon" + fade.stageNumber).GetComponent<Animator>().SetBool("select", false);
        }
        fade.stageNumber = 0;
        GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
    }

    public void touchNormal()
    {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        if(fade.stageNumber != 0)
        {
            GameObject.Find("stageicon" + fade.stageNumber).GetComponent<Animator>().SetBool("select", false);
        }
        fade.stageNumber = 0;

        GameObject.Find("Monitor2").GetComponent<selectMonitor>().Refresh();
        GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
        specialBackGround.GetComponent<Animator>().SetBool("isOut", true);
        checkSpecialOut = true;
    }

    private void setButtonEnabled(bool enabled)
    {
    }
}
