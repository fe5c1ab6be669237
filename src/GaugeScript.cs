using UnityEngine;

public class GaugeScript : MonoBehaviour {
	private GameBlackBoard s_BlackBoard;

	// Use this for initialization
	void Start () {
		s_BlackBoard = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>();
	}
	
	// Update is called once per frame
	void Update () {
		float gaugeValue = s_BlackBoard.feverGuageNum;
		// The gauge value is capped at 50, so the X scale runs from 0 to 5; for example, 25 gives
		// 2.5.
		if(50f < gaugeValue)gaugeValue = 50f;
		transform.localScale = new Vector3(gaugeValue * 5f / 50f,0.5f,1);
	}
}
