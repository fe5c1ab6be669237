/*
 * Steps a Text through four tutorial lines. Each time the Text component is found disabled, the
 * next line is written once. changedFlag stops it from advancing every frame while the component
 * stays disabled, and the flag resets when the component is enabled again. After the last line, a
 * disabled Text makes the two buttons usable.
 */
using UnityEngine;
using UnityEngine.UI;

public class textChange : MonoBehaviour {
    Text descriptionText;
    public int index;
    string[] text =
    {
        "気になる場所を\nタップしよう！",
        "アイテムは\nドラッグ＆ドロップしよう！",
        "ボタンやスワイプで\n部屋を見渡せるよ！",
        "えさをゲットで\nステージクリア！",
    };
    bool changedFlag;
    public GameObject DisableButton;
    public GameObject BackButton;
    // Use this for initialization
    void Start()
    {
        descriptionText = gameObject.GetComponent<Text>();
        descriptionText.text = text[index];
        // After Start, index points at the next line to show, not at the one shown.
        index++;
    }
    
    // Update is called once per frame
    void Update()
    {
        // If index is set back to 0 from outside, the first line is shown again and the sequence
        // restarts.
        if (index == 0)
        {
            descriptionText.text = text[index];
            index++;
        }
        if (!descriptionText.enabled)
        {
            // For example, once index reaches 4, the length of the array, no line is left, so the
            // buttons are enabled instead.
            if (text.Length > index)
            {
                if (!changedFlag)
                {
                    Debug.Log(index);
                    descriptionText.text = text[index];
                    index++;
                    changedFlag = true;
                }
            }
            else
            {
                DisableButton.GetComponent<Button>().interactable = true;
                BackButton.GetComponent<Button>().enabled=true;
            }
            
        }
        else
        {
            changedFlag = false;

        }
    }
}
