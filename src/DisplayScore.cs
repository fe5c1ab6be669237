/*
 * Writes a score into this object's TextMesh once, at Start: the current game score from the
 * GameBlackBoard on "Common/BlackBoard" when isScore is set, otherwise the saved "HighScore"
 * preference.
 */
using UnityEngine;

public class DisplayScore : MonoBehaviour
{
    // 表示するのがノーマルスコアかハイスコアだけ
    public bool isScore = false;

    public bool isHighScore = false;
    
    void Start ()
    {
        // スコアまたはハイスコアをテキストに出力する
		if (isScore) {
			int score = GameObject.Find("Common/BlackBoard").GetComponent<GameBlackBoard>().gameScore;
			transform.GetComponent<TextMesh>().text = score + string.Empty;
		}
		else {
			int highScore = PlayerPrefs.GetInt("HighScore");
			transform.GetComponent<TextMesh>().text = highScore + string.Empty;
		}
    }
}
