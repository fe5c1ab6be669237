using UnityEngine;

/// <summary>
/// シーン遷移処理の進捗状態を保持する
/// </summary>
public class SceneChangeState : MonoBehaviour
{
    //------ 宣言 ------
    private SceneDefine.SCENE_CHANGE_STATE state;    // シーン遷移の進捗状態
    //------ 宣言 ------


    //------ 関数 ------
    /// <summary>
    /// シーン遷移の進捗状態を取得する
    /// </summary>
    /// <returns>シーン遷移の進捗状態</returns>
    public SceneDefine.SCENE_CHANGE_STATE getState()
    {
        return state;
    }

    /// <summary>
    /// シーン遷移の進捗状態を変更する
    /// </summary>
    /// <param name="state">変更したいシーン遷移の進捗状態</param>
    public void setState(SceneDefine.SCENE_CHANGE_STATE state)
    {
        this.state = state;
    }
    //------ 関数 ------
}
