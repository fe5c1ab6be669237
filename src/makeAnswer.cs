/*
 * Runs one four-choice quiz question. On activation it shuffles the correct answer and three wrong
 * ones onto four buttons. On the first press it marks the choice and plays the matching sound,
 * then after its exit animation tells quizSystem to advance or to fail. randomNumbers links the
 * two steps: the slot holding 0 is the correct one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class makeAnswer : MonoBehaviour
{

	public string CorrectText;
	/// <summary>
	/// Needs at least three entries, since shuffle values 1 to 3 index MissingText[0] to
	/// MissingText[2].
	/// </summary>
	public string[] MissingText;
	public Text[] AnswerTextObj;
    public GameObject CorrectTextObje;
    public GameObject CorrectObj;
	public GameObject MissingObj;

	//ボタンを押したか
    private bool Answer;
	private List<int> randomNumbers = new List<int>();

	private void OnEnable()
	{
		// Pick-and-remove shuffle: each pass moves a random remaining value into randomNumbers,
		// leaving a permutation of 0 to 3. E.g. [2,0,3,1] puts CorrectText on button 1 and
		// MissingText[1], [2], [0] on buttons 0, 2 and 3.
		List<int> numbers = new List<int>() { 0, 1, 2, 3 };
        CorrectTextObje.SetActive(false);

		while (numbers.Count != 0)
		{
			int index = Random.Range(0, numbers.Count);
			randomNumbers.Add(numbers[index]);
			numbers.RemoveAt(index);
		}
		for (int i = 0; i < 4; i++)
		{
			if (randomNumbers[i] == 0)
			{
				AnswerTextObj[i].text = CorrectText;
			}
			else
			{
                AnswerTextObj[i].text = MissingText[randomNumbers[i] - 1];
			}

		}
	}

	public void onButtonAnswer(int number)
	{
        // Only the first press is handled, because Answer is set at the end and nothing in this
        // class clears it.
        if (Answer)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (i == number)
			{ continue; }
			// The other buttons are dimmed by halving all four colour channels, alpha included.
			transform.Find("Button" + i).gameObject.GetComponent<Image>().color = Vector4.one*0.5f;
        }
		//ボタンを押したら
        GameObject answerButton = transform.Find("Button" + number).gameObject;
		if (randomNumbers[number] == 0)
		{
            CorrectTextObje.SetActive(true);
			Instantiate(CorrectObj, answerButton.transform);
            transform.Find("CorrectSE").gameObject.GetComponent<SEcontroller>().enabled = true;
			StartCoroutine("Clear");
		}
		else
		{
			Instantiate(MissingObj, answerButton.transform);
			transform.Find("MissingSE").gameObject.GetComponent<SEcontroller>().enabled = true;
			StartCoroutine("GameOver");
		}
        Answer = true;
	}

	IEnumerator Clear()
	{
		// Delays are counted by summing Time.deltaTime each frame: 2 s before the exit animation
		// is triggered, then 1.5 s before moving on.
		float time = 0;
		while (time < 2.0f)
		{
			yield return null;
			time += Time.deltaTime;
		}
        this.gameObject.GetComponent<Animator>().SetBool("quizExit", true);
        time = 0;
        while (time < 1.5f)
        {
            yield return null;
            time += Time.deltaTime;
        }

        GameObject.Find("quizSystem").GetComponent<quizSystem>().nextQuiz();
	}

	IEnumerator GameOver()
	{
        float time = 0;
        while (time < 1.2f)
        {
            yield return null;
            time += Time.deltaTime;
        }
        this.gameObject.GetComponent<Animator>().SetBool("quizExit", true);
        time = 0;
        while (time < 1.5f)
        {
            yield return null;
            time += Time.deltaTime;
        }
        GameObject.Find("quizSystem").GetComponent<quizSystem>().quizFaild();
   	}
}
