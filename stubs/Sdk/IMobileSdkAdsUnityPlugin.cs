// Stand-in for the i-mobile SDK Unity plugin (IMobileSdkAdsUnityPlugin, IMobileNativeAdObject):
// registering and starting spots logs; a full-screen ad is shown and closed at once, its
// imobileSdkAdsSpotDidShow / imobileSdkAdsSpotDidClose(spotId) reaching every observer object on
// the next frame; inline ads get view ids; native ad data is one blank ad.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	// The game's call sites use both spellings of the positions.
	public enum AdType { inline, Banner, Rectangle }
	public enum AdAlignPosition { CENTER, Center = CENTER }
	public enum AdValignPosition { BOTTOM, Bottom = BOTTOM }

	static readonly List<string> observers = new List<string>();
	static int lastAdViewId;

	public static void addObserver(string gameObjectName)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.addObserver(" + gameObjectName + ")");
		if (!observers.Contains(gameObjectName)) {
			observers.Add(gameObjectName);
		}
	}

	public static void registerInline(string partnerId, string mediaId, string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.registerInline(" + partnerId + ", " + mediaId + ", " + spotId + ")");
	}

	public static void registerFullScreen(string partnerId, string mediaId, string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.registerFullScreen(" + partnerId + ", " + mediaId + ", " + spotId + ")");
	}

	public static void start(string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.start(" + spotId + ")");
	}

	// Full-screen ad.
	public static void show(string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ")");
		foreach (string observer in observers) {
			SdkMessages.Send(observer, "imobileSdkAdsSpotDidShow", spotId);
			SdkMessages.Send(observer, "imobileSdkAdsSpotDidClose", spotId);
		}
	}

	// Inline ad placed by alignment; returns its view id.
	public static int show(string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition, bool iconNumber)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ", " + adType + ", " + alignPosition + ", " + valignPosition + ", " + iconNumber + ")");
		return ++lastAdViewId;
	}

	// Inline ad placed at a position; returns its view id.
	public static int show(string spotId, AdType adType, int left, int top)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ", " + adType + ", " + left + ", " + top + ")");
		return ++lastAdViewId;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.setVisibility(" + adViewId + ", " + visible + ")");
	}

	public static void getNativeAdData(string spotId, Action<IMobileNativeAdObject[]> callback, bool isAdImageRequired)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.getNativeAdData(" + spotId + ", " + isAdImageRequired + ")");
		callback(new[] { new IMobileNativeAdObject("Stand-in ad", new Texture2D(1, 1)) });
	}
}

public class IMobileNativeAdObject
{
	public string AdTitle { get; }
	public Texture2D AdImage { get; }

	internal IMobileNativeAdObject(string title, Texture2D image)
	{
		AdTitle = title;
		AdImage = image;
	}

	public void setClickListener(GameObject gameObject)
	{
		Debug.Log("IMobileNativeAdObject.setClickListener(" + gameObject.name + ")");
	}
}
