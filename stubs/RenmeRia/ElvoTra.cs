// Stand-in for the cross-promotion SDK (an ad service, not rebuilt): it only logs each report.
using UnityEngine;

namespace RenmeRia
{
	public static class ElvoTra
	{
		public static string AppID;

		public static void NotifyAboutAppStart(bool pause)
		{
			Debug.Log("[cross-promotion] app " + AppID + " reported, pause: " + pause);
		}
	}
}
