/*
 * Darkens the screen with a black Image during a scene change and shows a cycling "Now Loading"
 * text while it is dark. StartBlackout raises the Image's alpha from 0 to 1 over 0.2 seconds, then
 * starts LoadAnimation and keeps its handle in loadingCoroutine. ClearBlackout later stops that
 * coroutine, empties the text and lowers the alpha back to 0, so it relies on StartBlackout having
 * run first on the same instance. Start caches the Text that LoadAnimation writes into.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlackoutCurtain : MonoBehaviour {
    // メッセージ
    private readonly static string[] message = {
        "Now Loading   ",
        "Now Loading.  ",
        "Now Loading.. ",
        "Now Loading..."
    };

    // ロードメッセージ(LoadMessage)
    private Text txMessage;

    // 現在のメッセージ番号
    private int nowMessage;

    //ロードアニメーションのコルーチン
    private Coroutine loadingCoroutine;

    // Use this for initialization
    void Start () {
        
        
        // The path is relative to this object, so the prefab needs a Panel child with a Message
        // child that holds a Text.
        var tfMesssage = transform.Find("Panel/Message");
        if ( null == tfMesssage )
        {
            //アタッチされているオブジェクトに誤りがある可能性がある
            Debug.LogError( "オブジェクトの取得に失敗" );
        }
        txMessage = tfMesssage.GetComponent<Text>();
        if ( null == txMessage )
        {
            Debug.LogError( "Textコンポーネントが見つかりません" );
        }
        // Stays blank until LoadAnimation writes its first frame.
        txMessage.text = string.Empty;
    }

    public IEnumerator StartBlackout()
    {
        float time = 0.0f;
        float alpha = 0.0f;

        float limitTime = 0.2f;

        Transform tfImage = transform.Find( "Image" );
        
        if(null == tfImage)
        {
            Debug.LogError("Imageが見つかりません!暗幕処理を終了します!");
            yield break;
        }
        
        Image scImage = tfImage.GetComponent<Image>();
        
        if (null == scImage)
        {
            Debug.LogError("ImageオブジェクトにImageがアタッチされていません!暗幕処理を終了します!");
            yield break;
        }
        
        scImage.color = new Color( 0.0f , 0.0f , 0.0f , 0.0f );

        // Time.deltaTime is summed each frame; at 60 fps (about 0.0167 s a frame) the fade takes
        // about 12 frames, with alpha near 0.5 at the sixth.
        while ( time < limitTime )
        {
            time += Time.deltaTime;

            alpha = Mathf.Lerp( 0.0f , 1.0f , time / limitTime );

            scImage.color = new Color( 0.0f , 0.0f , 0.0f , alpha );

            yield return null;
        }

        scImage.color = new Color( 0.0f , 0.0f , 0.0f , 1.0f );

        // The handle is kept so ClearBlackout can stop this loop, which never ends on its own.
        loadingCoroutine = StartCoroutine( LoadAnimation() );

        // Holds the fully dark screen 0.1 seconds more before the caller resumes.
        yield return new WaitForSeconds( 0.1f );

        yield break;
    }

    private IEnumerator LoadAnimation( )
    {
        nowMessage = 0;

        while ( true )
        {
            try
            {
                txMessage.text = message[ nowMessage ];                

                nowMessage ++;

                // Wraps after the last entry, so the four strings repeat every 0.6 seconds at 0.15
                // seconds each.
                if ( nowMessage > message.Length-1 )
                {
                    nowMessage = 0;
                }
            }
            catch
            {
                Debug.LogError( "アニメ中にエラー発生.メッセージ番号" + nowMessage );
            }

            yield return new WaitForSeconds( 0.15f );
        }
    }

    public IEnumerator ClearBlackout()
    {
        float time = 0.0f;
        float alpha = 0.0f;

        float limitTime = 0.2f;

        Transform tfImage = transform.Find( "Image" );

        if ( null == tfImage )
        {
            Debug.LogError( "Imageが見つかりません!暗幕処理を終了します!" );
            yield break;
        }

        Image scImage = tfImage.GetComponent<Image>();

        if ( null == scImage )
        {
            Debug.LogError( "ImageオブジェクトにImageがアタッチされていません!暗幕処理を終了します!" );
            yield break;
        }

        scImage.color = new Color( 0.0f , 0.0f , 0.0f , 1.0f );

        yield return new WaitForSeconds( 0.1f );

        // Stopped before the text is emptied; otherwise the next tick would write a message again.
        StopCoroutine( loadingCoroutine );

        txMessage.text = string.Empty;

        yield return null;

        while ( time < limitTime )
        {
            time += Time.deltaTime;

            alpha = Mathf.Lerp( 1.0f , 0.0f , time / limitTime );

            scImage.color = new Color( 0.0f , 0.0f , 0.0f , alpha );


            yield return null;
        }

        scImage.color = new Color( 0.0f , 0.0f , 0.0f , 0.0f );

        yield break;
    }
}
