/*
 * Sets this object's UI Image sprite on Start to the morning, evening or night sprite for the
 * device clock's part of the day. Nothing happens when isUGUI is false.
 */
using UnityEngine;

public class TimeCurtainManager : MonoBehaviour {
    public Sprite spMorning;
    public Sprite spNight;
    public Sprite spEvening;

    private Color morningColor = new Color(1.0f,1.0f,1.0f,1.0f);
    private Color sunsetColor = new Color(1.0f,0.75f,0.5f,1.0f);
    private Color nightColor = new Color(0.4f,0.5f,0.6f,1.0f);

    public bool isUGUI=true;

	void Start () {
        if (isUGUI)
        {
            ChangeColorForUGUI();
        }
	}


    void ChangeColorForUGUI()
    {
        UnityEngine.UI.Image image = gameObject.GetComponent<UnityEngine.UI.Image>();
        if (null == image)
        {
            Debug.LogError("Imageがアタッチされていません!");
            return;
        }
        switch (JudgeTime())
        {
            // Only the morning case also sets the tint; the other cases keep the Image's current
            // color.
            case 0:
                image.sprite = spMorning;
                image.color = morningColor;
                break;
            case 1:
                image.sprite = spEvening;
                break;
            case 2:
                image.sprite = spNight;
                break;
        }
    }
	
	// 午前・午後・夜勤を検知するメソッド
	private int JudgeTime () {
		try{
			int JudgedTime = 0 ;
			int TimeNow = System.DateTime.Now.Hour;
			//夜勤の場合
			if (TimeNow < 6 || 18 <= TimeNow) {
				JudgedTime = 2;
				//午前の場合
			} else if (6 <= TimeNow && TimeNow < 15) {
				JudgedTime = 0;
				//午後の場合
			} else {
				JudgedTime = 1;
			}
			return JudgedTime;
		}catch{
			return 0;
		}
	}

}
