/*
 * Popup handlers: cancelWindow hides this object, and openMail opens a mail composer through
 * SocialWorker with fixed recipients, subject and body, attaching down.png from persistent data.
 */
using UnityEngine;

public class taroTitashi : MonoBehaviour {
	
	public void openTirashi () {
	}
	
	public void cancelWindow () {
		gameObject.SetActive (false);
	}

	public void openMail () {
		string subject = "subject";
		string body = "message";
		
		string path = Application.persistentDataPath + "/down.png";
		
		string[] toRecipients = {
			"to@hoge.com",
		};
		string[] ccRecipients = {
			"cc@hoge.com",
		};
		string[] bccRecipients = {
			"bcc@hoge.com",
		};
		
		SWorker.SocialWorker.PostMail (
			toRecipients,
			ccRecipients,
			bccRecipients,
			subject,
			body,
			path,
			null
		);
	}
}
