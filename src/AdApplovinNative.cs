/*
 * Requests a native ad from AppLovin and shows it as a looping video or a poster image, unless the
 * "adDelete" preference is nonzero. Start builds the request URL from device information and
 * starts getXml. getXml sorts the reply: errors, 403 and 204 go to noAd; a 200 reply is scanned
 * for URLs. Image URLs feed loadPicture, mp4 URLs feed loadVideo, and a package_name URL sets up
 * the AdNativeTouch on the same object. After an image or video is shown, sendUlr requests its URL
 * again and logs only the result code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Networking;
using UnityEngine.Events;
using System;
using System.Net;
public class AdApplovinNative : MonoBehaviour
{

	public VideoPlayer video;
	public bool isPoster;
	public bool isBigPoster;
	public bool crearOrGameover;

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so ads show until "adDelete" is stored as
	/// nonzero; any nonzero value runs noAd and destroys this object.
	/// </summary>
	void Start()
	{
		if (PlayerPrefs.GetInt("adDelete") == 0)
		{
			string platform;
			string ios_uid;
			string deviceModel;
			string brand;
			string osVersion;
			string ip;
			string require = "video";
			string dnt = "0";
			string videoUrl = string.Empty;
			// Any platform other than iPhone or Android, such as the editor, reports itself as
			// "ios" with brand "apple".
			if (Application.platform == RuntimePlatform.IPhonePlayer){
				platform = "ios";
				ios_uid = SystemInfo.deviceUniqueIdentifier;
				deviceModel = SystemInfo.deviceModel;
				brand = "apple";
				osVersion = SystemInfo.operatingSystem;

				string hostName = Dns.GetHostName();
				IPAddress[] ips = Dns.GetHostAddresses(hostName);
				foreach (System.Net.IPAddress ip2 in ips)
				{
					Debug.Log(ip2.ToString());
				}
			}
			else if(Application.platform == RuntimePlatform.Android){
				platform = "android";
				ios_uid = SystemInfo.deviceUniqueIdentifier;
				deviceModel = SystemInfo.deviceModel;
				brand = "google";
				osVersion = SystemInfo.operatingSystem;
			}else{
				platform = "ios";
				ios_uid = SystemInfo.deviceUniqueIdentifier;
				deviceModel = SystemInfo.deviceModel;
				brand = "apple";
				osVersion = SystemInfo.operatingSystem;
				ip = IPAddress.Parse(Network.player.ipAddress).ToString();
				string hostName = Dns.GetHostName();
				IPAddress[] ips = Dns.GetHostAddresses(hostName);
				foreach (System.Net.IPAddress ip2 in ips)
				{
					Debug.Log(ip2.ToString());
				}
				ip = "203.0.113.77";
				videoUrl = "https://a.applovin.com/ad?sdk_key=YOUR_APPLOVIN_SDK_KEY&package_name=jp.co.sysator.escapeCat&format=nast&platform=" + platform + "&size=NATIVE&idfa=" + ios_uid + "&model=" + deviceModel + "&brand=" + brand + "&os=10.12.4&dnt=" + dnt + "&require=" + require;
			}
			// Caps the OS string at 30 characters: a 40-character string keeps only its first 30.
			if(osVersion.Length > 30){
				osVersion = osVersion.Substring(0,30);
			}
			videoUrl = "https://a.applovin.com/ad?sdk_key=YOUR_APPLOVIN_SDK_KEY&package_name=jp.co.sysator.escapeCat&format=nast&platform=" + platform + "&size=NATIVE&idfa=" + ios_uid + "&model=" + deviceModel + "&brand=" + brand + "&os=" + osVersion + "&dnt=" + dnt + "&require=" + require + string.Empty;
			// Removes every space, including those inside the model and OS strings, because the
			// values are joined into the URL without escaping.
			videoUrl = videoUrl.Replace(" ", string.Empty);
			Debug.Log(videoUrl);
			StartCoroutine(getXml(videoUrl));
		}
		else
		{
			noAd();
			Destroy(this.gameObject);
		}
	}

	IEnumerator getXml(string requestUrl)
	{
		// Marks the first image URL in the reply, which is loaded for every poster.
		bool isFirst = true;
		UnityWebRequest request = UnityWebRequest.Get(requestUrl);
		yield return request.Send();

		if (request.isError)
		{
			noAd();
			Debug.Log("error");
			this.gameObject.SetActive(false);
		}
		else
		{
			string response = request.downloadHandler.text;
			if (request.responseCode == 403)
			{
				noAd();
				Debug.Log("code:403");
			}
			else if (request.responseCode == 204)
			{
				noAd();
				Debug.Log("code:204");
			}
			else if (request.responseCode == 200)
			{

				Debug.Log(response);
				GameObject httpManager = GameObject.Find("httpManager");
				if (httpManager != null)
				{
					httpManager.GetComponent<updateUserData>().updateAdNativeShowCount();
				}
				// URLs are handled in the order the regex finds them in the response text.
				List<string> urls = getURL(response);

				foreach (string url in urls)
				{
					Debug.Log(url);
					// For a poster the first image always loads and later ones load only when
					// isBigPoster is false. With two images and isBigPoster true, only the first
					// is requested. Every loadPicture writes to the same RawImage, so the last
					// download to finish is the one shown.
					if (url.IndexOf(".jpeg") != -1 || url.IndexOf(".png") != -1)
					{
						if (isPoster)
						{
							if (isFirst)
							{
								StartCoroutine(loadPicture(url));
								isFirst = false;
							}
							else
							{


								if (!isBigPoster)
								{
									StartCoroutine(loadPicture(url));
								}
							}
						}
					}

					// The package_name branch runs only for URLs without ".mp4", and an image URL
					// can reach it as well.
					if (url.IndexOf(".mp4") != -1)
					{
						if (!isPoster)
						{
							loadVideo(url);
						}

					}
					else if (url.IndexOf("package_name") != -1)
					{
						// Expects an AdNativeTouch component on this same object.
						AdNativeTouch adtouch = this.gameObject.GetComponent<AdNativeTouch>();
						int index = url.IndexOf("package_name");
						// Skips the 12 letters of "package_name" and the one character after them,
						// so "...package_name=123" yields "123".
						string package_name = url.Substring(index + 13);
						string AppTouchUrl = string.Empty;
						if (Application.platform == RuntimePlatform.IPhonePlayer)
						{

							AppTouchUrl = "https://itunes.apple.com/jp/app/id" + package_name;
						}
						else if (Application.platform == RuntimePlatform.Android)
						{
							AppTouchUrl = "market://details?id=" + package_name;
						}
						else
						{
							AppTouchUrl = "https://itunes.apple.com/jp/app/id" + package_name;
						}
						Debug.Log(AppTouchUrl);
						adtouch.url = AppTouchUrl;
						adtouch.appLovinUrl = url;
					}
				}

			}
		}
	}

	List<string> getURL(string text)
	{
		List<string> Tags = new List<string>();
		// Matches http or https, dotted host labels, and an optional path of word characters and -
		// space . / ? % & = ! *. Any other character, such as a quote or '<', ends the match.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=!*]*)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		for (System.Text.RegularExpressions.Match m = regex.Match(text); m.Success; m = m.NextMatch())
		{
			Tags.Add(m.ToString());
		}
		return Tags;
	}

	void loadVideo(string url)
	{
		// Video ads loop for as long as the player runs.
		video.url = url;
		video.isLooping = true;
		video.Play();
		StartCoroutine(sendUlr(url));
	}


	IEnumerator loadPicture(string url)
	{
		// Waits for the download to finish, then shows the texture and sets the image to opaque
		// white so it becomes visible.
		WWW www = new WWW(url);
		yield return www;
		RawImage image = this.gameObject.GetComponent<RawImage>();
		image.texture = www.textureNonReadable;
		StartCoroutine(sendUlr(url));
		this.gameObject.GetComponent<RawImage>().color = new Vector4(1, 1, 1, 1);
	}

	/// <summary>
	/// Sends a GET request to a URL that has just been shown. Only the outcome is logged.
	/// </summary>
	IEnumerator sendUlr(string url)
	{
		UnityWebRequest request = UnityWebRequest.Get(url);
		yield return request.Send();
		if (request.isError)
		{
			Debug.Log("error");

		}
		else
		{
			Debug.Log("code" + request.responseCode);

		}
	}


	void noAd()
	{
		if (crearOrGameover)
		{


			// Expects an Animator three parents above this object and sets its "noAd" flag there,
			// leaving this object active.
			this.transform.parent.parent.parent.gameObject.GetComponent<Animator>().SetBool("noAd", true);
		}
		else
		{

			this.gameObject.SetActive(false);
		}
	}
}
