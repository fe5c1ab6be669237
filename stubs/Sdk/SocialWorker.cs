// Stand-in for the SocialWorker sharing plugin (SWorker): every post or chooser logs and reports
// success through its callback at once.
using System;
using UnityEngine;

namespace SWorker
{
	/// <summary>
	/// Only Success exists here, so failure handling in callers never runs.
	/// </summary>
	public enum SocialWorkerResult { Success }

	public static class SocialWorker
	{
		public static void PostTwitter(string message, string url, string imagePath, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker.PostTwitter(" + message + ", " + url + ", " + imagePath + ")");
			onResult?.Invoke(SocialWorkerResult.Success);
		}

		public static void PostLine(string message, string imagePath, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker.PostLine(" + message + ", " + imagePath + ")");
			onResult?.Invoke(SocialWorkerResult.Success);
		}

		public static void PostMail(string[] to, string[] cc, string[] bcc, string subject, string message, string imagePath, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker.PostMail(" + string.Join(",", to ?? new string[0]) + ", " + subject + ", " + imagePath + ")");
			onResult?.Invoke(SocialWorkerResult.Success);
		}

		public static void CreateChooser(string message, string imagePath, Action<SocialWorkerResult> onResult)
		{
			Debug.Log("SocialWorker.CreateChooser(" + message + ", " + imagePath + ")");
			onResult?.Invoke(SocialWorkerResult.Success);
		}
	}
}
