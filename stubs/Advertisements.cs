// Stand-in for the Unity Ads SDK (not the real one). There is no ad network here: no placement is
// ready unless the host or a test sets ready, and Show only keeps the placement last shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready;
		public static string lastShown;

		public static bool IsReady(string placementId) { return ready; }

		public static void Show(string placementId) { lastShown = placementId; }
	}
}
