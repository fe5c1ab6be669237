/*
 * Extension returning the GameObjects of every descendant Transform, grandchildren included,
 * leaving out the component's own GameObject.
 */
using System.Linq;
using UnityEngine;

public static class ComponentExtensions
{
	public static GameObject[] GetChildren(this Component self, bool includeInactive = false)
	{
		// Inactive descendants are returned only when includeInactive is true.
		return self.GetComponentsInChildren<Transform>(includeInactive)
			.Where(c => c != self.transform)
			.Select(c => c.gameObject)
			.ToArray();
	}
}
