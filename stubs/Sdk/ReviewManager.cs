// Stand-in for the store's in-app review: a component (on "EventSystem") whose RequestReview only
// logs.
using UnityEngine;

public class ReviewManager : MonoBehaviour
{
	public void RequestReview()
	{
		Debug.Log("ReviewManager.RequestReview");
	}
}
