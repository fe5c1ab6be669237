/*
 * Keeps one persistent object that registers a player with a server and reports play statistics as
 * form POSTs. On first launch Start sends a random id with insert and stores fresh defaults; later
 * launches pass login counting to updateUserData, and going to the background sends the full
 * stats. Requests run asynchronously: httpPostData starts them, and responseCallBack and
 * readCallBack read the reply off the main thread and only set static flags, which Update then
 * acts on by retrying the insert or passing on a payDate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Collections.Generic;

public class httpManager : MonoBehaviour {

    private readonly static string userIdChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private static MemoryStream responseData;
	private static byte[] bufferData;
	private static string INSERT_URL = "http://api.example/escapeCat/insert.php";
	private static string UPDATE_URL = "http://api.example/escapeCat/update.php";
	private static readonly string INSERT = "insert";
	private static readonly string UPDATE = "update";
	private static bool insertFail=false;
	private static bool updatePayDate=false;
	private static string payDate=string.Empty;
	private static string debugText=string.Empty;
    private int failCount = 1;
    private string userId = string.Empty;

	public static httpManager instance;

	/// <summary>
	/// Only the first instance is kept in instance; any later copy destroys its own object.
	/// </summary>
	void Awake(){

		//ゲーム起動時に、インスタンスが存在したら、オブジェクトを破棄しないようにする
		if (instance != null) {
			Destroy (this.gameObject);
		}else{
			instance = this;
		}
		//メモリーの解放時にこのオブジェクトを破棄しないようにする
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {
		Debug.Log (PlayerPrefs.GetString("userId"));
		// The id is saved by setUserData right after the request is sent, before any reply
		// arrives; if the insert finally fails, Update clears it so the next launch registers
		// again.
		if(PlayerPrefs.GetString("userId")==string.Empty){
			byte[] postData=createPostData(INSERT);
			httpPostData(postData,INSERT_URL);
			setUserData();
		}else{
			this.gameObject.GetComponent<updateUserData>().updateLoginNumberOfTimes();
			this.gameObject.GetComponent<updateUserData>().updateLastLogin();
		}
	}

	void Update () {
		// failCount starts at 1 and each retry adds one, so after the first attempt up to four
		// retries run (counts 2 to 5) before the saved id is cleared; failCount then drops to 0.
		if(insertFail&&failCount<5){
			insertFail=false;
			failCount+=1;
			byte[] postData=createPostData(INSERT);
			httpPostData(postData,INSERT_URL);
			setUserData();
		}else if(insertFail&&failCount>=5){
			PlayerPrefs.SetString("userId",string.Empty);
			failCount=0;
			insertFail=false;
			debugText="insert失敗";
		}
		// The payDate parsed by readCallBack is applied here on the main thread, then the flag is
		// cleared.
		if(updatePayDate){
			gameObject.GetComponent<updateUserData>().updatePayDate(payDate);
			updatePayDate=false;
		}
		transform.Find("adCanvas/adDebugText").gameObject.GetComponent<Text>().text=debugText;
	}

	/// <summary>
	/// Blocking variant: waits for the reply on the calling thread and only logs the status code
	/// and body.
	/// </summary>
	void httpsPostData (byte[] postData,string url){
		ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
		//HttpWebRequestクラスを作製
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
		//Postメソッドを使用
		req.Method = "POST";
		//リクエストタイプをx-www-form-urlencodedに
		req.ContentType = "application/x-www-form-urlencoded";
		//POST送信するデータの長さ
		req.ContentLength = postData.Length;

		
		//データをPOST送信するためのStreamを取得
		Stream reqStream = req.GetRequestStream();
		//送信するデータを書き込む
		reqStream.Write(postData, 0, postData.Length);
		reqStream.Close();
		
		//HttpWebResponseを取得
		HttpWebResponse httpRes = (HttpWebResponse)req.GetResponse();
		
		//ステータスコードを取得
		int statusCode = (int)httpRes.StatusCode;
		
		//返ってくるデータ
		Stream resStream = httpRes.GetResponseStream();
		string response =new StreamReader(resStream).ReadToEnd();
		//ストリームを閉じる
		httpRes.Close();
		
		Debug.Log("status: " + statusCode);
		Debug.Log(response);
	}

	/// <summary>
	/// Only failures while opening or writing the request stream are caught here; failures of the
	/// reply itself surface in responseCallBack. Either way, only insert failures set insertFail,
	/// so update requests are not retried.
	/// </summary>
	void httpPostData (byte[] postData, string url){
		try {
			ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create (url);
			req.Method = "POST";
            req.Timeout = 2000;
			req.ContentType = "application/x-www-form-urlencoded";
			req.ContentLength = postData.Length;
			Stream reqStream = req.GetRequestStream ();
			reqStream.Write (postData, 0, postData.Length);
			reqStream.Close ();
			IAsyncResult ia = req.BeginGetResponse (new System.AsyncCallback (responseCallBack), req);
		} catch (System.Exception) {
			Debug.Log ("タイムアウト");
			if (url == INSERT_URL) {
				insertFail = true;
			}
		}
	}


	/// <summary>
	/// Completes the request started by httpPostData and begins reading the body in 1024-byte
	/// chunks into the shared static responseData and bufferData, so only one reply can be read at
	/// a time.
	/// </summary>
	private static void responseCallBack(System.IAsyncResult ar) {
		HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
		HttpWebResponse res = null;
		try {
			res = (HttpWebResponse)request.EndGetResponse(ar);
			Stream stream = res.GetResponseStream();
			responseData = new MemoryStream();
			bufferData = new byte[1024];
			IAsyncResult result = stream.BeginRead(bufferData, 0, bufferData.Length, new System.AsyncCallback(readCallBack), stream);
		} catch (System.Exception e) {
			Debug.Log (e.Message);
			if (res != null) {
				res.Close();
			}
			WebException we = e as WebException;
			if (we != null && we.Response != null) {
				we.Response.Close();
			}
			// The failing request is matched to the insert by its URL, which decides whether
			// Update retries.
			if (request.RequestUri.AbsoluteUri == INSERT_URL) {
				insertFail = true;
			}
		}
	}
	
	/// <summary>
	/// Called once per chunk: a positive size appends that chunk and starts the next read, while
	/// size 0 means the body is complete and it is decoded as UTF-8.
	/// </summary>
	private static void readCallBack(System.IAsyncResult ar) {
		Stream resStream = (Stream)ar.AsyncState;
		int size = resStream.EndRead(ar);
		
		//まだ読み込める場合
		if (size > 0) {
			responseData.Write(bufferData, 0, size);
			IAsyncResult result = resStream.BeginRead(bufferData, 0, bufferData.Length, new System.AsyncCallback(readCallBack), resStream);
		    //全部読み込んだ場合
		} else {
			byte[] byteResult = responseData.ToArray();
			string stringResult = System.Text.Encoding.UTF8.GetString(byteResult);
			debugText=stringResult;
			Debug.Log(stringResult);
			resStream.Close();
			responseData.Close();
			// A reply containing error:insert triggers a retry; otherwise the 19 characters after
			// payDate: are taken, the length of the yyyy-MM-dd HH:mm:ss form, and Substring throws
			// if fewer remain.
			if(stringResult.Contains("error:insert")){
				Debug.Log("insert失敗");
				insertFail=true;
			}else if(stringResult.Contains ("payDate:")){
				payDate=stringResult.Substring(stringResult.IndexOf("payDate:")+8,19);
				updatePayDate=true;
			}
		}
	}
	
	/// <summary>
	/// Checks run in order: no policy errors accepts; a server thumbprint in TrustedThumbprints
	/// accepts; any error besides chain errors rejects; any chain status outside IgnoreChainStatus
	/// rejects; finally any chain element whose thumbprint is listed accepts and is added to the
	/// list.
	/// </summary>
	bool OnRemoteCertificateValidationCallback(System.Object sender,
	                                              X509Certificate certificate,
	                                              X509Chain chain,
	                                              SslPolicyErrors sslPolicyErrors)
	{
		// 証明書の検証に成功していた場合は無条件で有効とする
		if (sslPolicyErrors == SslPolicyErrors.None) {
			return true;
		}
		
		// 信頼済みサーバー証明書の場合は無条件で有効とする
		// Check2: 拇印固定
		if (TrustedThumbprints.Contains (((X509Certificate2)certificate).Thumbprint)) {
			return true;
		}
		
		// 名前の不一致もしくは証明書が無いためサーバー認証に失敗している場合はそれ以上検証を行わない
		// ※NameMismatch=名前の不一致
		if ((sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors) != 0) {
			return false; // 名前の不一致か、証明書無し
		}
		
		// 証明書のステータスチェックで失敗している場合はそれ以上検証を行わない
		for (int i = 0; i < chain.ChainStatus.Length; i++) {
			if ((int)(chain.ChainStatus [i].Status & ~IgnoreChainStatus) != 0) {
				return false; // 証明書チェック失敗
			}
		}
		
		// 証明書の階層を解析し、既知のルート証明書や中間証明書に基づき署名されている場合は有効とする
		for (int i = 0; i <  chain.ChainElements.Count; i++) {
			X509ChainElement cer = chain.ChainElements [i];
			if (TrustedThumbprints.Contains (cer.Certificate.Thumbprint)) {
				// 信頼済みのサーバー証明書として登録する(スキップ可能な箇所を増やし高速化する)
				TrustedThumbprints.Add (cer.Certificate.Thumbprint);
				return true;
			}
		}
		return false;
	}
	
	const System.Security.Cryptography.X509Certificates.X509ChainStatusFlags IgnoreChainStatus =
		X509ChainStatusFlags.UntrustedRoot |	// ルート認証局の証明書が信頼できない場合は証明書チェックを行わない
			X509ChainStatusFlags.RevocationStatusUnknown |	// 失効状態が確認できない場合は証明書チェックを行わない
			X509ChainStatusFlags.PartialChain |	// 証明書チェーンを最後まで構築できない場合は証明書チェックを行わない
			X509ChainStatusFlags.OfflineRevocation;	// 失効リストがオフラインの場合は証明書チェックを行わない
	
	private readonly List<string> TrustedThumbprints = new List<string>() {
		"B0238C547A905BFA119C4E8BACCAEACF36491FF6",
	};



	/// <summary>
	/// Builds a key=value&amp; form body from dataHash, so the result ends with an ampersand and
	/// keys come in Hashtable enumeration order.
	/// </summary>
	byte[] createPostData (string sqlValue){
		Hashtable dataHash=new Hashtable();
		dataHash["inlang"]="ja";
		if(sqlValue==INSERT){
			// Insert sends only the language and a new ten-character id, which is left in userId
			// for setUserData to persist, so this must run before setUserData.
			userId=generateUserId(10);
			dataHash["userId"]=WWW.EscapeURL(userId);
		}else if(sqlValue==UPDATE){
			userId=PlayerPrefs.GetString("userId");
			dataHash["userId"]=WWW.EscapeURL(PlayerPrefs.GetString("userId"));
			dataHash["clearStageNumber"]=WWW.EscapeURL(PlayerPrefs.GetInt("clearStageNumber").ToString());
			dataHash["loginNumberOfTimes"]=WWW.EscapeURL(PlayerPrefs.GetInt("loginNumberOfTimes").ToString());
			dataHash["totalPlayTime"]=WWW.EscapeURL(PlayerPrefs.GetInt("totalPlayTime").ToString());
			dataHash["payDate"]=WWW.EscapeURL(PlayerPrefs.GetString("payDate"));
			dataHash["payStageNumber"]=WWW.EscapeURL(PlayerPrefs.GetInt("payStageNumber").ToString());
			dataHash["adInterShowCount"]=WWW.EscapeURL(PlayerPrefs.GetInt("adInterShowCount").ToString());
			dataHash["adInterClick"]=WWW.EscapeURL(PlayerPrefs.GetInt("adInterClick").ToString());
			dataHash["adRewardShowCount"]=WWW.EscapeURL(PlayerPrefs.GetInt("adRewardShowCount").ToString());
			dataHash["adRewardClick"]=WWW.EscapeURL(PlayerPrefs.GetInt("adRewardClick").ToString());
			dataHash["adNativeShowCount"]=WWW.EscapeURL(PlayerPrefs.GetInt("adNativeShowCount").ToString());
			dataHash["adNativeClick"]=WWW.EscapeURL(PlayerPrefs.GetInt("adNativeClick").ToString());
			dataHash["specialReleaseNum"]=WWW.EscapeURL(PlayerPrefs.GetInt("specialReleaseNum").ToString());
			dataHash["questionResult"]=WWW.EscapeURL(PlayerPrefs.GetInt("questionResult").ToString());
			dataHash["pushReview"]=WWW.EscapeURL(PlayerPrefs.GetInt("pushReview").ToString());
			// Truncation happens after escaping, so the 40-character limit counts escaped text.
			dataHash["deviceOS"]=convertTextLength(WWW.EscapeURL(SystemInfo.operatingSystem),40);
			dataHash["deviceModel"]=convertTextLength(WWW.EscapeURL(SystemInfo.deviceModel),40);
			dataHash["ipAddress"]=WWW.EscapeURL(Network.player.ipAddress);
		}

		String postData = String.Empty;

		foreach (string key in dataHash.Keys) {
			postData += string.Format ("{0}={1}&", key, dataHash [key]);
		}

		//	POSTするデータ
		return System.Text.Encoding.ASCII.GetBytes(postData);	
	}

	/// <summary>
	/// Cuts text to at most num characters: a 50-character string with num 40 keeps its first 40,
	/// and shorter text is returned as is.
	/// </summary>
	string convertTextLength (string text,int num) {
		if(text.Length>num){
			return text.Substring(0,num);
		}
		return text;
	}

	string convertDatetimeToString (DateTime datetime) {
		return datetime.ToString ("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// Stores the new userId and resets every counter to its starting value, with a fixed default
	/// payDate.
	/// </summary>
	void setUserData () {
		PlayerPrefs.SetString("userId",userId);
		PlayerPrefs.SetInt("clearStageNumber",0);
		PlayerPrefs.SetInt("loginNumberOfTimes",1);
		PlayerPrefs.SetInt("totalPlayTime",0);
		PlayerPrefs.SetString("payDate","1000-01-01 00:00:01");
		PlayerPrefs.SetInt("payStageNumber",0);
		PlayerPrefs.SetInt("adInterShowCount",0);
		PlayerPrefs.SetInt("adInterClick",0);
		PlayerPrefs.SetInt("adRewardShowCount",0);
		PlayerPrefs.SetInt("adRewardClick",0);
		PlayerPrefs.SetInt("adNativeShowCount",0);
		PlayerPrefs.SetInt("adNativeClick",0);
		PlayerPrefs.SetInt("specialReleaseNum",0);
		PlayerPrefs.SetInt("questionResult",0);
		PlayerPrefs.SetInt("pushReview",0);
	}

    /// <summary>
    /// Picks each character with Random.Range(0, 62), whose upper bound is exclusive, so every
    /// index 0 to 61 of userIdChars can appear.
    /// </summary>
    private string generateUserId(int length) {
        StringBuilder sb = new StringBuilder(length);
		for (int i = 0; i < length; i++) {
			int randomIndex = UnityEngine.Random.Range(0, userIdChars.Length);
			char selectedChar = userIdChars[randomIndex];
			sb.Append(selectedChar);
		}
		return sb.ToString();
	}

	public void updateUserData () {
		byte[] postData=createPostData(UPDATE);
		httpPostData(postData,UPDATE_URL);
	}

	/// <summary>
	/// pauseStatus is true when the app goes to the background, which sends the full statistics.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		// Homeボタンが押された場合
		if (pauseStatus == true)
		{
			this.updateUserData();
		}
	}
}
