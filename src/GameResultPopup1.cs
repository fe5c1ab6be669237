/*
 * Drives the end-of-game result popup. Start binds the UI texts, builds the end-game request in
 * SetRewardDataArgs and sends it. CommCallBack copies the returned player, character, item,
 * material and fishing data into the shared data, then starts WaitTap. WaitTap counts up the
 * score, the item bonus and the points, shows any rare reward, may open a reward popup, and then
 * waits for TapButton. nowConecting keeps TapButton from doing anything until WaitTap has finished
 * its display. A failed call, a false server result or an exception closes the popup with false; a
 * tap closes it with true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameResultPopup1: BaseScene
{
    /// <summary>
    /// Closes this popup through SetCloseFlg, passing a one-element list that holds the result
    /// bool.
    /// </summary>
    SpecialPopup scSpecialPopup;

    Text txName;     // ユーザー名を表示するテキスト
    Text txPoint;    // 今回の釣果ポイントを表示するテキスト
    Text txScore;    // スコアを表示するテキスト
    Text txPlus;     // アイテム加算分のポイントを表示するテキスト
    Text txGetItem;  // 獲得できたアイテムを表示するテキスト
    Text txGetItemNum; // 獲得できたアイテム数
    
    Image imGetItemimage; // 獲得できたアイテムの画像
    
    float time;      // スクロール用時間
    /// <summary>
    /// Bonus from item slot 0, as lastScore minus gameScore; set only when that item flag is on.
    /// </summary>
    int Differencescore;
    /// <summary>
    /// Values shown during the count-up animations; score and cp are still 0 when Start writes
    /// them.
    /// </summary>
    int score;
    int cp;
    int plus;
    
    /// <summary>
    /// Once a mouse press sets this in any WaitTap phase, every later phase is skipped and only its
    /// final value is written.
    /// </summary>
    bool skipFlag = false;
    /// <summary>
    /// サーバーから受け取ったレアドロップ報酬と、ゲーム内獲得スコア報酬のデータ
    /// </summary>
    MstReward mstReward;

    // レアドロップ報酬やスコア報酬の際にボタンを押せるようにするまでに受取を待たせてる
    bool tapFlag;

    // 連続で通信をいれてるときにボタンを押せなくする
    bool nowConecting;

    // 再試行で通信するときに使う
    CommunicateDefine.ACTION_KIND actionKind = CommunicateDefine.ACTION_KIND.GAME_END;

    protected override void Start()
    {
        try
        {
            base.Start();

            scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
            if (null == scSpecialPopup)
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            }

            txPoint = GameObject.Find("PointNum").GetComponent<Text>();
            if (null == txPoint)
            {
                Debug.LogError("釣果ポイント表示用のオブジェクトがありません");
            }
            // cp is still 0 here, so the point text starts at 0 until WaitTap counts it up.
            txPoint.text = cp.WithComma();

            txScore = GameObject.Find("ScoreNum").GetComponent<Text>();
            if (null == txScore)
            {
                Debug.LogError("スコア表示用のオブジェクトがありません");
            }
            txScore.text = score.WithComma();

            txPlus = GameObject.Find("PlusNum").GetComponent<Text>();
            if (null == txPlus)
            {
                Debug.LogError("アイテム加算ポイント表示用のオブジェクトがありません");
            }
            txPlus.text = "-";

            txName = GameObject.Find("UserName").GetComponent<Text>();
            if (null == txName)
            {
                Debug.LogError("ユーザー名表示用のオブジェクトがありません");
            }
            txName.text = scServerDataShareData.playerData.user_name;

            txGetItem = GameObject.Find("GetItemName").GetComponent<Text>();
            if (null == txGetItem)
            {
                Debug.LogError("獲得アイテム表示用のオブジェクトがありません");
            }
            txGetItem.text = string.Empty;

            txGetItemNum = GameObject.Find("GetItemNum").GetComponent<Text>();
            if (null == txGetItemNum)
            {
                Debug.LogError("獲得アイテム数表示用のオブジェクトがありません");
            }
            txGetItemNum.text = string.Empty;

            imGetItemimage = GameObject.Find("GetItemImage").GetComponent<Image>();
            if (null == imGetItemimage)
            {
                Debug.LogError("獲得アイテム画像表示用のオブジェクトがありません");
            }

            imGetItemimage.enabled = false;

            tapFlag = false;

            // Set before the request goes out so TapButton is ignored until WaitTap clears it.
            nowConecting = true;
            // The request arguments must be stored with the communication interface before
            // StartCommunicateServer sends them.
            SetRewardDataArgs();

            // The result comes back through CommCallBack.
            scCommunicateIF.StartCommunicateServer(actionKind, gameObject);
        }
        catch
        {
            Debug.LogError("ERROR");
        }
    }

    /// <summary>
    /// サーバーと通信した結果(成功、失敗、エラー結果)を受け取る
    /// </summary>
    /// <param name="commResult">通信結果</param>
    override protected void CommCallBack(bool commResult)
    {
        try
        {
            Debug.Log("通信が終了しました 結果 : " + commResult);

            // 通信成功
            if (commResult)
            {
                // The reply is read once here; the result flag below is read again through a
                // second getter call.
                SGetEndGameData sGetEndGameData = scCommunicateIF.getSGetEndGameData();
                // When the call succeeds but the server's result flag is false, the popup closes
                // with false, as it does on a failed call.
                if (scCommunicateIF.getSGetEndGameData().result)
                {
                    scServerDataShareData.playerData = sGetEndGameData.retData.user_Data;
                    // Each possession list is rebuilt as a new List from the returned data.
                    scServerDataShareData.charaPossessionList = new List<MstCharaPossesion>(sGetEndGameData.retData.chara_list);
                    scServerDataShareData.itemPossessionList = new List<MstItemPossession>(sGetEndGameData.retData.item_list);
                    scServerDataShareData.materialList = new List<TblMaterial>(sGetEndGameData.retData.material_list);
                    scServerDataShareData.tblFishing  = new List<TblFishing >(sGetEndGameData.retData.fish_list);
                    mstReward = sGetEndGameData.retData.rewardData;

                    // WaitTap starts only after mstReward has been taken from the reply.
                    StartCoroutine(WaitTap());
                }
                else
                {
                    List<System.Object> sendMessageObject = new List<System.Object>();
                    sendMessageObject.Add(false);
                    scSpecialPopup.SetCloseFlg(true, sendMessageObject);
                }
            }
            else
            {
                // 通信失敗
                // ここでポップアップをしまうとオープン中に出てくる
                // CommCallBackはリスト通信とかでも使われるから注意
                List<System.Object> sendMessageObject = new List<System.Object>();
                sendMessageObject.Add(false);

                scSpecialPopup.SetCloseFlg(true, sendMessageObject);
            }
        }
        catch
        {
            Debug.LogError("CommCallBackでエラーが発生しました");
            List<System.Object> sendMessageObject = new List<System.Object>();
            sendMessageObject.Add(false);
            scSpecialPopup.SetCloseFlg(true, sendMessageObject);
        }
        finally
        {
            // どちらの結果でも入力許可に戻す
            scNetworkBlackBoard.cantTapButton = false;
        }
    }




    /// <summary>
    /// ゲーム終了通信（サーバー接続、飼育が上がるか）の為の引数を作る
    /// </summary>
    void SetRewardDataArgs()
    {
        // These stay 0 if the calculation below throws before setting them, and are sent that way.
        int get_exp = 0;                                // キャラに与える経験値
        int after_cLevel = 0;        // キャラの操作後レベル
        int after_L_cExp = 0;        // キャラの操作後の最終的な経験値

        int get_skillExp = 0;                           // サオスキルに与える経験値
        int after_sLevel = 0;        // スキルの操作後レベル
        int after_L_sExp = 0;        // スキルの操作後の最終的な経験値

        int prevCharaExp = scGameBlackBoard.charaExp;
        int prevSkillExp = scGameBlackBoard.rodSkillExp;

         // キャラのレベル増減とスキルレベルの増減を確認する

        try
        {
            // 獲得経験値の算出
            for (int i = 0; i < scGameBlackBoard.ballVariety + 2; ++i)
            {
                // Character exp is the catch count times the fish's character exp, over indexes 0
                // to ballVariety + 1 of deleteCount and fishList.
                get_exp += scGameBlackBoard.deleteCount[i] * scServerDataShareData.fishList[i].fish_chara_exp;

                // Rod skill exp only counts fish whose attribution matches the rod's element.
                if(scGameBlackBoard.rodElement == scServerDataShareData.fishList[i].fish_attribution)
                { 
                    get_skillExp += scGameBlackBoard.deleteCount[i] * scServerDataShareData.fishList[i].fish_skill_exp;
                }
            }

            // 上がる前のキャラレベル
            after_cLevel = scGameBlackBoard.charaLevel;

            // 1 獲得経験値＋前回の経験値
            after_L_cExp = get_exp + prevCharaExp;

            // 上がる　レベルアップするか判断する処理
            while (0 < GetCharaExp(after_cLevel))
            {
                // GetCharaExp gives the exp needed at a level, and a lookup error gives -1, which
                // ends the loop. Example: level 3 needs 100 and the total is 250, so 150 is
                // carried to level 4; if level 4 needs 200, the loop stops at level 4 with 150.
                if (GetCharaExp(after_cLevel) <= after_L_cExp)
                {
                    after_L_cExp = after_L_cExp - GetCharaExp(after_cLevel);
                    after_cLevel += 1;
                }
                else
                {
                    // レベル上がらず
                    break;
                }
            }

            // 上がる前のサオレベル
            after_sLevel = scGameBlackBoard.rodSkillLevel;
            // Same carry-over scheme as the character, using the skill table keyed by the rod's
            // rarity.
            after_L_sExp = get_skillExp + prevSkillExp;

            // 上がる　レベルアップするか判断する処理
            while (0 < GetSkillExp(after_sLevel))
            {
                if (GetSkillExp(after_sLevel) <= after_L_sExp)
                {
                    after_L_sExp = after_L_sExp - GetSkillExp(after_sLevel);
                    Debug.Log("GetSkillExp(" +after_sLevel + ") =" + GetSkillExp(after_sLevel));
                    after_sLevel = after_sLevel + 1;
                    Debug.Log("popup1 lestSKillexp:" + after_L_sExp);

                }
                else
                {
                    // レベル上がらず
                    Debug.Log("レベル上がらず");
                    break;
                }
            }
            Debug.Log("経験値とレベル計算終了");
        }
        catch
        {
            Debug.LogError("経験値とレベルの計算でエラー発生");
        }

        Debug.Log("#############################");
        Debug.Log("キャラ取得経験値 : " + get_exp);
        Debug.Log("キャラ前回レベル : " + scGameBlackBoard.charaLevel);
        Debug.Log("キャラ前回経験値 : " + scGameBlackBoard.charaExp);
        Debug.Log("キャラ今回レベル : " + after_cLevel);
        Debug.Log("キャラ今回経験値 : " + after_L_cExp);
        Debug.Log("#############################");
        Debug.Log("サオ取得経験値 : " + get_skillExp);
        Debug.Log("サオ前回レベル : " + scGameBlackBoard.rodSkillLevel);
        Debug.Log("サオ前回経験値 : " + scGameBlackBoard.rodSkillExp);
        Debug.Log("サオ今回レベル : " + after_sLevel);
        Debug.Log("サオ今回経験値 : " + after_L_sExp);
        Debug.Log("#############################");

        try
        {
            if (scGameBlackBoard.itemFlg[0])
            {
                // With item slot 0 active the score is scaled by 1.1 and truncated: 1234 gives
                // 1357.
                scGameBlackBoard.lastScore = (int)((float)scGameBlackBoard.gameScore * 1.1f);
            }
            else
            {
                scGameBlackBoard.lastScore = scGameBlackBoard.gameScore;
            }
            // lastScore is also what WaitTap counts up to, so it must be set before WaitTap runs.
            SGetEndGameDataArgs args = new SGetEndGameDataArgs();

            // class SGetEndGameの引数を作る


            args.user_id = PlayerPrefs.GetString("Setting_UserId");
            args.get_score = scGameBlackBoard.lastScore;
            args.get_cp = scGameBlackBoard.cpBonus;
            args.item_possession_id = scGameBlackBoard.rodPossessionId;
            args.chara_id = scGameBlackBoard.charaId;
            args.chara_level = after_cLevel;
            args.chara_exp = after_L_cExp;
            args.skill_level = after_sLevel;
            args.skill_exp = after_L_sExp;
            args.user_chain = scGameBlackBoard.maxChainInGame;
            args.user_combo = scGameBlackBoard.maxComboInGame;

            Debug.Log("#############################");
            Debug.Log("最大コンボ数 : " + args.user_combo);
            Debug.Log("最大チェーン数 : " + args.user_chain);
            Debug.Log("lestskillexp :" + after_L_sExp);
            Debug.Log("#############################");

            // The computed levels and leftover exp are also kept on the game black board.
            scGameBlackBoard.charaAfterLevel = args.chara_level;
            scGameBlackBoard.charaAfterExp = args.chara_exp;
            scGameBlackBoard.rodAfterLevel = args.skill_level;
            scGameBlackBoard.rodAfterExp = args.skill_exp;

            // ゲーム中で釣った魚の情報(fish_id-匹数,fish_id-匹数,fish_id-匹数......,)を作る

            string tmpFishInfo = string.Empty;

            // 今回のゲーム中レア魚をつった属性リスト
            List<int> tmpRareFishList = new List<int>();

            // This loop runs over every entry of fishList, not the ballVariety + 2 range used for
            // exp.
            for (int i = 0; i < scServerDataShareData.fishList.Count; i++)
            {
                // Builds "fish_id-count," for every fish, zero counts included, e.g.
                // "101-3,102-0,".
                tmpFishInfo += scServerDataShareData.fishList[i].fish_id + "-" + scGameBlackBoard.deleteCount[i] + ",";

                // レア魚をゲットしたがどうか確認
                if(0 < scGameBlackBoard.deleteCount[i] &&  0 == scServerDataShareData.fishList[i].fish_appear_probability && 5 > scServerDataShareData.fishList[i].fish_attribution)
                {
                    Debug.Log("属性 : " + scServerDataShareData.fishList[i].fish_attribution + " の魚はレア魚です");
                    tmpRareFishList.Add(scServerDataShareData.fishList[i].fish_attribution);
                }
            }

            // 最後のカンマ(,)を消す
            if (tmpFishInfo != string.Empty)
            {
                // Drops the trailing comma: "101-3,102-0," becomes "101-3,102-0".
                tmpFishInfo = tmpFishInfo.TrimEnd(',');
            }

            args.fish_del_info = tmpFishInfo;
            Debug.Log(tmpFishInfo);

            // 魚の属性10種のうち、 全属性に5を持たせた特別魚は対象外
            args.rare_delete_flag = -1;

            // ランダムでレア魚の属性を１つ決める
            if (0 < tmpRareFishList.Count)
            {
                // The int overload of Random.Range excludes its upper bound, so any index of the
                // list can be picked.
                args.rare_delete_flag = tmpRareFishList[Random.Range(0, tmpRareFishList.Count)];
                Debug.Log("属性 : " + args.rare_delete_flag + " をフラグの値にしました");
            }

            scCommunicateIF.setSGetEndGameDataArgs(args);
        }
        catch
        {
            Debug.LogError("報酬を受け取る為の通信開始時にエラー発生");
        }
    }

    /// <summary>
    /// 経験値テーブルからデータを引っ張ってくる(キャラ)
    /// </summary>
    /// <param name="charaLevel"> キャラレベル </param>
    /// <returns>checkRate</returns>
    int GetCharaExp(int charaLevel)
    {
        try
        {
            // Looks up the exp needed at a level for the character's growth type. Any exception in
            // the lookup is logged and gives -1, which ends the level-up loop in
            // SetRewardDataArgs.
            return scMasterTable.getMstCharaExpTable().recs.Find(x => (x.growth_id == scGameBlackBoard.charaState && x.level_id == charaLevel)).exp_rate;
        }
        catch
        {
            Debug.LogError("キャラ経験値テーブル参照時にエラー発生");
            return -1;
        }
    }

    /// <summary>
    ///  経験値テーブルからデータを引っ張ってくる(スキル)
    /// </summary>
    /// <param name="skillLevel"> スキルレベル </param>
    /// <returns>checkRate</returns>
    int GetSkillExp(int skillLevel)
    {
        try
        {
            // Same lookup for the rod skill, keyed by rod rarity; an exception gives -1.
            return scMasterTable.getMstSkillExp().recs.Find(x => (x.rarity_id == scGameBlackBoard.rodRarity && x.level_id == skillLevel)).exp_rate;
        }
        catch
        {
            Debug.LogError("スキル経験値テーブル参照時にエラー発生");
            return -1;
        }
    }

    /// <summary>
    /// タップまでゲームのスコアをスクロールしたり、報酬を受け取ったりしてる
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitTap()
    {
        // Runs three timed count-ups of GameDefine.SCORE_CHANGE_TIME each. Each phase lerps from 0
        // by time divided by that duration, so at the halfway point a lastScore of 1000 shows 500.
        // A mouse press sets skipFlag, waits one frame and ends the phase, and each phase then
        // writes its exact final value.
        if (scGameBlackBoard.itemFlg[0])
        {
            Differencescore = scGameBlackBoard.lastScore - scGameBlackBoard.gameScore;
        }

        while (time < GameDefine.SCORE_CHANGE_TIME && !skipFlag)
        {
            if (Input.GetMouseButton(0))
            {
                skipFlag = true;
                yield return null;
                break;
            }
            score = (int)Mathf.Lerp(0f, scGameBlackBoard.lastScore, time / GameDefine.SCORE_CHANGE_TIME);
            txScore.text = score.WithComma();
            time += Time.deltaTime;
            yield return null;

        }
        txScore.text = scGameBlackBoard.lastScore.WithComma();
        // time is shared by all phases and must be reset before each one.
        time = 0;

        if (scGameBlackBoard.itemFlg[0])
        {
            while (time < GameDefine.SCORE_CHANGE_TIME && !skipFlag)
            {
                if (Input.GetMouseButton(0))
                {
                    skipFlag = true;
                    yield return null;
                    break;
                }
                plus = (int)Mathf.Lerp(0f, Differencescore, time / GameDefine.SCORE_CHANGE_TIME);
                txPlus.text = plus.WithComma();
                time += Time.deltaTime;
                yield return null;
            }
            txPlus.text = Differencescore.WithComma();
        }
        else
        {
            // Without item slot 0 there is no bonus, so a dash is shown.
            txPlus.text = "-";
        }
        time = 0;

        while (time < GameDefine.SCORE_CHANGE_TIME && !skipFlag)
        {
            if (Input.GetMouseButton(0))
            {
                skipFlag = true;
                yield return null;
                break;
            }
            cp = (int)Mathf.Lerp(0f, scGameBlackBoard.cpBonus, time / GameDefine.SCORE_CHANGE_TIME);
            txPoint.text = cp.WithComma();
            time += Time.deltaTime;
            yield return null;
        }
        txPoint.text = scGameBlackBoard.cpBonus.WithComma();

        if (mstReward == null)
        {
            Debug.LogError("報酬のデータが入っていません");
        }
        // The image is enabled first and turned off again below when there is no rare reward.
        imGetItemimage.enabled = true;
        // If mstReward is null, an error is logged and no reward is shown; the button is still
        // unlocked below.
        if (mstReward != null && mstReward.rare_reward_flag)
        {
            int material_id = mstReward.mstRareReward.get_material_id;

            MstMaterial scGetMaterial = scMasterTable.getMstMaterialTable().recs.Find(key => (key.material_id == material_id));

            if (scGetMaterial != null)
            {
                txGetItem.text = scGetMaterial.material_name;
            }
            // The sprite array is indexed directly by material id, while the name comes from a
            // lookup that may find no record.
            imGetItemimage.sprite = scSpriteBlackBoard.material_sprites[mstReward.mstRareReward.get_material_id];

            // A rare reward always shows a count of one.
            txGetItemNum.text = "x1";
        }
        else
        {
            imGetItemimage.enabled = false;
        }


        if (mstReward != null && mstReward.score_reward_flag)
        {

            // item_id が無いとき (-1の時) は cpの大きさで報酬判定
            if (0 > mstReward.mstScoreReward.get_item_id)
            {
                // The reward is only recorded on the game black board here.
                scGameBlackBoard.reward_cp_flag = true;
                scGameBlackBoard.reward_cp_num = mstReward.mstScoreReward.get_cp;
            }
            else
            {
                scGameBlackBoard.reward_item_flag = true;
                scGameBlackBoard.reward_item_id = mstReward.mstScoreReward.get_item_id;
                scGameBlackBoard.reward_item_kind_id = mstReward.mstScoreReward.get_item_kind;
            }


            try
            {
                SpecialPopupStatus tmpStatus = scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.GAME_REWARD, null);

                if ( tmpStatus == null )
                {
                    // When no popup data is made, the coroutine ends here before nowConecting is
                    // cleared, so TapButton keeps returning early.
                    yield break;
                }

                // Points the reward popup's result back at this object.
                tmpStatus.returnObject = gameObject;
                tmpStatus.sendMessageText = string.Empty;

                CreateSpecialPopup(tmpStatus);
            }
            catch
            {
                Debug.LogError("エラー発生!");
            }
        }

        // 通信マーク
        nowConecting = false;
        
        // Polls once per frame until TapButton sets tapFlag, then closes with true.
        while (true)
        {
            try
            {
                if (tapFlag == true)
                {
                    List<System.Object> tmpReturn = new List<object>();
                    tmpReturn.Add(true);
                    scSpecialPopup.SetCloseFlg(true, tmpReturn);
                    break;
                }
            }
            catch
            {
                Debug.LogError("ERROR!");
            }
            yield return null;
        }
    }

    /// <summary>
    /// Does nothing while nowConecting is true, so taps made before the results and rewards are
    /// shown are ignored.
    /// </summary>
    public void TapButton()
    {
        if (nowConecting == true)
        {
            return;
        }
        tapFlag = true;
    }
}
