/*
 * Scrolls this object's ScrollRect horizontally from -0.2 to 1.2 in steps of 0.01 per frame, then
 * waits 2 seconds and starts over, as a looping marquee.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ScrollText : MonoBehaviour {

    ScrollRect scroll;
    private bool isWait;

    void Start()
    {
        scroll = gameObject.GetComponent<ScrollRect>();
        scroll.horizontalNormalizedPosition = -0.2f;
    }

    // Update is called once per frame
    void Update () {
        if (scroll != null)
        {
            // Going from -0.2 to 1.2 takes 140 frames, so the speed depends on the frame rate.
            if (scroll.horizontalNormalizedPosition < 1.2f)
            {
                scroll.horizontalNormalizedPosition += 0.01f;
            }
            else {
                if (!isWait)
                {
                    // StartCoroutine runs DelayMethod up to its first yield at once, so isWait is
                    // already true on the next frame and only one reset is queued.
                    StartCoroutine(DelayMethod(2f, () => {
                        scroll.horizontalNormalizedPosition = -0.2f;
                        isWait = false;
                    }));
                }
            }
        }
    }

    IEnumerator DelayMethod(float waitTime, System.Action action) {
        isWait = true;
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
