// Stand-in for the GameAnalytics SDK, not GameAnalytics: nothing is sent, it prints the events it is given.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Engine.Print("[GameAnalytics] " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Engine.Print("[GameAnalytics] " + eventName + " = " + eventValue);
        }
    }
}
