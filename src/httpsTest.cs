/*
 * Registers this device with a server and reports its play and ad statistics from one object that
 * persists across scenes. On first launch Start makes a random 10-character id, posts it to the
 * insert endpoint and writes default counters to PlayerPrefs. On later launches it bumps the login
 * count and last-login time through the updateUserData component. Requests are written
 * synchronously, but responses are read on callback threads that touch only static fields. Update
 * then acts on those fields on the main thread, retrying a failed insert or storing a returned
 * payDate, and pausing posts every counter.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Net.Security;

public class httpsTest : MonoBehaviour {

	static readonly string userIdChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
	static readonly string INSERT_URL = "https://203.0.113.15/escapecat/insert.php";
	static readonly string UPDATE_URL = "https://203.0.113.15/escapecat/update.php";
	static readonly string INSERT = "insert";
	static readonly string UPDATE = "update";

    /// <summary>
    /// These are static so the static response callbacks, which run off the main thread, can hand
    /// results to Update: responseData and bufferData hold the body being read, and the flags and
    /// strings carry outcomes.
    /// </summary>
    static MemoryStream responseData;
    static byte[] bufferData;
    static bool insertFail = false;
    static string payDate = string.Empty;
    static bool updatePayDate = false;
    static string debugText = string.Empty;
    public static httpsTest instance;

    /// <summary>
    /// Counts insert retries since the last give-up; Update caps it at 5.
    /// </summary>
    int failCount = 0;

    /// <summary>
    /// Holds the id from the latest createPostData call; setUserData saves it.
    /// </summary>
    string userId = string.Empty;
	
	//やけくそ処理
    private readonly List<string> TrustedThumbprints = new List<string>()
    {
      "B0238C547A905BFA119C4E8BACCAEACF36491FF6"       // GlobalSign Root RG1 - SHA1
    };

    /// <summary>
    /// Chain status bits the certificate callback tolerates: a chain whose only problems are these
    /// bits can still be accepted if one of its certificates matches TrustedThumbprints.
    /// </summary>
    private const X509ChainStatusFlags IgnoreChainStatus =
        X509ChainStatusFlags.UntrustedRoot             // 32
        | X509ChainStatusFlags.RevocationStatusUnknown // 64
        | X509ChainStatusFlags.PartialChain            // 65536
        | X509ChainStatusFlags.OfflineRevocation       // 16777216
        ;

    void Awake()
    {
        // Only the first instance is kept; any later copy destroys its own GameObject.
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

	void Start()
	{
        Debug.Log(PlayerPrefs.GetString("userId"));
		// GetString returns an empty string for a missing key, so this branch runs on first launch
		// and again after Update gives up on failed inserts.
		if (PlayerPrefs.GetString("userId") == string.Empty) {
			byte[] postData = createPostData(INSERT);
			httpPostData(postData, INSERT_URL);
            // Runs as soon as the request is sent, before any response, so the new id and zeroed
            // counters are stored even if the insert later fails.
            setUserData();
        }
		else {
            // The updateUserData component must sit on this same GameObject, or GetComponent
            // returns null here.
            gameObject.GetComponent<updateUserData>().updateLoginNumberOfTimes();
            gameObject.GetComponent<updateUserData>().updateLastLogin();
		}
	}

    void Update()
    {
        // Each retry builds a new id, because createPostData(INSERT) regenerates userId, and saves
        // it with reset counters.
        if (insertFail && failCount < 5)
        {
            insertFail = false;
            failCount++;
            byte[] postData = createPostData(INSERT);
            httpPostData(postData, INSERT_URL);
            setUserData();
        }
        else if (failCount >= 5)
        {
            PlayerPrefs.SetString("userId", string.Empty);
            failCount = 0;
            insertFail = false;
        }
        // payDate arrives on a callback thread; it is applied here because the component and
        // PlayerPrefs are used from Unity's main thread.
        if (updatePayDate)
        {
            gameObject.GetComponent<updateUserData>().updatePayDate(payDate);
            updatePayDate = false;
        }
		// Looks up adCanvas/adDebugText under this object every frame and shows the latest
		// response body; the path must exist, or Find returns null and this line throws.
		gameObject.transform.Find("adCanvas/adDebugText").gameObject.GetComponent<UnityEngine.UI.Text>().text = debugText;
    }

	/// <summary>
	/// Blocking form of the post: it waits on the calling thread for the whole response and only
	/// logs the status code and body, with no timeout and no failure flag.
	/// </summary>
	void httpsPostData(byte[] postData, string url)
	{
		ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
        // リクエストの作成
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);	// お決まり文句
        // リクエストのメソッドをPOSTに
        request.Method = "POST";
        // ポスト送信するデータの種類を指定
        request.ContentType = "application/x-www-form-urlencoded";
        // ポストするデータの長さを指定
        request.ContentLength = postData.Length;

        // リクエストのストリームを取得
        Stream reqStream = request.GetRequestStream();

        // ストリームにデータを送信
        reqStream.Write(postData, 0, postData.Length);
        // 送信したのでストリームを閉じる
        reqStream.Close();

        // レスポンスを取得
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        // HTTPステータスを取得
        int status = (int)response.StatusCode;
        // レスポンスのストリームを取得
        Stream resStream = response.GetResponseStream();

        // ストリームから取得したデータを文字列に変換
        string result = new StreamReader(resStream).ReadToEnd();
        // レスポンスを閉じる
        response.Close();
        Debug.Log("status: " + status);
        Debug.Log(result);
    }

    void httpPostData(byte[] postData, string url)
	{
        try
        { 
		    // ServicePointManager is process-wide, so from here on this callback judges every
		    // HTTPS certificate that HttpWebRequest meets in the app.
		    ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
            // リクエストの作成
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);  // お決まり文句
            // リクエストのメソッドをPOSTに
            request.Method = "POST";
            // 2秒タイムアウト
            request.Timeout = 2000;
            // ポスト送信するデータの種類を指定
            request.ContentType = "application/x-www-form-urlencoded";
            // ポストするデータの長さを指定
            request.ContentLength = postData.Length;

            // リクエストのストリームを取得
            Stream reqStream = request.GetRequestStream();

            // ストリームにデータを送信
            reqStream.Write(postData, 0, postData.Length);
            // 送信したのでストリームを閉じる
            reqStream.Close();

            // The request itself is passed as state, so responseCallBack can end the call and tell
            // an insert from an update by its URI.
            request.BeginGetResponse(new AsyncCallback(responseCallBack), request);
        }
        catch (Exception)
        {
            // Any exception while connecting or writing lands here, not only timeouts; only insert
            // failures are flagged for Update to retry, and a failed update post is dropped.
            Debug.Log("タイムアウト");
            if (url == INSERT_URL)
            {
                insertFail = true;
            }
        }
    }

    /// <summary>
    /// Runs on a callback thread, so it only logs and sets static fields. On success it starts the
    /// chunked read; on any failure it closes whatever response exists and flags a failed insert.
    /// </summary>
    static void responseCallBack(IAsyncResult ar)
    {
        HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
        HttpWebResponse response = null;
        try
        {
            // レスポンスを取得
            response = (HttpWebResponse)request.EndGetResponse(ar);
            // レスポンスのストリームを取得
            Stream resStream = response.GetResponseStream();

            // Fresh buffers are made for each response; because they are static, the read chain
            // assumes only one body is being read at a time.
            responseData = new MemoryStream();
            bufferData = new byte[1024];
            resStream.BeginRead(bufferData, 0, bufferData.Length, new AsyncCallback(readCallBack), resStream);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            if (response != null)
            {
                response.Close();
            }
            // A WebException for an HTTP error status carries its own response, and that response
            // is closed too.
            WebException we = e as WebException;
            if (we != null && we.Response != null)
            {
                we.Response.Close();
            }
            if (request.RequestUri.AbsoluteUri == INSERT_URL)
            {
                insertFail = true;
            }
        }
    }

    /// <summary>
    /// Read loop: each callback appends its chunk and asks for the next, until EndRead returns 0 at
    /// end of stream. A 2500-byte body arrives as 1024, 1024 and 452 bytes, then 0.
    /// </summary>
    static void readCallBack(IAsyncResult ar)
    {
        Stream resStream = (Stream)ar.AsyncState;
        int reads = resStream.EndRead(ar);
        if (reads > 0)
        {
            responseData.Write(bufferData, 0, reads);
            resStream.BeginRead(bufferData, 0, bufferData.Length, new AsyncCallback(readCallBack), resStream);
        }
        else
        {
            // ストリームから取得したデータを文字列に変換
            byte[] readData = responseData.ToArray();
            // The body is decoded as UTF-8 and kept in debugText for Update to display.
            string result = System.Text.Encoding.UTF8.GetString(readData);
            debugText = result;
            Debug.Log(result);
            // レスポンスを閉じる
            resStream.Close();
            responseData.Close();
            // A body containing error:insert counts as a failed insert even though the HTTP call
            // itself succeeded.
            if (result.Contains("error:insert"))
            {
                Debug.Log("insert失敗");
                insertFail = true;
            }
            else
            {
                if (result.Contains("payDate:")) {
                    // Skips the 8 characters of "payDate:" and takes the next 19, the length of
                    // the yyyy-MM-dd HH:mm:ss form; if fewer than 19 characters follow, Substring
                    // throws on this thread.
                    payDate = result.Substring(result.IndexOf("payDate:") + 8, 19);
                    updatePayDate = true;
                }
            }
        }
    }

/// <summary>
/// Checks in order: accept when there are no policy errors; accept if the server's own certificate
/// thumbprint is listed; reject any error other than a chain error; reject if any chain status has
/// a bit outside IgnoreChainStatus; accept if any certificate in the chain is listed; otherwise
/// reject.
/// </summary>
private bool OnRemoteCertificateValidationCallback(
      object sender,
      X509Certificate certificate,
      X509Chain chain,
      SslPolicyErrors sslPolicyErrors)
    {
      // 3. SSL ポリシーの適用
      if (sslPolicyErrors == SslPolicyErrors.None)
        return true;           // 信用する (SSL ポリシー違反なし)

      // 4. 証明書の指紋 (識別値/ハッシュ値) による検証
      if (TrustedThumbprints.Contains(((X509Certificate2)certificate).Thumbprint))
        return true;           // 信用する (証明書の指紋で発見)

      // 5. ポリシー違反を検査
      if ((sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors) != 0)
        return false;          // 信用しない (SSL ポリシー違反1)  ... Rule #b

      // 6. SSL プロトコルや TLS  プロトコルが使用する認証チェーンの構造/状態チェック
      for (int i = 0; i < chain.ChainStatus.Length; i++)
        if ((chain.ChainStatus[i].Status & ~IgnoreChainStatus) != X509ChainStatusFlags.NoError)
          return false;        // 信用しない (SSL ポリシー違反2)  ... Rule #c

      // 7. 証明書がローカル PC にインストールされている場合を考慮して指紋チェック
      //    リモート サーバが提出した証明書がローカル PC に見つかり、指紋が一致することを確認
      for (int i = 0; i < chain.ChainElements.Count; i++)
      {
        X509ChainElement element = chain.ChainElements[i];
        if (TrustedThumbprints.Contains(element.Certificate.Thumbprint))
        {
          TrustedThumbprints.Add(element.Certificate.Thumbprint);
          return true;       // 信用する (証明書の指紋による検証2)
        }
      }

      // 認証できない
      return false;           // 信用しない  ... Rule #z
    }

	/// <summary>
	/// Builds the form body as key=value&amp; pairs with a trailing &amp;. Hashtable order is
	/// unspecified, so field order can differ between calls. inlang is always sent. INSERT adds a
	/// newly generated userId, UPDATE adds the stored id and every counter from PlayerPrefs, and
	/// any other value sends inlang alone.
	/// </summary>
	byte[] createPostData(string sqlValue)
	{
		// 送信データ
		Hashtable rq = new Hashtable();
		rq["inlang"] = "ja";
        if (sqlValue == INSERT)
        {
            // Overwrites the userId field, which setUserData later saves; each call gives a
            // different id.
            userId = generateUserId(10);
			// The id has only letters and digits, so escaping leaves it unchanged.
			rq["userId"] = WWW.EscapeURL(userId);
        }
		else if (sqlValue == UPDATE) {
			// Keeps the field in step with the stored id for this post.
			userId = PlayerPrefs.GetString("userId");
			rq["userId"] = WWW.EscapeURL(PlayerPrefs.GetString("userId"));
			rq["clearStageNumber"] = WWW.EscapeURL(PlayerPrefs.GetInt("clearStageNumber").ToString());
			rq["loginNumberOfTimes"] = WWW.EscapeURL(PlayerPrefs.GetInt("loginNumberOfTimes").ToString());
			rq["totalPlayTime"] = 	WWW.EscapeURL(PlayerPrefs.GetInt("totalPlayTime").ToString());
			rq["payDate"] = 	WWW.EscapeURL(PlayerPrefs.GetString("payDate"));
			rq["payStageNumber"] = 	WWW.EscapeURL(PlayerPrefs.GetInt("payStageNumber").ToString());
			rq["adInterShowCount"] = WWW.EscapeURL(PlayerPrefs.GetInt("adInterShowCount").ToString());
			rq["adInterClick"] =     WWW.EscapeURL(PlayerPrefs.GetInt("adInterClick").ToString());
			rq["adRewardShowCount"] = WWW.EscapeURL(PlayerPrefs.GetInt("adRewardShowCount").ToString());
			rq["adRewardClick"] =    WWW.EscapeURL(PlayerPrefs.GetInt("adRewardClick").ToString());
			rq["adNativeShowCount"] = WWW.EscapeURL(PlayerPrefs.GetInt("adNativeShowCount").ToString());
			rq["adNativeClick"] =  	 WWW.EscapeURL(PlayerPrefs.GetInt("adNativeClick").ToString());
			rq["specialReleaseNum"] = WWW.EscapeURL(PlayerPrefs.GetInt("specialReleaseNum").ToString());
			rq["questionResult"] = 	 WWW.EscapeURL(PlayerPrefs.GetInt("questionResult").ToString());
			rq["pushReview"] =		 WWW.EscapeURL(PlayerPrefs.GetInt("pushReview").ToString());
		}
		string postData = string.Empty;
		foreach(string key in rq.Keys)
		{
			postData += string.Format("{0}={1}&",key,rq[key]);
		}
		// Escaped values are ASCII, and the keys are plain ASCII, so ASCII encoding keeps every
		// character.
		return System.Text.Encoding.ASCII.GetBytes(postData);
	}

    string convertDatetimeToString(DateTime datetime)
    {
        // Produces the 19-character yyyy-MM-dd HH:mm:ss form that the payDate parsing in
        // readCallBack expects.
        return datetime.ToString("yyyy-MM-dd HH:mm:ss");
    }

	void setUserData()
	{
		// Saves the id from the latest createPostData(INSERT) and resets every counter the update
		// post sends; loginNumberOfTimes starts at 1 to count this launch.
		PlayerPrefs.SetString("userId", userId);
		PlayerPrefs.SetInt("clearStageNumber", 0);
		PlayerPrefs.SetInt("loginNumberOfTimes", 1);
		PlayerPrefs.SetInt("totalPlayTime", 0);
		// A placeholder in the same 19-character form as a payDate sent by the server.
		PlayerPrefs.SetString("payDate", "1000-01-01 00:00:01");
		PlayerPrefs.SetInt("payStageNumber", 0);
		PlayerPrefs.SetInt("adInterShowCount", 0);
		PlayerPrefs.SetInt("adInterClick", 0);
		PlayerPrefs.SetInt("adRewardShowCount", 0);
		PlayerPrefs.SetInt("adRewardClick", 0);
		PlayerPrefs.SetInt("adNativeShowCount", 0);
		PlayerPrefs.SetInt("adNativeClick", 0);
		PlayerPrefs.SetInt("specialReleaseNum", 0);
		PlayerPrefs.SetInt("questionResult", 0);
		PlayerPrefs.SetInt("pushReview", 0);
	}

    string generateUserId(int length)
	{
	    var sb = new StringBuilder(length);

	    for (var i = 0; i < length; i++)
    	{
	        // Random.Range with int arguments excludes the maximum, so indexes run from 0 to 61
	        // over the 62 characters, and 10 characters give 62^10 possible ids.
	        var randomPosition = UnityEngine.Random.Range(0, userIdChars.Length);
	        var randomCharacter = userIdChars[randomPosition];
	        sb.Append(randomCharacter);
	    }

	    return sb.ToString();
	}

	/// <summary>
	/// Sends a snapshot of the stored counters; a reply containing payDate: is stored through
	/// Update, and failures are not retried.
	/// </summary>
	public void updateUserData()
    {
		byte[] postData = createPostData(UPDATE);
		httpPostData(postData, UPDATE_URL);
    }

	void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is true when the app goes into the background, so the counters are sent
		// then; resuming sends nothing.
		if (pauseStatus) {
			updateUserData();
		}
	}
}
