/*
 * Counts down 10 seconds before play and holds the system timer with timerManage(true). The
 * countdown advances only while no how-to is shown. At zero it swaps to the start text and enables
 * the start button, which calls timerManage(false) and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class startWait : MonoBehaviour {
    
    GameObject secondText;
    systemManager systemManager;
    float time = 10;
    // Use this for initialization
    void Start () {
        secondText = transform.Find("back/SecondText").gameObject;
        systemManager = GameObject.Find("SystemManager").GetComponent<systemManager>();
        systemManager.timerManage(true);
    }

    void FixedUpdate()
    {
        // Stops updating once time reaches 0; inside FixedUpdate, Time.deltaTime gives the fixed
        // step.
        if (!systemManager.howToShow &&time > 0)
        {
            time -= Time.deltaTime;
            if (time > 0)
            {
                // Rounds up to whole seconds: 9.3 shows 10, and 0.2 shows 1.
                secondText.GetComponent<Text>().text = ((int)time+1).ToString();
            }
            else
            {
                secondText.SetActive(false);
                transform.Find("back/StartText").gameObject.SetActive(true);
                transform.Find("back/start").gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }

    public void startButton()
    {
        systemManager.timerManage(false);
        gameObject.SetActive(false);
    }

}
