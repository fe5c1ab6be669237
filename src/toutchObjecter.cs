/*
 * Performs a configurable tap action on a scene object: objectDisplay checks a required item, logs
 * the action to senceManager, then acts by toutchEvent, showing or hiding objects, collecting an
 * item, clearing the stage, ending the game or setting an Animator bool. Dragging triggers it only
 * for getItem objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class toutchObjecter : MonoBehaviour,IBeginDragHandler , IDragHandler , IEndDragHandler {
	public string actionName=string.Empty;
	public enum TouchEvent {actionOnly,trueDisplay,falseDisplay,getItem,stageClear,gameOver,animatorChange}
	[SerializeField] TouchEvent toutchEvent=TouchEvent.trueDisplay;

	public string ifActionItemName=string.Empty;
	public string NgActionName=string.Empty;
	public bool NgActionGameover;
	public Sprite changeGetItemGraphic;
	public bool parentNotActive;
	public GameObject[] plusObject;
	public AudioClip audioOK;
	public AudioClip audioNG;
	
	private Transform draggingObject;
	private Vector3 firstPosition;
	private Transform firstParent;
	private float canvasZ;

	
	public void objectDisplay () {
		// Taps are ignored while a flick is in progress.
		if(senceManager.flickNow){
			return;
		}
		GameObject soundManagerObject=GameObject.Find("SoundManager");
		SoundManager SoundM=soundManagerObject.GetComponent<SoundManager>();
		// When ifActionItemName is set, Actions must already hold Use or Action with that name, or
		// Use with its item image; otherwise NgActionName is logged, the NG sound plays, a game
		// over may be queued, and nothing else happens.
		if(ifActionItemName!=string.Empty&&!senceManager.Actions.Contains("Use "+ifActionItemName)&&!senceManager.Actions.Contains("Action "+ifActionItemName)&&!senceManager.Actions.Contains("Use "+itemDatabase.getItemImage(ifActionItemName))){
			senceManager.addActions("Action",null,NgActionName);
			if (audioNG!=null) {
				SoundManager.playSE(audioNG);
			}
			if(NgActionGameover){ 
				senceManager.addActions("gameOver "+NgActionName,null,null);
			}
			return;
		}
		senceManager.addActions("Action",null,actionName);
		// actionFlg records whether anything changed and gates the OK sound.
		bool actionFlg=false;
		switch (toutchEvent) {
		case TouchEvent.actionOnly:
			actionFlg=true;
			break;
		case TouchEvent.trueDisplay:
			// Only inactive children count as a change, but any listed plusObject does, even if it
			// is already active.
			for(int i=0;i<transform.childCount;i++){
				GameObject objT=transform.GetChild(i).gameObject;
				if(!objT.activeSelf){
					actionFlg=true;
					objT.SetActive(true);
				}
			}
			for(int i=0;i<plusObject.Length;i++){
			    plusObject[i].SetActive(true);
				actionFlg=true;
			}
			break;
		case TouchEvent.falseDisplay:
			GameObject obj = transform.parent.gameObject;
			for(int i=0;i<plusObject.Length;i++){
				if(plusObject[i].activeSelf){
					actionFlg=true;
					plusObject[i].SetActive(false);
				}
			}
			obj.SetActive(false);
			actionFlg=true;
			break;
		case TouchEvent.getItem:
			// Takes the first of slots Item1 to Item5 with no sprite; the inner break leaves the
			// loop after one item, and with all five full nothing is collected and no sound plays.
			for(int i=0;i<5;i++){
				GameObject item=GameObject.Find("Item"+(i+1));
				if(item.GetComponent<Image>().sprite==null){
					GameObject obj1 = transform.parent.gameObject;
					obj1.SetActive(false);	
					for(int j=0;j<plusObject.Length;j++){
						plusObject[j].SetActive(false);	
					}
					addItem();
					SoundManager.playSystemSE(5);
					break;
				}
			}
			break;
		case TouchEvent.stageClear:
			SoundManager.playSystemSE(1);
			senceManager.addActions("stageClear",null,null);
			actionFlg=true;
			break;
		case TouchEvent.gameOver:
			SoundManager.playSystemSE(1);
			actionFlg=true;
			senceManager.addActions("gameOver "+actionName,null,null);
			break;
		case TouchEvent.animatorChange:
			actionFlg=true;
			senceManager.addActions("Action",null,actionName);
			Animator objA =transform.parent.gameObject.GetComponent<Animator>();
			objA.SetBool(actionName, true);
			// count_trigger also increments senceManager.count before passing it, so a count of 2
			// sends 3.
			if(actionName=="count_trigger"){
				objA.SetInteger("count_event", senceManager.count+=1);
			}
			
			break;
		default:
			print ("Error "+GetType().FullName);
			break;
		}
		if(actionFlg && audioOK!=null){
			SoundManager.playSE(audioOK);
		}
		// Runs after every path that passed the item check.
		if(parentNotActive){
			GameObject obj1 = transform.parent.gameObject;
			obj1.SetActive(false);
		}
	}

	void addItem () {
		Sprite graphic;
		// The collected sprite is changeGetItemGraphic if set, else the parent's Image sprite.
		if(changeGetItemGraphic!=null){
			graphic=changeGetItemGraphic;
		}else{
			graphic=transform.parent.gameObject.GetComponent <Image>().sprite;
		}
		senceManager.addActions("Get",graphic,null);
	}
	
	//　ドラッグを開始したときに呼ばれる
	public void OnBeginDrag(PointerEventData pointerEventData)
	{
		if(toutchEvent!=TouchEvent.getItem){
			return;
		}
		objectDisplay();
	}
	
	public void OnDrag(PointerEventData pointerEventData)
	{
	}
	
	// ドラッグが終了したときに呼ばれる
	public void OnEndDrag(PointerEventData pointerEventData)
	{
	}
}
