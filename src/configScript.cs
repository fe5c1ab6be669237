/*
 * Runs on the on and off buttons of the sound settings panel. Start shows the BGM or SE button
 * pair that matches the PlayerPrefs value. The touch handlers write the new volume straight into
 * the SoundManager's child AudioSource and save 1 or 0 under the same key. Update follows the
 * parent Animator, so cancel only works after the opening animation, and the panel's grandparent
 * is hidden once the closing animation ends.
 */
using UnityEngine;

public class configScript : MonoBehaviour {
    private Animator configAnime;

    private GameObject soundManager;
    private bool isCancel;
    /// <summary>
    /// Set once the cancel state has restarted at time 0, so a finished earlier state still reading
    /// 1 or more is not taken for the end of the closing animation.
    /// </summary>
    private bool isNextState;
    private bool canTouchCancel;


    // Use this for initialization
    void Start () {
        configAnime = gameObject.transform.parent.gameObject.GetComponent<Animator>();
        soundManager = GameObject.Find("SoundManager");


        if (gameObject.name == "bgmOnWhite" || gameObject.name == "bgmOffWhite")
        {
            if (PlayerPrefs.GetInt("BGM") == 1)
            {
                setActiveOnOff("bgm", true);
            }
            else
            {
                setActiveOnOff("bgm", false);
            }
        }

        if (gameObject.name == "seOnWhite" || gameObject.name == "seOffWhite")
        {
            if (PlayerPrefs.GetInt("SE") == 1)
            {
                setActiveOnOff("se", true);
            }
            else
            {
                setActiveOnOff("se", false);
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
        if(configAnime != null)
        {
            if (isCancel)
            {
                if( configAnime.GetCurrentAnimatorStateInfo(0).normalizedTime == 0f)
                {
                    isNextState = true;
                }

                if (configAnime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f && isNextState)
                {
                    GameObject obj = gameObject.transform.parent.parent.gameObject;
                    isCancel = false;
                    isNextState = false;
                    canTouchCancel = false;
                    obj.SetActive(false);
                }
            }
            else
            {
                // Before cancel, a normalized time past 1 means the opening animation has played
                // through, which unlocks touchCancel.
                if(configAnime.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f)
                {
                    canTouchCancel = true;
                }
            }
        }
    }

    public void touchCancel()
    {
        // The isCancel check makes another tap during the closing animation do nothing; number 2
        // plays the cancel sound.
        if (canTouchCancel && !isCancel)
        {
            configAnime.SetTrigger("isCancel");    
            soundManager.GetComponent<SoundManager>().systemSE(2);
            isCancel = true;
        }
    }

    public void touchBgmOn()
    {
        if (soundManager != null)
        {
            GameObject obj = soundManager.transform.Find("BGM").gameObject;
            AudioSource bgm = obj.GetComponent<AudioSource>();
            bgm.volume = 1;
            // Saved so the SoundManager reads the same volume in its next Awake.
            PlayerPrefs.SetInt("BGM", 1);
            setActiveOnOff("bgm",true);
        }
    }

    public void touchBgmOff()
    {
        if (soundManager != null)
        {
            GameObject obj = soundManager.transform.Find("BGM").gameObject;
            AudioSource bgm = obj.GetComponent<AudioSource>();
            bgm.volume = 0;
            PlayerPrefs.SetInt("BGM", 0);
            setActiveOnOff("bgm", false);
        }
    }

    public void touchSeOn()
    {
        if (soundManager != null)
        {
            GameObject obj = soundManager.transform.Find("SE").gameObject;
            AudioSource se = obj.GetComponent<AudioSource>();
            se.volume = 1;
            PlayerPrefs.SetInt("SE", 1);
            setActiveOnOff("se", true);
        }
    }

    public void touchSeOff()
    {
        if (soundManager != null)
        {
            GameObject obj = soundManager.transform.Find("SE").gameObject;
            AudioSource se = obj.GetComponent<AudioSource>();
            se.volume = 0;
            PlayerPrefs.SetInt("SE", 0);
            setActiveOnOff("se", false);
        }
    }

    void setActive(string name, bool isActive)
    {
        if (gameObject.name == name)
        {
            gameObject.SetActive(isActive);
        }
    }
    
    /// <summary>
    /// Each button keeps a coloured and a white sibling for each state. With name bgm and isOn
    /// true, bgmOn and bgmOffWhite show while bgmOff and bgmOnWhite hide; false does the reverse.
    /// </summary>
    void setActiveOnOff( string name, bool isOn)
    {
        gameObject.transform.parent.Find( name + "On").gameObject.SetActive(isOn);
        gameObject.transform.parent.Find(name + "Off").gameObject.SetActive(!isOn);
        gameObject.transform.parent.Find(name + "OnWhite").gameObject.SetActive(!isOn);
        gameObject.transform.parent.Find(name + "OffWhite").gameObject.SetActive(isOn);
    }

}
