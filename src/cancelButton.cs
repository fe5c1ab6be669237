/*
 * Closes its parent panel with an exit animation. touchCancel sets isOut on the parent's Animator.
 * Update watches layer 0, and once the HowOut state has played past its end, meaning
 * normalizedTime is above 1, it deactivates the parent.
 */
using UnityEngine;

public class cancelButton : MonoBehaviour {
    Animator howToAnime;
    GameObject howToPlay;
    GameObject descriptionText;
    
    // Use this for initialization
    void Start () {
        // The Animator comes from the parent, which is also the object deactivated in Update.
        howToAnime = base.gameObject.transform.parent.gameObject.GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update () {
        if (howToAnime.GetCurrentAnimatorStateInfo(0).IsName("HowOut"))
        {
            if (howToAnime.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
            {
                base.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void touchCancel()
    {
        howToAnime.SetBool("isOut", true);
    }
}
