/*
 * Toggles the up and down scroll arrows each frame from this content panel's vertical position
 * inside its parent window. Start fills in any unassigned arrows by scene name and caches the
 * parent's height, which Update relies on.
 */
using UnityEngine;

public class scrollContentsController : MonoBehaviour {

    private float windowHeight;
    public GameObject arrowUp;
    public GameObject arrowDown;
    public int scrollSize = 10;	
	void Start () {
        if (arrowUp==null)
        {
            arrowUp = GameObject.Find("arrowUp");
        }
        if (arrowDown==null)
        {
            arrowDown = GameObject.Find("arrowDown");
        }
        windowHeight = this.transform.parent.gameObject.GetComponent<RectTransform>().rect.height;
	}
	
	void Update () {

        // With windowHeight 400 and scrollSize 10, the up arrow hides while localPosition.y stays
        // below 210, which is near the top.
        if (this.transform.localPosition.y - windowHeight / 2 < scrollSize)
        {
            if (arrowUp.activeSelf)
            {
                arrowUp.SetActive(false);
            }
        }
        else
        {
            if (!arrowUp.activeSelf)
            {
                arrowUp.SetActive(true);
            }
        }
        // The down arrow hides once the offset passes the content height minus the window height
        // minus scrollSize.
        if (this.transform.localPosition.y - windowHeight / 2 > this.gameObject.GetComponent<RectTransform>().rect.height - windowHeight - scrollSize)
        {
            if (arrowDown.activeSelf)
            {
                arrowDown.SetActive(false);
            }
        }
        else
        {
            if (!arrowDown.activeSelf)
            {
                arrowDown.SetActive(true);
            }
        }
    }
}
