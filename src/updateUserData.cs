/*
 * Keeps per-device counters in PlayerPrefs from one object that persists across scenes: play
 * minutes, logins, last login, ad views and clicks, cleared stages and special unlocks. Each
 * method reads a key, derives a value and writes it back. Nothing here sends data; httpsTest reads
 * these keys when it builds its update post.
 */
using UnityEngine;

public class updateUserData : MonoBehaviour {

	public static updateUserData instance;
	private float time;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
		time = 0.0f;
	}

	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled by Time.timeScale. time resets to 0 rather than subtracting 60,
		// so the overshoot from the last frame is dropped.
		time += Time.deltaTime;
		if (time >= 60.0f)
		{
			time = 0.0f;
			// totalPlayTime therefore counts whole minutes.
			updateTotalPlayTime();
		}
	}

	/// <summary>
	/// Counts the set bits of the stageClear mask for stages 5 to 34, which stageBit maps to the
	/// values 1 through 2^29; a mask of 7 gives 3.
	/// </summary>
	public int stageClearLock()
    {//消した数
        int stageClear = PlayerPrefs.GetInt("stageClear");
        int cnt = 0;
        for (int i = 5; i < 35; i++)
        {
            if ((stageClear & stageBit(i)) != 0)
            {
                cnt++;
            }
        }
        return cnt;
    }

	public int stageBit(int stageNumber)
	{
		// Stages up to 5 all share the value 1. Stage n above that uses 2^(n-5), so stage 6 is 2
		// and stage 34 is 2^29, which the float Pow gives exactly.
		if (stageNumber <= 5)
		{
			return 1;
		}
		return (int)Mathf.Pow(2,stageNumber-5);
	}

    public void updateClearStageNumber()
    {
		//ステージクリアした数
        int clearStageNumber = stageClearLock();
        Debug.Log("stageClear" + clearStageNumber);
		//スペシャル解放の数を足す
        for (int i = 0; i < 13; i++)
        {
            // Only a stored value of exactly 1 counts here.
            if (PlayerPrefs.GetInt("Special" + (i + 1)) == 1)
            {
                clearStageNumber ++ ;
            }
        }
        PlayerPrefs.SetInt("clearStageNumber",clearStageNumber);
    }

	public void updateLastLogin()
	{
		PlayerPrefs.SetString("lastLogin", convertDatetimeToString(System.DateTime.Now));
	}
	public void updateLoginNumberOfTimes()
	{
        int loginNumberOfTimes = PlayerPrefs.GetInt("loginNumberOfTimes");
        PlayerPrefs.SetInt("loginNumberOfTimes", loginNumberOfTimes + 1);
	}
	public void updateTotalPlayTime()
	{
        int totalPlayTime = PlayerPrefs.GetInt("totalPlayTime");
        PlayerPrefs.SetInt("totalPlayTime", totalPlayTime + 1);
	}
	public void updatePayDate(string date)
	{
        PlayerPrefs.SetString("payDate", date);
	}
	public void updatePayStageNumber(int number)
	{
		//広告削除していたら更新しない
        if (PlayerPrefs.GetInt("adDelete") == 0) {
			//6ステージ以前からクリアしてしたら1
			if (number <= 5)
			{
				number = 1;
			}
			else {
				number = number - 5;
			}
			PlayerPrefs.SetInt("payStageNumber", number);
        }
	}
	public void updateAdInterShowCount()
	{
        int num = PlayerPrefs.GetInt("adInterShowCount");
        PlayerPrefs.SetInt("adInterShowCount", num + 1);
	}
	public void updateAdInterClick()
	{
		int num = PlayerPrefs.GetInt("adInterClick");
        PlayerPrefs.SetInt("adInterClick", num + 1);
	}
	public void updateAdRewardClick()
	{
		int num = PlayerPrefs.GetInt("adRewardClick");
        PlayerPrefs.SetInt("adRewardClick", num + 1);
	}
	public void updateAdRewardShowCount()
	{
        int num = PlayerPrefs.GetInt("adRewardShowCount");
        PlayerPrefs.SetInt("adRewardShowCount", num + 1);
	}
	public void updateAdNativeShowCount()
	{
        int num = PlayerPrefs.GetInt("adNativeShowCount");
        PlayerPrefs.SetInt("adNativeShowCount", num + 1);
	}
	public void updateAdNativeClick()
	{
        int num = PlayerPrefs.GetInt("adNativeClick");
        PlayerPrefs.SetInt("adNativeClick", num + 1);
	}

	public void updateSpecialReleaseNum()
    {
		int cnt = 0;
        for (int i = 0; i < 13; i++)
        {
            // Any nonzero value counts, unlike updateClearStageNumber, which needs exactly 1.
            if (PlayerPrefs.GetInt("Special" + (i + 1)) != 0)
            {
                cnt++;
            }
			else {
				Debug.Log(i);
			}
		}
		// The first 5 are subtracted, so 8 set gives 3, and fewer than 5 gives a negative number,
		// down to -5.
		cnt = cnt - 5;
		PlayerPrefs.SetInt("specialReleaseNum",cnt);
	}

	public void updateQuestionResult(int num)
    {
        PlayerPrefs.SetInt("questionResult",num);
    }

	public void updatePushReview(bool pushReview)
    {
        if (pushReview)
        {
            PlayerPrefs.SetInt("pushReview", 1);
        }
        else
        {
            PlayerPrefs.SetInt("pushReview", 0);
        }
    }

	string convertDatetimeToString(System.DateTime datetime)
    {
        // Gives local time in the 19-character form httpsTest uses for dates.
        return datetime.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
