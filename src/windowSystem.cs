/*
 * Closes a window by playing its close animation, then destroying or deactivating it depending on
 * Delete and notDisable. closeWindw also resumes time and sound when the game was paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class windowSystem : MonoBehaviour
{
	public bool Delete;
	public bool notDisable;

	public void closeWindw ()
	{
		if (Time.timeScale == 0)
		{
			// Time must run again first, or Time.deltaTime stays 0 and the capped wait in close
			// never expires.
			Time.timeScale = 1;
			StartCoroutine ("close");

			SoundManager.allSoundStart ();

		} else if (GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.95f) {
			// When not paused, a close request is ignored until the current clip is 95% done.
			StartCoroutine ("close");
		}
	}


	public void noAnimeClose ()
	{
		if (Delete)
		{
			Destroy (gameObject);
		} else if(!notDisable){
			gameObject.SetActive(false);
		}


	}


	IEnumerator close ()
	{
		var anime = GetComponent<Animator> ();
		anime.SetTrigger ("close");

		yield return null;

		// The wait is capped at about one second, so a clip that never reaches 0.9 still closes.
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			if (anime.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.9f)
				break;
			yield return null;
		}
		noAnimeClose ();
	}

	public void popWindow ()
	{
		gameObject.SetActive (true);
	}

	public void animeTrigger (string triggerName)
	{
		GetComponent<Animator> ().SetTrigger (triggerName);
	}

	public void animeTriggerDisable (string triggerName)
	{
		GetComponent<Animator> ().ResetTrigger (triggerName);
	}
}
