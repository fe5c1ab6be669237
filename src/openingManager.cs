/*
 * Runs a three-step feeding sequence. moguMotion hides one step's food and enables that cat's
 * Animator. Update swaps to the next cat when a clip ends, and to catFat after the third. fatToSit
 * shows the sitting cat. When that clip ends, Update sets isFadeOut, and the object destroys
 * itself once openingFadeOut completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class openingManager : MonoBehaviour
{
	private Animator[] catmoguAnime;
	private Animator catSitAnime;
	private Animator openingAnime;
	private GameObject[] mogucat;
	private GameObject catFat;
	private GameObject catSit;
	private GameObject[] food;

	private bool isReset;
	private bool isFinished;
	private bool isFadeOut;
	private int foodIndex;

	void Start ()
	{
		openingAnime = gameObject.GetComponent<Animator> ();

		mogucat = new GameObject[3];
		mogucat [0] = gameObject.transform.Find ("board/back/cat").gameObject;
		mogucat [1] = gameObject.transform.Find ("board/back/cat2").gameObject;
		mogucat [2] = gameObject.transform.Find ("board/back/cat3").gameObject;
		catmoguAnime = new Animator[3];
		catmoguAnime [0] = mogucat [0].GetComponent<Animator> ();
		catmoguAnime [1] = mogucat [1].GetComponent<Animator> ();
		catmoguAnime [2] = mogucat [2].GetComponent<Animator> ();
		Debug.Log (catmoguAnime [0]);

		catFat = gameObject.transform.Find ("board/back/catFat").gameObject;
		catSit = gameObject.transform.Find ("board/back/catSit").gameObject;
		catSitAnime = catSit.GetComponent<Animator> ();

		food = new GameObject[6];
		for (int i = 0; i < food.Length; i++) {
			food [i] = gameObject.transform.Find ("board/back/food" + (i + 1)).gameObject;
		}
	}


	void Update ()
	{
		// foodIndex 0 to 2 selects a cat; reaching 3 switches Update to the sitting and fade-out
		// phase.
		if (foodIndex < 3) {
			//該当 mogucatAnime が有効なら
			if (catmoguAnime [foodIndex].enabled) {
				//該当 mogucatAnime の現在進行時間が１を越えている（最後まで進んでいる）なら
				if (catmoguAnime [foodIndex].GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
					//foodIndex が 2 未満なら
					if (foodIndex < 2) {

						mogucat [foodIndex].SetActive (false);
						mogucat [foodIndex + 1].SetActive (true);
					} else {

						mogucat [foodIndex].SetActive (false);
						catFat.SetActive (true);
					}
					//index を１進める
					foodIndex++;
				}
			}
		} else {

			//catSit が有効なら
			if (catSit.activeSelf) {
				//catSitAnime の現在進行時間が１を越えている（最後まで進んでいる）なら
				if (catSitAnime.GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
					//フェードアウト処理を開始
					isFadeOut = true;
					gameObject.GetComponent<Animator> ().SetBool ("isFadeOut", true);
				}
			}
			//isFadeOutがtrueなら
			if (isFadeOut) {
				//アニメ名が openingFadeOut なら
				if (openingAnime.GetCurrentAnimatorStateInfo (0).IsName ("openingFadeOut")) {

					//アニメ進行度が 1 を越えたら
					if (openingAnime.GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
						// The state name check keeps an earlier clip's time from triggering the
						// destroy.
						Destroy (gameObject);
					}
				}
			}
		}
	}


	public void moguMotion (int Index)
	{
		foodIndex = Index;
		// Update advances a step only while its Animator is enabled, so this starts tracking it.
		catmoguAnime [foodIndex].enabled = true;

		for (int i = 0; i < (foodIndex + 1); i++) {
			// Index k hides k+1 items starting at k(k+1)/2: 0 hides food1, 1 hides food2 and
			// food3, 2 hides food4 to food6, covering all six; Index must be 0 to 2.
			food [i + foodIndex * (foodIndex + 1) / 2].SetActive (false);
		}
	}

	public void fatToSit ()
	{
		catFat.SetActive (false);
		catSit.SetActive (true);
	}
}
