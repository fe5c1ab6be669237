/*
 * Runs a friend-search popup on top of SpecialPopup. Start resolves SpecialPopup and four Text
 * nodes, and closes the popup with no result if any is missing. EndEditText accepts only a
 * 9-character number and fills the display text. TapSearchBtn rejects empty input or the player's
 * own ID; otherwise it closes the popup with the typed text as the single result. SetCautionText
 * shows the warning that matches each rejection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SearchFriendPopup : MonoBehaviour {

    private const string MY_ID_PATH = "Board/Text_YourID2";
    private const string INPUT_TEXT_HIDE_PATH = "Board/Input_Search/Text_Hide";
    private const string INPUT_TEXT_DISP_PATH = "Board/Input_Search/Text_Disp";
    private const string CAUTION_MESSAGE_PATH = "Board/Text_Coution";
    private const string CAUTION_MESSAGE_MY_ID = "※自分のIDを検索することはできません";
    private const string CAUTION_MESSAGE_TEXT_LENGTH = "※9桁の数字を入力してください";
    private const string CAUTION_MESSAGE_OTHER = "※無効な文字列です";
    private Text txMyId;
    private Text txInputNo;
    private Text txDispNo;
    private Text txCaution;
    /// <summary>
    /// Holds the last value parsed by EndEditText, and is 0 after any rejected input.
    /// </summary>
    private long inputNo;
    private string dispNo;
    private SpecialPopup scSpecialPopup;
    private CAUTION_KIND cautionKind;
    private List<object> returnArgs;

    public enum CAUTION_KIND {
        NONE,
        MY_ID,
        ILLIGAL_LENGTH,
        OTHER,
    }

    private void Start() {
        if (!GetObjects()) {
            scSpecialPopup.SetCloseFlg(true, null);
            return;
        }
        SetCautionText(CAUTION_KIND.NONE);
    }

    /// <summary>
    /// Checks each lookup in turn and returns false at the first missing object or component. The
    /// player's own ID from PlayerPrefs is shown once its Text is found.
    /// </summary>
    private bool GetObjects() {
        scSpecialPopup = gameObject.GetComponent<SpecialPopup>();
        if (null == scSpecialPopup) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }

        GameObject goMyId = GameObject.Find(MY_ID_PATH);
        if (null == goMyId) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        txMyId = goMyId.GetComponent<Text>();
        if (null == txMyId) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        txMyId.text = PlayerPrefs.GetString("Setting_UserId");

        GameObject goInputNo = GameObject.Find(INPUT_TEXT_HIDE_PATH);
        if (null == goInputNo) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        txInputNo = goInputNo.GetComponent<Text>();
        if (null == txInputNo) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }

        GameObject goDispNo = GameObject.Find(INPUT_TEXT_DISP_PATH);
        if (null == goDispNo) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        txDispNo = goDispNo.GetComponent<Text>();
        if (null == txDispNo) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }

        GameObject goCaution = GameObject.Find(CAUTION_MESSAGE_PATH);
        if (null == goCaution) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        txCaution = goCaution.GetComponent<Text>();
        if (null == txCaution) {
            Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only empty input and the player's own ID are rejected here; the 9-digit rule is enforced in
    /// EndEditText, which clears bad input. On success, returnArgs[0] holds the raw input text, not
    /// inputNo.
    /// </summary>
    public void TapSearchBtn() {

        if (0 == txInputNo.text.Length) {
            Debug.LogWarning("入力がないため何もしません");
            SetCautionText(CAUTION_KIND.ILLIGAL_LENGTH);
            return;
        }
        if (txInputNo.text.Equals(PlayerPrefs.GetString("Setting_UserId"))) {
            Debug.LogWarning("自身のIDのため何もしません");
            SetCautionText(CAUTION_KIND.MY_ID);
            return;
        }
        SetCautionText(CAUTION_KIND.NONE);
        returnArgs = new List<object>();
        returnArgs.Add(txInputNo.text);
        scSpecialPopup.SetCloseFlg(true, returnArgs);
    }

    public void TapCloseBtn() {
        try {
            scSpecialPopup.SetCloseFlg(true, null);
        }
        catch {
            Debug.LogError("エラー発生!");
        }
    }

    /// <summary>
    /// Any kind other than NONE, MY_ID and ILLIGAL_LENGTH, including OTHER, shows the generic
    /// invalid message.
    /// </summary>
    public void SetCautionText(CAUTION_KIND caution) {
        switch (caution) {
            case CAUTION_KIND.NONE:
                txCaution.text = string.Empty;
                break;
            case CAUTION_KIND.MY_ID:
                txCaution.text = CAUTION_MESSAGE_MY_ID;
                break;
            case CAUTION_KIND.ILLIGAL_LENGTH:
                txCaution.text = CAUTION_MESSAGE_TEXT_LENGTH;
                break;
            default:
                txCaution.text = CAUTION_MESSAGE_OTHER;
                break;
        }
    }

    /// <summary>
    /// For example, 123456789 parses and has length 9, so it is shown via WithComma. 12345 parses
    /// but fails the length check, and 12a456789 fails parsing; both clear the input and display
    /// texts.
    /// </summary>
    public void EndEditText() {
        try {
            string str = txInputNo.text;
            if (!long.TryParse(str, out inputNo)) {
                txInputNo.text = string.Empty;
                txDispNo.text = string.Empty;
                inputNo = 0;
                SetCautionText(CAUTION_KIND.ILLIGAL_LENGTH);
                return;
            }

            if (9 != str.Length) {
                txInputNo.text = string.Empty;
                txDispNo.text = string.Empty;
                inputNo = 0;
                SetCautionText(CAUTION_KIND.ILLIGAL_LENGTH);
                return;
            }
            txDispNo.text = inputNo.WithComma();
            SetCautionText(CAUTION_KIND.NONE);
        }
        catch {
            txInputNo.text = string.Empty;
            txDispNo.text = string.Empty;
            inputNo = 0;
            SetCautionText(CAUTION_KIND.OTHER);
        }
    }
}
