// Stand-in for Unity Ads (UnityEngine.Monetization), no part of the game: no ad service here. Initialize keeps the
// game id, and a shown ad plays to its end and calls back Finished, or the result a test chooses.
using System;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static string gameId { get; private set; }

        public static void Initialize(string gameId, bool testMode) => Monetization.gameId = gameId;

        public static bool IsReady(string placementId) => gameId != null;

        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent();
    }

    public class PlacementContent
    {
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public static ShowResult result = ShowResult.Finished;

        public void Show(Action<ShowResult> callback)
        {
            Debug.Log("Ad shown: " + result);
            callback(result);
        }
    }

    public enum ShowResult { Failed, Skipped, Finished }
}
