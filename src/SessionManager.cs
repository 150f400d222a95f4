using Notifications;
using UnityEngine;

/// <summary>
/// The session's life ticker and the local notifications.
/// </summary>
public class SessionManager : Singleton<SessionManager>
{
    public TickerController Ticker;

    /// <summary>
    /// The time left on the ticker as mm:ss.
    /// </summary>
    public string GetTickerTime()
    {
        return (Ticker.Timer / 60).ToString("00") + ":" + (Ticker.Timer % 60).ToString("00");
    }

    /// <summary>
    /// The delay is in milliseconds.
    /// </summary>
    public void SetLocalNotification(long delay, string title, string text)
    {
        LocalNotifications.Schedule(delay, title, text);
    }
}
