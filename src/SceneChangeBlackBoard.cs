/*
 * Shared scene-change state; MenuButton reads cantPushMenu and prepareMail at Start to decide
 * whether its button is enabled.
 */
using UnityEngine;

/// <summary>
/// シーン遷移に関する共通データを有する共有メモリを実現するブラックボードメモリーです
/// SceneChangeBlackBoard
/// </summary>
public class SceneChangeBlackBoard : MonoBehaviour
{
	//ナレッジ宣言(State型)
	public SceneDefine.SCENE_NAME nowSceneName;//現在のシーン名
	public SceneDefine.SCENE_NAME nextSceneName;//次ロードするシーン名
	public bool isChanging;
	public bool prepareEquipment;
	public bool prepareMail;
	public bool cantPushMenu;
}
