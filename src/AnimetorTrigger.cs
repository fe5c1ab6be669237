/*
 * Fires a named trigger on this object's Animator and logs it.
 */
using UnityEngine;

public class AnimetorTrigger : MonoBehaviour
{
	public void animeTrigger (string triggerName)
	{
		GetComponent<Animator> ().SetTrigger (triggerName);
		Debug.Log ("animeTrigger:" + triggerName);
	}
}
