// Stand-in for the device's local notifications: each one is recorded and printed; none is shown.
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
    public class Notification
    {
        public long DelayMilliseconds;
        public string Title;
        public string Text;
    }

    public static class LocalNotifications
    {
        public static readonly List<Notification> Scheduled = new List<Notification>();

        public static void Schedule(long delayMilliseconds, string title, string text)
        {
            Scheduled.Add(new Notification { DelayMilliseconds = delayMilliseconds, Title = title, Text = text });
            Debug.Log("Notification in " + delayMilliseconds + " ms: " + title + " " + text);
        }
    }
}
