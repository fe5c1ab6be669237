/*
 * Sends the message named by targetMessage to the GameObject named by targetObject, both set in
 * the inspector; the object is found once in Start.
 */
using UnityEngine;
public class SampleButton
    : MonoBehaviour
{
    private GameObject
        gmTargetObject;

    public string targetObject = "Main Camera";
    public string targetMessage = "TapSceneChangeButtonToB";

    private void Start()
    {
        this.gmTargetObject = GameObject.Find(this.targetObject);
    }

    public void TapButton()
    {
        this.gmTargetObject.SendMessage(this.targetMessage);
    }
}
