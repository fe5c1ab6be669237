/*
 * Keeps the opening animation paused until moguAnime reports its cat sequence finished, then lets
 * it play. At the clip's end it resets the cat and its children to their starting state,
 * deactivates itself and stores opening as seen. touchSkip does the same reset at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class opening : MonoBehaviour
{
	private moguAnime moguAnime;

	void Start ()
	{
		gameObject.GetComponent<Animator> ().speed = 0;
		moguAnime = gameObject.transform.Find ("cat").gameObject.GetComponent<moguAnime> ();
	}


	void Update ()
	{
		if (moguAnime.isFinished) {
			gameObject.GetComponent<Animator> ().speed = 1;
			// Clearing the flag makes the resume happen once per finished cat sequence.
			moguAnime.isFinished = false;
		}

		if (gameObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
			openingInit ();
		}
	}


	private void openingInit ()
	{
		gameObject.GetComponent<Animator> ().speed = 0;
		GameObject cat = gameObject.transform.Find ("cat").gameObject;
		cat.GetComponent<moguAnime> ().count = 0;
		cat.transform.Find ("moguCat").gameObject.SetActive (false);
		cat.transform.Find ("fadeCat").gameObject.SetActive (false);
		cat.transform.Find ("tapText").gameObject.SetActive (true);
		cat.GetComponent<Image> ().enabled = true;
		cat.GetComponent<Button> ().enabled = true;
		gameObject.SetActive (false);
		PlayerPrefs.SetInt ("opening", 1);
	}

	public void touchSkip ()
	{
		openingInit ();
		gameObject.SetActive (false);
	}
}
