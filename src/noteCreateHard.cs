/*
 * Spawns the same ten-note arrow pattern as noteCreate, taking lane positions from children named
 * left, up, down and right. Here each noteTiming value is compared with elapsed seconds directly,
 * without the 60 / BPM scaling, so 5.5 spawns at 5.5 s. When noteScript clears isPlaying after the
 * last note, the object switches itself off. OnDisable then writes the raw hit count to Result.
 */
using UnityEngine;
using System.Collections.Generic;

public class noteCreateHard : MonoBehaviour {

    private float startTime;
    public bool isPlaying;

    // 1ビートが60 / BPMなので、指定するタイミングが０．５なら
    // 60 / BPM * 0.5 秒になる
    public int BPM = 135;
    float[] noteTiming = { 1f, 2f, 3f, 4f, 5f, 5.5f, 6f, 7f, 7.5f, 8f };

    // 0  : left
    // 1  : up
    // 2  : down
    // 3  : right
    int[] noteValue = {0, 1, 2, 3, 2, 3, 0, 0, 2, 1 };
    List<float> positoinX = new List<float>();
    private int index;
    public int count;

    // Use this for initialization
    void Start () {
        GameObject positionleft = gameObject.transform.Find("left").gameObject;
        Debug.Log( positionleft.name);
        positoinX.Add( positionleft.transform.localPosition.x);
        GameObject positionUp = gameObject.transform.Find("up").gameObject;
        positoinX.Add(positionUp.transform.localPosition.x);
        GameObject positionDown = gameObject.transform.Find("down").gameObject;
        positoinX.Add(positionDown.transform.localPosition.x);
        GameObject positionRight = gameObject.transform.Find("right").gameObject;
        positoinX.Add(positionRight.transform.localPosition.x);

        // Switching off and then on restarts the clock through startDance and also runs OnDisable
        // once before play.
        gameObject.SetActive(false);
        startDance();
    }
	
	// Update is called once per frame
	void Update () {

        if(isPlaying){
            // Every entry spawns a note, including a timing of 0, and at most one note spawns per
            // frame.
            if (index < noteValue.Length && noteTiming[index] < getMusicTime()){
                GameObject noteOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/note" + noteValue[index]);
                GameObject note = Instantiate(noteOrigin);
                note.transform.SetParent(gameObject.transform,false);
                note.transform.localScale = new Vector3( 1f,1f,1f);
                note.transform.localPosition = new Vector3(positoinX[noteValue[index]],400,0);
                // Index 0 puts each new note first among the children, so it draws behind the lane
                // markers.
                note.transform.SetSiblingIndex(0);
                if (index == noteValue.Length - 1){
                    note.GetComponent<noteScript>().isLast = true;
                }
                index++;
            }
        } else {
            this.gameObject.SetActive(false);
        }
    }

    void OnDisable(){
        Debug.Log(count);
        transform.parent.Find("Result").gameObject.GetComponent<result>().point = count;
    }

    public void startDance(){
        gameObject.SetActive(true);
        startTime = Time.time;
        isPlaying = true;
    }

    private float getMusicTime(){
        return Time.time - startTime;
    }
}
