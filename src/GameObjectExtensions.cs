/*
 * Extension returning the GameObjects of every descendant Transform, grandchildren included,
 * leaving out this GameObject itself.
 */
using System.Linq;
using UnityEngine;

public static class GameObjectExtensions
{
	public static GameObject[] GetChildren(this GameObject self, bool includeInactive = false)
		{
			// Inactive descendants are returned only when includeInactive is true.
			return self.GetComponentsInChildren<Transform>(includeInactive)
				.Where(c => c != self.transform)
				.Select(c => c.gameObject)
				.ToArray();
		}
}
