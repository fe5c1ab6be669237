/*
 * Base class that gathers references to the shared scene components at Start, so subclasses can
 * use them through protected fields. GetObjects runs six lookup groups in order: blackboards,
 * state, audio, game data, network and other managers. Each group finds a GameObject by name and
 * reads components from it. The chain stops at the first group that returns false, so later fields
 * stay null, and Start only logs the failure. Subclasses that override Start must call base.Start
 * before using any field.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCommonScripts : MonoBehaviour
{
	#region Global
	/// <summary>
	/// This field and the next two are read from the single object named BlackBoard.
	/// </summary>
	protected GameBlackBoard scGameBlackBoard;
	protected NetworkBlackBoard scNetworkBlackBoard;
	protected SceneChangeBlackBoard scSceneChangeBlackBoard;
	protected SceneChangeState scSceneChangeState;
	protected SEManager scSEManager;
	protected BGMManager scBGMManager;
	protected MasterTable scMasterTable;
	protected UserDataTable scUserDataTable;
	protected CommunicateIF scCommunicateIF;
	protected SceneChangeManager scSceneChangeManager;
	protected PopupManager scPopupManager;
	#endregion

	/// <summary>
	/// Virtual so subclasses can extend it; failures are logged, not thrown, so the component keeps
	/// running with null references.
	/// </summary>
	protected virtual void Start()
	{
		//各種コンポーネントを取得する
		if (!GetObjects()) {
			// オブジェクトを取得できなかったらエラーを出力
			Debug.LogError ("GetObjectsにてエラーが発生しました!");
		}
	}

	#region 取得系関数
	//使用するオブジェクトの参照を取得
	private bool GetObjects()
	{
		// Order matters: if GetBlackBoard fails, GetState and every later group are skipped, so a
		// missing BlackBoard object leaves all eleven fields null.
		if (!GetBlackBoard()) {
			return false;
		}
		if (!GetState()) {
			return false;
		}
		if (!GetAudios()) {
			return false;
		}
		if (!GetGameData()) {
			return false;
		}
		if (!GetCommunicate()) {
			return false;
		}
		if (!GetOther()) {
			return false;
		}
		return true;
	}

	//オブジェクトの名前からオブジェクトを取得し、オブジェクトを返す
	private GameObject GetGameObject(string objectName)
	{
		try {
			// GameObject.Find searches only active objects, so an inactive one is reported as
			// missing.
			GameObject targetObj = GameObject.Find(objectName);
			if(null == targetObj) {
				Debug.LogError(objectName + "が見つかりません!");
				return null;
			}
			return targetObj;
		} catch {
			Debug.LogError("ERROR!");
			return null;
		}
	}
	/*---- ここから具体的な参照のセットを行う ----*/
	//BlackBoardのオブジェクトを取得
	private bool GetBlackBoard()
	{
		// Each component is checked even after an earlier one is missing, so every absent
		// component is logged before returning false.
		bool successfulAcquisition = true;
		GameObject targetObject = GetGameObject("BlackBoard");
		// A missing object returns at once, because no components can be read from it.
		if (null == targetObject) {
			return false;
		}
		scGameBlackBoard = targetObject.GetComponent<GameBlackBoard> ();
		if (null == scGameBlackBoard) {
			Debug.LogError("GameBlackBoardが見つかりません!");
			successfulAcquisition = false;
		}
		scNetworkBlackBoard = targetObject.GetComponent<NetworkBlackBoard> ();
		if (null == scNetworkBlackBoard) {
			Debug.LogError("NetworkBlackBoardが見つかりません!");
			successfulAcquisition = false;
		}
		scSceneChangeBlackBoard = targetObject.GetComponent<SceneChangeBlackBoard> ();
		if (null == scSceneChangeBlackBoard) {
			Debug.LogError("SceneChangeBlackBoardが見つかりません!");
			successfulAcquisition = false;
		}
		return successfulAcquisition;
	}

	//Stateを取得
	private bool GetState()
	{
		bool successfulAcquisition = true;
		GameObject targetObject = GetGameObject("State");
		if (null == targetObject) {
			return false;
		}
		scSceneChangeState = targetObject.GetComponent<SceneChangeState> ();
		if (null == scSceneChangeState) {
			Debug.LogError("SceneChangeStateが見つかりません!");
			successfulAcquisition = false;
		}
		return successfulAcquisition;
	}
	//SEManagerとBGMManagerを取得
	private bool GetAudios()
	{
		bool successfulAcquisition = true;
		// Looked up by the bare name SE, unlike the Common/SEFish path BaseButton uses, so the two
		// classes may resolve different objects.
		GameObject targetObject = GetGameObject("SE");
		if (null == targetObject) {
			return false;
		}
		scSEManager = targetObject.GetComponent<SEManager> ();
		if (null == scSEManager) {
			Debug.LogError("SEManagerが見つかりません!");
			successfulAcquisition = false;
		}
		// Reached even if SEManager was missing; a missing SE object, however, returns before
		// this, so BGM is then never looked up.
		targetObject = GetGameObject("BGM");
		if (null == targetObject) {
			return false;
		}
		scBGMManager = targetObject.GetComponent<BGMManager> ();
		if (null == scBGMManager) {
			Debug.LogError("BGMManagerが見つかりません!");
			successfulAcquisition = false;
		}

		return successfulAcquisition;
	}
	//MasterTableとUserDataTableを取得
	private bool GetGameData()
	{
		bool successfulAcquisition = true;
		GameObject targetObject = GetGameObject("Master");
		if (null == targetObject) {
			return false;
		}
		scMasterTable = targetObject.GetComponent<MasterTable> ();
		if (null == scMasterTable) {
			Debug.LogError ("MasterTableが見つかりません!");
			successfulAcquisition = false;
		}
		targetObject = GetGameObject("UserData");
		if (null == targetObject) {
			return false;
		}
		scUserDataTable = targetObject.GetComponent<UserDataTable> ();
		if (null == scUserDataTable) {
			Debug.LogError ("UserDataTableが見つかりません!");
			successfulAcquisition = false;
		}
		return successfulAcquisition;
	}

	//通信クラスを取得
	private bool GetCommunicate()
	{
		bool successfulAcquisition = true;
		GameObject targetObject = GetGameObject("Network");
		if (null == targetObject) {
			return false;
		}
		scCommunicateIF = targetObject.GetComponent<CommunicateIF> ();
		if (null == scCommunicateIF) {
			Debug.LogError ("CommunicateIFが見つかりません!");
			successfulAcquisition = false;
		}
		return successfulAcquisition;
	}
	//その他オブジェクトのスクリプトの参照を取得
	private bool GetOther()
	{
		bool successfulAcquisition = true;
		GameObject targetObject = GetGameObject("SceneChange");
		if (null == targetObject) {
			return false;
		}
		scSceneChangeManager = targetObject.GetComponent<SceneChangeManager> ();
		if (null == scSceneChangeManager) {
			Debug.LogError("SceneChangeManagerが見つかりません!");
			successfulAcquisition = false;
		}
		targetObject = GetGameObject("Popup");
		if (null == targetObject) {
			return false;
		}
		scPopupManager = targetObject.GetComponent<PopupManager> ();
		if (null == scPopupManager) {
			Debug.LogError("PopupManagerが見つかりません!");
			successfulAcquisition = false;
		}
		return successfulAcquisition;
	}
	#endregion
}
