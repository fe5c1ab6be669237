// Stand-in for the Google Mobile Ads (AdMob) Unity plugin, GoogleMobileAds.Api (event-based
// banner API): a banner load succeeds at once and raises OnAdLoaded; Show and Hide log; the
// device scale is 1.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");

		readonly string name;

		AdSize(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class MobileAds
	{
		public static class Utils
		{
			// The stand-in device has one screen pixel per point.
			public static float GetDeviceScale()
			{
				return 1.0f;
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067 // the stand-in's loads never fail
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("BannerView(" + adUnitId + ", " + adSize + ", " + position + ")");
		}

		public BannerView(string adUnitId, AdSize adSize, int x, int y)
		{
			Debug.Log("BannerView(" + adUnitId + ", " + adSize + ", " + x + ", " + y + ")");
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("BannerView.LoadAd");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			Debug.Log("BannerView.Show");
		}

		public void Hide()
		{
			Debug.Log("BannerView.Hide");
		}
	}
}
