/*
 * Shows an interstitial through AppLovin or iMobile, as AdSetting picks, unless ADManager is
 * missing or adDelete is 1; close hides the parent and, outside the menu, updates senceManager's
 * animation and timer.
 */
using UnityEngine;

public class taroAdTouch : MonoBehaviour {

	public void showAd () {
		GameObject admanager=GameObject.Find("ADManager");
		if(admanager!=null&&PlayerPrefs.GetInt("adDelete")!=1){
			if(AdSetting.AppLovin){
				admanager.GetComponent<AdApplovin>().showInterstitial();
			}else if(AdSetting.iMobile){
				GameObject AdBanner=GameObject.Find("AdBanner");
				AdBanner.GetComponent<AdFullScreen>().show();
			}
		}
	}

	public void close(){
		transform.parent.gameObject.SetActive(false);
		GameObject evtSystem=GameObject.Find("EventSystem");
		senceManager sence=evtSystem.GetComponent<senceManager>();
		if(!sence.menu){
			sence.animeManage(false);
			sence.oneStrokeTimerManage(true);
		}
	}
}
