/*
 * Runs a paged how-to panel with left and right arrows. index tracks the current page, starting at
 * 0. Each arrow sets animator bools on the current panel and its neighbour, hides the arrow at
 * either end, and blocks both arrows for 0.2 seconds. Update watches layer 0 of this object's
 * Animator: once howToIn has finished it enables the black button, and once howToOut has finished
 * it destroys the panel, which cancel triggers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class howToManager : MonoBehaviour {
    [SerializeField]
    Transform[] howToPanel;
    GameObject left;
    GameObject right;

    Animator howToAnime;
    systemManager systemManager;
    /// <summary>
    /// Stays between 0 and howToPanel.Length - 1, because the left arrow is hidden at 0 and the
    /// right arrow at the last page.
    /// </summary>
    int index;
	// Use this for initialization
	void Start () {
        left = transform.Find("back/left").gameObject;
        right = transform.Find("back/right").gameObject;
        // Kept disabled until the intro animation has finished, when Update enables it.
        transform.Find("black").GetComponent<Button>().enabled = false;
        left.SetActive(false);
        howToAnime = gameObject.GetComponent<Animator>();

        // システムマネージャーを参照
        GameObject gmSystemManager = GameObject.Find("SystemManager");

        // The system manager is optional; cancel checks for null before using it.
        if (gmSystemManager != null)
        {
            this.systemManager = gmSystemManager.GetComponent<systemManager>();
        }
     
    }

    void Update()
    {
        if (howToAnime.GetCurrentAnimatorStateInfo(0).IsName("howToOut"))
        {
            // A normalizedTime above 1 means the state has played through once.
            if (howToAnime.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
            }
        }
        else if(howToAnime.GetCurrentAnimatorStateInfo(0).IsName("howToIn"))
        {
            if (howToAnime.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
            {
                transform.Find("black").GetComponent<Button>().enabled = true;
            }
        }
    }


    public void leftButton()
    {
        StartCoroutine(animetionWait());

        // Moving from page 2 animates panels 2 and 1, then index becomes 1.
        howToPanel[index].gameObject.GetComponent<Animator>().SetBool("isRight", true);
        howToPanel[index-1].gameObject.GetComponent<Animator>().SetBool("isLeft", false);

        index--;
        if (index==0)
        {
            left.SetActive(false);
        }
        // After a step left there is always a later page, so the right arrow is shown again.
        right.SetActive(true);
    }

    public void rightButton()
    {
        StartCoroutine(animetionWait());

        howToPanel[index].gameObject.GetComponent<Animator>().SetBool("isLeft", true);
        howToPanel[index+1].gameObject.GetComponent<Animator>().SetBool("isRight", false);
        
        index++;
        // With three panels, a step from page 1 to page 2 hides the right arrow.
        if (index == howToPanel.Length-1)
        {
            right.SetActive(false);
        }
        left.SetActive(true);
    }

    IEnumerator animetionWait()
    {
        // Both arrows are disabled during the slide so repeated taps cannot move index
        // mid-animation.
        right.GetComponent<Button>().enabled = false;
        left.GetComponent<Button>().enabled = false;
        yield return new WaitForSeconds(0.2f);

        right.GetComponent<Button>().enabled = true;
        left.GetComponent<Button>().enabled = true;
    }

    public void cancel()
    {
        howToAnime.SetBool("isOut", true);
        if (this.systemManager != null)
        {
            systemManager.howToShow = false;
        }
        // timerManage(false) is called only when no menu is open and adDelete is 1; GetInt returns
        // 0 for a missing key.
        if (this.systemManager != null
           && !this.systemManager.menu
           && PlayerPrefs.GetInt("adDelete") == 1)
        {
            this.systemManager.timerManage(false);
        }
        

    }
}
