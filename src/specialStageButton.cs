/*
 * Disables this button on Awake when the selected stage is in nextButtonDelete. Stage 34 is
 * handled first: it stays usable only when fade.stageClearLock() returns 30, and otherwise the
 * text object is shown and the button is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class specialStageButton : MonoBehaviour {
    List<int> nextButtonDelete = new List<int>() { 38, 41, 44,34,35 };
    public GameObject text;
	void Awake () {
        GameObject FadeManager = GameObject.Find("FadeManager");
        fadeScript fade = FadeManager.GetComponent<fadeScript>();
        if (fade.stageNumber==34)
        {
            if (fade.stageClearLock()==30)
            {
                return;
            }
            else
            {
                text.SetActive(true);
                GetComponent<Button>().interactable = false;
                return;
            }
        }
		if (nextButtonDelete.Contains(fade.stageNumber))
        { 
            //ButtonはinteractableをFalseに.
            GetComponent<Button>().interactable = false;
        }
	}
}
