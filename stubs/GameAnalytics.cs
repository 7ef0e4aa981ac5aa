// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), written from GAManager's calls: no analytics service
// is reached; each event is logged.
using UnityEngine;

namespace GameAnalyticsSDK {
    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics {
        public static void NewDesignEvent(string eventName) {
            Debug.Log("GameAnalytics design event: " + eventName);
        }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score) {
            Debug.Log("GameAnalytics progression event: " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }
    }
}
