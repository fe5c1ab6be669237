/*
 * Records a survey answer through updateUserData on httpManager: 1 reveals the review panel and
 * other answers show thanks; Review requests a store review and marks it as pushed.
 */
using UnityEngine;

public class wantReview : MonoBehaviour {
	public void Review(){
		ReviewManager gm = GameObject.Find ("EventSystem").GetComponent<ReviewManager> ();
		gm.RequestReview ();
		//価値評価アンケートおわり
		GameObject httpManager=GameObject.Find("httpManager");
		httpManager.GetComponent<updateUserData>().updatePushReview(true);
	}
	
	public void ankert (int num) {
		if(num==1){
			transform.Find("review").gameObject.SetActive(true);
		}else{
			transform.Find("thanks").gameObject.SetActive(true);
		}
		GameObject httpManager=GameObject.Find("httpManager");
		httpManager.GetComponent<updateUserData>().updateQuestionResult(num);
	}
}
