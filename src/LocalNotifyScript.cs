using UnityEngine;

/// <summary>
/// ローカルプッシュを発火する
/// </summary>
public class LocalNotifyScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Only logs; addLocalPush schedules no notification.
        addLocalPush(10);
    }
	
    public void addLocalPush(int second)
    {
        // ローカルプッシュを登録する
        Debug.Log("ローカル通知が走ります");
    }
}
