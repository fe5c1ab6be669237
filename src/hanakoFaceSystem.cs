/*
 * Shows one expression from face by index, reached statically through the object named face;
 * expressions other than 0, 1, 2 and 6 go back to 0 after one second.
 */
using UnityEngine;
using System.Collections;

public class hanakoFaceSystem : MonoBehaviour {
	public GameObject[] face;
	public int faceNumber;

	public static void hanakoFaceChange(int number){
		if(GameObject.Find("face")==null){
			return;
		}
		GameObject.Find("face").GetComponent<hanakoFaceSystem>().faceChange(number);
	}

	public void faceChange (int number) {
		// A higher index than the current one is refused unless face 0 is showing: from 3, a
		// request for 8 is ignored but 2 is accepted.
		if(number>faceNumber&&faceNumber!=0){
			return;
		}
		for(int i=0;i<face.Length;i++){
			if(face[i]!=null)face[i].SetActive(false);
		}
		face[number].SetActive(true);
		faceNumber=number;
		StopCoroutine("actionFace");
		if(number!=1&&number!=2&&number!=6&&number!=0){
			StartCoroutine("actionFace");
		}
	}

	public static bool useFace(){
		if(GameObject.Find("face")==null){
			return false;
		}else{
			if(GameObject.Find("face").GetComponent<hanakoFaceSystem>().faceNumber==3){
				return true;
			}
		}
		return false;
	}


	IEnumerator  actionFace(){
		float elapsed=0f;
		while(elapsed<1f){
			yield return null;
			elapsed+=Time.deltaTime;
		}
		faceChange(0);
	}

	public void Tap(){
		faceChange(8);
	}

}
