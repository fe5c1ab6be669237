/*
 * Spawns falling arrow notes for the dance minigame and scores it. Start records the x positions
 * of the four lane markers, then startDance starts the clock. Update drops at most one note per
 * frame once its beat time is reached. noteScript clears isPlaying when the last note is
 * destroyed, and touchArrow and noteScript raise the counts. Turning the object off runs
 * OnDisable, which turns those counts into the Result point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class noteCreate : MonoBehaviour {

    private float startTime;
    public bool isPlaying;

    // 1ビートが60 / BPMなので、指定するタイミングが０．５なら
    // 60 / BPM * 0.5 秒になる
    public int BPM = 120;
    /// <summary>
    /// Times are given in beats and turned into seconds in Update; a value of 0 spawns nothing but
    /// still uses up a slot.
    /// </summary>
    public float[] noteTiming = { 1f, 2f, 3f, 4f, 5f, 5.5f, 6f, 7f, 7.5f, 8f };

    // 0  : left
    // 1  : up
    // 2  : down
    // 3  : right
    public int[] noteValue = {0, 1, 2, 3, 2, 3, 0, 0, 2, 1 };
    /// <summary>
    /// Lane x positions in the order left, up, down, right, so a noteValue indexes this list
    /// directly.
    /// </summary>
    private List<float> positoinX = new List<float>();
    private int index;
    public int count;
    private bool musicStart;

    public bool hardMode;
    public int scorePerfect;
    public int scoreExcelent;
    public int scoreGood;
    public int scoreBad;
    public int combo;
    public int maxCombo;
    public GameObject ComboText;
    public GameObject ComboGraphic;
    public GameObject[] result4obje;

    // Use this for initialization
    void Start () {
        GameObject positionleft = gameObject.transform.Find("left_t").gameObject;
        positoinX.Add( positionleft.transform.localPosition.x);
        GameObject positionUp = gameObject.transform.Find("up_t").gameObject;
        positoinX.Add(positionUp.transform.localPosition.x);
        GameObject positionDown = gameObject.transform.Find("down_t").gameObject;
        positoinX.Add(positionDown.transform.localPosition.x);
        GameObject positionRight = gameObject.transform.Find("right_t").gameObject;
        positoinX.Add(positionRight.transform.localPosition.x);

        // Switching off and then on restarts the clock through startDance; the off step also runs
        // OnDisable once before play begins.
        gameObject.SetActive(false);
        startDance();
    }
	
	// Update is called once per frame
	void Update () {
        Input.multiTouchEnabled = true;

        if(!musicStart && getMusicTime() >= 1.725f){
            musicStart = true;
            GetComponent<SEcontroller>().enabled = true;
        }

        if(hardMode){
            // The combo shows from 3 hits upward. maxCombo is only updated here, so it tracks the
            // highest combo seen while hard mode is on.
            if(combo >= 3){
                ComboText.GetComponent<Text>().text = convertHalfToFull(combo);
                ComboText.SetActive(true);
                ComboGraphic.SetActive(true);

                if(combo > maxCombo){
                    maxCombo = combo;
                }
            }else{
                ComboText.SetActive(false);
                ComboGraphic.SetActive(false);
            }
        }

        if (isPlaying){
            // A note is due after noteTiming * 60 / BPM seconds: at BPM 120, a timing of 5.5
            // spawns at 2.75 s. Only one entry is checked per frame, so notes due in the same
            // frame spawn on consecutive frames.
            if (index < noteValue.Length && noteTiming[index] * 60f / BPM < getMusicTime()){
                if(noteTiming[index] != 0f){
                    GameObject noteOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/note" + noteValue[index]);
                    GameObject note = Instantiate(noteOrigin);
                    note.transform.SetParent(gameObject.transform,false);
                    note.transform.localScale = new Vector3( 1f,1f,1f);
                    // Starts at y 400; noteScript counts it as missed once it falls below -400.
                    note.transform.localPosition = new Vector3(positoinX[noteValue[index]],400,0);
                    note.transform.SetSiblingIndex(3);
                    if (index == noteValue.Length - 1){
                        note.GetComponent<noteScript>().isLast = true;
                    }
                }
                index++;
            }
        }else{
            // Hard mode leaves deactivation to EndDance; normal mode deactivates at once, which
            // triggers OnDisable.
            if(hardMode){
                StartCoroutine ("EndDance");
            }else{
                gameObject.SetActive(false);
            }
        }
    }

    void OnDisable(){
        Input.multiTouchEnabled = false;
        if(hardMode){
            // Weighted hits minus three per miss, raised by maxCombo percent. For example, 10
            // perfect, 2 excellent, 1 good, 1 bad and a max combo of 12 give (15 + 2.5 + 1 - 3) *
            // 112 / 100 = 17.36, stored as 17. Negative totals become 0.
            float point = ( scorePerfect * 1.5f + scoreExcelent * 1.25f + scoreGood - scoreBad * 3) * (maxCombo+ 100) / 100f;
            if( point < 0){
                point = 0;
            }

            transform.parent.Find("Result").gameObject.GetComponent<result>().point = (int)point;

            // The result labels are in the order bad, good, excellent, perfect, max combo.
            result4obje[0].GetComponent<Text>().text = convertHalfToFull(scoreBad);
            result4obje[1].GetComponent<Text>().text = convertHalfToFull(scoreGood);
            result4obje[2].GetComponent<Text>().text = convertHalfToFull(scoreExcelent);
            result4obje[3].GetComponent<Text>().text = convertHalfToFull(scorePerfect);
            result4obje[4].GetComponent<Text>().text = convertHalfToFull(maxCombo);
        }else{
            transform.parent.Find("Result").gameObject.GetComponent<result>().point = count * 10;

        }
    }

    public void startDance(){
        gameObject.SetActive(true);
        startTime = Time.time;
        isPlaying = true;
    }

    private float getMusicTime(){
        return Time.time - startTime;
    }

    IEnumerator EndDance() {
        float endTime = 0;
        while(endTime < 1.0f){
            yield return null;
            endTime = endTime + Time.deltaTime;
        }

        // Stops the first active object named SE, then queues the Result action.
        GameObject.Find("SE").gameObject.GetComponent<AudioSource>().Stop ();
        senceManager.addActions("Action",null,"Result");
        this.gameObject.SetActive(false);
    }

    private const int ConvertionConstant = 0xFEE0;

    /// <summary>
    /// Adding 0xFEE0 to an ASCII digit gives its fullwidth Unicode form, so 42 becomes ４２; each
    /// branch splits the number into up to three digits.
    /// </summary>
    private string convertHalfToFull(int number){

        if(number < 10){
            return string.Empty + (char)(number.ToString()[0] + ConvertionConstant);
        }else if(number < 100){
            int c0 = number / 10;
            int c1 = number % 10;
            return string.Empty + (char)(c0.ToString()[0] + ConvertionConstant) + (char)(c1.ToString()[0] + ConvertionConstant);
        }else if(number < 1000){
            int c0 = number / 100;
            int c1 = (number % 100) / 10;
            int c2 = number % 10;
            return string.Empty + (char)(c0.ToString()[0] + ConvertionConstant) + (char)(c1.ToString()[0] + ConvertionConstant) + (char)(c2.ToString()[0] + ConvertionConstant);
        }else{
            return "１";
        }
    }
}
