/*
 * Passes progression events, with or without a score, and named design events unchanged to the
 * static GameAnalytics API, so callers reach it through the singleton Instance.
 */
using GameAnalyticsSDK;

/// <summary>
/// Hands the game's progression and design events to GameAnalytics.
/// </summary>
public class GAManager : Singleton<GAManager>
{
    public void ProgressionEvent(GAProgressionStatus status, string episode, string level)
    {
        GameAnalytics.NewProgressionEvent(status, episode, level);
    }

    public void ProgressionEvent(GAProgressionStatus status, string episode, string level, int score)
    {
        GameAnalytics.NewProgressionEvent(status, episode, level, score);
    }

    public void LogDesignEvent(string name)
    {
        GameAnalytics.NewDesignEvent(name);
    }
}
