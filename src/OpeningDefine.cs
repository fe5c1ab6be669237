using UnityEngine;

/// <summary>
/// オープニング定数クラス
/// </summary>
public class OpeningDefine : MonoBehaviour {

	/// <summary>
	/// オープニング動画ファイル名
	/// </summary>
	public const string OPENING_MOVIE_NAME = "sample.mp4";

	/// <summary>
	/// オープニング動画フェードアウト時間
	/// </summary>
	public const float OPENING_BLACKOUT_CURTAIN_TIME = 0.6f;

	/// <summary>
	/// オープニング動画終了後画面に次移動するまで
	/// </summary>
	public const float OPENING_CHANGE_STAGE_TIME = 4.0f;
}
