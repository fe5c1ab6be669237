/*
 * Destroys its own game object two seconds after Start through a coroutine; Update does nothing.
 */
using UnityEngine;
using System.Collections;

public class DeleteParticle : MonoBehaviour
{
    void Start ()
    {
        StartCoroutine(DestroyParticle());
	}
	
	void Update ()
    {
	
	}

    IEnumerator DestroyParticle()
    {
        yield return new WaitForSeconds(2f);

        Destroy(this.gameObject);
    }
}
