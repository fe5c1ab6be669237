/*
 * Handles taps on stage icons and scene buttons. On a stage icon, the first tap selects the stage
 * and refreshes the monitors, and a second tap on the same stage starts the fade to sceneName.
 * Objects named return or Start fade straight away. loadSceneTV starts the current selection, and
 * loadSpecialStage either opens the ad popup or proceeds like a normal tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class touchLoadScene : MonoBehaviour {

    public string sceneName;

    public int sceneType;

    public bool canTouch;

    GameObject button;

    bool special;

    int STAGE_NUM = 35;
	// Use this for initialization
	void Start () {
        // On stage icons this script sits on the +SceneLoad child, so button is the parent whose
        // name carries the stage number.
        if (this.gameObject.name == "return")
        {
            button = this.gameObject;
        }
        else if (this.gameObject.name == "Start")
        {
            //ボタンは常に押せる
            button = this.gameObject;
            setEnabled(true);
        }
        else
        {
            button = this.gameObject.transform.parent.gameObject;

        }
	}

    public void loadSceneTV()
    {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        if (fade.stageNumber == 0)
        {
            return;
        }
        SoundManager.playSystemSE(4);
        // Selections of 46 and above replace stage1 with Game in this component's sceneName field,
        // so the change also holds for later calls.
        if (fade.stageNumber >= 46 && sceneName == "stage1")
        {
            sceneName = "Game";
        }
        fade.FadeStart(sceneName, sceneType);
    }
	
	public void loadScene () {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        if (canTouch)
        {
            Debug.Log("load:" + sceneName);

            // Removing every non-digit from the button name gives the stage number; for example,
            // stageicon12 yields 12.
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"[^0-9]");
            if (this.gameObject.name != "return" && this.gameObject.name != "Start")
            {
                int stageNum = int.Parse(rex.Replace(button.name, System.String.Empty));
                // Tapping the stage that is already selected starts it; any other stage moves the
                // highlight and refreshes both monitors.
                if (stageNum == fade.stageNumber)
                {
                    SoundManager.playSystemSE(4);
                    fade.FadeStart(sceneName, sceneType);
                    return;
                }
                else
                {
                    SoundManager.playSystemSE(1);
                    if (fade.stageNumber != 0)
                    {
                        GameObject.Find("stageicon" + fade.stageNumber).GetComponent<Animator>().SetBool("select", false);
                    }
                    fade.stageNumber = int.Parse(rex.Replace(button.name, System.String.Empty));
                    GameObject.Find("stageicon" + fade.stageNumber).GetComponent<Animator>().SetBool("select", true);
                    GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
                    GameObject.Find("Monitor2").GetComponent<selectMonitor>().Refresh();
                    return;
                }


            }
            else
            {
                fade.FadeStart(sceneName, sceneType);
            }
        }
        else if (this.gameObject.name != "return" && this.gameObject.name != "Start")
        {
            if (fade.stageNumber != 0)
            {
                GameObject.Find("stageicon" + fade.stageNumber).GetComponent<Animator>().SetBool("select", false);
            }
            fade.stageNumber = 0;
            if (!this.special)
            {
                GameObject.Find("Monitor").GetComponent<selectMonitor>().Refresh();
            }
            else
            {
                GameObject.Find("Monitor2").GetComponent<selectMonitor>().Refresh();
            }
        }

    }

    public void loadSpecialStage()
    {
        System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"[^0-9]");
        int stageNum = int.Parse(rex.Replace(button.name, System.String.Empty));
        Debug.Log(stageNum);
        // Icon 36 maps to Special1. A value of 0 records the stage on the manager and opens the ad
        // popup, whose reward path calls rewardAdShowed. Any other value forces canTouch, so
        // loadScene selects or starts the stage.
        if (PlayerPrefs.GetInt("Special" + (stageNum - STAGE_NUM)) == 0)
        {
            GameObject.Find("popUp").transform.Find("specialAdPopup").gameObject.SetActive(true);
            GameObject StageSelectManager = GameObject.Find("StageSelectManager");
            StageSelectManager.GetComponent<stageSelectManager>().specialStageNum = stageNum;
        }
        else
        {
            special = true;
            canTouch = true;
            loadScene();
        }
    }

    // 指定したボタンを押せる状態にする
    public void setEnabled(bool enabled)
    {
        // ボタンにアタッチされているButtonコンポーネントを取得
        Button button = this.gameObject.GetComponent<Button>();

        // ボタンの「Enabled」を変える
        button.enabled = enabled;
    }
}
