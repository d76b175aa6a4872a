// Stand-in for the device's local notifications: records and prints what is scheduled; nothing is shown.
using System;
using System.Collections.Generic;

public static class LocalNotification
{
    /// <summary>The notifications waiting, as (title, time).</summary>
    public static List<KeyValuePair<string, DateTime>> scheduled { get; } = new List<KeyValuePair<string, DateTime>>();

    public static void schedule(string title, DateTime time)
    {
        scheduled.Add(new KeyValuePair<string, DateTime>(title, time));
        Console.WriteLine("[Notification] " + title + " at " + time);
    }

    public static void cancelAll()
    {
        scheduled.Clear();
        Console.WriteLine("[Notification] cancel all");
    }
}
