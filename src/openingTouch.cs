/*
 * Button handler that jumps the parent's openingAnime clip to a preset point and disables this
 * button until the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class openingTouch : MonoBehaviour
{
	private Animator parentAnimator;

	void Start ()
	{
		parentAnimator = gameObject.transform.parent.gameObject.GetComponent<Animator> ();
	}


	void Update ()
	{
	}

	public void touchOpening (int openingNumber)
	{
		float startNormalizedTime = 0.0f;

		// Example: 2 starts at 0.67; numbers other than 1 to 4 start from 0.
		switch (openingNumber) {
		case 1:
			startNormalizedTime = 0.38f;            
			break;

		case 2:
			startNormalizedTime = 0.67f;
			break;

		case 3:
			startNormalizedTime = 0.93f;
			break;

		case 4:
			startNormalizedTime = 1.0f;
			break;

		}

		parentAnimator.Play (("openingAnime"), 0, startNormalizedTime);
		gameObject.GetComponent<Button> ().enabled = false;       
	}

	private void OnDisable ()
	{
		gameObject.GetComponent<Button> ().enabled = true;
	}
}
