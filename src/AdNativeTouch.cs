/*
 * Handles a tap on a native ad: opens url in the device browser, adds a native click through
 * updateUserData on httpManager, then sends a GET to appLovinUrl in a coroutine that only logs the
 * error or response code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class AdNativeTouch : MonoBehaviour {
    //クリック数増加用
    public string url;
    public string appLovinUrl;

    public void touchAd() {
        Application.OpenURL(url);
        GameObject ad = GameObject.Find("httpManager");
        ad.GetComponent<updateUserData>().updateAdNativeClick();
        StartCoroutine(sendUlr(appLovinUrl));
    }

    private IEnumerator sendUlr(string url) {
        Debug.Log("aaaa" + url);
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.Send();
        if (request.isError) {
            Debug.Log("error");
        } else {
            Debug.Log("code" + request.responseCode);
        }
    }
}
