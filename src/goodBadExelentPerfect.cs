/*
 * Keeps only the newest copy: when another instance already exists, its game object is destroyed
 * and this one takes the static slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class goodBadExelentPerfect : MonoBehaviour {

    public static goodBadExelentPerfect instance;
    // Use this for initialization
    void Awake () {

        if(instance != null){
            Debug.Log(instance);
            Destroy(instance.gameObject);
        }

        instance = this;
    }
}
