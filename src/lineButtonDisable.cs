/*
 * Each time this button is enabled, it is disabled and greyed to 0.75 if the canShare component's
 * canLine is false; otherwise it is re-enabled at full colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class lineButtonDisable : MonoBehaviour
{
    void OnEnable()
    {
        GameObject can = GameObject.Find("canShare");
        canShare share = can.GetComponent<canShare>();
        if(share.canLine == false)
        {
                        gameObject.GetComponent<Button>().enabled = false;
                        gameObject.GetComponent<Image>().color =  Vector4.one*0.75f;
        }
        else
        {
                        gameObject.GetComponent<Button>().enabled = true;
                        gameObject.GetComponent<Image>().color =  Vector4.one;
        }
    }
}
