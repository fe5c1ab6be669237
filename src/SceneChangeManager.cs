/*
 * Runs one scene change as a coroutine that hands control to each scene's "Main Camera" and waits
 * on the shared state from scSceneChangeState. It sets WHILE_END, sends EndScene with the effect
 * from JudgeEffect and waits for FINISH_END; then it loads the scene whose name equals the enum
 * member's name, sets WHILE_START, sends StartScene and waits for FINISH_START before setting NONE
 * and clearing isChanging.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneChangeManager : BaseScene
{
    /// <summary>
    /// 演出Enum
    /// </summary>
    private SceneDefine.SCENE_CHANGE_EFFECT sceneChangeEffect;

	protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// シーン遷移開始
    /// </summary>
    /// <param name="nowSceneName">
    /// 現在のシーン名
    /// </param>
    /// <param name="nextSceneName">
    /// 遷移先のシーン名
    /// </param>
    public void StartChangeScene(SceneDefine.SCENE_NAME nowSceneName, SceneDefine.SCENE_NAME nextSceneName)
    {
        StartCoroutine(DoChangeScene(nowSceneName, nextSceneName));
    }

    /// <summary>
    /// シーン遷移処理
    /// </summary>
    public IEnumerator DoChangeScene(SceneDefine.SCENE_NAME nowSceneName, SceneDefine.SCENE_NAME nextSceneName)
    {
        // Any state other than NONE means another change is under way, so this request is dropped;
        // isChanging is set only after this check.
        if(scSceneChangeState.getState() != SceneDefine.SCENE_CHANGE_STATE.NONE)
        {
            Debug.Log("現在シーン変更中だと判断したため,シーン遷移処理を中断しました.");
            yield break;
        }

        //--- シーン遷移状態にする.
        scSceneChangeBlackBoard.isChanging = true;

        //--- シーン変更演出Enum判定処理
        sceneChangeEffect = scSceneChangeEffect.JudgeEffect(nowSceneName,nextSceneName);

        //--- シーン終了演出中の状態にする
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.WHILE_END );

        //--- 現在のシーンのカメラを探し,シーン遷移を依頼する
        var gmNowSceneMainCamera = GameObject.Find( "Main Camera" );

        if ( null != gmNowSceneMainCamera )
        {
            // Whatever receives EndScene on the camera must play the exit effect and set
            // FINISH_END, since the loop below waits for it with no timeout.
            gmNowSceneMainCamera.SendMessage( "EndScene" , sceneChangeEffect );
        }
        else
        {
            // With no camera nothing would report FINISH_END, so it is set here, and the effect is
            // cleared so the new scene is also told NONE.
            sceneChangeEffect = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );
        }

        //--- 遷移演出を終了するまで待つ
        while ( scSceneChangeState.getState() != SceneDefine.SCENE_CHANGE_STATE.FINISH_END )
        {
            yield return null;
        }

        //--- シーン遷移時、前のシーンに戻る際の変数代入
        if(nowSceneName != nextSceneName)
        {
            // Reloading the same scene leaves the recorded pair from the previous change
            // untouched.
            scSceneChangeBlackBoard.nowSceneName = nowSceneName;
            scSceneChangeBlackBoard.nextSceneName = nextSceneName;
        }

        //--- 指定した移動先シーン名に切り替える
        SceneManager.LoadScene(nextSceneName.ToString());

        //--- 1フレーム待つ(LoadSceneはすぐには次のシーンにならず,その後のフレームで切り替わる)
        yield return null;

        //--- シーン遷移演出の客体が変わるので,状態を戻しておく.
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.WHILE_START );

        //--- 新たなシーンのカメラを探し,シーン遷移演出を依頼する(シーンが遷移したので,先ほどの残りカス的なものは無いはず)
        var gmNextSceneMainCamera = GameObject.Find( "Main Camera" );

        if ( null != gmNextSceneMainCamera )
        {
            // The new scene receives the same effect chosen before the load, so its entry side can
            // pair with the exit side.
            gmNextSceneMainCamera.SendMessage( "StartScene" , sceneChangeEffect );
        }
        else
        {
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );
        }

        //--- 遷移演出が終わるまで待つ
        while ( scSceneChangeState.getState() != SceneDefine.SCENE_CHANGE_STATE.FINISH_START )
        {
            yield return null;
        }

        //--- シーン遷移の完了
        scSceneChangeBlackBoard.isChanging = false;

        //--- 状態を待機中にしておく
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.NONE );

        // Also clears cantTapButton on the shared network board once both halves are done.
        scNetworkBlackBoard.cantTapButton = false;
    }
}
