using UnityEngine;

/// <summary>
/// シーン定数クラス
/// </summary>
public class SceneDefine {

	/// <summary>
	/// Where BaseScene.MoveScreenObject puts a panel it shows: the centre of its parent.
	/// </summary>
	public static readonly Vector3 SCREEN_POSITION_IN = Vector3.zero;

	/// <summary>
	/// Where MoveScreenObject puts a panel it hides. Chosen: 1000 to the right, the off-screen
	/// spot SceneChangeEffect.GetInObjects slides the scene in from.
	/// </summary>
	public static readonly Vector3 SCREEN_POSITION_OUT = new Vector3(1000.0f, 0.0f, 0.0f);

	/// <summary>
	/// シーン名
	/// SceneChangeManager loads nextSceneName.ToString(), so each name is the scene's own name.
	/// </summary>
	public enum SCENE_NAME {
		/// <summary>
		/// The opening (logo and notices, OpeningScene), a scene of its own before Title.
		/// </summary>
		TITLE,
		Title,
		Entry,
		Home,
		Game,
		Gacha,
		PictureBook,
		Community,
		MyStatus,
		Ranking,
		ItemList,
		/// <summary>
		/// The download screen (DownloadScene), which InitGame opens when new data exists.
		/// </summary>
		MENU_HOME,
		AScene,
		BScene,
		CScene,
	}

	/// <summary>
	/// シーン遷移演出
	/// </summary>
	public enum SCENE_CHANGE_EFFECT {
		NONE,
		BLACKOUT,
		GO_OUT,
	}

	/// <summary>
	/// シーン遷移の進捗状態
	/// NONE must stay the default (0): SceneChangeState starts there, and SceneChangeManager
	/// only begins a change from NONE.
	/// </summary>
	public enum SCENE_CHANGE_STATE {
		NONE,
		WHILE_END,
		FINISH_END,
		WHILE_START,
		FINISH_START,
	}
}
