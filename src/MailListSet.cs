/*
 * Fills one mail row from MailList data and keeps its MstMail, so TapCheckButton can send it to
 * the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailListSet : MonoBehaviour {
    MstMail mstMail = new MstMail();

    public void SetStatus(MailList mailListData) {
        for (int i = 0; i < mailListData.labelList.Count; i++) {
            Transform chTrans = transform.Find(mailListData.labelList[i].labelName);
            if (null != chTrans) {
                chTrans.GetComponent<Text>().text = mailListData.labelList[i].labelText;
                Debug.Log(i + "番目は" + mailListData.labelList[i].labelText);
            }
        }

        // PlusBonusText shows only for mail_kind 2 created less than an hour ago. Created at 9:00
        // with now at 9:40, it shows; at 10:00 or later, it is hidden.
        if (mailListData.mstMail.mail_kind == 2) {
            System.DateTime compareTime = mailListData.mstMail.create_datetime.AddHours(1);
            if (System.DateTime.Now < compareTime) {
                transform.Find("PlusBonusText").gameObject.SetActive(true);
            }
            else {
                transform.Find("PlusBonusText").gameObject.SetActive(false);
            }
        }
        else {
            transform.Find("PlusBonusText").gameObject.SetActive(false);
        }
        mstMail = mailListData.mstMail;
    }

    public void TapCheckButton() {
        try {
            Camera.main.SendMessage("TapMailCheckButton", mstMail);
        }
        catch {
            Debug.LogError("TapCheckButtonでエラーが発生!");
        }
    }
}
