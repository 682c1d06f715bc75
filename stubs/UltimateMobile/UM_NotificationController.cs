// Stand-in for the Ultimate Mobile plug-in's notifications (not its code): reminders are kept and printed,
// popups are printed lines.
using System.Collections.Generic;

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    readonly List<int> _scheduled = new List<int>();
    int _lastId;

    public void CancelAllLocalNotifications()
    {
        System.Console.WriteLine("[notification] " + _scheduled.Count + " reminders cancelled");
        _scheduled.Clear();
    }

    /// <summary>Keeps the reminder and answers a new id.</summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        _scheduled.Add(++_lastId);
        System.Console.WriteLine("[notification] reminder " + _lastId + " after " + seconds + ": " + title + " / " + message);
        return _lastId;
    }

    public void ShowNotificationPoup(string title, string message) => System.Console.WriteLine("[popup] " + title + ": " + message);
}
