/*
 * Whenever the object is enabled, plays its optional sound effect and can stop or restart
 * background music on the scene's SoundManager object.
 */
using UnityEngine;


public class SEcontroller : MonoBehaviour
{
	public AudioClip SE;
	public bool BGMmuteON;
	public bool BGMmuteOFF;

	private void OnEnable ()
	{
		if (SE != null) {
			SoundManager.playSE (SE);
		}

		if (BGMmuteON) {
			GameObject SoundManager = GameObject.Find ("SoundManager");
			SoundManager.GetComponent<SoundManager> ().stopBGM ();
		}

		if (BGMmuteOFF) {
			GameObject SoundManager = GameObject.Find ("SoundManager");
			SoundManager.GetComponent<SoundManager> ().playBGM ();
		}
	}
}
