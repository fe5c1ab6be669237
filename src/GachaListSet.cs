/*
 * Binds one row of the gacha list to a GachaList record and forwards a tap on it. SetStatus writes
 * each label's text into the child with the matching name, toggles the two icon children and keeps
 * the event record. TapGachaButton later hands that record to the main camera by message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaListSet : MonoBehaviour
{
    MstGachaEvent mstGachaEvent;

    /// <summary>
    /// ステータスをセットする
    /// </summary>
    /// <param name="gachaData">ガチャ情報</param>
    public void SetStatus(GachaList gachaData)
    {
        // ステータスの数だけループ
        for (int count = 0; count < gachaData.labelList.Count; count++)
        {
            // まず、パスを探す
            Transform trLitem = this.transform.Find(gachaData.labelList[count].labelName);
            // A label whose name matches no child is skipped without logging.
            if (null != trLitem)
            {
                // テキストを入れ込む
                trLitem.GetComponent<Text>().text = gachaData.labelList[count].labelText;
            }
        }
        

        if ( gachaData.dispCpIcon1Flg == true )
        {
            this.transform.Find("CPImage1").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("CPImage1").gameObject.SetActive(false);
        }

        if ( gachaData.dispCpIcon2Flg == true )
        {
            this.transform.Find("CPImage2").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("CPImage2").gameObject.SetActive(false);
        }

        mstGachaEvent = gachaData.mstGachaEvent;
    }

    /// <summary>
    /// ガチャボタンをタップしたとき
    /// </summary>
    public void TapGachaButton()
    {
        // The record is null until SetStatus runs, or when SetStatus was given a null event; a tap
        // then only logs.
        if (mstGachaEvent == null)
        {
            Debug.LogError("何か起きています!");
            return;
        }

        // ↑のメソッドをボタンからではなく、
        // メインカメラから呼ぶ。何故そうしているかはGachaSceneにて
        GameObject subCamera = Camera.main.gameObject;
        // SendMessage calls TapDrawGachaButton on every component of the main camera's object that
        // defines it, passing the stored event.
        subCamera.SendMessage("TapDrawGachaButton",mstGachaEvent);

    }
}
