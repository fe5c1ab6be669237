using UnityEngine;

/// <summary>
/// 非同期通信周り
/// 何かあった時用にだけメソッド化しておく
/// </summary>
public class NetworkDefine : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
