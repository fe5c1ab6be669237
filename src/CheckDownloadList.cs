/*
 * Compares the version lists kept in local user data with version lists fetched from the server
 * for four content groups (characters, items, fishes and master files). Every server record that
 * is new or has a higher version goes into the shared DownloadShareData lists. CheckDownloadMain
 * finds the shared components, resets those lists and the success flag, then runs the four checks
 * one after another. Each check waits for GetServerVersionData to fill the jsonText field before
 * parsing it. A failed request clears succeededDownload and stops the chain before sizes are
 * totalled; on success the total size is stored and FinishedCheckDownload is sent with whether
 * anything needs downloading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CheckDownloadList : MonoBehaviour {
	/// <summary>
	/// Set true by any check that leaves at least one record in its shared list, and never cleared
	/// by the checks; its value is passed with FinishedCheckDownload.
	/// </summary>
	private bool existDownloadData;

	private UserDataTable scUserDataTable;
	private LoadUserData scLoadUserData;

	/// <summary>
	/// Component on the BlackBoard object that holds the collected records, the success flag and
	/// the total size, which DownloadManager later reads.
	/// </summary>
	private DownloadShareData scDownloadShareData;

	//other
	private string jsonText = string.Empty;

	//finish flg
	private bool finishConnect = true;

	private void Start() {
	}

	/// <summary>
	/// Runs the check as a coroutine so the web requests can be awaited across frames.
	/// </summary>
	public void StartCheckDownload() {
		StartCoroutine(CheckDownloadMain());
	}

	/// <summary>
	/// Order matters: the components must be found before InitCheck writes to the shared data, and
	/// the shared lists must be reset before the checks append to them.
	/// </summary>
	public IEnumerator CheckDownloadMain() {
		GetObjects();
		InitCheck();

		// Called before any check reads a local list through scUserDataTable.
		scLoadUserData.StartLoadUserData();

		yield return StartCoroutine(CheckDownloadFiles());

		// After a failed fetch the collected lists may be partly filled; the size total and the
		// FinishedCheckDownload message are both skipped.
		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		CalcTotalSize();

		// SendMessage calls FinishedCheckDownload on each component of this GameObject, passing
		// true when at least one group has something to download.
		this.gameObject.SendMessage("FinishedCheckDownload",existDownloadData);
		yield break;
	}

	private void GetObjects() {
		// Both lookups use fixed scene paths; if an object is missing, Find returns null and the
		// GetComponent call after it throws.
		GameObject obj = GameObject.Find("Common/UserData");
		scUserDataTable = obj.GetComponent<UserDataTable>();
		scLoadUserData = obj.GetComponent<LoadUserData>();

		GameObject bb = GameObject.Find("Common/BlackBoard");
		scDownloadShareData = bb.GetComponent<DownloadShareData>();
	}
		
	/// <summary>
	/// Fresh lists replace those from an earlier run, so repeated checks do not add records twice,
	/// and the success flag starts true so that only a failed request can clear it.
	/// </summary>
	private void InitCheck() {
		//存在するかフラグ
		existDownloadData = false;

		//とりあえずnullではなくする
		scDownloadShareData.downloadCharaList = new DownloadCharacterList();
		scDownloadShareData.downloadItemList = new DownloadItemList();
		scDownloadShareData.downloadFishList = new DownloadFishList();
		scDownloadShareData.downloadMasterList = new DownloadMasterList();

		//成功フラグ
		scDownloadShareData.succeededDownload = true;
	}

	/// <summary>
	/// Sums the size of every file in the collected records: character, item and fish records add
	/// every entry of their dataList, while a master record has a single size. For example, one
	/// character with five files of 100 each plus one master of 50 gives 550.
	/// </summary>
	private void CalcTotalSize() {
		int totalSize = 0;

		for(int i=0; i<scDownloadShareData.downloadCharaList.recs.Count; i++) {
			for(int j=0; j<scDownloadShareData.downloadCharaList.recs[i].dataList.Count; j++) {
				totalSize += scDownloadShareData.downloadCharaList.recs[i].dataList[j].size;
			}
		}

		for(int i=0; i<scDownloadShareData.downloadItemList.recs.Count; i++) {
			for(int j=0; j<scDownloadShareData.downloadItemList.recs[i].dataList.Count; j++) {
				totalSize += scDownloadShareData.downloadItemList.recs[i].dataList[j].size;
			}
		}

		for(int i=0; i<scDownloadShareData.downloadFishList.recs.Count; i++) {
			for(int j=0; j<scDownloadShareData.downloadFishList.recs[i].dataList.Count; j++) {
				totalSize += scDownloadShareData.downloadFishList.recs[i].dataList[j].size;
			}
		}

		for(int i=0; i<scDownloadShareData.downloadMasterList.recs.Count; i++) {
			totalSize += scDownloadShareData.downloadMasterList.recs[i].size;
		}

		Debug.Log("合計サイズは" + totalSize + "です!");

		// A zero total leaves any totalSize already in the shared data unchanged.
		if(totalSize > 0) {
			scDownloadShareData.totalSize = totalSize;
		}
	}

	/// <summary>
	/// The four checks run strictly in sequence because they all share jsonText; each stop check
	/// prevents further requests once one has failed.
	/// </summary>
	private IEnumerator CheckDownloadFiles() {
		//キャラ
		yield return StartCoroutine(CheckCharacterFile());

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		//アイテム
		yield return StartCoroutine(CheckItemFile());

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		//魚
		yield return StartCoroutine(CheckFishFile());

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		//マスタ
		yield return StartCoroutine(CheckMasterFile());

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}
	}

	/// <summary>
	/// Fetches one list file and leaves its text, with any byte order mark removed, in jsonText for
	/// the caller to parse. On a request error it logs, clears succeededDownload and leaves
	/// jsonText as it was, so callers check the flag before reading it.
	/// </summary>
	private IEnumerator GetServerVersionData(string fileName) {
		using(WWW www = new WWW("https://content.example/Download/DownloadList/" + fileName)) {
			yield return www;
			if(www.error != null) {
				Debug.LogError(www.error);

				scDownloadShareData.succeededDownload = false;
				yield break;
			}

			//BOM対策
			jsonText = www.text.DeleteBOM();
		}
	}

	/// <summary>
	/// The local list is read before the request. Server records are then compared one by one, and
	/// any whose key is missing locally or whose server version is higher is appended to the shared
	/// character list.
	/// </summary>
	private IEnumerator CheckCharacterFile() {
		//ローカルデータ取得
		DownloadCharacterList localList = scUserDataTable.getDownloadCharacterList();

		//Webからの取得
		yield return StartCoroutine(GetServerVersionData("DownloadCharacterList.txt"));

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		DownloadCharacterList serverList = JsonMapper.ToObject<DownloadCharacterList>(jsonText);

		//比較
		for(int i=0; i<serverList.recs.Count; i++) {
			// Matching is by charaId alone; the first local record with that id decides.
			DownloadCharacter searchResult = localList.recs.Find(key => key.charaId == serverList.recs[i].charaId);

			if(searchResult == null) {
				scDownloadShareData.downloadCharaList.recs.Add(serverList.recs[i]);
			}
			else {
				// Equal or lower server versions are skipped: with local version 3, server version
				// 3 adds nothing and server version 4 adds the record.
				if(searchResult.version < serverList.recs[i].version) {
					scDownloadShareData.downloadCharaList.recs.Add(serverList.recs[i]);
				}
			}
		}

		// Only ever sets the flag, so a single non-empty group is enough to report data to
		// download.
		if(scDownloadShareData.downloadCharaList.recs.Count > 0) {
			existDownloadData = true;
		}
	}

	private IEnumerator CheckItemFile() {
		//ローカルデータ取得
		DownloadItemList localList = scUserDataTable.getDownloadItemList();

		//Webからの取得
		yield return StartCoroutine(GetServerVersionData("DownloadItemList.txt"));

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		DownloadItemList serverList = JsonMapper.ToObject<DownloadItemList>(jsonText);

		//比較
		for(int i=0; i<serverList.recs.Count; i++) {
			// Items are keyed by the pair of kind id and item id, so the same itemId under two
			// kinds counts as two records.
			DownloadItem searchResult = localList.recs.Find(key => key.itemKindId == serverList.recs[i].itemKindId && key.itemId == serverList.recs[i].itemId);

			if(searchResult == null) {
				scDownloadShareData.downloadItemList.recs.Add(serverList.recs[i]);
			}
			else {
				if(searchResult.version < serverList.recs[i].version) {
					scDownloadShareData.downloadItemList.recs.Add(serverList.recs[i]);
				}
			}
		}

		if(scDownloadShareData.downloadItemList.recs.Count > 0) {
			existDownloadData = true;
		}
	}

	private IEnumerator CheckFishFile() {
		//ローカルデータ取得
		DownloadFishList localList = scUserDataTable.getDownloadFishList();

		//Webからの取得
		yield return StartCoroutine(GetServerVersionData("DownloadFishList.txt"));

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		DownloadFishList serverList = JsonMapper.ToObject<DownloadFishList>(jsonText);

		//比較
		for(int i=0; i<serverList.recs.Count; i++) {
			// Fish records are matched by fishId.
			DownloadFish searchResult = localList.recs.Find(key => key.fishId == serverList.recs[i].fishId);

			if(searchResult == null) {
				scDownloadShareData.downloadFishList.recs.Add(serverList.recs[i]);
			}
			else {
				if(searchResult.version < serverList.recs[i].version) {
					scDownloadShareData.downloadFishList.recs.Add(serverList.recs[i]);
				}
			}
		}

		if(scDownloadShareData.downloadFishList.recs.Count > 0) {
			existDownloadData = true;
		}
	}

	private IEnumerator CheckMasterFile() {
		//ローカルデータ取得
		DownloadMasterList localList = scUserDataTable.getDownloadMasterList();

		//Webからの取得
		yield return StartCoroutine(GetServerVersionData("DownloadMasterList.txt"));

		if(scDownloadShareData.succeededDownload == false) {
			yield break;
		}

		DownloadMasterList serverList = JsonMapper.ToObject<DownloadMasterList>(jsonText);

		//比較
		for(int i=0; i<serverList.recs.Count; i++) {
			// Master records are matched by file name using ordinal string equality.
			DownloadMaster searchResult = localList.recs.Find(key => key.masterFileName == serverList.recs[i].masterFileName);

			if(searchResult == null) {
				scDownloadShareData.downloadMasterList.recs.Add(serverList.recs[i]);
			}
			else {
				if(searchResult.version < serverList.recs[i].version) {
					scDownloadShareData.downloadMasterList.recs.Add(serverList.recs[i]);
				}
			}
		}

		if(scDownloadShareData.downloadMasterList.recs.Count > 0) {
			existDownloadData = true;
		}
	}

}

/// <summary>
/// ダウンロードデータクラス
/// </summary>
public class DownloadData
{
	/// <summary>
	/// 種類のId
	/// </summary>
	public int kindId;
    
	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName;
	
	/// <summary>
	/// ファイルのバージョン情報
	/// </summary>
	public int fileVersion;
	
	/// <summary>
	/// CRC
	/// </summary>
	public string CRC;
	
	/// <summary>
	/// サイズ
	/// </summary>
	public int size;
}

/// <summary>
/// ダウンロードキャラクタークラス
/// </summary>
public class DownloadCharacter
{
	/// <summary>
	/// キャラのId
	/// </summary>
	public int charaId;
	
	/// <summary>
	/// 性別
	/// </summary>
	public int gender;
	
	/// <summary>
	/// バージョン値
	/// </summary>
	public int version;
	
	/// <summary>
	/// キャラデータリスト
	/// </summary>
	public List<DownloadCharacterData> dataList = new List<DownloadCharacterData>();
}

/// <summary>
/// ダウンロードキャラクターデータクラス
/// </summary>
public class DownloadCharacterData
{
	/// <summary>
	/// キャラファイル種類
	/// </summary>
	public int charaFileKind;
	
	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName;
	
	/// <summary>
	/// CRC
	/// </summary>
	public string CRC;

	/// <summary>
	/// サイズ
	///  </summary>
	public int size;
}

/// <summary>
/// ダウンロードキャラクターリストクラス
/// </summary>
public class DownloadCharacterList {
	/// <summary>
	/// Starts as an empty list, so a freshly reset shared list can be counted and appended to at
	/// once.
	/// </summary>
	public List<DownloadCharacter> recs = new List<DownloadCharacter>();
}

/// <summary>
/// ダウンロード魚クラス
/// </summary>
public class DownloadFish
{
	/// <summary>
	/// 魚のID
	/// </summary>
	public int fishId;
	
	/// <summary>
	/// バージョン値
	/// </summary>
	public int version;
	
	/// <summary>
	/// 魚データリスト
	/// </summary>
	public List<DownloadFishData> dataList = new List<DownloadFishData>();
}

/// <summary>
/// ダウンロード魚データクラス
/// </summary>
public class DownloadFishData
{
	/// <summary>
	/// 魚種類のId
	/// </summary>
	public int fishFileKind;
	
	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName;
	
	/// <summary>
	/// CRC
	/// </summary>
	public string CRC;
	
	/// <summary>
	/// サイズ
	/// </summary>
	public int size;
}

/// <summary>
/// ダウンロード魚リストクラス
/// </summary>
public class DownloadFishList {
	public List<DownloadFish> recs = new List<DownloadFish>();
}

/// <summary>
/// ダウンロードアイテムクラス
/// </summary>
public class DownloadItem
{
	/// <summary>
	/// アイテム種類ID
	/// </summary>
	public int itemKindId;

	/// <summary>
	/// アイテムID
	/// </summary>
	public int itemId;
	
	/// <summary>
	/// バージョン値
	/// </summary>
	public int version;

	/// <summary>
	/// アイテムデータリスト
	/// </summary>
	public List<DownloadItemData> dataList = new List<DownloadItemData>();
}

/// <summary>
/// One file of an item record; its size is added into the total in CalcTotalSize.
/// </summary>
public class DownloadItemData
{
	/// <summary>
	/// アイテム種類のId
	/// </summary>
	public int itemFileKind;
	
	/// <summary>
	/// ファイル名
	/// </summary>
	public string fileName;
	
	/// <summary>
	/// CRC
	/// </summary>
	public string CRC;

	/// <summary>
	/// サイズ
	/// </summary>
	public int size;
}

/// <summary>
/// Root object of the item list JSON; LitJson fills recs from the property of the same name.
/// </summary>
public class DownloadItemList {
	public List<DownloadItem> recs = new List<DownloadItem>();
}

/// <summary>
/// ダウンロードマスタークラス
/// </summary>
public class DownloadMaster
{
	/// <summary>
	/// 名前
	/// </summary>
	public string masterFileName;
	
	/// <summary>
	/// バージョン
	/// </summary>
	public int version;
	
	/// <summary>
	/// CRC
	/// </summary>

	public string CRC;

	/// <summary>
	/// サイズ
	/// </summary>
	public int size;

}

/// <summary>
/// ダウンロードマスターリスト
/// </summary>
public class DownloadMasterList {
	/// <summary>
	/// Each master record stands for a single file with its own size, unlike the other groups,
	/// whose records hold a dataList.
	/// </summary>
	public List<DownloadMaster> recs = new List<DownloadMaster>();
}
