/*
 * Plays background music and sound effects through two child AudioSources named BGM and SE, and
 * keeps them alive across scene loads. The first copy to wake becomes the static instance. Later
 * copies point the static SE source at the kept copy and destroy themselves. Volumes come from the
 * BGM and SE PlayerPrefs integers that the config buttons write. The static helpers reach the
 * manager by searching for an object named SoundManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
	private AudioSource BGM;
	public AudioClip gameBGM;
    /// <summary>
    /// Static, so playSE works without an instance; a duplicate that destroys itself points it back
    /// at the kept copy's source.
    /// </summary>
    private static AudioSource SE;
	public AudioClip systemDecide;
	public AudioClip systemCancel;
	public AudioClip start;
	public AudioClip stageSelect;
	public AudioClip getItem;
    public static SoundManager instance;

    // Use this for initialization
    void Awake(){
		SE = gameObject.transform.Find ("SE").gameObject.GetComponent<AudioSource>();  
		BGM = gameObject.transform.Find ("BGM").gameObject.GetComponent<AudioSource>();  
		// PlayerPrefs returns 0 for a key never saved, so both sources start silent until a
		// setting of 1 is stored.
		BGM.volume = (float)PlayerPrefs.GetInt ("BGM");
		SE.volume = (float)PlayerPrefs.GetInt ("SE");

		if(SoundManager.instance != null){
			SE = SoundManager.instance.transform.Find ("SE").gameObject.GetComponent<AudioSource>();
			Destroy (this.gameObject);
		}else{
			instance = this;
		}

        // Runs on both branches, including on a copy already passed to Destroy.
        DontDestroyOnLoad(this.gameObject);
	}

	public void playBGM(){
		// Starting only when idle keeps repeated calls from restarting the track.
		if (BGM.isPlaying == false) {
			BGM.clip = gameBGM;
			BGM.Play();
		}
	}

	public void stopBGM(){
		if (BGM.isPlaying) {
			BGM.Stop();
		}
	}

	public static void playSE(AudioClip clip){
		SE.PlayOneShot (clip);
	}

	/// <summary>
	/// Maps 1 to decide, 2 to cancel, 3 to start, 4 to stage select and 5 to item pickup; any other
	/// number plays nothing.
	/// </summary>
	public void systemSE(int number){
		switch (number){
		case 1:
			playSE (systemDecide);
			break;
		case 2:
			playSE (systemCancel);
			break;
		case 3:
			playSE (start);
			break;
		case 4:
			playSE (stageSelect);
			break;
		case 5:
			playSE (getItem);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Depends on an active object named SoundManager being in the scene, since GameObject.Find
	/// skips inactive objects.
	/// </summary>
	public static void playSystemSE(int number){
		// 指定した名前のGameObjectをHierarchy上から検索して取得するメソッド
		GameObject obj = GameObject.Find("SoundManager");
		SoundManager soundManager = obj.GetComponent<SoundManager> ();
		soundManager.systemSE(number);
	}

	public void ButtonPlaySystemSE(int number){
		// 指定した名前のGameObjectをHierarchy上から検索して取得するメソッド
		GameObject obj = GameObject.Find("SoundManager");
		SoundManager soundManager = obj.GetComponent<SoundManager> ();
		soundManager.systemSE(number);
	}

	public void ButtonPlaySystemSEclip(AudioClip clip){
		SE.PlayOneShot (clip);
	}

	public void ChengePitch(float value){
		BGM.pitch = value;
	}

	public void stopSE(){
		SE.Stop ();
	}

	/// <summary>
	/// Pauses rather than stops, so allSoundStart resumes both sources where they left off; nothing
	/// happens when no active SoundManager object exists.
	/// </summary>
	public static void allSoundStop(){
		GameObject soundManager = GameObject.Find("SoundManager");
		if ( soundManager != null ) {
			soundManager.transform.Find ("SE").gameObject.GetComponent<AudioSource> ().Pause ();
			soundManager.transform.Find ("BGM").gameObject.GetComponent<AudioSource> ().Pause ();
		}
	}

	public static void allSoundStart(){
        GameObject soundManager = GameObject.Find("SoundManager");
        if ( soundManager != null ) {
			soundManager.transform.Find ("SE").gameObject.GetComponent<AudioSource> ().UnPause ();
			soundManager.transform.Find ("BGM").gameObject.GetComponent<AudioSource> ().UnPause ();
		}
	}

	public void ChangePitch(float value){
		BGM.pitch = value;
	}
}
