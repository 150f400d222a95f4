// Stand-in for the GameAnalytics SDK: each event is recorded and printed; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Record("progression " + progressionStatus + " " + progression01 + " " + progression02);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Record("progression " + progressionStatus + " " + progression01 + " " + progression02 + " score " + score);
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("design " + eventName);
        }

        static void Record(string gameEvent)
        {
            // Unlike the SDK, which sends events to its servers, this stub only appends them to
            // Events in call order and never clears the list.
            Events.Add(gameEvent);
            Debug.Log("GameAnalytics: " + gameEvent);
        }
    }
}
