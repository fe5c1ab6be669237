/*
 * Each frame after senceManager reports menuFinished, shows this object's Button, Text and Image
 * while the menu is closed and hides them while it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialEnable : MonoBehaviour
{
	private Button tutorialButton;
	private Text tutorialText;
	private Image tutorialImage;
	private senceManager senceManager;

	void Start ()
	{
		tutorialButton = gameObject.GetComponent<Button> ();
		tutorialText = gameObject.GetComponent<Text> ();
		tutorialImage = gameObject.GetComponent<Image> ();

		senceManager = GameObject.Find ("EventSystem").GetComponent<senceManager> ();
	}


	void Update ()
	{
		//senceManagerの中でメニュー画面がtrueであり、
		//流れるanimationが終わった時以外はボタンが手前に表示されます。
		if (senceManager.menuFinished) {
			// Each component is optional, and a missing one is skipped, so this works on objects
			// carrying any mix of the three.
			if (tutorialButton != null) {
				tutorialButton.enabled = !senceManager.menu;
			}

			if (tutorialText != null) {
				tutorialText.enabled = !senceManager.menu;
			}

			if (tutorialImage != null) {                
				tutorialImage.enabled = !senceManager.menu;
			}
		}
	}
}
