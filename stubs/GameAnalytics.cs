// A plain stand-in of the GameAnalytics SDK, an analytics service: each event is logged with its values; nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() { Debug.Log("GameAnalytics: Initialize"); }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01 + " score " + score);
        }
    }
}
