using System;
using System.Collections.Generic;

/// <summary>
/// Delivers named notifications to their observers as (sender, e). An observer added without a
/// sender hears every sender; one added with a sender hears only that sender.
/// </summary>
public class NotificationCenter
{
    public static readonly NotificationCenter instance = new NotificationCenter();

    static readonly object AnySender = new object();
    readonly Dictionary<string, Dictionary<object, List<Action<object, object>>>> observers =
        new Dictionary<string, Dictionary<object, List<Action<object, object>>>>();

    public void AddObserver(Action<object, object> handler, string notificationName)
    {
        AddObserver(handler, notificationName, null);
    }

    public void AddObserver(Action<object, object> handler, string notificationName, object sender)
    {
        if (!observers.TryGetValue(notificationName, out var senders))
        {
            senders = new Dictionary<object, List<Action<object, object>>>();
            observers[notificationName] = senders;
        }
        var key = sender ?? AnySender;
        if (!senders.TryGetValue(key, out var handlers))
        {
            handlers = new List<Action<object, object>>();
            senders[key] = handlers;
        }
        handlers.Add(handler);
    }

    public void RemoveObserver(Action<object, object> handler, string notificationName)
    {
        RemoveObserver(handler, notificationName, null);
    }

    public void RemoveObserver(Action<object, object> handler, string notificationName, object sender)
    {
        if (observers.TryGetValue(notificationName, out var senders) && senders.TryGetValue(sender ?? AnySender, out var handlers))
        {
            handlers.Remove(handler);
        }
    }

    public void PostNotification(string notificationName, object sender)
    {
        PostNotification(notificationName, sender, null);
    }

    public void PostNotification(string notificationName, object sender, object e)
    {
        if (!observers.TryGetValue(notificationName, out var senders))
        {
            return;
        }
        // A copy, so a handler may add or remove observers while the post runs.
        var handlers = new List<Action<object, object>>();
        if (sender != null && senders.TryGetValue(sender, out var own))
        {
            handlers.AddRange(own);
        }
        if (senders.TryGetValue(AnySender, out var any))
        {
            handlers.AddRange(any);
        }
        foreach (var handler in handlers)
        {
            handler(sender, e);
        }
    }
}
