/*
 * Drives one one-stroke puzzle board: it builds an adjacency matrix from the board's line children
 * and stretches the line being dragged toward the mouse. It also handles undo, reset, pass and the
 * switch to the next board. point components record each traced edge in linkedList, clear its
 * isLink entry and set isClear when none is left. This class then waits for the quizExit animation
 * and either shows the next board through oneStrokeManage or ends the run. pointNumber,
 * pointPosition, isFirst and isLinked are shared with point and describe the current tip of the
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class oneStroke : MonoBehaviour
{
    //マウスクリック中判定
    private bool isDragging;
    //始点
    public RectTransform pointPosition;
    //始まりの点
    public int pointNumber;
    //辿った点
    public List<string> linkedList;
    //待機中
    private bool isWait;
    //リンクしているかどうかの配列
    public List<List<bool>> isLink;
    //リンクしているかどうか
    public bool isLinked;
    //リンク点の数
    public int maxPointNumber;
    //全ての点がリンクした状態でクリアしているとクリア
    public bool isClear;
    //oneStrokeのManageスクリプト
    private oneStrokeManage oneStrokeManage;
    //時間オブジェクト
    private GameObject timerObject;
    //マイナス時間オブジェクト
    private GameObject minusTime;
    //最初の問題かどうか
    public bool isFirst = true;
    //リンク中の色（オレンジ）
    private Color colorOrange = new Vector4(255, 160, 9, 255) / 255;
    //非リンク時の色（グレー）
    private Color colorGray = new Vector4(214, 214, 214, 255) / 255;
    //キャンバスオブジェクト
    private GameObject canvas;
    //パス判定
    private bool passed;

    // Use this for initialization
    void Start()
    {
        canvas = GameObject.Find("Canvas");

        timerObject = GameObject.Find("gameTimer");
        minusTime = timerObject.transform.parent.Find("minusTime").gameObject;
        oneStrokeManage = gameObject.transform.parent.gameObject.GetComponent<oneStrokeManage>();

        isLink = new List<List<bool>>();
        linkedList = new List<string>();

        // Every child whose name contains "point" is counted, so points must be numbered 1 to
        // maxPointNumber for the matrix indexes to fit.
        int count = 0;
        foreach (Transform child in this.gameObject.transform)
        {
            if (child.gameObject.name.Contains("point"))
            {
                count++;
            }

        }
        maxPointNumber = count;

        // isLink[a][b] is true while the edge between points a+1 and b+1 exists and has not been
        // traced yet; the matrix starts all false.
        for (int a = 0; a < maxPointNumber; a++)
        {
            List<bool> list = new List<bool>();
            for (int b = 0; b < maxPointNumber; b++)
            {
                list.Add(false);
            }
            isLink.Add(list);
        }

        foreach (Transform child in this.gameObject.transform)
        {
            if (child.gameObject.name.Contains("line"))
            {
                // Board lines are named "lineA-B", and Substring(4) strips "line" from the first
                // part. E.g. "line2-5" sets isLink[1][4] and isLink[4][1], keeping the matrix
                // symmetric.
                string[] words = child.gameObject.name.Split('-');
                isLink[int.Parse(words[0].Substring(4, words[0].Length - 4)) - 1][int.Parse(words[1]) - 1] = true;
                isLink[int.Parse(words[1]) - 1][int.Parse(words[0].Substring(4, words[0].Length - 4)) - 1] = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            Transform createLineObject = this.gameObject.transform.Find("line(Clone)");
            if (createLineObject != null)
            {
                Destroy(createLineObject.gameObject);
            }
            // When the drag completed no edge from a point not yet on the path, the tip's sprite
            // is reset: pointNO while nothing has been traced (isFirst), otherwise pointNow.
            if (!isLinked)
            {
                foreach (Transform child in this.gameObject.transform)
                {
                    if (child.gameObject.name.Contains("point"))
                    {
                        if (child.gameObject.GetComponent<point>().pointNumber == pointNumber)
                        {
                            if (isFirst)
                            {
                                child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNO");
                            }
                            else
                            {
                                child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNow");
                            }
                        }
                    }
                }
            }
        }

        //クリア
        if (isClear)
        {
            // On clear, every point shows pointNow and isClear is reset so this block runs once.
            // isWait then blocks undo, clear and pass until the board switches.
            foreach (Transform child in this.gameObject.transform)
            {
                if (child.gameObject.name.Contains("point"))
                {
                    child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNow");
                }
            }
            // clearTimeText is set but never read.
            string clearTimeText = transform.parent.name;
            isClear = false;
            isWait = true;
            if (gameObject.name != "oneStrokeTutorial")
            {
                // The string overload of StartCoroutine passes 1.0f as waitTime; the tutorial
                // variant skips the timer and the puzzle counter.
                StartCoroutine("clearWait", 1.0f);
            }
            else {
                StartCoroutine("clearWaitTutorial", 1.0f);
            }
            
 
        }

        //クリアから問題切り替えのタイミング
        if (isWait)
        {
            AnimatorStateInfo info = this.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            // normalizedTime above 1 means the quizExit state has played through once. Only a
            // clear sets isWait; a pass moves on through passWait instead.
            if (info.IsName("quizExit") && info.normalizedTime > 1.0f)
            {
                if(gameObject.name != "oneStrokeTutorial") {
                // oneStrokeIndex - passCount is one more than the boards cleared, because the
                // index starts at 1 and a pass raises both. E.g. one pass and three clears give
                // index 5 and passCount 1, and 4 > 3 stops the timer and hands over to
                // creatAction.
                if (oneStrokeManage.oneStrokeIndex - oneStrokeManage.passCount > 3)
                {
                    //クリアしてる & 失敗していない
                    GameObject gameTimer = GameObject.Find("gameTimer");
                    gameTimer.GetComponent<timer>().stopTimer();
                    this.gameObject.GetComponent<creatAction>().enabled = true;
                }
                else
                {
                    //失敗を数えずに次の問題を表示
                    oneStrokeManage.showOneStroke();
                }
    
                isWait = false;
                    
                } else {
                    // On the tutorial board, creatAction is enabled whenever the exit animation
                    // has finished.
                    this.gameObject.GetComponent<creatAction>().enabled = true;
    
                }
            }
        }

        if (isDragging)
        {
            Transform createLine = this.gameObject.transform.Find("line(Clone)");
            if (createLine != null)
            {
                Camera objectcamera = Camera.main;

                Vector3 position = Input.mousePosition;

                // Maps the mouse from screen pixels to canvas units, with the screen centre as
                // origin. E.g. screen width 1080, canvas width 720, mouse x 810:
                // (810-540)*720/1080 = 180.
                position = new Vector3((position.x - Screen.width / 2) * canvas.GetComponent<RectTransform>().sizeDelta.x / Screen.width, (position.y - Screen.height / 2) * canvas.GetComponent<RectTransform>().sizeDelta.y / Screen.height, 10f);
                float scale = this.gameObject.GetComponent<RectTransform>().localScale.x;

                float boardPosY = this.gameObject.GetComponent<RectTransform>().localPosition.y;

                // pointPosition is the dragged line, placed on its start point by
                // point.createLine. Its local position is scaled by the board's scale and shifted
                // by the board's y offset to match the mouse coordinates.
                Vector3 pointPos = new Vector3(pointPosition.localPosition.x * scale, pointPosition.localPosition.y * scale + boardPosY, 10);

                // 線の幅を決める
                createLine.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Vector2.Distance(pointPos, position), 10) * 1/1.1f;

                // 線の角度を求める
                float dx = position.x - pointPosition.localPosition.x * scale;
                float dy = position.y - (pointPosition.localPosition.y * scale + boardPosY);
                // Atan2 gives the angle from the start point to the mouse. With the pivot at the
                // line's left edge, the rotation swings the line around its start point.
                float rad = Mathf.Atan2(dy, dx);

                // 線を角度分だけ回転させる
                createLine.gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0.0f, 0.0f, rad * Mathf.Rad2Deg);


            }
        }
    }
    //繋いだ線を取り消すメソッド
    public void undo()
    {
        if (!isWait)
        {
            if (linkedList.Count != 0)
            {
                // Entries are "A-B", where A is the point the edge was drawn from and B the point
                // it reached, so undoing makes A the tip again.
                string[] lineName = linkedList[linkedList.Count - 1].Split('-');
                bool isSame = false;
                bool isOrange = false;
                foreach (Transform child in this.gameObject.transform)
                {
                    string[] words = child.gameObject.name.Split('-');
                    if (child.gameObject.name.Contains("line"))
                    {
                        // The board line matching the undone edge in either name order goes back
                        // to gray. Any other line at B that is still orange means B stays on the
                        // path through another traced edge.
                        if (words[0].Substring(4, words[0].Length - 4) == lineName[0] && words[1] == lineName[1] || words[0].Substring(4, words[0].Length - 4) == lineName[1] && words[1] == lineName[0])
                        {

                            child.gameObject.GetComponent<Image>().color = colorGray;
                        }
                        else if(words[0].Substring(4, words[0].Length - 4) == lineName[1] || words[1] == lineName[1]){
                            if (child.gameObject.GetComponent<Image>().color == colorOrange)
                            {
                                isOrange = true;
                            }
                        }
                    }
                    else if (child.gameObject.name.Contains("point"))
                    {
                        // A becomes the tip (pointNow). B becomes pointNO, or pointYes if isOrange
                        // found another traced line at B.
                        if (child.gameObject.GetComponent<point>().pointNumber == int.Parse(lineName[0]))
                        {
                            child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNow");
                        }else if(child.gameObject.GetComponent<point>().pointNumber == int.Parse(lineName[1])){
                            if (!isOrange)
                            {
                                child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNO");
                            }
                            else
                            {
                                child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointYes");
                            }
                        }
                        if (child.gameObject.GetComponent<Image>().sprite.name == "pointYes")
                        {
                            isSame = true;
                        }
                    }
                }
                // With no point left at pointYes the path is empty: A returns to pointNO, and
                // isFirst lets the next drag start from any point.
                if (!isSame)
                {
                    foreach (Transform child in this.gameObject.transform)
                    {
                        if (child.gameObject.name.Contains("point"))
                        {
                            if (child.gameObject.GetComponent<point>().pointNumber == int.Parse(lineName[0]))
                            {
                                child.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNO");
                                isFirst = true;
                            }
                        }
                    }
                }
                // Setting both matrix entries marks the edge untraced again, the reverse of
                // point.checkClear.
                pointNumber = int.Parse(lineName[0]);
                isLink[int.Parse(lineName[0]) - 1][int.Parse(lineName[1]) - 1] = true;
                isLink[int.Parse(lineName[1]) - 1][int.Parse(lineName[0]) - 1] = true;
                linkedList.RemoveAt(linkedList.Count - 1);

            }
        }
    }
    //繋いだ線を全て取り消す
    public void clear()
    {
        // The guard is needed here too: undo removes nothing while isWait is set, so the loop
        // would never end.
        if (!isWait)
        {
            while (linkedList.Count > 0)
            {
                undo();
            }
        }
    }
    //パスボタンを押した時に失敗を数えずに次の問題始める
    public void pass()
    {
        Debug.Log(isClear);
        // passed allows one pass per board object. Because passCount and oneStrokeIndex both rise
        // by one, the displayed count of boards to clear does not move.
        if (!passed && !isWait)
        {
            passed = true;
            // Deactivating and reactivating minusTime makes Unity run its components' OnDisable
            // and OnEnable again.
            minusTime.SetActive(false);
            timerObject.GetComponent<timer>().minusCount();
            oneStrokeManage.passCount ++;
            gameObject.GetComponent<Animator>().SetBool("quizExit", true); 
            int oneStrokeNumber = gameObject.transform.parent.gameObject.GetComponent<oneStrokeManage>().oneStrokeIndex + 1;
            oneStrokeManage.oneStrokeIndex = oneStrokeNumber;
            minusTime.SetActive(true);
            StartCoroutine("passWait", 0.3f);
        }
    }

    /// <summary>
    /// After a clear: play the sound, stop the timer and wait. Then point oneStrokeIndex at the
    /// next board and start the exit animation that Update's isWait branch watches.
    /// </summary>
    IEnumerator clearWait(float waitTime)
    {
        this.gameObject.GetComponent<SEcontroller>().enabled = true;
        GameObject gameTimer = GameObject.Find("gameTimer");
        gameTimer.GetComponent<timer>().stopTimer();
        yield return new WaitForSeconds(waitTime);
        int number = this.gameObject.transform.parent.gameObject.GetComponent<oneStrokeManage>().oneStrokeIndex + 1;
        oneStrokeManage.oneStrokeIndex = number;
        this.gameObject.transform.parent.gameObject.GetComponent<oneStrokeManage>().oneStrokeIndex = number;
        this.gameObject.GetComponent<Animator>().SetBool("quizExit", true);//exit
    }

    IEnumerator clearWaitTutorial(float waitTime)
    {
        this.gameObject.GetComponent<SEcontroller>().enabled = true;
        yield return new WaitForSeconds(waitTime);
        this.gameObject.GetComponent<Animator>().SetBool("quizExit", true);//exit
    }

    /// <summary>
    /// Delays showing the next board after a pass; unlike a clear, it does not wait for the exit
    /// animation to finish.
    /// </summary>
    IEnumerator passWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        //次の問題
        oneStrokeManage.showOneStroke();
    }
}
