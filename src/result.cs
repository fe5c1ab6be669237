/*
 * Shows a score on a Text in fullwidth digits and decides the stage outcome. While res is set,
 * Update shows point and queues getFood when it reaches ClearPoint, or Fale otherwise. It can also
 * set the matching bool on the stage Animator, then switches itself off so the outcome runs once
 * per activation. While only randam is set, it shows a new random number every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class result : MonoBehaviour {

	private const int ConvertionConstant = 0xFEE0;

	public GameObject text;
	public int point;
	public bool randam;
	public bool res;
	public bool special;
	public int ClearPoint = 100;

	// Use this for initialization
	void Start () {
		text.GetComponent<UnityEngine.UI.Text>().text = "";
	}

    // Update is called once per frame
    void Update () {
		if(res){
			text.GetComponent<UnityEngine.UI.Text>().text = convertHalfToFull(this.point);
	        // With the default ClearPoint of 100, a point of 17 fails and 100 clears.
	        if(this.point >= ClearPoint){
	            senceManager.addActions("Action",null,"getFood");
				if(special){
					GameObject.Find ("stage").GetComponent<Animator> ().SetBool ("clear", true);
				}
	        }else{
	            senceManager.addActions("Action",null,"Fale");
				if(special){
					GameObject.Find ("stage").GetComponent<Animator> ().SetBool ("fale", true);
				}
			}
			this.gameObject.SetActive(false);
		}else if(randam){
			// The int overload of Range excludes the upper bound, so this shows 0 to 98.
			text.GetComponent<UnityEngine.UI.Text>().text = convertHalfToFull(UnityEngine.Random.Range(0,99));
		}
	}

	private string convertHalfToFull(int number){

		if (number < 10) {
			return string.Empty + (char)(number.ToString () [0] + ConvertionConstant);
		} else if (number < 100) {
			int c0 = number / 10;
			int c1 = number % 10;
			return string.Empty + (char)(c0.ToString () [0] + ConvertionConstant) + (char)(c1.ToString () [0] + ConvertionConstant);
		} else if (number < 1000) {
			int c0 = number / 100;
			int c1 = (number % 100) / 10;
			int c2 = number % 10;
			return string.Empty + (char)(c0.ToString () [0] + ConvertionConstant) + (char)(c1.ToString () [0] + ConvertionConstant) + (char)(c2.ToString () [0] + ConvertionConstant);
		} else {
			return "１";
		}
	}

}
