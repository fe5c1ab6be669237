/*
 * Drives a tap-to-feed cat loop. tapCat hides the prompt and this button and shows moguCat. When
 * its clip ends, the button returns, until the third end shows fadeCat. When fadeCat's clip ends,
 * isFinished is set and count is reset for opening to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class moguAnime : MonoBehaviour
{
	private GameObject moguCat;
	private GameObject tapText;
	private GameObject fadeCat;

	public int count;
	public bool isFinished;

	void Start ()
	{
		moguCat = gameObject.transform.Find ("moguCat").gameObject;
		tapText = gameObject.transform.Find ("tapText").gameObject;
		fadeCat = gameObject.transform.Find ("fadeCat").gameObject;

		moguCat.SetActive (false);
	}


	void Update ()
	{
		if (moguCat.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
			count++;
			// Example: the first and second ends give count 1 and 2 and restore the button; the
			// third gives 3 and shows fadeCat instead.
			if (count == 3) {
				moguCat.SetActive (false);
				fadeCat.SetActive (true);
			} else {
				moguCat.SetActive (false);
				tapText.SetActive (true);


				gameObject.GetComponent<Image> ().enabled = true;
				gameObject.GetComponent<Button> ().enabled = true;
			}

		}

		if (fadeCat.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
			isFinished = true;
			count = 0;
		}

	}


	public void tapCat ()
	{
		gameObject.GetComponent<Image> ().enabled = false;
		gameObject.GetComponent<Button> ().enabled = false;

		moguCat.SetActive (true);
		tapText.SetActive (false);
	}
}
