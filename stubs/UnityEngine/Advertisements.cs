// Stand-in for Unity's ad service (UnityEngine.Advertisements): no ad network is reached.
// Initialize records the game id, IsReady is true once it is set, and Show writes a line and
// returns at once, so isShowing is false again.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	/// <summary>The ad service's plain stand-in: Show writes a line and returns at once.</summary>
	public static class Advertisement
	{
		internal static string gameId;

		public static bool isShowing { get; private set; }

		public static void Initialize(string gameId, bool testMode) => Advertisement.gameId = gameId;

		public static bool IsReady() => gameId != null;

		public static bool IsReady(string placementId) => IsReady();

		public static void Show() => Show("video", null);

		public static void Show(string placementId, ShowOptions options)
		{
			isShowing = true;
			Debug.Log("Ad " + placementId + " shown for game " + gameId);
			isShowing = false;
		}
	}

	public class ShowOptions { }
}
