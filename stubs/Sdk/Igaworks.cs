// Stand-in for the IGAWorks Adbrix Android plugin (IgaworksUnityAOS): events are only logged.
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static class Adbrix
		{
			public static void firstTimeExperience(string name)
			{
				Debug.Log("Adbrix.firstTimeExperience(" + name + ")");
			}
		}
	}
}
