/*
 * Picks the settings background for the platform: Android uses BackGroundAndroid, while iPhone and
 * every other platform use BackGroundIOS. The chosen child is renamed BackGround so the shared
 * paths below find it. When adDelete is stored as 1, the iOS layout swaps the purchase button for
 * the adDeleteText label.
 */
using UnityEngine;

public class configManage : MonoBehaviour {

    // Use this for initialization
    void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameObject.transform.Find("BackGroundIOS").name = "BackGround";
            if (PlayerPrefs.GetInt("adDelete") == 1)
            {
                gameObject.transform.Find("BackGround/adDelete/purchase").gameObject.SetActive(false);
                gameObject.transform.Find("BackGround/adDelete/adDeleteText").gameObject.SetActive(true);
            }

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            gameObject.transform.Find("BackGroundAndroid").name = "BackGround";

        }
        else
        {
            gameObject.transform.Find("BackGroundIOS").name = "BackGround";
            if (PlayerPrefs.GetInt("adDelete") == 1)
            {
                gameObject.transform.Find("BackGround/adDelete/purchase").gameObject.SetActive(false);
                gameObject.transform.Find("BackGround/adDelete/adDeleteText").gameObject.SetActive(true);
            }
        }
        // Found by its new name, so the rename above must come first.
        gameObject.transform.Find("BackGround").gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
