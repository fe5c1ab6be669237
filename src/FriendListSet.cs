/*
 * Fills one friend row from a FriendList. It copies each label's text into the child of the same
 * name, keeps the row's MstUser, picks the icon sprite, and decides whether GutsButton may be
 * pressed. The Tap methods forward that stored MstUser to the main camera via SendMessage, so they
 * rely on SetStatus having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System;

public class FriendListSet : MonoBehaviour
{
    public MstUser mstUser;

    public void SetStatus(FriendList friendData) {
        for (int i = 0; i < friendData.labelList.Count; i++) {
            Transform chTrans = transform.Find(friendData.labelList[i].labelName);
            if (null != chTrans)
            { chTrans.GetComponent<Text>().text = friendData.labelList[i].labelText; }
        }
        mstUser = new MstUser();
        mstUser = friendData.mst_user;
        SetIcon();
        SetGutsButton();
    }

    private void SetIcon() {
        try {
            Button icon = transform.Find("CharaIcon").gameObject.GetComponent<Button>();
            SpriteBlackBoard blackboard = GameObject.Find("Common/BlackBoard").GetComponent<SpriteBlackBoard>();
            Sprite sprite;
            // Gender 0 takes the boy sprite array and any other value takes the girl array, with
            // user_chara_id as the index. An out-of-range id throws into the catch, which logs the
            // error and leaves the icon unchanged.
            switch (mstUser.user_chara_gender) {
                case 0:
                    sprite = blackboard.character_sprites_boy[mstUser.user_chara_id];
                    break;
                default:
                    sprite = blackboard.character_sprites_girl[mstUser.user_chara_id];
                    break;
            }
            icon.image.sprite = sprite;
        }
        catch {
            Debug.LogError("SetIconでエラー発生!");
        }
    }

    private void SetGutsButton() {
        try {
            Transform gutsButton = transform.Find("GutsButton");
            if (null == gutsButton) { return; }
            // The saved value is a yyyy-MM-dd HH:mm:ss timestamp keyed by user id. A missing,
            // empty or unparseable value leaves the button as it is.
            string str = PlayerPrefs.GetString("Community_PresentGuts_" + mstUser.user_id);
            if (string.IsNullOrEmpty(str)) { return; }
            DateTime tempDateTime = new DateTime();
            if (DateTime.TryParseExact(
                str, 
                "yyyy-MM-dd HH:mm:ss", 
                CultureInfo.InvariantCulture, 
                DateTimeStyles.None, 
                out tempDateTime)) {
                // The button is disabled only within one hour of the saved local time. Saved at
                // 10:00 with now at 10:30, it is disabled; with now at 11:05, the method returns
                // without change.
                DateTime compareDateTime = tempDateTime.AddHours(1d);
                if (DateTime.Now > compareDateTime) { return; }
                gutsButton.GetComponent<Button>().interactable = false;
                return;
            }
        }
        catch {
            Debug.LogError("SetGutsButtonにてエラー発生!");
        }
    }

    public void TapGutsButton() {
        try {
            Camera.main.SendMessage("TapGuts", mstUser);
        }
        catch {
        }
    }

    public void TapCharaIcon() {
        Camera.main.SendMessage("TapCharaIcon", mstUser);
    }

    public void TapApprovalButton() {
        try {
            Camera.main.SendMessage("TapApproval", mstUser);
        }
        catch {
        }
    }

    public void TapDeniedButton()
    {
        try
        {
            Camera.main.SendMessage("TapDenied", mstUser);
        }
        catch
        {
        }
    }
    public void TapCancelButton()
    {
        try
        {
            Camera.main.SendMessage("TapRequestCancel", mstUser);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Disables GutsButton when the given user equals the one this row holds. A missing button is
    /// caught silently.
    /// </summary>
    private void SendGuts(MstUser friendData) {
        try {
            if (mstUser == friendData) {
                transform.Find("GutsButton").GetComponent<Button>().interactable = false;
            }
        }
        catch {

        }
    }
}
