/*
 * Title-screen button handlers. Most activate a named child panel of the Canvas cached in Awake,
 * reinstantiate the opening prefab or open a share chooser. Update re-enables every Button-tagged
 * object once dogImage's animation has ended while this button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using SWorker;

public class touchScript : MonoBehaviour
{
	private GameObject mainCanvas;
	private GameObject backGround;
	private GameObject dogImage;
	private GameObject opening;

	void Awake ()
	{
		// Panels are looked up through the Canvas transform, because Transform.Find also finds
		// inactive children, while GameObject.Find finds active objects only.
		mainCanvas = GameObject.Find ("Canvas");
	}


	public void touchConfig ()
	{
		GameObject Config = mainCanvas.transform.Find ("Config").gameObject;
		Config.SetActive (true);
	}


	public void touchReview ()
	{
		GameObject reviewAsk = mainCanvas.transform.Find ("Ask").gameObject;
		reviewAsk.SetActive (true);
	}


	public void touchCredit ()
	{
		GameObject Credit = mainCanvas.transform.Find ("Credit").gameObject;
		Credit.SetActive (true);
	}


	public void touchShare ()
	{
		// Opens the platform share chooser with a fixed message and an empty second argument; the
		// result is only logged.
		SocialWorker.CreateChooser ("猫の「はなこ」として、じじいの隠しているえさを探し出そう！【はらぺこ猫のえさ探し】http://www.catgame.example/product.php?page=10 #はらぺこ猫", string.Empty, socialCallBack);
	}


	public void touchOpening ()
	{
		GameObject Opening = (GameObject)Resources.Load ("Prefabs/title/opening");		//Prefab読み込み
		Instantiate (Opening, mainCanvas.transform);
	}


	private void socialCallBack (SocialWorkerResult onResult)
	{
		Debug.Log (onResult);
	}


	public void maioCall ()
	{
		GameObject maioAdv = GameObject.Find ("AdInterstitalView(Clone)");
		if (maioAdv != null) {
		}
	}


	public void maioCanshow ()
	{
		Debug.Log ("maioShow");
		showMaio showMaio = new showMaio ();
		showMaio.Show ();
	}


	private void setEnabled (bool enabled)
	{
		// Every object tagged Button must carry a Button component.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("Button");
		foreach (GameObject button in buttons) {
			button.GetComponent<Button> ().enabled = enabled;
		}
	}


	void Update ()
	{
		if (dogImage != null) {
			Animator dogAnimator = dogImage.GetComponent<Animator> ();
			if (dogAnimator != null) {
				if (dogAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime > 1) {
					if (!gameObject.GetComponent<Button> ().enabled) {
						setEnabled (true);
					}
				}
			}
		}
	}
}
