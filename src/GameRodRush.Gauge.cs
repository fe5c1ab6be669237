/*
 * Drives the rod-rush gauge display. InitRodRush records where the gauge fish starts and where it
 * should stop, then colours it by the rod's element. GetSkillPoint adds capped points and works
 * out how far the fish should slide. ChangeSkillGuageFillamount animates that slide over about a
 * second. The travel distance lives in the shared field fish_move: GetSkillPoint adds to it, and
 * the coroutine uses it and then resets it to zero. When the gauge fills, the button, reel image
 * and text are switched on, and reel_f lets Update spin the reel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// ロッドラッシュゲージ画像処理
/// </summary>
public partial class GameRodRush : MonoBehaviour
{

    /// <summary> 初期設定用の関数 </summary>
    private void InitRodRush()
    {
        // 加算ポイントの初期設定
        skillPoint = 0;
        // ロッドの先の魚の出現地点を格納
        fish_pos = trSkillFish.position;
        // ロッドの先の魚が1番右端に来たときの値を格納
        max_fish_pos = trDmSkillFish.position.x;
        // ロッドの先の魚が移動するポイントの初期設定
        fish_point = -1.0f * ((fish_pos.x - max_fish_pos) / skillMax);

        reel_f = false;
        color_f = false;
        color = 0;


        Debug.Log("竿タイプ:" + scGameBlackBoard.rodElement + " b:" + btSkillButton.colors.normalColor.b);

        // 竿の属性色でゲージの色分け
        switch (scGameBlackBoard.rodElement)
        {
            // rodElement values outside 0 to 4 match no case and leave the fish colour as it was
            // set in the scene.
            case 0:
                imSkillFish.color = Color.red; // 赤
                break;
            case 1:
                imSkillFish.color = Color.green; // 緑
                break;
            case 2:
                imSkillFish.color = Color.gray; // 灰色
                break;
            case 3:
                imSkillFish.color = Color.yellow; // 黄色
                break;
            case 4:
                imSkillFish.color = Color.blue; // 青
                break;
        }

    }

    // ロッドラッシュゲージを貯める処理を開始する関数
    public void GetSkillPoint(int point)
    {
        // 加算ポイントを保持しておく
        int add_point = point;
        // 現在スキルポイント加算ポイント加算ポイントより大きい場合,スキルポイントの最大値(skillMax)からマイナスして加算するようにする
        if ((add_point + skillPoint) > skillMax)
        {
            // Capping the gain keeps skillPoint at most skillMax; e.g. with skillMax 10,
            // skillPoint 8 and point 5, add_point becomes 2.
            add_point = skillMax - skillPoint;
        }
        // ロッドラッシュゲージを貯める
        skillPoint += add_point;

        // 魚を移動させる
        fish_move += fish_point * add_point;

        // ゲージがMAXになった場合
        if (skillMax <= skillPoint)
        {
            // Point を MAXにする
            skillPoint = skillMax;
            // 魚を移動させる
            fish_move = -1.0f * add_point * (fish_pos.x - max_fish_pos);

            // On reaching max, fish_move is replaced by add_point times the whole track length,
            // which is normally past the end marker, so the clamp in the coroutine lands the fish
            // exactly on max_fish_pos.
            btSkillButton.interactable = true; //ボタンを押せるようにする
            imLodReel.color = new Color(1, 1, 1, 1); //画像を明るくする
            txSkillText.enabled = true;  // ロッドラッシュゲージのテキストを表示にする
            reel_f = true;
        }
        // ロッドラッシュゲージの魚とロッドを動かすコルーチン
        StartCoroutine(ChangeSkillGuageFillamount());
    }
    // ロッドラッシュゲージのFillamountを随時変更していくコルーチン
    private IEnumerator ChangeSkillGuageFillamount()
    {

        // guageFlag is shared by every running copy of this coroutine, and each GetSkillPoint call
        // starts a new copy; a copy that finds the flag false at its loop check stops moving the
        // fish.
        guageFlag = false; // Whileループに入る前にフラグを一度falseにする
        float time = 0.0f; // 現在の時間
        float limitTime = 1.0f; // Whileが終わる最大時間
        float pos_set = 0;                                              // Mathf.Lerp関数で算出した変数を一時的に格納する変数
        float now_fish_pos = trSkillFish.position.x;                    // 今の魚の位置
        // The target is relative to where the fish is now, not to its start; e.g. with fish_point
        // 0.4 and a gain of 3, the fish slides 1.2 further toward the end marker from its current
        // x.
        float end_fish_pos = now_fish_pos + fish_move;                  //最終的に移動させたい位置
        // The end position is clamped to max_fish_pos, so a long run of gains cannot carry the
        // fish past the end marker. This clamp works whichever side of the start the end marker is on.
        if ((end_fish_pos - max_fish_pos) * (max_fish_pos - fish_pos.x) >= 0) { end_fish_pos = max_fish_pos; }

        // lod_per only reaches 1 once GetSkillPoint has pinned skillPoint to skillMax, and that is
        // what arms the rod bend below.
        lod_per = (float)skillPoint / (float)skillMax;                      //大技ゲージの割合計算
        float lod_rotate_main = 0.0f;       // ロッドの回転数
        float lod_rotate_1 = 0.0f;          // ロッドの操作の回転数
        float lod_rotate_2 = 0.0f;          // 1番目のロッド操作の回転数
        float lod_rotate_3 = 0.0f;          // 2番目のロッド操作の回転数
        bool lod_flg = false;               // ロッドの操作を回転させるかのフラグ
        if (lod_per >= 1.0f) { lod_flg = true; }
        yield return null; // １フレーム分待つ

        guageFlag = true; // Whileループに入る前にフラグを一度trueにする
        // time advances by real frame time, so the slide takes about one second at any frame rate,
        // and Lerp's clamped t keeps pos_set between the current position and the target.
        while (time < limitTime && guageFlag)
        {
            // pos_setに経過時間に基づいた数値を格納
            pos_set = Mathf.Lerp(now_fish_pos, end_fish_pos, time / limitTime);
            // 最終位置に到達した場合
            if(pos_set == end_fish_pos){
                Debug.Log("pos_set:"+pos_set+"end_fish_pos"+ end_fish_pos);
                break;
            }


            // 魚の位置を更新する
            trSkillFish.position = new Vector3(pos_set, fish_pos.y, fish_pos.z);

            // ゲージがMAXになった場合釣り竿を動かす
            if (lod_flg && !lod_rotate_f)
            {
                // The rod segments bend toward -5, -30, -30 and lod_rotate_value_1 degrees on the
                // same one-second ramp as the fish, so both finish together.
                lod_rotate_main = Mathf.Lerp(0, -5, time / limitTime);
                lod_rotate_3 = Mathf.Lerp(0, -30, time / limitTime);
                lod_rotate_2 = Mathf.Lerp(0, -30, time / limitTime);
                lod_rotate_1 = Mathf.Lerp(0, lod_rotate_value_1, time / limitTime);

                // ロッド操作を回転させる
                trLod_3.localEulerAngles = new Vector3(0f, 0f, lod_rotate_3);
                trLod_2.localEulerAngles = new Vector3(0f, 0f, lod_rotate_2);
                trLod_1.localEulerAngles = new Vector3(0f, 0f, lod_rotate_1);
                trLod.localEulerAngles = new Vector3(0.0f, 0.0f, lod_rotate_main);
            }

            time += Time.deltaTime;
            yield return null; // １フレーム分待つ
        }

        // ロッドを回転させていいかのフラグ
        if (lod_flg) { lod_rotate_f = true; }
        // ロッドの先の魚を移動させることを終了する処理
        fish_move = 0.0f;

        yield return null; // １フレーム分待つ
    }
}
