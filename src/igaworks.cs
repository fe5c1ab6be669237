/*
 * Sets up the title screen on Start. It starts background music, sets the fade manager's timings
 * and stage number 0, and shows or hides the ad banner from a saved flag. On first launch it
 * instantiates the opening prefab with full volume defaults. adShow and adHide toggle the same
 * banner later.
 */
using UnityEngine;
using UnityEngine.UI;

public class igaworks : MonoBehaviour
{
	void Start ()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playBGM ();

		GameObject fadeManager = GameObject.Find ("FadeManager");
		fadeManager.GetComponent<fadeScript> ().FADE_TIME = 0.3f;
		fadeManager.GetComponent<fadeScript> ().BLACKOUT_TIME = 0.5f;
		fadeManager.GetComponent<fadeScript> ().stageNumber = 0;

		//インハウスの広告
		GameObject adBanner = GameObject.Find ("AdBanner");
		if (adBanner != null)
		{
			// adDelete equal to 1 hides the banner; a missing key reads as 0, so the banner is
			// shown.
			if (PlayerPrefs.GetInt("adDelete") == 1 )
			{
				adBanner.GetComponent<AdxBanner>().SetVisibility (false);
			} else {
				adBanner.GetComponent<AdxBanner>().SetVisibility (true);
			}
		}

		GameObject canvas = GameObject.Find ("Canvas");

		//初回起動時の動画再生
		if (PlayerPrefs.GetInt ("opening") == 0)
		{
			// The opening key reads 0 until it is saved, so this block runs only while it is
			// unset; both exit buttons are hidden for this viewing.
			GameObject Opening = (GameObject)Resources.Load ("Prefabs/title/opening");		//Prefab読み込み
			GameObject parent = Instantiate (Opening, canvas.transform);

			GameObject backButton = parent.transform.Find ("exitButtonBack").gameObject;
			backButton.SetActive (false);
			GameObject exitButton = parent.transform.Find ("board").Find ("exitButton").gameObject;
			exitButton.SetActive (false);

			GameObject SoundManager = GameObject.Find ("SoundManager");
			GameObject sountBGM = SoundManager.transform.Find ("BGM").gameObject;
			sountBGM.GetComponent<AudioSource> ().volume = 1.0f;
			GameObject sountSE = SoundManager.transform.Find ("SE").gameObject;
			sountSE.GetComponent<AudioSource> ().volume = 1.0f;

			// Saved BGM and SE flags match the full volumes just applied, and opening is stored so
			// later launches skip this block.
			PlayerPrefs.SetInt ("BGM", 1);
			PlayerPrefs.SetInt ("SE", 1);
			PlayerPrefs.SetInt ("opening", 1);
		}
	}


	public void adShow ()
	{
		GameObject adBanner = GameObject.Find ("AdBanner");
		adBanner.GetComponent<AdxBanner> ().SetVisibility (true);
	} 


	public void adHide ()
	{
		GameObject adBanner = GameObject.Find ("AdBanner");
		adBanner.GetComponent<AdxBanner> ().SetVisibility (false);
	}


	void Update ()
	{
	}
}
