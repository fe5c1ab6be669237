/*
 * Closes the popup it sits on when its OK button is pressed. Start finds the SpecialPopup on the
 * same GameObject, and TapOkBtn asks that component to close.
 */
using UnityEngine;

//* 初回表示ポップアップスクリプト
public class FirstScenePopup : MonoBehaviour
{
    /// <summary>
    /// Set once by GetObjects during Start, and TapOkBtn relies on it being filled by then.
    /// </summary>
    SpecialPopup scSpecialPopup;    //* 特殊用ポップアップスクリプトへの参照

    // Use this for initialization
    void Start ()
    {
        GetObjects();   
    }

    ///////////////////////////////////////////////////////////////////////////////
    // 処理概要   : オブジェクトの取得を行う
    // 引数       : なし
    // 戻り値     : 取得に成功したかどうか
    ///////////////////////////////////////////////////////////////////////////////
    private bool GetObjects()
    {
        try
        {
            // GetComponent searches only this GameObject, so SpecialPopup must sit on the same
            // object as this script, not on a parent or child.
            scSpecialPopup = gameObject.GetComponent<SpecialPopup>();

            if( scSpecialPopup == null )
            {
                Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
                return false;
            }
        }
        catch
        {
            Debug.LogError("エラー発生!");
            return false;
        }
        return true;
    }

    ///////////////////////////////////////////////////////////////////////////////
    // 処理概要   : OKボタンが押された際の処理
    // 引数       : なし
    // 戻り値     : なし
    ///////////////////////////////////////////////////////////////////////////////
    public void TapOkBtn()
    {
        try
        {
            // Passes true with a null second argument. Any exception, such as one from an unset
            // reference, is logged rather than passed on to the button event.
            scSpecialPopup.SetCloseFlg(true, null);
        }
        catch
        {
            Debug.LogError("エラー発生!");
        }

    }
}
