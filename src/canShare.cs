/*
 * Holds two flags that tell whether direct posting to LINE and to Twitter is possible, and Share
 * reads canTwitter before it posts; results arrive as strings through OnResultLine and
 * OnResultTwitter.
 */
using UnityEngine;
using SWorker;

public class canShare : MonoBehaviour
{
    //Text表示用
    public GameObject text;
    //Lineへの投稿出来るかどうか
    public bool canLine = true;
    //Twitterへの投稿出来るかどうか
    public bool canTwitter = true;
    static AndroidJavaObject worker = null;

    void OnEnable()
    {

    }

    //Lineへ投稿できるかの結果を受け取る
    public void OnResultLine(string result)
    {
        // "0" means posting is possible and "1" or "2" mean it is not; any other string leaves the
        // flag at its current value, which starts as true.
        switch (result)
        {
            case "0":
                canLine = true;
                break;
            case "1":
                canLine = false;
                break;
            case "2":
                canLine = false;
                break;
        }
    }

    //Twitterへ投稿できるかの結果を受け取る
    public void OnResultTwitter(string result)
    {
        switch (result)
        {
            case "0":
                canTwitter = true;
                break;
            case "1":
                canTwitter = false;
                break;
            case "2":
                canTwitter = false;
                break;
        }
    }
}
