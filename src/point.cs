/*
 * Handles one node of a one-stroke board. Pressing a node starts a line that oneStroke stretches
 * toward the mouse. Entering another node over an untraced edge records that edge, colours its
 * board line orange and starts a new line from there. Each node also animates its scale, pulsing
 * while it is the path's tip. Path state lives in the parent oneStroke, which every node reads and
 * writes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class point : MonoBehaviour, IPointerEnterHandler
{
    //点のナンバー
    public int pointNumber;
    //直線のオブジェクト
    private GameObject lineObject;
    //oneStrokeのスクリプト
    private oneStroke oneStroke;
    //oneStrokeManageのスクリプト
    private oneStrokeManage oneStrokeManage;
    //リンク中の線の色(オレンジ)
    private Color colorOrange = new Vector4(255, 160, 9, 255) / 255;
    private float pointSize = 1.05f;

    // Use this for initialization
    void Start()
    {
        oneStroke = transform.parent.gameObject.GetComponent<oneStroke>();
        // The manager is found through the object named "Center".
        oneStrokeManage = GameObject.Find("Center").GetComponent<oneStrokeManage>();
    }

    // OnEnableはOnDisableに対比してオブジェクトがアクティブ時に行われる処理
    void OnEnable()
    {
        this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
    }

    void Update(){
        // The pulse grows by 0.007 per frame, not per second, so it goes from 1.05 past 1.4 in 50
        // frames and then restarts.
        pointSize += 0.007f;
        if(this.gameObject.GetComponent<Image>().sprite.name == "pointNow"){
            this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(pointSize, pointSize, pointSize);
        }else{
            this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.13f, 1.13f, 1.13f);
        }
        if(pointSize > 1.4f){
            pointSize = 1.05f;
        }
    }

    //点から直線オブジェクト生成
    public void touchPoint()
    {
        // A destroyed lineObject compares equal to null in Unity, so a new line can start once the
        // previous one is gone. Only the tip, or any point before the first edge, may start one.
        if (lineObject == null)
        {
            if (oneStroke.pointNumber == pointNumber || oneStroke.isFirst)
            {
                oneStroke.isLinked = false;
                createLine();
            }
        }
    }

    //直線オブジェクト生成
    void createLine()
    {
        if (!oneStroke.isClear)
        {
            // Disabling and then re-enabling SEcontroller around the setup retriggers its sound.
            this.gameObject.GetComponent<SEcontroller>().enabled = false;
            GameObject lineObject_Resource = Resources.Load<GameObject>("Prefabs/line");
            lineObject = Instantiate(lineObject_Resource);
            lineObject.transform.SetParent(this.gameObject.transform.parent);
            int lineCount = 0;
            // lineCount includes the new clone, whose name "line(Clone)" contains "line". The
            // sibling index set from it fixes where the line draws among the board's children.
            foreach (Transform child in this.gameObject.transform.parent)
            {
                if (child.gameObject.name.Contains("line"))
                {
                    lineCount++;
                }
            }
            lineObject.transform.SetSiblingIndex(lineCount);
            lineObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            lineObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 7);
            // The pivot sits at the left edge, so oneStroke's width and rotation extend the line
            // from this point.
            lineObject.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
            lineObject.GetComponent<RectTransform>().localPosition = this.gameObject.GetComponent<RectTransform>().localPosition;
            lineObject.GetComponent<Image>().color = colorOrange;
            oneStroke.pointPosition = lineObject.GetComponent<RectTransform>();
            oneStroke.pointNumber = pointNumber;
            // A point already on the path counts as linked, so releasing without a new edge leaves
            // its sprite unchanged.
            if (this.gameObject.GetComponent<Image>().sprite.name == "pointYes")
            {
                oneStroke.isLinked = true;
            }
            this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointNow");
            this.gameObject.GetComponent<SEcontroller>().enabled = true;
        }
    }

    //マウスが乗った時
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!oneStrokeManage.isGameOver)
        {
            Transform createLineObject = this.gameObject.transform.parent.Find("line(Clone)");
            //始点でない & マウスが乗ったところのリンクが繋がっている & 線が描画中
            if (oneStroke.pointNumber != 0){
                if (oneStroke.isLink[oneStroke.pointNumber - 1][pointNumber - 1] && createLineObject != null)
                {
                    Destroy(createLineObject.gameObject);
                    oneStroke.linkedList.Add(oneStroke.pointNumber + "-" + pointNumber);
                    GameObject board = this.gameObject.transform.parent.gameObject;
                    foreach (Transform child in board.transform)
                    {
                        if (child.gameObject.name.Contains("point"))
                        {
                            if (child.GetComponent<point>().pointNumber == oneStroke.pointNumber)
                            {
                                child.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/oneStroke/pointYes");
                            }
                        }
                    }
                    // checkClear runs before createLine. On the last edge it sets isClear, so
                    // createLine adds no new line.
                    checkClear(oneStroke.pointNumber, pointNumber);

                    //線の色をオレンジに変更
                    GameObject colorObject;
                    // Board lines are named with the smaller number first. E.g. from tip 5 into
                    // point 2, the lookup is "line2-5".
                    if (oneStroke.pointNumber > pointNumber)
                    {
                        colorObject = board.transform.Find("line" + pointNumber.ToString() + "-" + oneStroke.pointNumber.ToString()).gameObject;
                    }
                    else
                    {
                        colorObject = board.transform.Find("line" + oneStroke.pointNumber.ToString() + "-" + pointNumber.ToString()).gameObject;
                    }
                    colorObject.GetComponent<Image>().color = colorOrange;
                    createLine();
                    oneStroke.isLinked = true;
                    oneStroke.isFirst = false;
                }
            }
        }
    }

    //全て繋がっているかどうかを判定するメソド
    bool checkClear(int firstPointNumber, int secondPointNumber)
    {
        // Marks the edge traced in both directions, then returns false at the first edge still
        // untraced. An all-false matrix means every edge is drawn, and it sets isClear for
        // oneStroke's Update.
        oneStroke.isLink[firstPointNumber - 1][secondPointNumber - 1] = false;
        oneStroke.isLink[secondPointNumber - 1][firstPointNumber - 1] = false;
        for (int i = 0; i < oneStroke.maxPointNumber; i++)
        {
            for (int j = 0; j < oneStroke.maxPointNumber; j++)
            {
                if (oneStroke.isLink[i][j])
                {
                    return false;
                }
            }
        }
        oneStroke.isClear = true;
        return true;
    }
}
