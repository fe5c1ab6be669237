/*
 * Handles firing the rod rush once the gauge is full. TapSkillButton refuses the press while the
 * gauge is short, while another rod rush is running, or while ball selection is locked. Otherwise
 * FunctionCaller empties the gauge, disables and dims the button, and locks ball selection. It
 * then raises the normal or fever timer flag while MakeCutIn plays and passes the equipped skill
 * id to CallRodRush. MakeCutIn shows the cut-in prefab while easing the fish, reel and rod
 * segments back to rest. CallRodRush turns the skill id and rodSkillLevel into parameters for one
 * RodRushAnimation coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// ロッドラッシュゲージ処理
/// </summary>
public partial class GameRodRush : MonoBehaviour
{
    // ロッドラッシュボタンを押した時に呼び出されるメソッド
    public void TapSkillButton()
    {
        // スキルポイントが最大値に達していない場合
        if (skillMax > skillPoint)
        {
            Debug.LogWarning("まだスキルポイントが溜まっていません");
            return;
        }

        // 他のスペシャル技中はスキルを選択できないようにする
        if (scGameBlackBoard.whileRodRush)
        {
            Debug.LogWarning("他のスペシャル技中のため,使用できません");
            return;
        }

        // FunctionCaller sets this lock and also resets skillPoint to 0 at launch, so a second
        // press returns early at one of these checks.
        if (scGameBlackBoard.cantSelectBall)
        {
            Debug.LogWarning("ボール選択不可状態のため,使用できません");
            return;
        }

        StartCoroutine(FunctionCaller());
    }

    private IEnumerator FunctionCaller()
    {
        if (scGameBlackBoard.cantSelectBall)
        {
            yield break;
        }

        // パブリック変数初期化
        skillPoint = 0;
        // The lock is set before the first yield, so any tap from here on already sees it.
        scGameBlackBoard.cantSelectBall = true;

        btSkillButton.interactable = false; // 押せないようにする
        imLodReel.color = new Color(1, 1, 1, 0.5f); // 画像を暗くする
        txSkillText.enabled = false;  // ロッドラッシュゲージのテキストを非表示にする
        reel_f = false;                 //リール回転の操作を止める

        // Clearing lod_rotate_f lets the next full gauge bend the rod again in
        // ChangeSkillGuageFillamount.
        lod_rotate_f = false;
        // After this one-frame wait, the normal or fever timer flag (picked by feverTime) is
        // raised while the cut-in plays and lowered after it. CallRodRush is then started by name.
        // Because it only starts the chosen effect and returns, the ball-selection lock is cleared
        // right after the effect begins, not when it ends.
        yield return null;
        //フィーバータイム中か確認し,条件フラグを立てる
        if (!scGameBlackBoard.feverTime) { scGameBlackBoard.timerFlag = true; }
        else                             { scGameBlackBoard.feverTimerFlag = true; }
        // 大技のカットイン演出導入
        yield return StartCoroutine(MakeCutIn());
        //フィーバータイム中か確認し,条件フラグをけす
        if (!scGameBlackBoard.feverTime) { scGameBlackBoard.timerFlag = false; }
        else                             { scGameBlackBoard.feverTimerFlag = false; }


        //大技処理突入
        yield return StartCoroutine("CallRodRush", scGameBlackBoard.useSkill);

        //ボール選択不可をなくす
        scGameBlackBoard.cantSelectBall = false;
        yield return null;
    }

    // 大技のカットイン演出
    private IEnumerator MakeCutIn()
    {
        // カットインを生成
        GameObject gmCutIn = Instantiate(trCutIn).gameObject;
        // This lookup sits outside the try block, just after Instantiate, so it relies on the new
        // cut-in copy containing an active object named CutInEffect.
        RectTransform trCutInEffect = GameObject.Find("CutInEffect").GetComponent<RectTransform>();



        // A failure while filling in the cut-in texts and images is only logged, and the animation
        // below still runs.
        try
        {
            // カットイン画像の設定
            Text txCutInText = GameObject.Find("CutInText").GetComponent<Text>();
            txCutInText.text = "ロッドラッシュ！";
            Image imCutInRod = GameObject.Find("CutInRodImage").GetComponent<Image>();
            Image impCutInChara = GameObject.Find("CutInCharaImage").GetComponent<Image>();
            imCutInRod.sprite = scGameBlackBoard.spRodCutIn;
            impCutInChara.color = new Color(1f, 1f, 1f, 0f);

            Text txCutInName = GameObject.Find("CutInName").GetComponent<Text>();
            txCutInName.text = scGameBlackBoard.rodRushData.special_name;
        }
        catch { Debug.LogError("大技のカットイン演出中にエラー発生"); }

        // Each animated value starts from the current state of the gauge display, captured once
        // before the loop.
        float rotate = 0.0f;
        float now_angle = trLodReel.localEulerAngles.z;
        float now_fish_pos = trSkillFish.position.x;
        float pos = 0.0f;
        float lod_r = 0.0f;
        float lod_r_1 = 0.0f;
        float lod_r_2 = 0.0f;
        float lod_r_3 = 0.0f;
        color = 0.0f;
        float t = 0.0f;
        // The loop steps t by 0.1 up to limit 2 with a 0.03 s wait per step, about 20 steps, so
        // the cut-in lasts roughly 0.6 s or more of real time at any frame rate.
        float limit = 2.0f;
        while (limit > t)
        {
            // The int form of Random.Range gives 0 to 179 extra degrees each step, so the effect
            // spins unevenly.
            trCutInEffect.Rotate(new Vector3(0f, 0f, Random.Range(0, 180)));
            // The fish and reel ease back to the start position and to angle 0 as t/limit runs
            // from 0 to 1.
            pos = Mathf.Lerp(now_fish_pos, fish_pos.x, t / limit);
            rotate = Mathf.Lerp(now_angle, 0.0f, t / limit);
            trSkillFish.position = new Vector3(pos, fish_pos.y, fish_pos.z);
            trLodReel.localEulerAngles = new Vector3(0f, 0f, rotate);
            // The rod segments ease back from the full-gauge bend (-5, lod_rotate_value_1, -30,
            // -30) to 0.
            lod_r = Mathf.Lerp(-5.0f, 0, t / limit);
            lod_r_1 = Mathf.Lerp(lod_rotate_value_1, 0, t / limit);
            lod_r_2 = Mathf.Lerp(-30, 0f, t / limit);
            lod_r_3 = Mathf.Lerp(-30, 0f, t / limit);
            trLod.localEulerAngles = new Vector3(0f, 0f, lod_r);
            trLod_1.localEulerAngles = new Vector3(0f, 0f, lod_r_1);
            trLod_2.localEulerAngles = new Vector3(0f, 0f, lod_r_2);
            trLod_3.localEulerAngles = new Vector3(0f, 0f, lod_r_3);
            // Each step reads the current blue, so the colour closes a growing share of the
            // remaining gap to 1.
            color = Mathf.Lerp(imLodReel.color.b, 1f, t / limit);
            imSkillbutton.color = new Color(1f, 1f, color, 1f);
            imLodReel.color = new Color(1f, 1f, color, 1f);
            t += 0.1f;

            yield return new WaitForSeconds(0.03f);


        }

        // After the loop, every piece is snapped exactly to rest, because the last Lerp step stops
        // short of t/limit = 1 (about 0.95).
        trSkillFish.position = fish_pos;
        trLodReel.eulerAngles = new Vector3(0f, 0f, 0f);
        trLod.localEulerAngles = new Vector3(0f, 0f, 0f);
        trLod_1.localEulerAngles = new Vector3(0f, 0f, 0f);
        trLod_2.localEulerAngles = new Vector3(0f, 0f, 0f);
        trLod_3.localEulerAngles = new Vector3(0f, 0f, 0f);
        imSkillbutton.color = new Color(1, 1, 1, 1);
        imLodReel.color = new Color(1, 1, 1, 1);
        // The cut-in copy is destroyed here, before FunctionCaller goes on to start the skill.
        Destroy(gmCutIn);

        yield break;
    }

    ///<summary> 大技を発動するメソッド </summary>
    private IEnumerator CallRodRush(int specialKindId)
    {
        // 持っている大技に合わせて処理を実施
        switch (specialKindId)
        {
            // Skill ids that share parameters are grouped. Every branch starts one
            // RodRushAnimation coroutine on this component and does not wait for it. Values scaled
            // by level use Lerp, whose t is clamped to 0..1, so any level past the divisor gives
            // the top value.
            case 1001:  // 瞬間消し(小:1.5~2.6)(コイン増加量:+1)
            case 1003:
            case 1005:
            case 1007:
            case 1009:
                {
                    // The diameter grows from 1.5 at level 0 to 2.6 at level 3 and above; level 1
                    // gives 1.5 + 1.1 / 3 ≈ 1.87.
                    float diameter = Mathf.Lerp(1.5f, 2.6f, scGameBlackBoard.rodSkillLevel / 3.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentCircle(diameter));
                    break;
                }
            case 1002:  // 時間差消し(小:1.5~3)(コイン増加量:+1)
            case 1004:
            case 1006:
            case 1008:
            case 1010:
                {
                    // Dividing by 5 spreads the growth over five levels; level 2 gives 1.5 + 1.5 ×
                    // 0.4 = 2.1.
                    float diameter = Mathf.Lerp(1.5f, 3f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationCircle(diameter, 1.0f));
                    break;
                }
            case 1011: // 瞬間四角消し(大,中) (横:10,縦(大:0.75f,中: 0.3f))(コイン増加量:+1)
            case 1013:
            case 1015:
            case 1017:
            case 1019:
                {
                    Vector3 middle = new Vector3(0.0f, -0.5f, 0.0f);
                    // Only the height of the 10-wide rectangle scales, from 0.3 to 0.75 over three
                    // levels (level 1 gives 0.45); the centre stays at y -0.5 and no rotation is
                    // applied.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 0.3f, 1f), new Vector3(10, 0.75f, 1f), scGameBlackBoard.rodSkillLevel / 3.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, 0.0f));
                    break;
                }
            case 1012:  // 時間差四角消し(小,中 増加量:+1)
            case 1014:
            case 1016:
            case 1018:
            case 1020:
                {
                    // 生成時間(小:0.3f,中:1f)
                    float createTime = Mathf.Lerp(0.3f, 1f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    // 生成横方向(小:(5f,-5f),中:(5f,-5f)
                    Vector3 start = new Vector3(-5.0f, -0.5f, 0.0f);
                    // The line runs left to right across x -5..5 at y -0.5; the create time rises
                    // from 0.3 at level 0 to 1 at level 5, and level 2 gives 0.3 + 0.7 × 0.4 =
                    // 0.58.
                    Vector3 end = new Vector3(5.0f, -0.5f, 0.0f);
                    // 生成縦幅(+-空(小:0.5f,中:0.5f)
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.5f));
                    break;
                }
            case 1021: // ボム得
                {
                    // Same circle delete as 1001, with a larger range of 1.7 to 2.8 over three
                    // levels.
                    float diameter = Mathf.Lerp(1.7f, 2.8f, scGameBlackBoard.rodSkillLevel / 3.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentCircle(diameter));
                    break;
                }
            case 1022:　// ロッドラッシュ伸び(小,中,大 増加量:+1.5s)
                {
                    // Level 5 and above give 1.8; level 1 gives 0.5 + 1.3 × 0.2 = 0.76.
                    float addTime = Mathf.Lerp(0.5f, 1.8f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationU(addTime));
                    break;
                }
            case 1023: // ボール消し変化(大3,中4,小)(コイン増加量:+3)
                {
                    int ball_num = 10;

                    // ボールの情報を格納
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            // The int form of Random.Range excludes its upper bound, so level 1
                            // picks 7 to 10 balls, level 2 always gets 10, and any other level
                            // gets 10 to 13.
                            ball_num = Random.Range(7, 11);
                            break;
                        case 2:
                            ball_num = 10;
                            break;
                        default:
                            ball_num = Random.Range(10, 14);
                            break;
                    }
                    StartCoroutine(scRodRushAnimation.ChangeMomentRandom(ball_num, 1));
                    break;
                }
            case 1024: // ボール消し変化(移動)(大:2.6f~0.7f,中:1.3f~0.35f)(コイン増加量:+3)
                {
                    // 生成時間
                    float createTime = Mathf.Lerp(0.7f, 2.6f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    // 生成横方向
                    Vector3 start = new Vector3(5.0f, -2.4f, 0.0f);
                    // The line runs right to left at y -2.4; the create time goes from 0.7 at
                    // level 0 to 2.6 at level 5.
                    Vector3 end = new Vector3(-5.0f, -2.4f, 0.0f);
                    StartCoroutine(scRodRushAnimation.ChangeAnimationLine(createTime, start, end, 1, 0.5f));
                    break;
                }
            case 1025: // ボール消し変化(大3,中4,小)(まんべん)(コイン増加量:+3)
                {
                    // ボールの情報を格納
                    int ball_num = scGameBlackBoard.rodSkillLevel + 2;
                    // The count is the level plus 2, so level 3 passes 5.
                    StartCoroutine(scRodRushAnimation.UpTime(ball_num));
                    break;
                }
            case 1026: // 時間差縦ライン(大,中,小)+縦の幅+-0.5
                {
                    // A vertical sweep from y 3 down to -3 at x 0, with a create time of 0.5 to
                    // 2.5 over five levels.
                    float createTime = Mathf.Lerp(0.5f, 2.5f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    Vector3 start = new Vector3(0.0f, 3f, 0.0f);
                    Vector3 end = new Vector3(0.0f, -3f, 0.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.5f));
                    break;
                }
            case 1027: // ボール変化消し(大3,中4,小)
                {
                    // ボールの情報を格納
                    int ball_num = scGameBlackBoard.rodSkillLevel + 5;
                    // The same call as 1023, but with the level plus 5 balls and 3 as the second
                    // argument instead of 1.
                    StartCoroutine(scRodRushAnimation.ChangeMomentRandom(ball_num, 3));
                    break;
                }
            case 1028: // 時間差ループ
                {
                    // 配置時間設定
                    float createTime = Mathf.Lerp(0.075f, 1f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    // ボールを消す関数
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLoop(createTime));
                    // The create time runs from 0.075 at level 0 to 1 at level 5; 1047 repeats
                    // this and 1048 widens it.
                    break;
                }
            case 1029: // ボム3,4,手持ち関係なく5
                {
                    // ボム出現数
                    int ball_num = 3;
                    // Levels other than 1 to 3 keep the default of 3 bombs; level 1 picks 2 or 3
                    // and level 3 picks 3 or 4, because the int upper bound is excluded.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            ball_num = Random.Range(2, 4);
                            break;
                        case 2:
                            ball_num = 3;
                            break;
                        case 3:
                            ball_num = Random.Range(3, 5);
                            break;
                    }

                    StartCoroutine(scRodRushAnimation.CreateBomb(GameDefine.BOMB_KIND.NORMAL_BOMB, ball_num));
                    break;
                }
            case 1030: // ボム3,4,5 手持ち関係なく6
                {
                    // ボム出現数
                    int ball_num = 3;
                    // Extends the 1029 table: level 4 gives 4 bombs and level 5 picks 4 or 5; any
                    // other level keeps 3.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            ball_num = Random.Range(2, 4);
                            break;
                        case 2:
                            ball_num = 3;
                            break;
                        case 3:
                            ball_num = Random.Range(3, 5);
                            break;
                        case 4:
                            ball_num = 4;
                            break;
                        case 5:
                            ball_num = Random.Range(4, 6);
                            break;
                    }

                    StartCoroutine(scRodRushAnimation.CreateBomb(GameDefine.BOMB_KIND.NORMAL_BOMB, ball_num));
                    break;
                }
            case 1031: // コイン増加
                {
                    // コイン増加のタイミング(0~6)
                    int createTimer = 5 + scGameBlackBoard.rodSkillLevel / 2;

                    // createTimer uses integer arithmetic, so halves round down: level 1 gives 5,
                    // levels 2 and 3 give 6, and level 4 gives 7.
                    StartCoroutine(scRodRushAnimation.UpGetCoin(2, createTimer));
                    break;
                }
            case 1032: // 遅め時間差消し(大,中,小)
                {
                    // Divisor 7 stretches the growth over seven levels; level 1 gives 2.4 + 1.4 /
                    // 7 = 2.6, and level 7 gives 3.8.
                    float diameter = Mathf.Lerp(2.4f, 3.8f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationCircle(diameter, 0.5f));
                    break;
                }
            case 1033:// ボール5秒バラ撒き大
                {
                    // A fixed argument of 5; rodSkillLevel is not used here.
                    StartCoroutine(scRodRushAnimation.StartBarrage(5.0f));
                    break;
                }
            case 1034:// ボール+制限タイム(大5,中4,小4.5)+バラ撒き制限
                {
                    // Linear in the level with no clamp; level 1 gives 5.0 and level 3 gives 6.0.
                    float addTime = scGameBlackBoard.rodSkillLevel * 0.5f + 4.5f;
                    StartCoroutine(scRodRushAnimation.LimitBallType(addTime, 3));
                    break;
                }
            case 1035: // 瞬間消し(大,中,小)(増加量:+1)
                {
                    // A larger instant circle than 1001, from 2.5 to 3.8 over five levels.
                    float diameter = Mathf.Lerp(2.5f, 3.8f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentCircle(diameter));
                    break;
                }
            case 1036: // 時間差消し(大,中,小)(増加量:+1)
                {
                    float diameter = Mathf.Lerp(2.5f, 4.3f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationCircle(diameter, 1.0f));
                    break;
                }
            case 1037: // 瞬間四角消し(大,中)(高さ:0.5f→1.8f)(増加量:+1)
                {
                    Vector3 middle = new Vector3(0.0f, -0.5f, 0.0f);
                    // The height goes from 0.5 to 1.8 over five levels, and level 5 or above gives
                    // the full 1.8.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 0.5f, 1f), new Vector3(10, 1.8f, 1f), scGameBlackBoard.rodSkillLevel / 5.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, 0.0f));
                    break;
                }
            case 1038: // 時間差四角消し(大,中)(-0.5f/+0.5f)(増加量:+1)
                {
                    // 生成時間
                    float createTime = Mathf.Lerp(0.5f, 2.4f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    // 生成横方向
                    Vector3 start = new Vector3(-5.0f, -0.5f, 0.0f);
                    // A thinner band (0.25) than 1012, with a longer create time of 0.5 to 2.4
                    // over seven levels.
                    Vector3 end = new Vector3(5.0f, -0.5f, 0.0f);
                    // 生成縦幅(+-)
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.25f));
                    break;
                }
            case 1039: // 瞬間四角消し(増加量:+1)(30度)
                {
                    Vector3 middle = new Vector3(0.0f, -0.5f, 0.0f);
                    // A fixed size and a 30 degree rotation, whatever the level.
                    Vector3 limit = new Vector3(10f, 2.2f, 1f);
                    float degree = 30f;
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, degree));
                    break;
                }
            case 1040:// 斜め時間差消し(増加量:+1)
                {
                    // 生成存在時間
                    Vector3 start = new Vector3(5f, 3f, 0.0f);
                    Vector3 end = new Vector3(-5f, -4f, 1f);
                    float limitTime = 2.3f;

                    // A diagonal from the top right (5, 3) to the lower left (-5, -4), with a
                    // fixed create time of 2.3 and a band of 0.4.
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(limitTime, start, end, 0.4f));
                    break;
                }
            case 1041: // ボム4,5,6 手持ち関係なく7
                {
                    // ボムの出現総数
                    int ball_num = 3;
                    // Levels 1 to 5 give 3-4, 4, 4-5, 5 and 5-6 bombs; any other level stays at 3.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            ball_num = Random.Range(3, 5);
                            break;
                        case 2:
                            ball_num = 4;
                            break;
                        case 3:
                            ball_num = Random.Range(4, 6);
                            break;
                        case 4:
                            ball_num = 5;
                            break;
                        case 5:
                            ball_num = Random.Range(5, 7);
                            break;
                    }
                    StartCoroutine(scRodRushAnimation.CreateBomb(GameDefine.BOMB_KIND.NORMAL_BOMB, ball_num));
                    break;
                }
            case 1042: // 画面用移動ボム3,4,5,6,7 手持ち関係なく
                {
                    // ボムの出現総数
                    int ball_num = 3;
                    // Levels 1 to 7 rise by half a bomb per level, from 3 to 6, alternating fixed
                    // and random counts; other levels stay at 3, and this skill uses the moving
                    // bomb kind.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            ball_num = 3;
                            break;
                        case 2:
                            ball_num = Random.Range(3, 5);
                            break;
                        case 3:
                            ball_num = 4;
                            break;
                        case 4:
                            ball_num = Random.Range(4, 6);
                            break;
                        case 5:
                            ball_num = 5;
                            break;
                        case 6:
                            ball_num = Random.Range(5, 7);
                            break;
                        case 7:
                            ball_num = 6;
                            break;
                    }
                    StartCoroutine(scRodRushAnimation.CreateBomb(GameDefine.BOMB_KIND.MOVE_BOMB, ball_num));
                    break;
                }
            case 1043: // 瞬間四角消し(高さ:0.8→2.5,Y-2.2)(増加量:+1)
                {
                    Vector3 middle = new Vector3(0.0f, -2.2f, 0.0f);
                    // The rectangle moves down to centre y -2.2, with a height of 0.8 to 2.5 over
                    // five levels.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 0.8f, 1f), new Vector3(10, 2.5f, 1f), scGameBlackBoard.rodSkillLevel / 5.0f);
                    float dgree = 0f;
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, dgree));
                    break;
                }
            case 1044: // 時間差四角消し(-5/+5,Y-2.2)(増加量:+1)
                {
                    // A right-to-left line at y -2.2, with a create time of 1 to 4.3 over seven
                    // levels.
                    float createTime = Mathf.Lerp(1f, 4.3f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    Vector3 start = new Vector3(5.0f, -2.2f, 0.0f);
                    Vector3 end = new Vector3(-5.0f, -2.2f, 0.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.5f));
                    break;
                }
            case 1045: // 瞬間四角消し(高さ:2.6→5.5,Y1.5)
                {
                    Vector3 middle = new Vector3(0.0f, 1.5f, 0.0f);
                    // A taller band centred at y 1.5, with a height of 2.6 to 5.5 over five
                    // levels.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 2.6f, 1f), new Vector3(10, 5.5f, 1f), scGameBlackBoard.rodSkillLevel / 5.0f);
                    float dgree = 0f;
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, dgree));
                    break;
                }
            case 1046: // 時間差四角消し(大,中)(-0.5f/+0.5f)(増加量:+1)
                {
                    // 生成時間
                    float createTime = Mathf.Lerp(2f, 5.2f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    // 生成横方向
                    Vector3 start = new Vector3(5.0f, -2.3f, 0.0f);
                    // Right to left at y -2.3, with a create time of 2 to 5.2 over seven levels.
                    Vector3 end = new Vector3(-5.0f, -2.3f, 0.0f);
                    // 生成縦幅(+-)
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.5f));
                    break;
                }
            case 1047:// 時間差ループ
                {
                    // 配置時間設定
                    float createTime = Mathf.Lerp(0.075f, 1f, scGameBlackBoard.rodSkillLevel / 5.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLoop(createTime));
                    break;
                }
            case 1048:// 時間差ループ
                {
                    // 配置時間設定
                    float createTime = Mathf.Lerp(0.075f, 1.4f, scGameBlackBoard.rodSkillLevel / 7.0f);
                    // The same loop as 1028, with a top value of 1.4 that is reached at level 7.
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLoop(createTime));
                    break;
                }
            case 1049:// 爆風
                {
                    // Both bounds grow by 0.5 per level. At level 1 or below they are 3 + 0.5 ×
                    // level and 3. From level 2 the upper bound is 3.5 + 0.5 × level, so level 3
                    // gives 5 and 3. The larger bound is passed as the first argument.
                    float limit_max = 3.0f + 0.5f * scGameBlackBoard.rodSkillLevel;
                    float limit_min = 3.0f;
                    if (scGameBlackBoard.rodSkillLevel <= 1)
                    {
                        limit_min = 3.0f;
                    }
                    else
                    {
                        limit_max = 3.5f + 0.5f * scGameBlackBoard.rodSkillLevel;
                    }
                    float limit_time = Random.Range(limit_max, limit_min);
                    StartCoroutine(scRodRushAnimation.BlastDelete(limit_time));
                    break;
                }
            case 1050://　大爆発
                {
                    float limit_max = 3.0f;
                    float limit_min = 3.0f;
                    // Levels 1 and 7 are fixed at 3 and 7. Levels 2 to 6 draw from a window one
                    // unit wide whose lower end rises by 0.5 per level. Any other level keeps 3.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            limit_min = 3f;
                            limit_max = 3f;
                            break;
                        case 2:
                            limit_min = 3.5f;
                            limit_max = 4.5f;
                            break;
                        case 3:
                            limit_min = 4f;
                            limit_max = 5f;
                            break;
                        case 4:
                            limit_min = 4.5f;
                            limit_max = 5.5f;
                            break;
                        case 5:
                            limit_min = 5f;
                            limit_max = 6f;
                            break;
                        case 6:
                            limit_min = 5.5f;
                            limit_max = 6.5f;
                            break;
                        case 7:
                            limit_min = 7f;
                            limit_max = 7f;
                            break;
                    }
                    float limit_time = Random.Range(limit_min, limit_max);
                    StartCoroutine(scRodRushAnimation.BlastDelete(limit_time));
                    break;
                }
            case 1051: // 縦に伸びる壁
                {
                    Vector3 middle = new Vector3(0.0f, -0.4f, 0.0f);
                    // A narrow, tall rectangle: the width goes from 1.5 to 3 over seven levels and
                    // the height stays at 8.
                    Vector3 limit = Vector3.Lerp(new Vector3(1.5f, 8f, 1f), new Vector3(3, 8f, 1f), scGameBlackBoard.rodSkillLevel / 7.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, 0.0f));
                    break;
                }
            case 1052: // x字時間差消し
                {
                    // Divisor 9 spreads the create time of 0.1 to 1.4 over nine levels.
                    float createTime = Mathf.Lerp(0.1f, 1.4f, scGameBlackBoard.rodSkillLevel / 9.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationX(createTime));
                    break;
                }
            case 1053: // 横に伸びる壁
                {
                    Vector3 middle = new Vector3(0.0f, -0.5f, 0.0f);
                    // The height goes from 1.2 to 3 over seven levels, with the same centre as
                    // 1011.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 1.2f, 1f), new Vector3(10, 3f, 1f), scGameBlackBoard.rodSkillLevel / 7.0f);
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, 0.0f));
                    break;
                }
            case 1054://　斜め線
                {
                    // 生成時間(0.8f~3.4f)
                    float createTime = Mathf.Lerp(0.8f, 3.4f, scGameBlackBoard.rodSkillLevel / 9.0f);
                    // 生成横方向(-5f,5f)
                    Vector3 start = new Vector3(-5.0f, -0.5f, 0.0f);
                    // The same straight line as 1038 with a 0.25 band, and a create time of 0.8 to
                    // 3.4 over nine levels.
                    Vector3 end = new Vector3(5.0f, -0.5f, 0.0f);
                    // 生成縦幅(+-0.25f)
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(createTime, start, end, 0.25f));
                    break;
                }
            case 1055: // 横に伸びる壁
                {
                    Vector3 middle = new Vector3(0.0f, -0.5f, 0.0f);
                    // Tilted -30 degrees, the opposite way from 1039, with a height of 0.7 to 3.2
                    // over seven levels.
                    Vector3 limit = Vector3.Lerp(new Vector3(10f, 0.7f, 1f), new Vector3(10, 3.2f, 1f), scGameBlackBoard.rodSkillLevel / 7.0f);
                    float dgree = -30f;
                    StartCoroutine(scRodRushAnimation.DeleteMomentRectangle(middle, limit, dgree));
                    break;
                }
            case 1056: //　斜め消し
                {
                    Vector3 start = new Vector3(-5.0f, 3f, 0.0f);
                    Vector3 end = new Vector3(5.0f, -4f, 1f);
                    // The mirror of 1040, from the top left (-5, 3) to the lower right (5, -4),
                    // with a create time of 0.7 to 3.8 over nine levels.
                    float limitTime = Mathf.Lerp(0.7f, 3.8f, scGameBlackBoard.rodSkillLevel / 9.0f);
                    StartCoroutine(scRodRushAnimation.DeleteAnimationLine(limitTime, start, end, 0.4f));
                    break;
                }
            case 1057: // ノーマルフィーバー
                {
                    // The two fever skills take no parameters based on level.
                    StartCoroutine(scRodRushAnimation.StartNormalFever());
                    break;
                }
            case 1058:// スペシャルZO-ON
                {
                    StartCoroutine(scRodRushAnimation.StartSpecialFever());
                    break;
                }
            case 1059:// ボール変化消し_10 中大爆風
                {
                    // ボール出現数
                    int ball_num = 2;
                    // Levels 1 to 7 give 2-3, 3, 3-4, 4, 4-5, 5 and 6; the default of 2 covers
                    // every other level.
                    switch (scGameBlackBoard.rodSkillLevel)
                    {
                        case 1:
                            ball_num = Random.Range(2, 4);
                            break;
                        case 2:
                            ball_num = 3;
                            break;
                        case 3:
                            ball_num = Random.Range(3, 5);
                            break;
                        case 4:
                            ball_num = 4;
                            break;
                        case 5:
                            ball_num = Random.Range(4, 6);
                            break;
                        case 6:
                            ball_num = 5;
                            break;
                        case 7:
                            ball_num = 6;
                            break;
                        default:
                            ball_num = 2;
                            break;
                    }
                    StartCoroutine(scRodRushAnimation.ChangeMomentRandomBig(ball_num, 2));
                    break;
                }
            case 1060: // 妖精連撃
                {
                    // The level plus 2, e.g. 5 at level 3.
                    float time = scGameBlackBoard.rodSkillLevel + 2;
                    StartCoroutine(scRodRushAnimation.PauseAndBarrage(time));
                    break;
                }
            default:
                {
                    // An unknown id is only logged; nothing starts, and FunctionCaller still
                    // clears the ball-selection lock afterward.
                    Debug.LogError("大技の種類が登録されていません！\nGameRodRushスクリプトに処理を追加してください");
                    break;
                }
        }
        // The method ends as soon as the effect has started, so the caller's yield return does not
        // wait for the effect to finish.
        yield break;
    }


}
