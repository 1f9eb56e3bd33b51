/*
 * Extension methods that let any object post, observe and stop observing named notifications
 * through the NotificationCenter instance. Posting passes the calling object as the sender, and
 * the listener reads it as the handler's first argument. The observer overloads forward only the
 * handler, the name and the optional sender, so the object they are called on is not passed along.
 */
using System;

public static class NotificationExtensions
{
    public static void PostNotification(this object obj, string notificationName)
    {
        NotificationCenter.instance.PostNotification(notificationName, obj);
    }

    /// <summary>
    /// The extra argument e is passed along after the sender.
    /// </summary>
    public static void PostNotification(this object obj, string notificationName, object e)
    {
        NotificationCenter.instance.PostNotification(notificationName, obj, e);
    }

    public static void AddObserver(this object obj, Action<object, object> handler, string notificationName)
    {
        NotificationCenter.instance.AddObserver(handler, notificationName);
    }

    public static void AddObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
    {
        NotificationCenter.instance.AddObserver(handler, notificationName, sender);
    }

    public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName)
    {
        NotificationCenter.instance.RemoveObserver(handler, notificationName);
    }

    public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
    {
        NotificationCenter.instance.RemoveObserver(handler, notificationName, sender);
    }
}
