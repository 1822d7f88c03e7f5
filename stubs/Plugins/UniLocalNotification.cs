// Stand-in for the UniLocalNotification plugin (local reminders on the phone): it prints each
// reminder as it is scheduled ("[Notification] in Ns: title: message"), and CancelAll prints
// "[Notification] cancel all".
using UnityEngine;

public static class UniLocalNotification
{
    public static void Initialize() { }

    public static void Register(int delayTime, string message, string title)
    {
        Debug.Log("[Notification] in " + delayTime + "s: " + title + ": " + message);
    }

    public static void CancelAll()
    {
        Debug.Log("[Notification] cancel all");
    }
}
