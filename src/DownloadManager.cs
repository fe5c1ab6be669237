/*
 * Downloads every file named in the shared download lists, saves each one under the app's
 * persistent data folder by way of a temporary copy, and records the new versions in user data.
 * StartExecuteDownload initialises, then runs the character, item, fish and master groups in that
 * order, stopping at the first one that leaves downloadSucceededFlg false and copying that result
 * into the shared succeededDownload. For each file a group writes a URL and local path into
 * downloadURL and downloadPath and sets downloadSize, then awaits DownloadSingleFile, which reads
 * those fields. The path must therefore be built immediately before each file is fetched. Progress
 * is published through downloadedSize and downloadingSize in the shared data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using LitJson;

public class DownloadManager : BaseScene {
	//ダウンロード先のURL
	string downloadURL;
	//ダウンロード保存先のパス
	string downloadPath;
	//一時保存先のパス
	string downloadTempPath;

	//ダウンロードサイズ
	int downloadSize = 0;

	//ダウンロードに成功したか否か
	bool downloadSucceededFlg = true;

	/// <summary>
	/// Each group saves its versions when it finishes, so a failure in a later group leaves the
	/// versions of earlier groups recorded.
	/// </summary>
	public IEnumerator StartExecuteDownload() {
		//初期化
		InitDownload();

		//blackboardの初期化
		scDownloadShareData.succeededDownload = true;

		//情報取得によって失敗している場合もある
		if(!downloadSucceededFlg) {
			// A failure inside InitDownload is reported here, before any request is made.
			scDownloadShareData.succeededDownload = false;
			yield break;
		}

		//キャラダウンロード
		yield return StartCoroutine(DownloadCharacter());

		if(!downloadSucceededFlg) {
			scDownloadShareData.succeededDownload = false;
			yield break;
		}
		
		//アイテムダウンロード
		yield return StartCoroutine(DownloadItem());

		if(!downloadSucceededFlg) {
			scDownloadShareData.succeededDownload = false;
			yield break;
		}

		//魚ダウンロード
		yield return StartCoroutine(DownloadFish());

		if(!downloadSucceededFlg) {
			scDownloadShareData.succeededDownload = false;
			yield break;
		}

		//マスタデータダウンロード
		yield return StartCoroutine(DownloadMaster());

		if(!downloadSucceededFlg) {
			scDownloadShareData.succeededDownload = false;
			yield break;
		}

		//全体の終了処理
		FinishDownload();
	}

	//初期化
	private void InitDownload() {
		try {
			downloadSucceededFlg = true;
			// base.Start() runs before the progress counters are reset. An exception from it, from
			// the counters or from creating the temp folder is caught, and the whole run is marked
			// as failed.
			base.Start();

			scDownloadShareData.downloadedSize = 0;
			scDownloadShareData.downloadingSize = 0;

			CreateTempPath();
		}
		catch {
			downloadSucceededFlg = false;
		}
	}

	//全体の終了処理
	private void FinishDownload() {
	}

	//キャラのダウンロード
	private IEnumerator DownloadCharacter() {
		//キャラのダウンロードは必要ない
		if(scDownloadShareData.downloadCharaList == null || scDownloadShareData.downloadCharaList.recs.Count == 0) {
			// A null or empty list means there is nothing to do; this counts as success because
			// the flag is left untouched.
			Debug.Log("キャラクターに関してはダウンロードは必要ありません");
			yield break;
		}

		//ユーザデータ取得
		DownloadCharacterList tempData = new DownloadCharacterList();
		// The new instance from the previous line is replaced at once by the list from user data.
		// That list is edited in memory and saved back only after every record has succeeded.
		tempData = scUserDataTable.getDownloadCharacterList();

		// Each record needs at least five dataList entries, in the order standing, mini, cut-in,
		// guts and gutsuri; each entry's index supplies the size for the matching file.
		for(int i=0; i<scDownloadShareData.downloadCharaList.recs.Count; i++) {
			int charaId = scDownloadShareData.downloadCharaList.recs[i].charaId;
			int gender = scDownloadShareData.downloadCharaList.recs[i].gender;

			//立ち絵のダウンロードを行う
			CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND.STANDING,charaId,gender);
			// downloadSize is set before the download so that both live progress and the completed
			// total use this file's size.
			downloadSize = scDownloadShareData.downloadCharaList.recs[i].dataList[0].size;
			yield return StartCoroutine(DownloadSingleFile());
			// Leaving here skips the save at the end of the method. Files already written for this
			// group stay on disk, but their versions are not recorded.
			if(!downloadSucceededFlg) yield break;
			Debug.Log("立ち絵ダウンロード完了");

			//ミニキャラのダウンロードを行う
			CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND.MINI_CHARA,charaId,gender);
			downloadSize = scDownloadShareData.downloadCharaList.recs[i].dataList[1].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("ミニキャラダウンロード完了");

			//カットインのダウンロード
			CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND.CUT_IN,charaId,gender);
			downloadSize = scDownloadShareData.downloadCharaList.recs[i].dataList[2].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;

			//ガッツのダウンロード
			CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND.GUTS,charaId,gender);
			downloadSize = scDownloadShareData.downloadCharaList.recs[i].dataList[3].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;

			//ガッツ売りのダウンロード
			CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND.GUTSURI,charaId,gender);
			downloadSize = scDownloadShareData.downloadCharaList.recs[i].dataList[4].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;

			//ローカルデータ更新
			try {
				// Local records are matched by charaId and gender. An existing record keeps its
				// other fields and takes only the new version, while an unknown one is appended as
				// the server record itself.
				DownloadCharacter downloadData = tempData.recs.Find(key => key.charaId == charaId && key.gender == gender);
				if(downloadData == null) {
					tempData.recs.Add(scDownloadShareData.downloadCharaList.recs[i]);
				}
				else {
					// Removing and reinserting at the saved index keeps the order of the list
					// unchanged.
					int position = tempData.recs.IndexOf(downloadData);
					tempData.recs.Remove(downloadData);
					downloadData.version = scDownloadShareData.downloadCharaList.recs[i].version;
					tempData.recs.Insert(position,downloadData);
				}
			}
			catch {
				downloadSucceededFlg = false;
				yield break;
			}
		}

		//セーブデータ更新
		try {
			// The edited list is stored back and saved only once, after every character record has
			// downloaded.
			scUserDataTable.setDownloadCharacterList(tempData);
			scSaveUserData.SaveDownloadCharacter();
		}
		catch {
			downloadSucceededFlg = false;
			yield break;
		}

		Debug.Log("キャラデータのダウンロードが完了しました");
	}

	//アイテムのダウンロード
	private IEnumerator DownloadItem() {
		//アイテムのダウンロードは必要ない
		if(scDownloadShareData.downloadItemList == null || scDownloadShareData.downloadItemList.recs.Count == 0) {
			Debug.Log("アイテムに関してはダウンロードは必要ありません");
			yield break;
		}

		//ユーザデータ取得
		DownloadItemList tempData = new DownloadItemList();
		tempData = scUserDataTable.getDownloadItemList();

		// Each item record needs at least two dataList entries: the icon first, then the detail
		// image.
		for(int i=0; i<scDownloadShareData.downloadItemList.recs.Count; i++) {
			int itemKindId = scDownloadShareData.downloadItemList.recs[i].itemKindId;
			int itemId = scDownloadShareData.downloadItemList.recs[i].itemId;


			//アイコンのダウンロードを行う
			CreateItemPath(DownloadDefine.DOWNLOAD_ITEM_KIND.ICON,itemKindId,itemId);
			downloadSize = scDownloadShareData.downloadItemList.recs[i].dataList[0].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("アイコンダウンロード完了");

			//詳細画像のダウンロードを行う
			CreateItemPath(DownloadDefine.DOWNLOAD_ITEM_KIND.DETAIL,itemKindId,itemId);
			downloadSize = scDownloadShareData.downloadItemList.recs[i].dataList[1].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("詳細画像ダウンロード完了");

			//ローカルデータ更新
			DownloadItem downloadData = tempData.recs.Find(key => key.itemKindId == itemKindId && key.itemId == itemId);
			if(downloadData == null) {
				tempData.recs.Add(scDownloadShareData.downloadItemList.recs[i]);
			}
			else {
				int position = tempData.recs.IndexOf(downloadData);
				tempData.recs.Remove(downloadData);
				downloadData.version = scDownloadShareData.downloadItemList.recs[i].version;
				tempData.recs.Insert(position,downloadData);
			}
		}

		//セーブデータ更新
		scUserDataTable.setDownloadItemList(tempData);
		scSaveUserData.SaveItem();

		Debug.Log("アイテムデータのダウンロードが完了しました");
	}

	//魚のダウンロード
	private IEnumerator DownloadFish() {
		//魚のダウンロードは必要ない
		if(scDownloadShareData.downloadFishList == null || scDownloadShareData.downloadFishList.recs.Count == 0) {
			Debug.Log("魚に関してはダウンロードは必要ありません");
			yield break;
		}

		//ユーザデータ取得
		DownloadFishList tempData = new DownloadFishList();
		tempData = scUserDataTable.getDownloadFishList();

		// Each fish record needs at least three dataList entries: icon 1, icon 2 and the detail
		// image, in that order.
		for(int i=0; i<scDownloadShareData.downloadFishList.recs.Count; i++) {
			int fishId = scDownloadShareData.downloadFishList.recs[i].fishId;

			//アイコン1のダウンロードを行う
			CreateFishPath(DownloadDefine.DOWNLOAD_FISH_KIND.ICON1,fishId);
			downloadSize = scDownloadShareData.downloadFishList.recs[i].dataList[0].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("アイコン1ダウンロード完了");

			//アイコン2のダウンロードを行う
			CreateFishPath(DownloadDefine.DOWNLOAD_FISH_KIND.ICON2,fishId);
			downloadSize = scDownloadShareData.downloadFishList.recs[i].dataList[1].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("アイコン2ダウンロード完了");

			//詳細画像のダウンロードを行う
			CreateFishPath(DownloadDefine.DOWNLOAD_FISH_KIND.DETAIL,fishId);
			downloadSize = scDownloadShareData.downloadFishList.recs[i].dataList[2].size;
			yield return StartCoroutine(DownloadSingleFile());
			if(!downloadSucceededFlg) yield break;
			Debug.Log("詳細画像ダウンロード完了");

			//ローカルデータ更新
			DownloadFish downloadData = tempData.recs.Find(key => key.fishId == fishId);
			if(downloadData == null) {
				tempData.recs.Add(scDownloadShareData.downloadFishList.recs[i]);
			}
			else {
				int position = tempData.recs.IndexOf(downloadData);
				tempData.recs.Remove(downloadData);
				downloadData.version = scDownloadShareData.downloadFishList.recs[i].version;
				tempData.recs.Insert(position,downloadData);
			}
		}

		//セーブデータ更新
		scUserDataTable.setDownloadFishList(tempData);
		scSaveUserData.SaveDownloadFish();

		Debug.Log("魚データのダウンロードが完了しました");
	}

	//マスタのダウンロード
	private IEnumerator DownloadMaster() {
		//マスタのダウンロードは必要ない
		if(scDownloadShareData.downloadMasterList == null || scDownloadShareData.downloadMasterList.recs.Count == 0) {
			Debug.Log("マスタに関してはダウンロードは必要ありません");
			yield break;
		}

		//ユーザデータ取得
		DownloadMasterList tempData = scUserDataTable.getDownloadMasterList();

		for(int i=0; i<scDownloadShareData.downloadMasterList.recs.Count; i++) {
			string fileName = scDownloadShareData.downloadMasterList.recs[i].masterFileName;

			//マスタのダウンロードを行う
			CreateMasterPath(fileName);
			// The file name comes from the server list, so the built path must resolve inside
			// persistentDataPath/Master. A name such as ../x resolves outside it, which fails the
			// run before any request is made.
			if(!IsInsideFolder(downloadPath, Application.persistentDataPath + "/Master")) {
				Debug.LogError("マスタファイル名が不正です : " + fileName);
				downloadSucceededFlg = false;
				yield break;
			}
			// Master records carry a single size rather than a dataList.
			downloadSize = scDownloadShareData.downloadMasterList.recs[i].size;
			yield return StartCoroutine(DownloadSingleFile());

			if(!downloadSucceededFlg) yield break;
			Debug.Log("マスタダウンロード完了");

			DownloadMaster downloadData = tempData.recs.Find(key => key.masterFileName == fileName);
			if(downloadData == null) {
				tempData.recs.Add(scDownloadShareData.downloadMasterList.recs[i]);
			}
			else {
				int position = tempData.recs.IndexOf(downloadData);
				tempData.recs.Remove(downloadData);
				downloadData.version = scDownloadShareData.downloadMasterList.recs[i].version;
				tempData.recs.Insert(position,downloadData);
			}
		}

		//セーブデータ更新
		scUserDataTable.setDownloadMasterList(tempData);
		scSaveUserData.SaveDownloadMaster();

		Debug.Log("マスタデータのダウンロードが完了しました");
	}

	//一時保存フォルダを作成する
	private void CreateTempPath() {
		Debug.Log("一時保存フォルダを取得します");
		string tempPath = string.Empty;

		// The temporary folder is created if it is missing. Its path ends in a slash so that a
		// file name can be appended directly.
		tempPath = Application.persistentDataPath + "/temp/";

		if(!Directory.Exists(tempPath)) {
			Debug.Log("一時保存フォルダが存在しなかったため,作成を行います.");
			Directory.CreateDirectory(tempPath);
			Debug.Log("一時保存フォルダを作成しました.");
		}

		downloadTempPath = tempPath;
	}

	//キャラデータのパスを作成
	private void CreateCharacterPath(DownloadDefine.DOWNLOAD_CHARA_KIND kind,int charaId,int gender) {
		string localPath = string.Empty;
		string url = string.Empty;
		string str = string.Empty;

		switch(kind) {
		case DownloadDefine.DOWNLOAD_CHARA_KIND.STANDING:
			str = "/Characters/Standing/";
			break;
		case DownloadDefine.DOWNLOAD_CHARA_KIND.MINI_CHARA:
			str = "/Characters/MiniChara/";
			break;
		case DownloadDefine.DOWNLOAD_CHARA_KIND.CUT_IN:
			str = "/Characters/CutIn/";
			break;
		case DownloadDefine.DOWNLOAD_CHARA_KIND.GUTS:
			str = "/Characters/Guts/";
			break;
		case DownloadDefine.DOWNLOAD_CHARA_KIND.GUTSURI:
			str = "/Characters/Gutsuri/";
			break;
		default:
			Debug.LogError("以上なkindです");
			return;
		}

		str += charaId.ToString();
		str += "/";
		str += gender.ToString();
		str += ".png";

		url = "https://content.example/Download/DownloadFile" + str;
		localPath = Application.persistentDataPath + str;

		downloadURL = url;
		downloadPath = localPath;
	}

	//アイテムデータのパスを作成
	private void CreateItemPath(DownloadDefine.DOWNLOAD_ITEM_KIND kind,int itemKindId,int itemId) {
		string localPath = string.Empty;
		string url = string.Empty;
		string str = string.Empty;
		
		switch(kind) {
		case DownloadDefine.DOWNLOAD_ITEM_KIND.ICON:
			str = "/Items/Icons/";
			break;
		case DownloadDefine.DOWNLOAD_ITEM_KIND.DETAIL:
			str = "/Items/Details/";
			break;
		default:
			Debug.LogError("以上なkindです");
			return;
		}

		str += itemKindId.ToString();
		str += "/";
		str += itemId.ToString();
		str += ".png";

		url = "https://content.example/Download/DownloadFile" + str;
		localPath = Application.persistentDataPath + str;

		downloadURL = url;
		downloadPath = localPath;
	}

	//魚データのパスを作成
	private void CreateFishPath(DownloadDefine.DOWNLOAD_FISH_KIND kind,int fishId) {
		string localPath = string.Empty;
		string url = string.Empty;
		string str = string.Empty;
		
		switch(kind) {
		case DownloadDefine.DOWNLOAD_FISH_KIND.ICON1:
			str = "/Fishes/" + fishId.ToString() + "/0.png";
			break;
		case DownloadDefine.DOWNLOAD_FISH_KIND.ICON2:
			str = "/Fishes/" + fishId.ToString() + "/1.png";
			break;
		case DownloadDefine.DOWNLOAD_FISH_KIND.DETAIL:
			str = "/Fishes/" + fishId.ToString() + "/2.png";
			break;
		default:
			Debug.LogError("以上なkindです");
			return;
		}

		url = "https://content.example/Download/DownloadFile" + str;
		localPath = Application.persistentDataPath + str;
		
		downloadURL = url;
		downloadPath = localPath;
	}

	//マスタデータのパスを作成
	private void CreateMasterPath(string fileName) {
		string localPath = string.Empty;
		string url = string.Empty;
		string str = string.Empty;

		str = "/Master/" + fileName;
		url = "https://content.example/Download/DownloadFile" + str;
		localPath = Application.persistentDataPath + str;
		
		downloadURL = url;
		downloadPath = localPath;
	}

	//パスが指定フォルダ配下にあるか
	private bool IsInsideFolder(string path, string baseFolder) {
		try {
			// Both paths are made absolute first, so any relative segments are resolved before the
			// comparison.
			string fullPath = Path.GetFullPath(path);
			// The root is forced to end in exactly one separator, so that /Master2/a does not
			// count as inside /Master.
			string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return fullPath.StartsWith(root, StringComparison.Ordinal);
		}
		catch(Exception) {
			// A path that cannot be resolved is treated as lying outside the folder.
			return false;
		}
	}

	//単一ファイルをダウンロードする
	private IEnumerator DownloadSingleFile() {
		// Downloads downloadURL into the temp folder and then copies the result to downloadPath,
		// making up to DownloadDefine.DONWLOAD_FAILED_COUNT attempts.
		int failedCount = 0;
		
		string fileName = Path.GetFileName(downloadPath);
		string saveDirectory = Path.GetDirectoryName(downloadPath);
		
		Debug.Log("ダウンロード元 : " + downloadURL);
		Debug.Log("ダウンロード先 : " + downloadPath);
		Debug.Log("ディレクトリ名 : " + saveDirectory);
		Debug.Log("ファイル名　　 : " + fileName);
		Debug.Log("一時保存先     : " + downloadTempPath);
		
		//10回失敗まで
		while(failedCount < DownloadDefine.DONWLOAD_FAILED_COUNT) {
			using(WWW www = new WWW(downloadURL)) {
				//30秒待って読み込んでいない場合タイムアウトエラー
				yield return StartCoroutine(ResponceCheckForTimeOutWWW(www,30f));
				
				// A response whose text is shorter than two characters also counts as a failed
				// attempt.
				if(www.error != null || www.text.Length < 2) {
					Debug.LogError("ダウンロード中にエラーが発生しました!");
					downloadSucceededFlg = false;
					failedCount++;
					continue;
				}

				//ファイル保存
				File.WriteAllBytes(downloadTempPath + fileName,www.bytes);
			}
			
			//親ディレクトリがなかったら作る
			if(!Directory.Exists(saveDirectory)) {
				Directory.CreateDirectory(saveDirectory);
			}
			
			//ファイルコピー
			File.Copy(downloadTempPath + fileName,downloadPath,true);

			//ファイル削除
			File.Delete(downloadTempPath + fileName);

			//ダウンロードしたファイルサイズを足す
			scDownloadShareData.downloadedSize += downloadSize;
			// downloadedSize grows by the size taken from the list, not by the number of bytes
			// received.
			scDownloadShareData.downloadingSize = 0;

			downloadSucceededFlg = true;
			break;
		}
		//ループ終了
	}
	
	//タイムアウトを作成する
	private IEnumerator ResponceCheckForTimeOutWWW(WWW www,float timeout) {
		// Waits for the request while updating downloadingSize from its progress; a 2000-byte file
		// at progress 0.25 shows 500. Time.time follows scaled game time. Once timeout seconds
		// pass, it stops waiting even if the request is still running, and the caller judges the
		// result.
		float requestTime = Time.time;
		while(!www.isDone) {
			//タイムアウトまで繰り返す
			if(Time.time - requestTime < timeout) {
				scDownloadShareData.downloadingSize = (int)(downloadSize * www.progress);
				yield return null;
			} else {
				yield break;
			}
		}
	}
}
