/*
 * Shows one user's profile in a popup. On Start it reads the popup's arguments from the
 * SpecialPopup on the same GameObject, then resolves shared scene components and its own child
 * widgets, then fills those widgets from the MstUser at argument index 0. The fill uses the master
 * tables and the shared friend list. The lookups must run before the fill, because the fill reads
 * only the cached fields. The close handler hands a result back through SpecialPopup. The friend
 * button forwards the same user to a method on the main camera's GameObject and then closes the
 * popup the same way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class FriendDetailPopup : MonoBehaviour {
    //ポップアップデータ格納リスト
    private List<object> popupArgs = new List<object> ();
    //特殊ポップアップクラスを格納する
    private SpecialPopup scSpecialPopup;
    //spriteが入ったスクリプト
    private SpriteBlackBoard scSpriteBlackBoard;
    //サーバー通信時に受け取ったデータを格納する要のスクリプト
    private ServerDataShareData scServerDatashareData;
    //マスターデータ一つの塊
    private MasterTable scMasterTable;
    //キャラクターマスタの情報(主に称号用)
    private MstCharacterTable mstCharacterTbl;
    //プレイヤーの名前
    private Text txtName;
    //プレイヤーのベストスコア
    private Text txtBestScore;
    //プレイヤーのLv
    private Text txtLv;
    //プレイヤーのエリア
    private Text txtArea;
    //プレイヤーの装備
    private Text txtEquip;
    //プレイヤーの称号
    private Text txtShogo;
    //紹介メッセージ
    private Text txtIntroduce;
    //キャラクターの画像
    private Image imgCharaIcon;
    //フレンド削除ボタン
    private Button btnDeleteFriend;
    //プレイヤーネーム格納用Textのパス
    private const string FRIEND_NAME_PATH = "Board/StatusText/NameText";
    //ベストスコア格納用Textのパス
    private const string FRIEND_SCORE_PATH = "Board/StatusText/ScoreText";
    //プレイヤーLv格納用Textのパス
    private const string FRIEND_LV_PATH = "Board/StatusText/LvText";
    //エリア格納用Textのパス
    private const string FRIEND_AREA_PATH = "Board/StatusText/AreaText";
    //装備格納用Textのパス
    private const string FRIEND_EQUIP_PATH = "Board/StatusText/EquipText";
    //称号格納用Textのパス
    private const string FRIEND_SHOGO_PATH = "Board/StatusText/ShogoText";
    //紹介メッセージ格納用Textのパス
    private const string FRIEND_INTRODUCE_PATH = "Board/StatusText/IntroduceText";
    //キャラアイコン格納用Imageのパス
    private const string FRIEND_CHARA_ICON_PATH = "Board/CharaIcon";
    //フレンド削除ボタンのパス
    private const string FRIEND_DELETE_BUTTON_PATH = "Board/DeleteFriendButton";
    /// <summary>
    /// Runs once before the first frame, so SpecialPopup must already hold the arguments; they are
    /// read here once and never refreshed. SetString is called whatever GetObjects returns. A
    /// lookup that stopped early leaves later fields null, and the fill then stops at the first one
    /// inside its own catch.
    /// </summary>
    void Start () {
        //格納されている初期化スクリプトを拾ってくる
        scSpecialPopup = gameObject.GetComponent<SpecialPopup> ();
        //格納されているデータを使ってポップアップを動かしていく
        popupArgs = scSpecialPopup.GetPopupStatus ();
        //取得できたオブジェクトからコンポネントを取得してくる
        GetObjects ();
        //文章をセットする
        SetString ();
    }
    /// <summary>
    /// Resolves dependencies in a fixed order and returns false at the first one missing, after
    /// logging. Fields resolved before that point stay set and those after stay null. Scene
    /// components are found by absolute names under an object called Common. Child widgets are
    /// found by paths relative to this popup's transform. The method returns true only when every
    /// lookup succeeded.
    /// </summary>
    private bool GetObjects () {
        try {
            //BlackBoardを格納する必要のあるオブジェクトを拾ってくる
            GameObject blackBoard = GameObject.Find ("Common/BlackBoard");
            //エラー回避処理
            if (null == blackBoard) {
                Debug.LogError ("BlackBoardオブジェクトが見つかりません!");
                return false;
            }
            //スクリプトの取得
            scSpriteBlackBoard = blackBoard.GetComponent<SpriteBlackBoard> ();
            //エラー回避処理
            if (null == scSpriteBlackBoard) {
                Debug.LogError ("SpriteBlackBoardがアタッチされていません!");
                return false;
            }
            //ServerDataShareDataを格納する必要のあるオブジェクトを拾ってくる
            GameObject serverDataShareData = GameObject.Find ("Common/BlackBoard");
            //エラー回避処理
            if (null == serverDataShareData) {
                Debug.LogError ("BlackBoardオブジェクトが見つかりません!");
                return false;
            }
            //スクリプトの取得
            scServerDatashareData = blackBoard.GetComponent<ServerDataShareData> ();
            //エラー回避処理
            if (null == scServerDatashareData) {
                Debug.LogError ("ServerDatashareDataがアタッチされていません!");
                return false;
            }
            //MasterTableを格納する必要のあるオブジェクトを拾ってくる
            GameObject bgMasterTable = GameObject.Find ("Common/Master");
            //エラー回避処理
            if (null == bgMasterTable) {
                Debug.LogError ("BlackBoardオブジェクトが見つかりません!");
                return false;
            }
            //スクリプトの取得
            scMasterTable = bgMasterTable.GetComponent<MasterTable> ();
            //エラー回避処理
            if (null == scMasterTable) {
                Debug.LogError ("SpriteBlackBoardがアタッチされていません!");
                return false;
            }
            // The character table is cached because SetString maps the user's character id to a
            // stage through it; scMasterTable is kept for the later item table lookup.
            mstCharacterTbl = scMasterTable.getMstCharacterTable ();
            //プレイヤー名用パスからオブジェクトを取得する
            Transform imgFriend_Name = transform.Find (FRIEND_NAME_PATH);
            //エラー回避処理
            if (null == imgFriend_Name) {
                Debug.LogError ("Nameが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtName = imgFriend_Name.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtName) {
                Debug.LogError ("CommunicateIFがアタッチされていません!");
                return false;
            }
            
            //スコア用パスからオブジェクトを取得する
            Transform imgFriend_Score = transform.Find (FRIEND_SCORE_PATH);
            //エラー回避処理
            if (null == imgFriend_Score) {
                Debug.LogError ("Lvが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtBestScore = imgFriend_Score.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtBestScore) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            
            //Lv用パスからオブジェクトを取得する
            Transform imgFriend_LV = transform.Find (FRIEND_LV_PATH);
            //エラー回避処理
            if (null == imgFriend_LV) {
                Debug.LogError ("Lvが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtLv = imgFriend_LV.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtLv) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            //エリア用パスからオブジェクトを取得する
            Transform imgFriend_Area = transform.Find (FRIEND_AREA_PATH);
            //エラー回避処理
            if (null == imgFriend_Area) {
                Debug.LogError ("Areaが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtArea = imgFriend_Area.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtArea) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            //装備用パスからオブジェクトを取得する
            Transform imgFriend_Equip = transform.Find (FRIEND_EQUIP_PATH);
            //エラー回避処理
            if (null == imgFriend_Equip) {
                Debug.LogError ("Equipが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtEquip = imgFriend_Equip.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtEquip) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            //称号用パスからオブジェクトを取得する
            Transform imgFriend_Shogo = transform.Find (FRIEND_SHOGO_PATH);
            //エラー回避処理
            if (null == imgFriend_Shogo) {
                Debug.LogError ("Shogoが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtShogo = imgFriend_Shogo.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtShogo) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            //紹介メッセージ用パスからオブジェクトを取得する
            Transform imgFriend_Introduce = transform.Find (FRIEND_INTRODUCE_PATH);
            //エラー回避処理
            if (null == imgFriend_Introduce) {
                Debug.LogError ("Introduceが見つかりません!");
                return false;
            }
            //テキストをアタッチする
            txtIntroduce = imgFriend_Introduce.gameObject.GetComponent<Text> ();
            //エラー回避処理
            if (null == txtIntroduce) {
                Debug.LogError ("Textがアタッチされていません!");
                return false;
            }
            //キャラアイコン用パスからオブジェクトを取得する
            Transform imgFriend_CharaIcon = transform.Find (FRIEND_CHARA_ICON_PATH);
            //エラー回避処理
            if (null == imgFriend_CharaIcon) {
                Debug.LogError ("Introduceが見つかりません!");
                return false;
            }
            //画像を取得する
            imgCharaIcon = imgFriend_CharaIcon.gameObject.GetComponent<Image> ();
            //エラー回避処理
            if (null == imgCharaIcon) {
                Debug.LogError ("Imageがアタッチされていません!");
                return false;
            }
            //削除ボタン用パスからオブジェクトを取得する
            Transform btnFriend_Delete = transform.Find (FRIEND_DELETE_BUTTON_PATH);
            //エラー回避処理
            if (null == btnFriend_Delete) {
                Debug.LogError ("Introduceが見つかりません!");
                return false;
            }
            //ボタンを取得する
            btnDeleteFriend = btnFriend_Delete.gameObject.GetComponent<Button> ();
            //エラー回避処理
            if (null == btnDeleteFriend) {
                Debug.LogError ("Imageがアタッチされていません!");
                return false;
            }
            return true;
        } catch {
            // Any exception thrown while resolving lands here and is reported the same way as a
            // missing object, as false.
            Debug.LogError ("GetObjectsでエラー発生!");
            return false;
        }
    }
    /// <summary>
    /// 格納された顔画像・名前を代入
    /// </summary>
    private void SetString () {
        // The whole fill shares one empty catch, so the first exception silently skips every
        // assignment after it, and those widgets keep their prefab content. Example: a user_area
        // outside AREA_NAME throws at the area line and leaves title, introduction, icon and
        // delete button unset.
        try {
            //データの取得
            MstUser userData= (MstUser)popupArgs [0];
            //フレンド名の表示
            txtName.text = userData.user_name;
           
            //フレンドのスコアの表示(3桁区切り)
            txtBestScore.text = userData.user_high_score.WithComma();
            //フレンドのレベルの表示
            txtLv.text = userData.user_level.ToString ();
            //フレンドの装備IDを格納する
            int rodId=userData.user_equip_id;
            Debug.Log("装備ID : " + rodId);
            // A record must have item_kind_id 0 as well as the matching id. An item_id that exists
            // only under another kind therefore falls to the "---" branch. Find returns the first
            // matching record, or null when none matches.
            MstItem equipData = scMasterTable.getMstItemTable().recs.Find(key => key.item_kind_id == 0 && key.item_id == rodId);
            //IDが一致する装備がなかったらフレンドの装備の表示に[---]を入れる
            if (equipData == null) {
            	txtEquip.text = "---";
            } else {
            	txtEquip.text = equipData.item_name;
            }
            //フレンドのエリアの表示
            txtArea.text = ConstDBValue.AREA_NAME [userData.user_area];
            //キャラ種IDの取得
            int charaStage = mstCharacterTbl.recs.Find(key => key.chara_id == userData.user_chara_id).chara_stage;
            //フレンドの称号の表示
            txtShogo.text =  ConstDBValue.CHARACTER_TITLE [charaStage];
            //フレンドの紹介メッセージの表示
            txtIntroduce.text = userData.user_introduce;
            //フレンドのキャラアイコンを表示
            if(userData.user_chara_gender==0){
                // Gender 0 picks the boy array and any other value the girl array. In both,
                // user_chara_id itself is the index, so each array needs an entry at every
                // character id in use; otherwise the throw ends the fill via the catch.
                imgCharaIcon.sprite = scSpriteBlackBoard.character_sprites_boy[userData.user_chara_id];
            }else{
                imgCharaIcon.sprite = scSpriteBlackBoard.character_sprites_girl[userData.user_chara_id];

            }
            //フレンドの削除ボタンの状態を切り替える
            MstUser mstUser = scServerDatashareData.friendList.Find (key => key.user_id == userData.user_id);
            //見つかったら有効化
            if (mstUser!=null) {
                // Matching is by user_id rather than object identity, so a separately loaded
                // MstUser for someone in friendList still enables removal; the same popup shows
                // non-friends with the button disabled.
                btnDeleteFriend.interactable = true;
            } else {//見つからなかったら無効化
                btnDeleteFriend.interactable = false;
            }
        } catch {
        }
    }
    
    /// <summary>
    /// 閉じるボタンで押すメソッド。ボタンに直接アタッチしてください
    /// </summary>
    public void TapCloseButton () {
        try {
			// The result is a one-element list holding -1. What -1 selects is up to whatever reads
			// the list from SpecialPopup after the close flag is set.
			List<object> recieveArgs = new List<object> ();
            recieveArgs.Add(-1);
			scSpecialPopup.SetCloseFlg (true, recieveArgs);
        } catch {
            Debug.LogError ("BuyGoldButtonでエラーが発生しました!");
        }
        
    }

    /// <summary>
    /// 削除・申請ボタンで押すメソッド。ボタンに直接アタッチし、シーンのメソッド名(TapDeleteFriend, TapRequestFriend)を渡してください
    /// </summary>
    public void TapFriendButton (string sceneMethod) {
        // The scene's method gets this popup's user, then the popup closes.
        Camera.main.SendMessage (sceneMethod, popupArgs [0]);
        // Closing goes through the close-button path, so after a friend action the popup reports
        // the same -1 result as a plain close.
        TapCloseButton ();
    }
}
