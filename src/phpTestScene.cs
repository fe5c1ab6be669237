/*
 * Scene that runs a server request chosen in the inspector. The connect button stores fixed
 * arguments for the chosen action kind on the base class's scCommunicateIF and then starts that
 * request with this GameObject. CreateConnectData maps most handled kinds to their own args type
 * and setter, while several kinds share one args type and are told apart only by the setter
 * called. CommCallBack logs the result flag and reads no response data. Kinds without a case, and
 * cases that call no setter, store nothing before the request starts.
 */
using UnityEngine;

public class phpTestScene : BaseScene
{
    /// <summary>
    /// The inspector value selects both the arguments filled in CreateConnectData and the request
    /// started by the connect button.
    /// </summary>
    [EnumLabel("通信の種類")]
    public CommunicateDefine.ACTION_KIND
        actionKind;

    public int
        a;

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 通信開始ボタンを押した時の処理
    /// </summary>
    public void OnClickConnectButton()
    {
        // Storing arguments first matters: StartCommunicateServer gets only the kind and the
        // target object, so whatever arguments the request uses must already be set on the
        // interface.
        this.CreateConnectData(this.actionKind);
        this.scCommunicateIF.StartCommunicateServer(this.actionKind, this.gameObject);
    }

    /// <summary>
    /// 通信終了時に呼ばれる物
    /// </summary>
    /// <param name="commResult">通信成功ならTrue</param>
    protected override void CommCallBack(bool commResult)
    {
        // Only the result flag is logged; the try block reads nothing, so no action kind's
        // response is inspected here.
        Debug.Log("通信が終了しました 結果 : " + commResult);

        try
        {
         }
        catch
        {
            Debug.LogError("通信の結果受け取りに失敗!");
        }
    }



