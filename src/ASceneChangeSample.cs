/*
 * Button handlers for scene A that call the base class ChangeScene with AScene as the first
 * argument and BScene or CScene as the second; Start only runs the base setup.
 */
using UnityEngine;
public class ASceneChangeSample : BaseScene
{
    protected override void Start ()
    {
        base.Start();
    }

    /// <summary>
    /// シーンチェンジボタンを押した時の処理
    /// </summary>
    public void TapSceneChangeButtonToB()
    {
        base.ChangeScene(SceneDefine.SCENE_NAME.AScene,
                         SceneDefine.SCENE_NAME.BScene);
    }

    /// <summary>
    /// シーンチェンジボタンを押した時の処理
    /// </summary>
    public void TapSceneChangeButtonToC()
    {
        base.ChangeScene(SceneDefine.SCENE_NAME.AScene,
                         SceneDefine.SCENE_NAME.CScene);
    }
	
}
