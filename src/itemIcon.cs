/*
 * Lets an icon be dragged as a copy across the canvas, but only while useItem is true. Begin drag
 * builds the copy from the icon's Image, dims the icon, shows every child named "usePosition"
 * under "itemPoints" and sets senceManager.flickNow. Each drag step moves the copy under the
 * pointer. End drag destroys the copy, hides those children, clears flickNow and either blanks or
 * fully restores the icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class itemIcon : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
        /// <summary>
        /// The copy that follows the pointer; it is created on begin drag and destroyed on end
        /// drag.
        /// </summary>
        GameObject draggingObject;
        Transform canvasTran;
        public bool useItem = false;
        public GameObject dragImage;
        /// <summary>
        /// The canvas's world z, used as the depth given to ScreenToWorldPoint so the copy lands at
        /// the canvas depth.
        /// </summary>
        float canvasZ;
        void Awake()
        {
                canvasTran = GameObject.Find("Canvas").transform;
                Image img = this.gameObject.GetComponent<Image>();
                img.sprite = null;
                // Vector4.one*0 converts to a colour with zero alpha, so the icon starts fully
                // transparent with no sprite.
                img.color = Vector4.one*0;
                GameObject can = GameObject.Find("Canvas");
                canvasZ = can.transform.position.z;
        }
        public void OnBeginDrag(PointerEventData pointerEventData)
        {
                // With useItem false no copy is made, and OnDrag returns early as well.
                if(!useItem)return;
                hanakoFaceSystem.hanakoFaceChange(6);
                CreateDragObject();
                senceManager.flickNow = true;
                GameObject itemPoints = GameObject.Find("itemPoints");
                for   (int i = 0; i < itemPoints.transform.childCount; i ++)
                {
                        GameObject child = itemPoints.transform.GetChild(i).gameObject;
                        if(child.name == "usePosition")child.SetActive(true);
                }
                Vector3 screenPos = new Vector3(pointerEventData.position.x,
                                                pointerEventData.position.y,canvasZ);
                draggingObject.transform.position =
                Camera.main.ScreenToWorldPoint( screenPos );
        }
        public void OnDrag(PointerEventData pointerEventData)
        {
                if(!useItem)return;
                hanakoFaceSystem.hanakoFaceChange(6);
                Vector3 screenPos = new Vector3(pointerEventData.position.x,
                                                pointerEventData.position.y,canvasZ);
                draggingObject.transform.position =
                Camera.main.ScreenToWorldPoint( screenPos );
        }
        public void OnEndDrag (PointerEventData pointerEventData)
        {
                // The face changes only when a copy exists and useFace() returns false.
                if(!hanakoFaceSystem.useFace()&&draggingObject!=null)hanakoFaceSystem.hanakoFaceChange(4);
                Destroy(draggingObject);
                GameObject itemPoints = GameObject.Find("itemPoints");
                for   (int i = 0; i < itemPoints.transform.childCount; i ++)
                {
                        GameObject child = itemPoints.transform.GetChild(i).gameObject;
                        if(child.name == "usePosition")child.SetActive(false);
                }
                senceManager.flickNow = false;
                // A blank icon stays transparent, while a usable one returns to full white from
                // the 0.6 tint set in CreateDragObject.
                if(!useItem)
                {
                        Image img = this.gameObject.GetComponent<Image>();
                        img.sprite = null;
                        img.color = Vector4.one*0;
                }
                else  gameObject.GetComponent<Image>().color = Vector4.one;
        }
        public void itemUsed()
        {
                Image img = this.gameObject.GetComponent<Image>();
                img.sprite = null;
                img.color = Vector4.one*0;
                useItem = true;
        }

        private void CreateDragObject ()
        {
                draggingObject = Instantiate(dragImage);
                // SetParent keeps the world position, so the local scale is reset to one on the
                // next line; being the last sibling makes the copy draw over the other canvas
                // children.
                draggingObject.transform.SetParent(canvasTran);
                draggingObject.transform.SetAsLastSibling();
                draggingObject.transform.localScale = Vector3.one;
                Image draggingImage = draggingObject.GetComponent<Image>();
                Image iconImage = this.GetComponent<Image>();
                draggingImage.sprite = iconImage.sprite;
                draggingImage.color = iconImage.color;
                draggingImage.material = iconImage.material;
                // Dims the icon to 0.6 on every channel, alpha included, while its copy is being
                // dragged.
                GetComponent<Image>().color = Vector4.one*0.6f;
        }
}
