/*
 * Runs the opening sequence: a logo stage, then a notes stage, then a switch to the title scene.
 * Start launches ChangeOpeningScene, which waits on WaitChangeLOGO and then WaitChangeNOTES. Each
 * wait ends when Update sets that stage's skip flag on a press, or when nowTime, counted from
 * scene start, reaches 4 or 8 seconds. Between stages the black panel fades in and out through
 * StartBlackAnimation and EndBlackAnimation, which share the alpha field, so each fade begins
 * where the previous one stopped. tapCount picks which flag a press sets, and tapFlag admits one
 * press per stage.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpeningScene : BaseScene
{

    /// <summary>
    /// OPENINGNISEN画面で切り替わる番号
    /// </summary>
    public enum OPENING_STATE {
        [EnumLabel("会社ロゴ表示中")]
        LOGO = 0,
        [EnumLabel("注意事項表示中")]
        NOTES = 10,
        [EnumLabel("動画再生中")]
        MOVIE = 20
    }



    /// <summary>
    /// Starts true so a press during the logo stage counts; Update clears it after one press, and
    /// ChangeOpeningScene sets it again for the notes stage.
    /// </summary>
    private bool tapFlag = true;   //タップ中かどうか

    private bool isBlackFlag;   //演出処理中かどうか
    private float alpha;    //二回目の演出処理内 演出終了時の数値＆１回目の演出開始時の数値
    private float nowTime; //開始からの経過時間


    private bool startWaitLOGOFlg;  //待機を経て、演出開始を行った際にtrueとなるフラグ
    private bool startWaitNOTESFlg;


    private int tapCount;   //画面タップ回数


    private Image image;    //ロゴ画像
    private Image image2;    //ゲーム会社画像
    private Text text;  //表示はしていないが、次画面でフェードアウト時の影響を避けるため、予防処置しているもの
    private Image blackPanel;   //黒い演出処理に使う


    protected override void Start ()
	{
        base.Start();


        // オブジェクトを取得
        image = GameObject.Find("Image").GetComponent<Image>();
        image2 = GameObject.Find("Image1").GetComponent<Image>();
        text = GameObject.Find("Text").GetComponent<Text>();
        blackPanel = GameObject.Find("BlackPanel").GetComponent<Image>();



        // FPS設定
        Application.targetFrameRate = 60;

        //シーンを遷移させる際のコルーチンを呼び出す。
        StartCoroutine(ChangeOpeningScene());

    }


    void Update()
    {
        nowTime += Time.deltaTime;
        if(tapFlag){
            // GetMouseButton is true on every frame the button is held, so a press still held when
            // tapFlag turns true again also skips the notes stage at once.
            if(Input.GetMouseButton(0)){
                switch(tapCount){
                case 0:
                    startWaitLOGOFlg = true;
                    break;
                case 1:
                    startWaitNOTESFlg = true;
                    break;
                }
                tapFlag = false;
            }
        }
    }

    private IEnumerator ChangeStageLOGO()
    {
        yield return StartCoroutine(StartBlackAnimation());

        //画像を非表示
        image.color = new Color(0f, 0f, 0f, 0f);
        image2.color = new Color(0f, 0f, 0f, 0f);
        // The swap from logo to text is made while the panel is fully black, so the fade-out below
        // reveals the new state.
        text.color = new Color(0f, 0f, 0f, 1f);

        yield return StartCoroutine(EndBlackAnimation());

        yield return null;
    }

    private IEnumerator ChangeStageNOTES()
    {
        yield return StartCoroutine(StartBlackAnimation());

        text.color = new Color(0f, 0f, 0f, 0f);
        // The panel is left fully black here and the scene change happens under it; no fade-out
        // follows.
        ChangeScene(SceneDefine.SCENE_NAME.TITLE, SceneDefine.SCENE_NAME.Title);

        yield return null;
    }


    private IEnumerator ChangeOpeningScene()
    {
        //開始から4秒まで待機、タップされるか限界時間終了したらここから進む
        yield return StartCoroutine(WaitChangeLOGO());

        //タップされた(フラグがたっている)か時間切れで演出開始
        startWaitLOGOFlg = false;
        yield return StartCoroutine(ChangeStageLOGO());
        // Advancing tapCount before tapFlag is re-enabled makes the next press set
        // startWaitNOTESFlg instead of the logo flag.
        tapCount++;
        tapFlag = true;
        //開始から8秒まで待機、タップされるか限界時間終了したらここから進む
        yield return StartCoroutine(WaitChangeNOTES());

        yield return StartCoroutine(ChangeStageNOTES());

        yield return null;
    }

    private IEnumerator WaitChangeLOGO()
    {
        //開始から4秒まで待機--用途：会社ロゴ表記
        while (!startWaitLOGOFlg && nowTime < 4f)
        {

            yield return null;

        }

    }

    /// <summary>
    /// The 8-second limit counts from scene start, not from this stage: skipping the logo at 1 s
    /// and spending 1.2 s on the two fades leaves the notes up from about 2.2 s to 8 s.
    /// </summary>
    private IEnumerator WaitChangeNOTES()
    {
        //開始から8秒まで待機--用途:サービス初期の表記案内文を表記
        while (!startWaitNOTESFlg && nowTime < 8f)
        {

            yield return null;

        }

    }

    private IEnumerator StartBlackAnimation()
    {

        // Serves only as this loop's exit condition; it is cleared once the fade time is reached.
        isBlackFlag = true;

        float time = 0.0f;
        float limitTime = 0.6f; //演出処理 

        // Lerps from the alpha left by the previous fade. For example, from 0 the alpha is 0.5
        // after 0.3 s, and once time reaches 0.6 s it is forced to exactly 1 and that frame's
        // color is applied before the loop ends.
        float tempAlpha = alpha;

        while (isBlackFlag)
        {
            time += Time.deltaTime;

            alpha = Mathf.Lerp(tempAlpha, 1.0f, time / limitTime);

            if (time >= limitTime)
            {
                alpha = 1f;
                isBlackFlag = false;

            }
            blackPanel.color = new Color(0f, 0f, 0f, alpha);

            yield return null;
        }

    }

    private IEnumerator EndBlackAnimation()
    {

        isBlackFlag = true;

        float time = 0.0f;
        float limitTime = 0.6f;//演出処理 

        // Mirrors StartBlackAnimation toward 0; starting from the 1 it leaves, alpha is 0.5 after
        // 0.3 s.
        float tempAlpha = alpha;

        while (isBlackFlag)
        {
            time += Time.deltaTime;

            alpha = Mathf.Lerp(tempAlpha, 0.0f, time / limitTime);

            if (time >= limitTime)
            {
                alpha = 0f;
                isBlackFlag = false;

            }
            blackPanel.color = new Color(0f, 0f, 0f, alpha);

            yield return null;
        }


    }



}
