/*
 * Drives a stage-preview monitor from the selected stage number held on the shared fadeScript.
 * Refresh hides each non-null monitor entry. For stage 0 it shows only the noise object. Otherwise
 * it restarts the change-noise animation, sets the title text, and shows either the stage's own
 * monitor or monitor 0, depending on whether the stage's bit is set in the saved stageClear mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectMonitor : MonoBehaviour {
    private fadeScript fade;

    public GameObject noise;

    public GameObject[] monitor;
    public GameObject changeNoise;

    public Text text;

    //半角全角 変換用定数
    private const int ConvertionConstant = 0xFEE0;

    void Start () {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fade = FadeManager.GetComponent<fadeScript>();
        Refresh();
    }
	
    /// <summary>
    /// Other scripts call this after changing fade.stageNumber so the monitor follows the new
    /// selection, and Start calls it once at load.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < monitor.Length;i++)
        {
            if (monitor[i]!=null)
            {
                monitor[i].SetActive(false);
            }
        }
        if (fade.stageNumber== 0)
        {
            noise.SetActive(true);
        }
        else
        {
            noise.SetActive(false);
            changeNoise.GetComponent<Animator>().Play("monitor_noise2", 0 ,0);
            if (stageClear(fade.stageNumber))
            {
                if (monitor[fade.stageNumber]!=null)
                {
                    monitor[fade.stageNumber].SetActive(true);
                }
                
            }
            else
            {
                // A stage without its clear bit shows the element at index 0 in place of its own
                // monitor.
                monitor[0].SetActive(true);
            }

            text.text = fade.titles[fade.stageNumber];
        }

    }

    private string convertHalfToFull(int number)
    {
       if(number<10)
        {
            return string.Empty + (char)(number.ToString()[0] + ConvertionConstant);
        }else if(number<100)
        {
            int first = number / 10;
            int second = number % 10;
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant) + (char)(second.ToString()[0] + ConvertionConstant);
        }else if(number<1000)
        {
            int first = number / 100;
            int second = (number % 100) / 10;
            int third = number % 10;
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant) + (char)(second.ToString()[0] + ConvertionConstant) + (char)(third.ToString()[0] + ConvertionConstant);
        }
        return "１";

    }

    private bool stageClear(int stageNum)
    {
        int stageClear = PlayerPrefs.GetInt("stageClear");
        return (stageClear & stageBit(stageNum)) != 0;
    }

    /// <summary>
    /// Stages 1 to 5 share bit 1, and stage n above 5 uses 2^(n-5), so stage 6 maps to 2 and stage
    /// 8 maps to 8.
    /// </summary>
    private int stageBit(int stageNumber)
    {
        if (stageNumber <= 5)
        {
            return 1;
        }
        else
        {
            return (int)Mathf.Pow(2,stageNumber-5);

        }
    }
}
