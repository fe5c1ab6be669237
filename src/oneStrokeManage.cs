/*
 * Sets up and sequences a run of one-stroke puzzles. Start spawns ten board prefabs in random
 * order as children named oneStroke1 to oneStroke10. showOneStroke activates the board at
 * oneStrokeIndex, updates the counter text and starts the timer. oneStroke changes oneStrokeIndex
 * and passCount and calls back here, and gameOverOneStroke closes the current board.
 */
using UnityEngine;
using UnityEngine.UI;

public class oneStrokeManage : MonoBehaviour
{
    //ゲーム終了判定
    public bool isGameOver;
    /// <summary>
    /// Adding this to an ASCII digit character gives its full-width form, matching the full-width
    /// digits in the board text.
    /// </summary>
    const int ConvertionConstant = 65248;
    //次の問題に進むたび+1
    public int oneStrokeIndex = 1;
    //パスを使った回数
    public int passCount;
    //問題番号表示のテキスト
    private GameObject boardText;

    // Use this for initialization
    void Start()
    {
        GameObject fadeManager = GameObject.Find("FadeManager");

        boardText = gameObject.transform.Find("board/Text").gameObject;

        boardText.GetComponent<Text>().text = "問題\n０／３";

        //一筆書き問題生成及び重複判定
        int firstNumber = ((fadeManager.GetComponent<fadeScript>().stageNumber - 42) * 10 + 1);
        int[] numbers = new int[10];

        int m = 0;
        bool isSameNumber = false;

        //重複判定
        while (m < numbers.Length)
        {
            isSameNumber = false;

            // Random.Range with ints excludes the upper bound, so exactly ten values are possible.
            // The rejection loop therefore ends holding all ten in random order.
            int randomNumber = Random.Range(firstNumber, firstNumber + 10);

            for (int i = m; i >= 0; i--)
            {
                if (numbers[i] == randomNumber)
                {
                    isSameNumber = true;
                    break;
                }
            }

            if (!isSameNumber)
            {
                numbers[m] = randomNumber;
                m += 1;
            }
        }

        //prefab生成
        for (int i = 0; i < numbers.Length; i++)
        {
            Debug.Log("Prefabs/oneStroke/oneStroke" + numbers[i]);
            GameObject oneStrokeObject = Resources.Load<GameObject>("Prefabs/oneStroke/oneStroke" + numbers[i]);
            GameObject obj = Instantiate(oneStrokeObject);
            // Renaming by position lets showOneStroke find boards by oneStrokeIndex, whichever
            // prefab was drawn.
            obj.name = "oneStroke" + (i + 1);
            obj.transform.SetParent(this.gameObject.transform);
            obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    //次の問題を表示
    public void showOneStroke()
    {
        if (!isGameOver)
        {
            // Shows oneStrokeIndex - passCount, so a pass does not advance the displayed count
            // toward three.
            boardText.GetComponent<Text>().text = "問題\n" + convertHalfToFull(oneStrokeIndex - passCount) + "／３";
            GameObject oneStrokeObject = gameObject.transform.Find("oneStroke" + oneStrokeIndex).gameObject;
            oneStrokeObject.SetActive(true);
            GameObject gameTimer = GameObject.Find("gameTimer");
            gameTimer.GetComponent<timer>().startTimer();
        }
    }

    //失敗時に現在の問題を終了させる
    public void gameOverOneStroke()
    {
        GameObject oneStrokeObject = gameObject.transform.Find("oneStroke" + oneStrokeIndex).gameObject;
        oneStrokeObject.GetComponent<Animator>().SetBool("quizExit", true);
        isGameOver = true;
    }

    /// <summary>
    /// Builds the number digit by digit for up to three digits, and returns "１" for 1000 or more.
    /// E.g. 12 gives '1' and '2', each shifted by ConvertionConstant.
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
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant) + (char)(second.ToString()[0] + ConvertionConstant);
        }
        //三位数
        else if (number < 1000)
        {
            int first = number / 100;
            int second = (number % 100) / 10;
            int third = number % 10;
            return string.Empty + (char)(first.ToString()[0] + ConvertionConstant) + (char)(second.ToString()[0] + ConvertionConstant) + (char)(third.ToString()[0] + ConvertionConstant);
        }
        return "１";
    }
}
