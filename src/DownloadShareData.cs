/*
 * Scene component holding download progress counters, the four downloaded lists and a success
 * flag, which starts as true.
 */
using UnityEngine;

public class DownloadShareData : MonoBehaviour {

	public int totalSize;
	public int downloadedSize;
	public int downloadingSize;
	public DownloadCharacterList downloadCharaList = new DownloadCharacterList ();
	public DownloadItemList downloadItemList = new DownloadItemList ();
	public DownloadFishList downloadFishList = new DownloadFishList ();
	public DownloadMasterList downloadMasterList = new DownloadMasterList ();
	public bool succeededDownload = true;
}
