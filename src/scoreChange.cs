/*
 * When the result screen is enabled, reads gameScore from the BlackBoard, plays the counting
 * sound, and counts the text up from 0 to that score over SCORE_CHANGE_TIME. It then stops the
 * sound, plays the clear or game-over sound against TARGET_SCORE, and shows the exact score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 結果画面でのスコア加算
/// </summary>
public class scoreChange : MonoBehaviour {
    public int score;
    GameObject se;
    GameObject seClear;
    GameObject seOver;
    Text scoreText;

    public scoreChange()
    {

    }


    /// <summary>
    /// だんだんとスコアを加算させる
    /// </summary>
    /// <param name="startScore">開始スコア</param>
    /// <param name="endScore">終了スコア</param>
    /// <param name="duration">加算秒数</param>
	IEnumerator scoreAnimation(float startScore, float endScore, float duration)
    {

        float startTime = Time.time;
        float endTime = startTime + duration;

        do
        {
            // Linear interpolation: counting from 0 to 1000 over 2 seconds shows 250 after 0.5
            // seconds; N0 adds digit grouping, as in 1,000.
            float timeRate  = (Time.time - startTime) / duration;
            float updateValue = (endScore - startScore) * timeRate + startScore;
            scoreText.text = string.Format("{0:N0}", (int)updateValue);
            yield return null;
        } while (Time.time < endTime);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().stopSE();
        // A score equal to the target counts as a clear.
        if (GameDefine.TARGET_SCORE > (int)endScore)
        {
            seOver.GetComponent<SEcontroller>().enabled = true;
        }
        else
        {
            seClear.GetComponent<SEcontroller>().enabled = true;
        }

        // Set once more after the loop because the last frame's rate can be below 1.
        scoreText.text = string.Format("{0:N0}", (int)endScore);
    }

 

    void OnEnable()
    {
        scoreText = this.gameObject.GetComponent<Text>();
    
        se = transform.Find("SE").gameObject;
        seClear = transform.Find("SEClear").gameObject;
        seOver = transform.Find("SEOver").gameObject;
        se.GetComponent<SEcontroller>().enabled = true;
        GameBlackBoard scGameBlackBoard = GameObject.Find("BlackBoard").GetComponent<GameBlackBoard>();

        score = scGameBlackBoard.gameScore;
        StartCoroutine(scoreAnimation(0, score, GameDefine.SCORE_CHANGE_TIME));
    }
}
