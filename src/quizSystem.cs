/*
 * Runs a quiz of CorrectCount questions. Each quizPop spawns a random quiz prefab not used before,
 * whose makeAnswer calls nextQuiz on a right answer and quizFaild on a wrong one. nextQuiz counts
 * down and plays the board's End animation at zero, while a failure ends the quiz at once.
 * senceManager is sent an action at each step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class quizSystem : MonoBehaviour
{
    public GameObject[] quizObj;
    const int ConvertionConstant = 65248;
    private int maxQuestion;
    public GameObject questionBoard;
    public int CorrectCount = 5;
    private List<int> question = new List<int>();

	public void startQuiz()
	{
        senceManager.addActions("Action", null, "startQuiz");
		//ボードが入っている場合
		if (questionBoard != null)
		{
			questionBoard.SetActive(true);
		}
        //クイズ表示
        maxQuestion = CorrectCount;
        quizPop();
	}

    //次のクイズを表示
	public void nextQuiz()
    {
		// Each correct answer lowers CorrectCount; when it reaches 0, e.g. after the fifth answer
		// starting from 5, the quiz is cleared.
		CorrectCount--;
		if (CorrectCount == 0)
		{
            senceManager.addActions("Action", null, "clear");

			//クイズ終了
			if (questionBoard != null)
			{
				questionBoard.GetComponent<Animator>().SetBool("End", true);
			}
		}
		else
        {
            quizPop();
        }
    }

	public void quizFaild()
	{
        senceManager.addActions("Action", null, "Sippai");
		if (questionBoard != null)
		{
			questionBoard.GetComponent<Animator>().SetBool("End", true);
		}
	}

    private void quizPop()
    {
        // The displayed number is maxQuestion - CorrectCount + 1: with 5, the first pop shows 1
        // and the pop after two correct answers shows 3.
        if (questionBoard != null)
        {
            (questionBoard.transform.GetChild(0)).gameObject.GetComponent<Text>().text = "問題\n" + convertHalfToFull(maxQuestion - CorrectCount + 1);
        }
        int randomNumber = Random.Range(0, quizObj.Length);
        // Redraws until an unused index comes up, so quizObj needs at least as many entries as
        // questions asked.
        while (question.Contains(randomNumber))
        {
            randomNumber = Random.Range(0, quizObj.Length);
        }
        senceManager.addActions("Action", null, "QuizPop");
        Instantiate(quizObj[randomNumber], this.transform.parent);
        question.Add(randomNumber);
    }

    /// <summary>
    /// Uses the same digit-by-digit full-width conversion as oneStrokeManage, so 1000 or more also
    /// yields "１".
    /// </summary>
    private string convertHalfToFull(int number)
    {
        //一位数
        if (number < 10)
        {
            return string.Empty + (char)(number.ToString()[0] + ConvertionConstant);
        }
        //二位数
        else if (number < 100)
        {
            int first = number / 10;
            int second = number % 10;
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant ) + (char)(second.ToString()[0] + ConvertionConstant );
        }
        //三位数
        else if (number < 1000)
        {
            int first = number / 100;
            int second = (number % 100) / 10;
            int third = number % 10;
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant ) + (char)(second.ToString()[0] + ConvertionConstant ) + (char)(third.ToString()[0] + ConvertionConstant );
        }
        return "１";
    }
}
