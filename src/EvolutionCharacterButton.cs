/*
 * Drives one character button on the evolution screen. On start it enables or disables itself by
 * comparing its character ID with the player's owned characters and the next-stage master record
 * of each. A tap opens a status popup whose answer either requests a character change or, through
 * a second popup, a character release. The request arguments are staged in scCommunicateIF before
 * StartCommunicateServer, and actionKind records which request is in flight so CommCallBack can
 * route the reply. A successful reply updates the shared player data, then a popup loads the
 * standing sprite and leads to the MyStatus scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EvolutionCharacterButton : BaseScene {
    public int button_charaId;                                //ボタンのIDが入ります
    /// <summary>
    /// Rebuilt on each tap, with the button's character ID as its only element.
    /// </summary>
    private List<object> argsList;                            //ポップアップに渡すargs
    /// <summary>
    /// Set just before each server request and read in CommCallBack to pick the reply handler, so
    /// it must be assigned before StartCommunicateServer is called.
    /// </summary>
    private CommunicateDefine.ACTION_KIND actionKind;         //行動の種類
    /// <summary>
    /// Holds the character that was selected before the local change, so a failed change request
    /// can restore it.
    /// </summary>
    private int prevCharaId;                                  //変更前のキャラクターID

    /// <summary>
    /// The button state is worked out only here, once at start; nothing in this class recomputes it
    /// after a change or a release.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        OpenCharacter();
    }

    /// <summary>
    /// Walks the owned characters in list order and stops at the first one that is either this
    /// button's character or the character one stage above it with the same attribution. Example:
    /// the button is a stage-2 character and an owned stage-1 character of the same attribution
    /// comes first, so the button is enabled. Each entry that matches neither sets the button to
    /// false, so with no match it ends disabled. With an empty list its state is left as it was.
    /// </summary>
    private void OpenCharacter()
    {
        int charaListCount = scServerDataShareData.charaPossessionList.Count;
        Button button = this.gameObject.GetComponent<Button>();
        if (null == button)
        {
            Debug.LogError("ボタンが見つかりません");
            return;
        }
        for (int i = 0; i < charaListCount; i++)
        {
            int tempCharaId = scServerDataShareData.charaPossessionList[i].chara_id;
            int nextCharaId = -1;
            MstCharacter tempChara = scMasterTable.getMstCharacterTable().recs.Find(x => x.chara_id == tempCharaId);
            // The next stage is looked up by the same attribution plus stage + 1. When no such
            // record exists, nextCharaId stays -1.
            MstCharacter nextChara = scMasterTable.getMstCharacterTable().recs.Find(x => x.chara_attribution == tempChara.chara_attribution
             && x.chara_stage == tempChara.chara_stage + 1);
            if (nextChara != null)
            {
                nextCharaId = nextChara.chara_id;
            }

            //次の進化先があるかどうか
            if (4 > tempChara.chara_stage)
            {
                //CPの判定
                int nextPoint = ConstDBValue.CHARACTER_EVOLUTE_CP[tempChara.chara_stage];
                if (nextPoint > scServerDataShareData.playerData.user_possess_cp)
                {
                    button.interactable = false;
                }
            }
            // This owned entry is the button's own character. Stages 0 and 1 are enabled only
            // while their next-stage character is not owned; higher stages are enabled.
            if (button_charaId == tempCharaId)
            {
                if (1 >= tempChara.chara_stage)
                {
                    if (scServerDataShareData.charaPossessionList.Find(x => x.chara_id == nextCharaId) != null)
                    {
                        button.interactable = false;
                    }
                    else
                    {
                        button.interactable = true;
                    }
                }
                else
                {
                    button.interactable = true;
                }
                return;
            }
            else if (button_charaId == nextCharaId)
            {
                // The button is the next stage of an owned character, so it is enabled and the
                // search ends.
                button.interactable = true;
                return;
            }
            else
            {
                // This entry matches neither, so the button is disabled for now. A later entry in
                // the loop can still enable it.
                button.interactable = false;
            }
        }
    }

    /// <summary>
    /// Ignores the tap while scNetworkBlackBoard.cantTapButton is set. The popup reports back by
    /// calling CallBackOkStatusImage on this GameObject by name, so that string must match the
    /// method name. Any exception is caught and only logged.
    /// </summary>
    public void TapStatusImage()
    {
        try
        {
            if (null != scNetworkBlackBoard && true == scNetworkBlackBoard.cantTapButton)
            {
                Debug.LogWarning("ボタン押下不可");
                return;
            }

            argsList = new List<object>();
            argsList.Add(button_charaId);

            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.STATUS_POPUP, argsList);

            if (null == popupData)
            {
                Debug.LogError("作成に失敗!");
                return;
            }

            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackOkStatusImage";
            PlaySE(AudioDefine.SE_KIND.BUTTON_OK);
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("TapStatusImageにてエラー発生!");
        }
    }

    /// <summary>
    /// args[0] is the index of the popup button. 1 opens the second status popup through
    /// TapStatusNoImage, 0 starts a character change, and any other value does nothing.
    /// </summary>
    public void CallBackOkStatusImage(List<object> args)
    {
        try
        {
            int popupButton = (int)args[0];
            if (1 == popupButton)
            {
                this.TapStatusNoImage();
            }
            else if (0 == popupButton)
            {
                // The arguments must be stored in scCommunicateIF before StartCommunicateServer is
                // called below.
                SendCharaData();
                // The local player data is updated before the server answers and is overwritten
                // again from the reply in CallBackChangeCharacter, or set back if the change fails.
                prevCharaId = scServerDataShareData.playerData.user_chara_id;
                scServerDataShareData.playerData.user_chara_id = button_charaId;
                actionKind = CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA;
                scCommunicateIF.StartCommunicateServer(actionKind, this.gameObject);
            }
            else
            {
                //処理なし
            }
        }
        catch
        {
            Debug.LogError("CallBackStatusImageにてエラー発生");
        }
    }

    /// <summary>
    /// Opens the STATUS_NO_POPUP variant for the same character and routes its answer to
    /// CallBackStatusNoImage. Unlike TapStatusImage, it checks no tap lock and plays no sound.
    /// </summary>
    public void TapStatusNoImage()
    {
        try
        {
            argsList = new List<object>();
            argsList.Add(button_charaId);

            //ポップアップ作成
            SpecialPopupStatus popupData =
                scMakeSpecialPopupData.MakeData(PopupDefine.SPECIAL_POPUP_KIND.STATUS_NO_POPUP, argsList);

            if (null == popupData)
            {
                Debug.LogError("作成に失敗!");
                return;
            }
            //ポップアップ用の引数を設定
            popupData.returnObject = this.gameObject;
            popupData.sendMessageText = "CallBackStatusNoImage";
            CreateSpecialPopup(popupData);
        }
        catch
        {
            Debug.LogError("TapStatusNoImageでエラーが発生しました");
        }

    }

    /// <summary>
    /// Only button index 0 acts: it stages the release arguments and sends a RELEASE_CHARA request.
    /// </summary>
    public void CallBackStatusNoImage(List<object> args)
    {
        try
        {
            int popupButton = (int)args[0];
            if (0 == popupButton)
            {
                CreateReleaseCharaArgs();
                actionKind = CommunicateDefine.ACTION_KIND.RELEASE_CHARA;
                scCommunicateIF.StartCommunicateServer(actionKind, this.gameObject);
            }
            else
            {
                //処理なし
            }
        }
        catch
        {
            Debug.LogError("CallBackStatusNoImageにてエラー発生");
        }
    }

    public void SetCharacterPopup()
    {
        try
        {
            // The coroutine is started by its name as a string, so renaming SetCharacterPopupStart
            // breaks this call without a compile error.
            StartCoroutine("SetCharacterPopupStart");
        }
        catch
        {
            Debug.LogError("SetCharacterPopuでエラーが発生しました");
        }
    }

    /// <summary>
    /// Builds the SET_CHARACTER popup, waits for this button's standing sprite to load for the
    /// player's gender, then shows the popup. If the load fails, the go-to-title error popup is
    /// shown and the SET_CHARACTER popup is never created.
    /// </summary>
    private System.Collections.IEnumerator SetCharacterPopupStart()
    {
        //popus表示データ作成
        PopupStatus setCharacterPopup =
            scMakePopupData.MakeData(PopupDefine.POPUP_KIND.SET_CHARACTER);

        if (null == setCharacterPopup)
        {
            Debug.LogError("作成に失敗!");
            yield break;
        }
        Debug.Log("setcharacterpopup");
        // The flag is set to true before loading and read afterwards, so a load counts as failed
        // only when it clears the flag.
        sccessLoad = true;

        yield return StartCoroutine(
            LoadCharaStandingSprite(
                button_charaId,
                scServerDataShareData.playerData.user_chara_gender)
            );    //立ち絵のロードを待機してから表示

        if (false == sccessLoad)
        {
            DispLoadErrorGoTitlePopup();
            yield break;
        }
        //ポップアップ用の引数を設定
        setCharacterPopup.returnObject = this.gameObject;
        setCharacterPopup.sendMessageText = "CallBackShortageOk";

        //ポップアップを作成
        CreatePopup(setCharacterPopup);
    }

    /// <summary>
    /// Only OK moves to the MyStatus scene; any other button does nothing here. An exception
    /// releases the tap lock.
    /// </summary>
    public void CallBackShortageOk(PopupDefine.POPUP_BUTTON popupButton)
    {
        try
        {
            //押されたボタンがOKの場合のみ遷移
            if (popupButton == PopupDefine.POPUP_BUTTON.OK)
            {
                ChangeScene(SceneDefine.SCENE_NAME.MyStatus, SceneDefine.SCENE_NAME.MyStatus);
            }
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    /// <summary>
    /// The user ID is read from PlayerPrefs under Setting_UserId. The arguments wait in
    /// scCommunicateIF for the next request.
    /// </summary>
    private void SendCharaData()
    {
        SChangeUserCharaArgs args = new SChangeUserCharaArgs();
        args.user_id = PlayerPrefs.GetString("Setting_UserId");
        args.user_chara_id = button_charaId;
        scCommunicateIF.setSChangeUserCharaArgs(args);
    }

    //キャラクター解放データの作成
    private void CreateReleaseCharaArgs()
    {
        // Stage 0 is raised to 1, so charaStage - 1 is never negative when it selects the row of
        // CHARACTER_EVOLUTE_MATERIAL that holds the two required counts.
        SReleaseUserCharaArgs args = new SReleaseUserCharaArgs();
        int charaStage = scMasterTable.getMstCharacterTable().recs.Find(x => x.chara_id == this.button_charaId).chara_stage;
        if (0 >= charaStage)
        {
            charaStage = 1;
        }
        //属性IDの取得
        int attributionID = scMasterTable.getMstCharacterTable().recs.Find(x => x.chara_id == this.button_charaId).chara_attribution;
        //素材IDと必要数の取得
        string evolutionMaterialInfoStr;

        // The material of the same attribution at material stage 0 pairs with column 0 of that
        // row. The stage-1 material below pairs with column 1.
        int mateID = scMasterTable.getMstMaterialTable().recs.Find(x =>
            x.material_attribution == attributionID && x.material_stage == 0).material_id;

        int mateNum = ConstDBValue.CHARACTER_EVOLUTE_MATERIAL[charaStage - 1, 0];

        int materialID2 = scMasterTable.getMstMaterialTable().recs.Find(x =>
            x.material_attribution == attributionID && x.material_stage == 1).material_id;

        int materialNum2 = ConstDBValue.CHARACTER_EVOLUTE_MATERIAL[charaStage - 1, 1];

        // The format is id-count pairs joined by a comma, with the stage-1 material first. Example
        // with illustrative values: stage-1 material 6 needing 2 and stage-0 material 1 needing 5
        // gives 6-2,1-5.
        evolutionMaterialInfoStr = materialID2.ToString() + "-" + materialNum2.ToString() + "," + mateID.ToString() + "-" + mateNum.ToString();

        args.user_id = PlayerPrefs.GetString("Setting_UserId");
        // The character sent is the one with this attribution at charaStage. For a stage-0 button,
        // the clamp above makes it the stage-1 character, not the button's own character.
        args.user_chara_id = scMasterTable.getMstCharacterTable().recs.Find(x =>
            x.chara_attribution == attributionID && x.chara_stage == charaStage).chara_id;
        args.chara_stage = charaStage;
        args.evolution_material_info = evolutionMaterialInfoStr;

        scCommunicateIF.setSReleaseUserCharaArgs(args);
    }

    protected override void CommCallBack(bool commResult)
    {
        try
        {
            Debug.Log("通信が終了しました 結果 : " + commResult);

            // On failure the tap lock is released and a character change is undone locally.
            if (false == commResult)
            {
                if (CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA == actionKind)
                {
                    scServerDataShareData.playerData.user_chara_id = prevCharaId;
                }
                scNetworkBlackBoard.cantTapButton = false;
                return;
            }

            // Reaching the switch means the transport succeeded. Each handler still checks the
            // result flag in the reply.
            switch (actionKind)
            {
                //キャラクター変更
                case CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA:
                    CallBackChangeCharacter();
                    break;
                //キャラクターを解放
                case CommunicateDefine.ACTION_KIND.RELEASE_CHARA:
                    CallBackReleaseChara();
                    break;
                default:
                    Debug.LogError("Unknown action kind");
                    break;
            }
        }
        catch
        {
            scNetworkBlackBoard.cantTapButton = false;
            Debug.LogError("CommCallBackでエラー");
        }
    }

    /// <summary>
    /// If the change is rejected, the earlier character ID is restored and the tap lock released.
    /// On success, the server's character ID and level replace the local values and the
    /// SET_CHARACTER popup follows; the lock is not released on this path.
    /// </summary>
    private void CallBackChangeCharacter()
    {

        try
        {
            if (!scCommunicateIF.getSChangeUserChara().result)
            {
                Debug.LogError("Failed to change Character");
                scServerDataShareData.playerData.user_chara_id = prevCharaId;
                scNetworkBlackBoard.cantTapButton = false;
                return;
            }

            //SChangeUserChara型の取得
            SChangeUserChara tempRetData = scCommunicateIF.getSChangeUserChara();

            scServerDataShareData.playerData.user_chara_id = tempRetData.retData.user_chara_id;

            scServerDataShareData.playerData.user_level = tempRetData.retData.user_level;

            SetCharacterPopup();
        }
        catch
        {
            Debug.LogError("Failed to change Character");
            scNetworkBlackBoard.cantTapButton = false;
        }
    }

    //キャラクター解放時のコールバック
    private void CallBackReleaseChara()
    {
        try
        {
            // A rejected release only frees the tap lock and leaves the shared data unchanged.
            if (!scCommunicateIF.getSReleaseUserChara().result)
            {
                Debug.LogError("Failed to release Character");
                scNetworkBlackBoard.cantTapButton = false;
                return;
            }
            //キャラクター解放のデータを取得
            SReleaseUserChara tempRetData = scCommunicateIF.getSReleaseUserChara();
            //進化に必要なCPと素材の更新
            scServerDataShareData.playerData.user_possess_cp = tempRetData.retData.user_possess_cp;
            // The owned-character and material lists are replaced wholesale by the server's lists,
            // not merged.
            scServerDataShareData.charaPossessionList = tempRetData.retData.mstCharaPossesion;
            scServerDataShareData.materialList = tempRetData.retData.tblMaterial;
            scServerDataShareData.playerData.user_chara_id = tempRetData.retData.user_chara_id;

            // The popup that follows loads the sprite for button_charaId, not for the returned
            // user_chara_id.
            SetCharacterPopup();

            Debug.Log("キャラクターを解放しました");
        }
        catch
        {
            Debug.LogError("Failed to release Character");
            scNetworkBlackBoard.cantTapButton = false;
        }
    }
}
