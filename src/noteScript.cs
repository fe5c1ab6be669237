using UnityEngine;

/// <summary>
/// A falling note; it reads its settings from the noteCreate object on its parent, when the parent
/// is a noteCreate and not a noteCreateHard.
/// </summary>
public class noteScript : MonoBehaviour {

    public int number;

    public bool isOverlap;
    public bool isLast;

    private GameObject arrow;
    private GameObject background;
    public double time;
    private bool hardMode;
    // Use this for initialization
    void Start () {
        background = gameObject.transform.parent.gameObject;
        if (background.GetComponent<noteCreate>() != null)
            hardMode = background.GetComponent<noteCreate>().hardMode;
    }

    void OnDestroy(){
        // Destruction by a hit or a miss both end the dance when this is the last note.
        if (isLast && background.GetComponent<noteCreate>() != null)
            background.GetComponent<noteCreate>().isPlaying = false;
        else if (isLast)
            background.GetComponent<noteCreateHard>().isPlaying = false;
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        // Moves 1200 units per second in world space, while the miss check below uses local
        // position.
        transform.position += new Vector3(0, -1) * 600f * 2f * Time.deltaTime;

        // Past -400 the note counts as bad, resets the combo and is removed.
        if ( transform.localPosition.y < -400){
            GameObject missOrigin = (GameObject)Resources.Load("Prefabs/stage/dance/BAD");
            GameObject miss = Instantiate(missOrigin);
            // noteCreateHard keeps no bad count or combo.
            if (background.GetComponent<noteCreate>() != null){
                background.GetComponent<noteCreate>().scoreBad++;
                background.GetComponent<noteCreate>().combo = 0;
            }
            miss.transform.SetParent(transform.parent);
            miss.transform.localScale = Vector3.one;
            miss.transform.localPosition = Vector3.zero;
            Destroy (gameObject);
            gameObject.transform.SetParent (background.transform,false);
        }
    }
}
