/*
 * Grades a tap on one lane arrow against the note currently inside its trigger. The trigger
 * callbacks keep the latest overlapping collider. decisionArrow, called through touchON, scores it
 * on the noteCreate two levels up, destroys the note and shows feedback children.
 */
using UnityEngine;

public class touchArrow : MonoBehaviour {
    public bool isOverlap;
    public bool isLast;
    private GameObject backGround;
    private Collider col;
    private bool hardMode;
    
    void Start () {
        backGround = gameObject.transform.parent.parent.gameObject;
        hardMode = backGround.GetComponent<noteCreate>().hardMode;
    }

    void OnTriggerStay(Collider col){
        // Only the last collider reported is kept, and any exit clears it.
        this.col = col;
    }

    void OnTriggerExit(Collider col){
        this.col = null;
    }

    public void decisionArrow(){
        if (col != null){
            backGround.GetComponent<noteCreate>().count++;
            backGround.GetComponent<noteCreate>().combo++;
            GameObject judgeOrigin;
            GameObject judge;
            float arrowPosition = col.transform.position.y;
            // Distance is measured to a point 30 units above the arrow. With the arrow at y 100
            // the target is 130, so a note at 145 is 15 away and scores PERFECT, and one at 180 is
            // 50 away and scores EXCELENT; 60 or more scores GOOD.
            float touchPosition = transform.position.y + 30f;
            if( Mathf.Abs(arrowPosition - touchPosition) < 20f){
                judgeOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/PERFECT");
                backGround.GetComponent<noteCreate>().scorePerfect++;
				if(hardMode){
                	transform.GetChild(2).gameObject.SetActive(true);
				}
            }else if(Mathf.Abs(arrowPosition - touchPosition) < 60f){
                judgeOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/EXCELENT");
                backGround.GetComponent<noteCreate>().scoreExcelent++;
				if(hardMode){
                    transform.GetChild(2).gameObject.SetActive(true);
                }
            }else{
                judgeOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/GOOD");
                backGround.GetComponent<noteCreate>().scoreGood++;
				if(hardMode){
                    transform.GetChild(3).gameObject.SetActive(true);
                }
            }
            if(!hardMode){
                transform.GetChild(2).gameObject.SetActive(true);
            }
            judge = Instantiate(judgeOrigin);
            Destroy (col.gameObject);
            // Cleared at once because Destroy takes effect later, so another tap in the same frame
            // cannot score the same note.
            col = null;
            judge.transform.SetParent(transform.parent.parent);
            judge.transform.localScale = Vector3.one;
            judge.transform.localPosition = Vector3.zero;
            transform.GetChild(0).gameObject.SetActive(true);
        } else {
            // An empty tap shows child 1 and changes no count, combo included.
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

}
