using UnityEngine;

/// <summary>
/// 通信に関する共通データを有する共有メモリを実現するブラックボードメモリー
///  NetworkBlackBoard
/// </summary>
public class NetworkBlackBoard : MonoBehaviour {
	//ナレッジ宣言(State型)
	public bool isConnecting;//通信中処理を止めるフラグ
	/// <summary>
	/// Every BaseButton subclass ignores taps while this is true.
	/// </summary>
	public bool cantTapButton;//ダウンロード時のみタップできないフラグ
}