    /// <summary>
    /// 通信の初期化のサンプル
    /// </summary>
    /// <param name="actionKind"></param>
    private void CreateConnectData(CommunicateDefine.ACTION_KIND actionKind)
    {
        // Every value below is fixed; the switch matches on the parameter rather than the
        // actionKind field, though OnClickConnectButton passes that field.
        switch (actionKind)
        {
            // Creates a user from a name, area code, invitation id and character gender, the same
            // four fields NetworkSampleScene fills for this kind.
            case CommunicateDefine.ACTION_KIND.ADD_USER_DATA:
            {
                SAddUserDataArgs sAddUserData
                    = new SAddUserDataArgs();
                sAddUserData.user_name = "実機テスト様";
                sAddUserData.user_area = 1;
                sAddUserData.user_invitation_id = "764494345";
                sAddUserData.user_chara_gender = 1;
                //  渡す値をセットする
                this.scCommunicateIF.setSAddUserDataArgs(sAddUserData);
            }
                break;
            // Looks up a user by id; the id matches the invitation id in the case above and the
            // user id in several later cases.
            case CommunicateDefine.ACTION_KIND.GET_USER_DATA:
            {
                SGetUserDataArgs sGetUserData
                    = new SGetUserDataArgs();
                sGetUserData.user_id = "764494345";
                //  渡す値をセットする
                this.scCommunicateIF.setSGetUserDataArgs(sGetUserData);
            }
            break;
            // Stores a profile introduction text for a user; this case and the attribution case
            // below use a different user id from the cases around them.
            case CommunicateDefine.ACTION_KIND.UPDATE_USER_INTRODUCE:
            {
                SAddUserDataIntroduceArgs sAddUserDataIntroduceArgs
                = new SAddUserDataIntroduceArgs();
                sAddUserDataIntroduceArgs.user_id = "440174458";
                sAddUserDataIntroduceArgs.user_introduce = "unityてすと";
                //  渡す値をセットする
                this.scCommunicateIF.setSAddUserDataIntroduceDataArgs(sAddUserDataIntroduceArgs);
            }
                break;
            // Sets the attribution and equip id of a user's equipment, both given as integers.
            case CommunicateDefine.ACTION_KIND.UPDATE_USER_ATTRIBUTION:
            {
                SChangeEquipAttributionArgs sChangeEquipAttributionArgs
                    = new SChangeEquipAttributionArgs();
                sChangeEquipAttributionArgs.user_id = "440174458";
                sChangeEquipAttributionArgs.user_equip_attribution = 1;
                sChangeEquipAttributionArgs.user_equip_id = 1;
                //  渡す値をセットする
                this.scCommunicateIF.setSChangeEquipAttributionArgs(sChangeEquipAttributionArgs);
            }
                break;
            // Changes the user's character to the given character id.
            case CommunicateDefine.ACTION_KIND.CHANGE_USER_CHARA:
            {
                SChangeUserCharaArgs sChangeUserChara
                = new SChangeUserCharaArgs();
                sChangeUserChara.user_id = "764494345";
                sChangeUserChara.user_chara_id = 7;
                this.scCommunicateIF.setSChangeUserCharaArgs(sChangeUserChara);
            }
            break;
            // Releases a character at a stage, with evolution_material_info given as a
            // comma-separated list of hyphen-joined number pairs, here two pairs.
            case CommunicateDefine.ACTION_KIND.RELEASE_CHARA:
            {
                SReleaseUserCharaArgs sReleaseUserChara
                = new SReleaseUserCharaArgs();
                sReleaseUserChara.user_id = "764494345";
                sReleaseUserChara.user_chara_id = 8;
                sReleaseUserChara.chara_stage = 1;
                sReleaseUserChara.evolution_material_info = "4-5,5-2";
                this.scCommunicateIF.setSReleaseUserCharaArgs(sReleaseUserChara);
            }
            break;
            // The gender change is stored through SGetUserGenderArgs and setSGetUserGenderArgs,
            // whose names do not follow the action kind's name.
            case CommunicateDefine.ACTION_KIND.CHANGE_USER_GENDER:
            {
                SGetUserGenderArgs sChangeUserGender
                = new SGetUserGenderArgs();
                sChangeUserGender.user_id = "764494345";
                sChangeUserGender.user_chara_gender = 1;
                this.scCommunicateIF.setSGetUserGenderArgs(sChangeUserGender);
            }
            break;

            // The storage purchase sends only a user id.
            case CommunicateDefine.ACTION_KIND.BUY_ITEM_STRAGE:
            {
                SBuyItemStrageArgs sBuyItemStrage
                = new SBuyItemStrageArgs();
                sBuyItemStrage.user_id = "764494345";
                this.scCommunicateIF.setSBuyItemStrageArgs(sBuyItemStrage);
            }
                break;
            // Enforcing an item names the possessed item, a comma-separated material list with two
            // entries here, and the item_level and item_exp values.
            case CommunicateDefine.ACTION_KIND.ENFORCE_ITEM:
            {
                SEnforceItemDataArgs sSEnforceItemData
                = new SEnforceItemDataArgs();
                sSEnforceItemData.user_id = "764494345";
                sSEnforceItemData.item_possession_id = 1;
                sSEnforceItemData.item_enforce_material = "12,13";
                sSEnforceItemData.item_level = 20;
                sSEnforceItemData.item_exp = 50000;
                this.scCommunicateIF.setSEnforceItemDataArgs(sSEnforceItemData);
            }
                break;
            // Evolution adds the target evolution id, item kind, rarity and level_Flag to the
            // enforce-style fields; all are integers except the material list.
            case CommunicateDefine.ACTION_KIND.EVOLUTE_ITEM:
            {
                SEvoluteItemDataArgs sEvoluteItemDataArgs
                = new SEvoluteItemDataArgs();
                sEvoluteItemDataArgs.user_id = "764494345";
                sEvoluteItemDataArgs.item_possession_id = 15;
                sEvoluteItemDataArgs.item_enforce_material = "38,21";
                sEvoluteItemDataArgs.item_evolution_id = 55;
                sEvoluteItemDataArgs.item_kind_id = 1;
                sEvoluteItemDataArgs.item_rarity = 4;
                sEvoluteItemDataArgs.level_Flag = 1;
                this.scCommunicateIF.setSEvoluteItemDataArgs(sEvoluteItemDataArgs);
            }
                break;
            // Selling names the possessed item and its rarity.
            case CommunicateDefine.ACTION_KIND.SELL_ITEM:
            {
                SSellItemDataArgs sSSellItemData
                = new SSellItemDataArgs();
                sSSellItemData.user_id = "764494345";
                sSSellItemData.item_possession_id = 2;
                sSSellItemData.item_rarity = 3;
                this.scCommunicateIF.setSSellItemDataArgs(sSSellItemData);
            }
                break;
            // SFriendDataArgs carries a pair of user ids; the request, permit, deny and breach
            // cases fill it identically, so only the setter called decides the action.
            case CommunicateDefine.ACTION_KIND.REQUEST_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "764494345";
                this.scCommunicateIF.setSFriendDataArgs(sFriendDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.PERMIT_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "764494345";
                this.scCommunicateIF.setSApprovalFriendDataArgs(sFriendDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.DENY_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "764494345";
                this.scCommunicateIF.setSDenialFriendDataArgs(sFriendDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.BREACH_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "764494345";
                this.scCommunicateIF.setSBreachFriendDataArgs(sFriendDataArgs);
            }
                break;
            // Cancel and search use the same args type and first user as the cases above but a
            // different second user.
            case CommunicateDefine.ACTION_KIND.CANCEL_REQUEST_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "119446740";
                this.scCommunicateIF.setSCancelFriendDataArgs(sFriendDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.SEARCH_FRIEND:
            {
                SFriendDataArgs sFriendDataArgs
                = new SFriendDataArgs();
                sFriendDataArgs.user_1_id = "104155737";
                sFriendDataArgs.user_2_id = "119446740";
                this.scCommunicateIF.setSSerchFriendDataArgs(sFriendDataArgs);
            }
                break;
            // The two ranking kinds ending in NRANKING store no arguments before the request.
            case CommunicateDefine.ACTION_KIND.GET_MNRANKING:
                break;
            case CommunicateDefine.ACTION_KIND.GET_WNRANKING:
                break;
            // The four user and friend ranking cases share SGetRankingArgs holding only a user id;
            // the setter picks monthly or weekly and user or friend ranking.
            case CommunicateDefine.ACTION_KIND.GET_MURANKING:
            {
                SGetRankingArgs sGetRankingArgs
                    = new SGetRankingArgs();
                sGetRankingArgs.user_id = "121797414";
                this.scCommunicateIF.setSGetMonthlyUserRankingArgs(sGetRankingArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_WURANKING:
            {
                SGetRankingArgs sGetRankingArgs
                    = new SGetRankingArgs();
                sGetRankingArgs.user_id = "104155737";
                this.scCommunicateIF.setSGetWeeklyUserRankingArgs(sGetRankingArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_MFRANKING:
            {
                SGetRankingArgs sGetRankingArgs
                    = new SGetRankingArgs();
                sGetRankingArgs.user_id = "104155737";
                this.scCommunicateIF.setSGetMonthlyFriendRankingArgs(sGetRankingArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_WFRANKING:
            {
                SGetRankingArgs sGetRankingArgs
                    = new SGetRankingArgs();
                sGetRankingArgs.user_id = "104155737";
                this.scCommunicateIF.setSGetWeeklyFriendRankingArgs(sGetRankingArgs);
            }
                break;
             case CommunicateDefine.ACTION_KIND.GET_GOLD_LIST:
            {
                SGetShopDataArgs sGetShopDataArgs
                    = new SGetShopDataArgs();
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_CP_LIST:
            {
                SGetShopDataArgs sGetShopDataArgs
                    = new SGetShopDataArgs();
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_ITEM_LIST:
            {
                SGetShopDataArgs sGetShopDataArgs
                    = new SGetShopDataArgs();
            }
                break;
            case CommunicateDefine.ACTION_KIND.GET_GUTS_LIST:
            {
                SGetShopDataArgs sGetShopDataArgs
                    = new SGetShopDataArgs();
            }
                break;
            // The three purchase cases share SGetBuyDataArgs with a user id and product id; the
            // setter called picks the CP, item or guts purchase.
            case CommunicateDefine.ACTION_KIND.BUY_CP:
            {
                SGetBuyDataArgs sGetBuyDataArgs
                    = new SGetBuyDataArgs();
                sGetBuyDataArgs.user_id = "764494345";
                sGetBuyDataArgs.product_id = 39;
                this.scCommunicateIF.setSGetBuyCpArgs(sGetBuyDataArgs);
            }
                break;
            case CommunicateDefine.ACTION_KIND.BUY_ITEM:
            {
                SGetBuyDataArgs sGetBuyDataArgs
                    = new SGetBuyDataArgs();
                sGetBuyDataArgs.user_id = "764494345";
                sGetBuyDataArgs.product_id = 39;
                this.scCommunicateIF.setSGetBuyItemArgs(sGetBuyDataArgs);
            }
                break;
            // The guts purchase uses its own product id rather than the one in the two cases
            // above.
            case CommunicateDefine.ACTION_KIND.BUY_GUTS:
            {
                SGetBuyDataArgs sGetBuyDataArgs
                    = new SGetBuyDataArgs();
                sGetBuyDataArgs.user_id = "764494345";
                sGetBuyDataArgs.product_id = 22222222;
                this.scCommunicateIF.setSGetBuyGutsArgs(sGetBuyDataArgs);

            }
                break;
            // Both mail cases fill SSendMailDataArgs with a user id and mail id; SEND_MAIL stores
            // it through the open-mail setter and DELETE_MAIL through the delete setter.
            case CommunicateDefine.ACTION_KIND.SEND_MAIL:
            {
                //  openメイル、delete実装に合わせるため流用
                SSendMailDataArgs sSendMailData
                    = new SSendMailDataArgs();
                sSendMailData.user_id = "764494345";
                sSendMailData.mail_id = 30;
                this.scCommunicateIF.setSMailOpenDataArgs(sSendMailData);
            }
                break;
            case CommunicateDefine.ACTION_KIND.DELETE_MAIL:
            {
                //  openメイル、delete実装に合わせるため流用
                SSendMailDataArgs sSendMailData
                    = new SSendMailDataArgs();
                sSendMailData.user_id = "764494345";
                sSendMailData.mail_id = 30;
                this.scCommunicateIF.setSMailDeleteDataArgs(sSendMailData);
            }
            break;
            // Sending guts names a user_id and a sender_user_id, two different users here.
            case CommunicateDefine.ACTION_KIND.SEND_MAIL_GUTS:
            {
                //  dbシークエンスにusersテーブルがあったため、プロパティが被っている
                SSendGutsDataArgs sSendGutsData 
                    = new SSendGutsDataArgs();
                sSendGutsData.user_id = "764494345";
                sSendGutsData.sender_user_id = "104155737";
                this.scCommunicateIF.setSSendGutsDataArgs(sSendGutsData);
            }
                break;
            // Starting a game passes the selected_mode and the consumed_cp amount.
            case CommunicateDefine.ACTION_KIND.GAME_START:
            {
                SGetStartGameDataArgs sStartGameData
                    = new SGetStartGameDataArgs();
                sStartGameData.user_id = "764494345";
                sStartGameData.selected_mode = 0;
                sStartGameData.consumed_cp = 1000;

                this.scCommunicateIF.setSGetStartGameDataArgs(sStartGameData);
            }
                break;
            // Extending game time sends only a user id.
            case CommunicateDefine.ACTION_KIND.GAME_EXTENSION:
            {
                SGetAddGameTimeDataArgs sAddGameTimeData
                    = new SGetAddGameTimeDataArgs();
                sAddGameTimeData.user_id = "764494345";
                this.scCommunicateIF.setSGetAddGameTimeDataArgs(sAddGameTimeData);
            }
                break;
            // Ending a game reports character id, level and exp, skill level and exp, get_cp and
            // get_score, an item_possession_id, fish_del_info in the same comma-separated pair
            // format as evolution_material_info, and rare_delete_flag.
            case CommunicateDefine.ACTION_KIND.GAME_END:
            {
                SGetEndGameDataArgs sEndGameData
                    = new SGetEndGameDataArgs();
                sEndGameData.user_id = "764494345";
                sEndGameData.chara_id = 1;
                sEndGameData.chara_level = 3;
                sEndGameData.chara_exp = 5000;
                sEndGameData.skill_level = 2;
                sEndGameData.skill_exp = 500;
                sEndGameData.get_cp = 2000;
                sEndGameData.get_score = 30000;
                sEndGameData.item_possession_id = 1;
                sEndGameData.fish_del_info = "3-4,5-2";
                sEndGameData.rare_delete_flag = 0;

                this.scCommunicateIF.setSGetEndGameDataArgs(sEndGameData);
            }
                break;
        }
    }
}
