using UnityEngine;

/// <summary>
/// On popUp/HintWindow: after a rewarded ad, shows the current stage's hint prefab
/// (Resources StageHint/stage{N}_1, the one ButtonEnable checks for) inside the window.
/// </summary>
public class hintSystem : MonoBehaviour
{
    GameObject hint;

    public void popUpHint()
    {
        gameObject.SetActive(true);
        //すでに出しているときはそのまま
        if (hint != null)
        {
            return;
        }
        int stageNumber = GameObject.Find("FadeManager").GetComponent<fadeScript>().stageNumber;
        GameObject prefab = Resources.Load<GameObject>("StageHint/stage" + stageNumber + "_1");
        if (prefab == null)
        {
            Debug.Log("no hint: stage" + stageNumber);
            return;
        }
        hint = Instantiate<GameObject>(prefab, this.transform);
    }
}
