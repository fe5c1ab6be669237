// Stand-in for the maio video-ad SDK Unity plugin (Maio.Maio, Maio.FailReason): Start initializes
// and reports that an ad can be shown; Show plays a video to the end at once (OnStartAd,
// OnFinishedAd not skipped, OnClosedAd). Callbacks are raised synchronously.
using System;
using UnityEngine;

namespace Maio
{
	public enum FailReason { }

	public static class Maio
	{
		const string ZoneId = "DefaultZone";
		const int PlayTime = 30;
		static bool canShow;

		public static event Action OnInitialized;
		public static event Action<string, bool> OnChangedCanShow;
		public static event Action<string> OnStartAd;
		public static event Action<string, int, bool, string> OnFinishedAd;
#pragma warning disable CS0067 // the stand-in never clicks or fails
		public static event Action<string> OnClickedAd;
		public static event Action<string, FailReason> OnFailed;
#pragma warning restore CS0067
		public static event Action<string> OnClosedAd;

		public static string PluginVersion => "stand-in";

		public static void SetAdTestMode(bool adTestMode)
		{
			Debug.Log("Maio.SetAdTestMode(" + adTestMode + ")");
		}

		public static void Start(string mediaId)
		{
			Debug.Log("Maio.Start(" + mediaId + ")");
			canShow = true;
			OnInitialized?.Invoke();
			OnChangedCanShow?.Invoke(ZoneId, true);
		}

		// Not logged: the game polls it every frame.
		public static bool CanShow()
		{
			return canShow;
		}

		public static void Show()
		{
			Debug.Log("Maio.Show");
			if (!canShow) {
				return;
			}
			OnStartAd?.Invoke(ZoneId);
			OnFinishedAd?.Invoke(ZoneId, PlayTime, false, "");
			OnClosedAd?.Invoke(ZoneId);
		}
	}
}
