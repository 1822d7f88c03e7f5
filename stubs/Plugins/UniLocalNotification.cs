// Stand-in for the UniLocalNotification plugin (local reminders on the phone): it keeps the
// reminders scheduled, prints each as it is scheduled ("[Notification] in Ns: title: message"), and
// CancelAll clears them (printing "[Notification] cancel all").
using System.Collections.Generic;
using UnityEngine;

public static class UniLocalNotification
{
    public class Reminder
    {
        public int delaySeconds;
    }

    static readonly List<Reminder> scheduled = new List<Reminder>();

    /// <summary>The reminders scheduled and not cancelled, in the order they were registered.</summary>
    public static IReadOnlyList<Reminder> Scheduled { get { return scheduled; } }

    public static void Initialize() { }

    public static void Register(int delayTime, string message, string title)
    {
        scheduled.Add(new Reminder { delaySeconds = delayTime });
        Debug.Log("[Notification] in " + delayTime + "s: " + title + ": " + message);
    }

    public static void CancelAll()
    {
        scheduled.Clear();
        Debug.Log("[Notification] cancel all");
    }
}
