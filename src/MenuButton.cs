/*
 * Menu button that, at Start, disables and greys itself out when the scene-change blackboard
 * forbids the menu or mail is being prepared. On tap it instantiates the under-menu canvas prefab
 * loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シーン遷移ないときはメニューボタンを表示しない
/// </summary>
public class MenuButton : BaseButton
{
	private Transform tfUnderButtons;
	private Transform tfPreUnderButtons;
	private string underButtonsPath							= "Common/Button/UnderMenuCanvas";
	private GameObject gmBlackBoard;
	private SceneChangeBlackBoard scSceneChangeBlackBoard;
	private Button button;
	private Vector3 initPosition;

	protected override void Start()
	{
		try{
			base.Start();
			// Resources.Load returns null when no asset exists at the path, which makes taps do
			// nothing and play no sound.
			tfPreUnderButtons = (RectTransform)Resources.Load(underButtonsPath, typeof(RectTransform));
			
			gmBlackBoard = GameObject.Find("BlackBoard");
			if(null == gmBlackBoard) {
				Debug.LogError("ブラックボードのオブジェクトが見つかりません");
			}
			// The lookups above only log on null, so execution continues; a null object here
			// throws and jumps to the catch.
			scSceneChangeBlackBoard = gmBlackBoard.GetComponent<SceneChangeBlackBoard>();
			if(null == scSceneChangeBlackBoard) {
				Debug.LogError("SceneChangeBlackBoardが見つかりません");
			}
			button = this.gameObject.GetComponent<Button>();
			if(null == button) {
				Debug.LogError("ボタンコンポーネントが付いていません");
			}
			
			if(scSceneChangeBlackBoard.cantPushMenu || scSceneChangeBlackBoard.prepareMail) 
			{
				button.enabled = false;
				ColorBlock cb = this.button.colors;
				// Half grey marks the disabled state; the else branch sets white.
				cb.normalColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				this.button.colors = cb;
			} 
			else 
			{
				button.enabled = true;
				ColorBlock cb = this.button.colors;
				cb.normalColor = new Color(1f, 1f, 1f, 1.0f);
				this.button.colors = cb;
			}
		}catch{
			Debug.LogError("メニューボタンでエラー発生");
		}
	}
	public void TapMenuButton()
	{
		if (null != scNetworkBlackBoard && scNetworkBlackBoard.cantTapButton) {
			Debug.LogWarning("ボタン押下不可");
			return;
		}
		if(null != tfPreUnderButtons)
		{
			tfUnderButtons = Instantiate(tfPreUnderButtons) as RectTransform;

			PlaySE (AudioDefine.SE_KIND.BUTTON_OK);
		}
	}


}
